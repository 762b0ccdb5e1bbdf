using System.Collections;
using System.IO;

namespace PbCore
{
    /// <summary>
    /// Collects the template category files and folders the settings name, for the engine's template list
    /// (with none, the engine reads the templates shipped with the program)
    /// </summary>
    public class TemplatePathCollector
    {
        #region Methods

        /// <summary>
        /// The category path and the template path of the settings, those that exist
        /// </summary>
        public IList CollectTemplatePathList()
        {
            // The category path comes before the template path. The list is empty when the
            // settings name neither.
            ArrayList paths = new ArrayList();
            AddPath(paths, PBEnvironment.CategoryPath);
            AddPath(paths, PBEnvironment.TemplatePath);
            return paths;
        }

        private static void AddPath(IList paths, string path)
        {
            // Existence is checked only once, at the time of the call.
            if (!string.IsNullOrEmpty(path) && (Directory.Exists(path) || File.Exists(path)))
            {
                paths.Add(path);
            }
        }

        #endregion
    }
}
