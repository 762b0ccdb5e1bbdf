using System.IO;
using System.Windows;

namespace PbCore
{
    /// <summary>
    /// Reads dragged data: the files and folders of a file drop (the first dropped item tells the kind: folder,
    /// project, music or material) or a material item dragged inside the program.
    /// </summary>
    internal class DragDropFileCollector : IDragDropFileCollector
    {
        #region Fields

        private IDataObject m_DropData;
        /// <summary>
        /// Setting DropData does not update this value; CheckDropFileType must be called again.
        /// </summary>
        private DragDropFileType m_DragDropFileType = DragDropFileType.UnKnown;

        #endregion

        #region Properties

        public IDataObject DropData
        {
            get { return m_DropData; }
            set { m_DropData = value; }
        }

        /// <summary>
        /// The kind of the drop, as CheckDropFileType found it.
        /// </summary>
        public DragDropFileType DragDropFileType
        {
            get { return m_DragDropFileType; }
        }

        /// <summary>
        /// Files or folders are dropped.
        /// </summary>
        public bool IsFileDrop
        {
            // No data counts as no file drop.
            get { return null != m_DropData && m_DropData.GetDataPresent(DataFormats.FileDrop); }
        }

        /// <summary>
        /// The first dropped item is a folder.
        /// </summary>
        public bool IsFolderDrop
        {
            get
            {
                string[] paths = GetDroppedPaths();
                // Only the first path decides. A folder followed by files counts as a folder drop.
                return 0 < paths.Length && Directory.Exists(paths[0]);
            }
        }

        /// <summary>
        /// The material item dragged inside the program, or null.
        /// </summary>
        public MaterialAdvanceBase FirstDragData
        {
            get
            {
                if (null == m_DropData || !m_DropData.GetDataPresent(typeof(MaterialAdvanceBase)))
                {
                    return null;
                }
                return m_DropData.GetData(typeof(MaterialAdvanceBase)) as MaterialAdvanceBase;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Finds the kind of the drop from its first item.
        /// </summary>
        public void CheckDropFileType()
        {
            // Reset first, so an empty drop does not keep the previous kind.
            m_DragDropFileType = DragDropFileType.UnKnown;
            string[] paths = GetDroppedPaths();
            if (0 == paths.Length)
            {
                return;
            }

            // Checked in the order folder, project, music, material, and the first match wins. No
            // match leaves UnKnown.
            if (IsFolderDrop)
            {
                m_DragDropFileType = DragDropFileType.Directory;
            }
            else if (FileChecker.CheckFile(paths[0], FileType.ProjectFile))
            {
                m_DragDropFileType = DragDropFileType.Project;
            }
            else if (FileChecker.CheckFile(paths[0], FileType.Music))
            {
                m_DragDropFileType = DragDropFileType.Music;
            }
            else if (FileChecker.CheckFile(paths[0], FileType.Material))
            {
                m_DragDropFileType = DragDropFileType.Material;
            }
        }

        /// <summary>
        /// Whether a material is dragged: material files, or a material item of the program.
        /// </summary>
        public bool CheckDragDataIsMaterial()
        {
            if (IsFileDrop)
            {
                // For a file drop only the files count, even if a material item is also present.
                return 0 < CollectMaterialFiles().Count;
            }
            return null != FirstDragData;
        }

        /// <summary>
        /// The material files of the drop: for folders the top-level material files in them, otherwise the dropped
        /// material files; null when no files are dropped.
        /// </summary>
        public MaterialArrayList CollectMaterialFiles()
        {
            if (!IsFileDrop)
            {
                return null;
            }

            string[] paths = GetDroppedPaths();
            MaterialArrayList materials = new MaterialArrayList();
            // The whole path list goes to FileFinder, not only the folders.
            if (IsFolderDrop)
            {
                FileFinder finder = new FileFinder();
                finder.FoundFile(paths, DirectoryLevel.First);
                materials.AddRange(finder.MaterialList);
            }
            else
            {
                // Non-material files are skipped; the drop order is kept.
                foreach (string path in paths)
                {
                    if (FileChecker.CheckFile(path, FileType.Material))
                    {
                        materials.Add(path);
                    }
                }
            }
            return materials;
        }

        /// <summary>
        /// The first material file of the drop (an empty list when there is none); null when no files are dropped.
        /// </summary>
        public MaterialArrayList CollectFirstMaterialFile()
        {
            MaterialArrayList materials = CollectMaterialFiles();
            // Keeps only the first item. An empty list stays empty and null stays null.
            if (null != materials && 1 < materials.Count)
            {
                materials.RemoveRange(1, materials.Count - 1);
            }
            return materials;
        }

        /// <summary>
        /// The first dropped project file, or null.
        /// </summary>
        public string CollectProjectFile()
        {
            return FindFirstFile(FileType.ProjectFile);
        }

        /// <summary>
        /// The first dropped music file, or null.
        /// </summary>
        public string CollectMusicFile()
        {
            return FindFirstFile(FileType.Music);
        }

        #endregion

        #region Private

        private string[] GetDroppedPaths()
        {
            string[] paths = null;
            if (IsFileDrop)
            {
                paths = m_DropData.GetData(DataFormats.FileDrop) as string[];
            }
            // Missing or non-array data gives an empty array, so callers check Length before
            // indexing.
            return paths ?? new string[0];
        }

        private string FindFirstFile(FileType type)
        {
            // The first match in drop order is returned, and earlier items of other kinds are
            // passed over.
            foreach (string path in GetDroppedPaths())
            {
                if (FileChecker.CheckFile(path, type))
                {
                    return path;
                }
            }
            return null;
        }

        #endregion
    }
}
