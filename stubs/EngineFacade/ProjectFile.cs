// Part of the stand-in for the native video engine (Qualeno.EngineFacade): the project file. An XML file in the
// namespace http://xmlns.sony.net/pelvovan/vcm holding what the project holds: its settings, template (with the texts
// of its titles), music, materials in a <contents> element (with the user's priority marks) and, once the timeline is
// made, the timeline in a <drp_edit> element (one <source> per clip, with its range and title). Materials are read
// again from their files on load.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Qualeno.DataSource.ProjectData;
using Qualeno.DataSource.TemplateData;

namespace Qualeno.EngineFacade
{
    internal static class ProjectFile
    {
        #region Constants
        /// <summary>Element of the timeline; PbProjectMgr.CheckHasTimeline looks for it</summary>
        internal const string TIMELINE_ELEMENT = "drp_edit";
        /// <summary>Namespace of the elements; DiscExporter.DeleteMaterialInfoInProjectFile removes its contents element</summary>
        private static readonly XNamespace VCM = "http://xmlns.sony.net/pelvovan/vcm";
        #endregion

        #region Save
        internal static void Save(string file, Project project)
        {
            List<IMaterial> materials = new List<IMaterial>(project.Materials);
            XElement root = new XElement(VCM + "project",
                new XAttribute("uuid", project.Uuid),
                new XAttribute("aspect", project.Aspect),
                new XAttribute("voice", project.VoiceChoice),
                new XAttribute("mixRate", project.MixRate),
                new XAttribute("movieLength", project.MovieLength),
                new XAttribute("tactic", project.TacticOrder),
                new XAttribute("badShot", project.BadShot),
                new XAttribute("audio", project.AudioFile));

            ITemplate template = project.TemplateObject;
            if (null != template)
            {
                XElement element = new XElement(VCM + "template", new XAttribute("category", template.CategoryId), new XAttribute("id", template.Id));
                for (int i = 0; i < template.Count; i++)
                {
                    element.Add(TitleXml.Write(VCM + "title", template[i]));
                }
                root.Add(element);
            }

            XElement timeline = null;
            if (null != project.TimelineObject)
            {
                timeline = WriteTimeline(project.TimelineObject, materials);
            }

            XElement materialsElement = new XElement(VCM + "contents");
            foreach (IMaterial material in materials)
            {
                materialsElement.Add(new XElement(VCM + "material",
                    new XAttribute("file", material.Filename),
                    new XAttribute("orientation", material.Orientation),
                    new XAttribute("treeD", material.TreeDFrameStructure),
                    new XAttribute("date", material.DateTime ?? string.Empty),
                    new XAttribute("priority", string.Join(" ", PriorityOf(material)))));
            }
            root.Add(materialsElement);
            if (null != timeline)
            {
                root.Add(timeline);
            }

            try
            {
                new XDocument(root).Save(file);
            }
            catch (Exception e)
            {
                if (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
                {
                    throw new FacadeException { ErrorID = ErrorId.CanNotCreateProjectFile };
                }
                throw;
            }
        }

        /// <summary>The timeline as a drp_edit element; materials of the clips missing from the list are added to it</summary>
        internal static XElement WriteTimeline(ITimeline timeline, List<IMaterial> materials)
        {
            XElement element = new XElement(VCM + TIMELINE_ELEMENT);
            for (int i = 0; i < timeline.Count; i++)
            {
                ISource source = timeline[i];
                int index = materials.FindIndex(delegate(IMaterial m) { return string.Equals(m.Filename, source.Material.Filename, StringComparison.OrdinalIgnoreCase); });
                if (index < 0)
                {
                    materials.Add(source.Material);
                    index = materials.Count - 1;
                }
                XElement sourceElement = new XElement(VCM + "source",
                    new XAttribute("material", index),
                    new XAttribute("frameBegin", source.ActiveRange.FrameBegin),
                    new XAttribute("frameDuration", source.ActiveRange.FrameDuration),
                    new XAttribute("timeBegin", source.ActiveRange.TimeBegin),
                    new XAttribute("timeDuration", source.ActiveRange.TimeDuration));
                if (null != source.Title)
                {
                    sourceElement.Add(TitleXml.Write(VCM + "title", source.Title));
                }
                element.Add(sourceElement);
            }
            return element;
        }
        #endregion

        #region Load
        /// <summary>
        /// Reads the project; the template is looked up in the categories. A missing material or music file is told
        /// to the track and left out; a file that is not a project throws ProjectFileReadFailed.
        /// </summary>
        internal static Project Load(string file, CategoryCollection categories, IProjectTrack track)
        {
            XElement root = null;
            try
            {
                root = XDocument.Load(file).Root;
            }
            catch (Exception e)
            {
                if (!(e is XmlException || e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException))
                {
                    throw;
                }
            }
            if (null == root || VCM + "project" != root.Name)
            {
                throw new FacadeException { ErrorID = ErrorId.ProjectFileReadFailed };
            }

            Project project = new Project(TitleXml.Text(root, "uuid", Guid.NewGuid().ToString()));
            project.Filename = Path.GetFullPath(file);
            project.Aspect = Parse(root, "aspect", project.Aspect);
            project.VoiceChoice = Parse(root, "voice", project.VoiceChoice);
            project.MixRate = (uint)TitleXml.Number(root, "mixRate", project.MixRate);
            project.MovieLength = (long)TitleXml.Number(root, "movieLength", (ulong)project.MovieLength);
            project.TacticOrder = Parse(root, "tactic", project.TacticOrder);
            project.BadShot = TitleXml.Flag(root, "badShot", project.BadShot);
            project.TemplateObject = ReadTemplate(root.Element(VCM + "template"), categories);

            XElement timeline = root.Element(VCM + TIMELINE_ELEMENT);
            List<IMaterial> materials = new List<IMaterial>();
            XElement materialsElement = root.Element(VCM + "contents");
            foreach (XElement element in null == materialsElement ? new XElement[0] : materialsElement.Elements(VCM + "material"))
            {
                Material material = null;
                try
                {
                    material = MaterialReader.Read(TitleXml.Text(element, "file", string.Empty));
                    material.Orientation = Parse(element, "orientation", material.Orientation);
                    material.TreeDFrameStructure = Parse(element, "treeD", material.TreeDFrameStructure);
                    material.DateTime = TitleXml.Text(element, "date", material.DateTime);
                    foreach (string frame in TitleXml.Text(element, "priority", string.Empty).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        material.PriorityList.Add(ulong.Parse(frame));
                    }
                    project.Materials.Add(material);
                    if (null != track)
                    {
                        track.LoadEvent.raise_OnLoadMaterial(material);
                    }
                }
                catch (FacadeException)
                {
                    Notify(track, null == timeline ? ErrorId.ProjectNotHasMovieMaterialMissing : ErrorId.ProjectHasMovieMaterialMissing);
                }
                materials.Add(material);
            }

            string audio = TitleXml.Text(root, "audio", string.Empty);
            if (File.Exists(audio))
            {
                project.AudioFile = audio;
            }
            else if (!string.IsNullOrEmpty(audio))
            {
                Notify(track, ErrorId.Music_CanNot_Read);
            }

            if (null != timeline)
            {
                project.TimelineObject = ReadTimeline(timeline, materials);
            }
            return project;
        }

        /// <summary>The priority marks of a material (frames), none for a material of another kind</summary>
        private static IEnumerable<ulong> PriorityOf(IMaterial material)
        {
            Material own = material as Material;
            return null == own ? new ulong[0] : own.PriorityList.Cast<ulong>();
        }

        private static ITemplate ReadTemplate(XElement element, CategoryCollection categories)
        {
            if (null == element)
            {
                return null;
            }
            string categoryId = TitleXml.Text(element, "category", string.Empty);
            string id = TitleXml.Text(element, "id", string.Empty);
            Template template = null == categories ? null : categories.FindTemplate(categoryId, id);
            if (null == template)
            {
                template = new Template();
                template.CategoryId = categoryId;
                template.Id = id;
                foreach (XElement title in element.Elements(VCM + "title"))
                {
                    template.AddTitle(new Title());
                }
            }
            int i = 0;
            foreach (XElement title in element.Elements(VCM + "title"))
            {
                if (i < template.Count)
                {
                    TitleXml.Apply(title, template[i]);
                }
                i++;
            }
            return template;
        }

        private static Timeline ReadTimeline(XElement element, List<IMaterial> materials)
        {
            Timeline timeline = new Timeline();
            foreach (XElement sourceElement in element.Elements(VCM + "source"))
            {
                int index = (int)TitleXml.Number(sourceElement, "material", ulong.MaxValue);
                if (index < 0 || index >= materials.Count || null == materials[index])
                {
                    continue;
                }
                Source source = timeline.Add(materials[index], new Range(
                    TitleXml.Number(sourceElement, "frameBegin", 0),
                    TitleXml.Number(sourceElement, "frameDuration", 0),
                    TitleXml.Number(sourceElement, "timeBegin", 0),
                    TitleXml.Number(sourceElement, "timeDuration", 0)));
                XElement title = sourceElement.Element(VCM + "title");
                if (null != title)
                {
                    source.Title = TitleXml.Read(title);
                }
            }
            return timeline;
        }

        private static T Parse<T>(XElement element, string name, T fallback) where T : struct
        {
            T value;
            return Enum.TryParse(TitleXml.Text(element, name, string.Empty), out value) ? value : fallback;
        }

        private static void Notify(IProjectTrack track, ErrorId error)
        {
            if (null != track)
            {
                track.Notify(new FacadeException { ErrorID = error });
            }
        }
        #endregion
    }
}
