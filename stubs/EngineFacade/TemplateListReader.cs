// Part of the stand-in for the native video engine (Qualeno.EngineFacade): reads the template categories from
// category files (XML, root <category>): the given files, the category files in the given folders, or else the
// ones shipped with the program in its Templates folder, the 3D category last. File paths in a category file are
// relative to it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Qualeno.DataSource.TemplateData;

namespace Qualeno.EngineFacade
{
    internal static class TemplateListReader
    {
        #region Constants
        /// <summary>Folder of the program that holds the shipped category files</summary>
        internal const string SHIPPED_FOLDER = "Templates";
        /// <summary>Id of the 3D category, which TemplateCategoryArea expects after the others</summary>
        private const string CATEGORY_3D_ID = "42DB7DC0-68C8-4e5b-B426-6DB26FC6C0F2";
        #endregion

        #region Methods
        internal static CategoryCollection Read(IList paths)
        {
            List<string> files = new List<string>();
            foreach (object path in paths ?? new object[0])
            {
                AddCategoryFiles(files, path as string);
            }
            if (0 == files.Count)
            {
                AddCategoryFiles(files, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SHIPPED_FOLDER));
            }

            CategoryCollection categories = new CategoryCollection();
            foreach (string file in files)
            {
                XElement root;
                try
                {
                    root = XDocument.Load(file).Root;
                }
                catch (XmlException)
                {
                    continue;
                }
                if ("category" == root.Name.LocalName)
                {
                    categories.Add(ReadCategory(root, Path.GetDirectoryName(file)));
                }
            }
            ICategory category3D = categories.FirstOrDefault(delegate(ICategory category) { return CATEGORY_3D_ID == category.Id; });
            if (categories.Remove(category3D))
            {
                categories.Add(category3D);
            }
            return categories;
        }

        private static void AddCategoryFiles(List<string> files, string path)
        {
            if (Directory.Exists(path))
            {
                string[] found = Directory.GetFiles(path, "*.xml");
                Array.Sort(found, StringComparer.OrdinalIgnoreCase);
                files.AddRange(found);
            }
            else if (File.Exists(path))
            {
                files.Add(path);
            }
        }

        private static Category ReadCategory(XElement root, string folder)
        {
            Category category = new Category(TitleXml.Text(root, "id", string.Empty), TitleXml.Text(root, "name", string.Empty));
            foreach (XElement element in root.Elements("template"))
            {
                Template template = new Template();
                template.CategoryId = category.Id;
                template.Id = TitleXml.Text(element, "id", string.Empty);
                template.ID = (uint)TitleXml.Number(element, "number", (ulong)category.Count + 1);
                template.Name = TitleXml.Text(element, "name", string.Empty);
                template.MovieFile = FullPath(folder, TitleXml.Text(element, "movie", string.Empty));
                template.AudioFile = FullPath(folder, TitleXml.Text(element, "audio", string.Empty));
                template.PictureFile = FullPath(folder, TitleXml.Text(element, "picture", string.Empty));
                template.Stereoscopic = TitleXml.Text(element, "stereoscopic", "false");
                foreach (XElement title in element.Elements("title"))
                {
                    template.AddTitle(TitleXml.Read(title));
                }
                category.Add(template);
            }
            return category;
        }

        private static string FullPath(string folder, string file)
        {
            return string.IsNullOrEmpty(file) ? string.Empty : Path.GetFullPath(Path.Combine(folder, file));
        }
        #endregion
    }
}
