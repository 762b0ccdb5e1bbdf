/*
 * Runs an external importer program as a separate process and reports back when it exits.
 * StartImport writes the importer's input XML to the VCI input folder, builds a command line with
 * the quoted input and output paths, starts the process and hooks its Exited event. When the
 * process exits, importProcess_Exited re-enables the stored window, reads the output XML, collects
 * each sourcePath attribute into m_outputFiles, deletes the output file and raises
 * ImportMaterialFinished with Normal, NoFileImport or RaiseError. All state is static, so the file
 * names, result list and window handle describe the most recent import. Exited is raised on a
 * thread-pool thread, so the finished handlers run off the UI thread.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;

using System.Diagnostics;

using Qualeno.EngineFacade;

using PbResource;
using PbProperty;
using System.Windows;

namespace PbCore
{
    public class MaterialImporterMgr
    {
        #region Members
        /// <summary>
        /// The argument string is built as this switch, the quoted input path, the quoted output
        /// path and the generator name, with ORDER_SPLITTOR between them.
        /// </summary>
        private const string VCIMPORTER_ORDER = "/importmodal";
        private const string INPUTFILE_NAME = "vciinput.vci";
        private const string OUTPUTFILE_NAME = "vcioutput.vci";
        private const string GENERATER_NAME = "VMStory";
        private const string OUTPUT_FILEPATH = "{0}";
        private const string ORDER_SPLITTOR = " ";

        private const string IMPORTTYPENODE_XPATH = "onmxml/importList";
        private const string IMPORTDIRECTORYNODE_XPATH = "onmxml/importList/item";
        private const string IMPORTCREATENEWFOLDEROPTIONNODE_XPATH = "onmxml/importList/item/option";
        private const string IMPORTERROR_XPATH = "onmxml/importError";
        /// <summary>
        /// The child elements of this node carry the sourcePath attributes of the imported files.
        /// If the node is absent, the result is reported as NoFileImport.
        /// </summary>
        private const string IMPORTSCENELIST_XPATH = "onmxml/contents";

        private const string ATTRIBUTE_TYPE_NAME = "type";
        private const string ATTRIBUTE_DESTINATIONPATH_NAME = "destinationPath";
        private const string ATTRIBUTE_CREATENEWFOLDER_NAME = "createNewFolder";
        private const string ATTRIBUTE_FOLDERNAME_NAME = "folderName";
        private const string ATTRIBUTE_SOURCEPATH_NAME = "sourcePath";

        /// <summary>
        /// This is a static event, so handlers added through RegisteImportFinishedEvent stay
        /// subscribed across imports until UnRegisteImportFinishedEvent removes them.
        /// </summary>
        static private ImportMaterialFinishedEventHandler ImportMaterialFinished;
        static private string m_inputFileName = string.Empty;
        static private string m_outputFileName = string.Empty;
        /// <summary>
        /// This list is null until an import yields a contents node, and it is set back to null
        /// whenever an output file is read. GetOutputMaterialFiles replaces a null list with an
        /// empty one.
        /// </summary>
        static private MaterialArrayList m_outputFiles = null;
        /// <summary>
        /// The exit handler re-enables this window if it was left disabled.
        /// </summary>
        private static IntPtr m_Hwnd = IntPtr.Zero;

        #endregion

        #region Opration
        #region Start Import
        /// <summary>
        /// Start import
        /// </summary>
        public static void StartImport(IntPtr hwnd)
        {
            // The handle is stored before the process starts because the Exited handler runs later
            // and reads it from here.
            m_Hwnd = hwnd;
            //Build input file.
            BuildInputFile();
            //Build process.
            Process importProcess = new Process();
            //Set start info.
            ProcessStartInfo info = new ProcessStartInfo();
            // BuildInputFile has already set m_inputFileName, which FillProcessArgument quotes
            // into the arguments. FillProcessArgument also sets m_outputFileName, which the exit
            // handler reads.
            info.FileName = PBEnvironment.VCImporterPath;
            //Build process info.
            FillProcessArgument(info);
            importProcess.StartInfo = info;
            //Set import finished eventhandler.
            importProcess.EnableRaisingEvents = true;
            // Exited is raised only because EnableRaisingEvents was set to true before Start.
            importProcess.Exited += new EventHandler(importProcess_Exited);
            //Start import.
            importProcess.Start();

            // This runs as soon as Start returns, before the import has finished.
            PbMaterialMgr.SetIsExporterAddMaterial(true);
        }

        private static void importProcess_Exited(object sender, EventArgs e)
        {
            // The window is re-enabled before the result is handled, so it becomes usable whatever
            // the outcome.
            if (!APIs.IsWindowEnabled(m_Hwnd))
            {
                // サイドバーが無効になってしまったので有効に戻す
                APIs.EnableWindow(m_Hwnd, true);
            }

            // When there is no output file, the result is reported as NoFileImport and the result
            // list keeps its previous value.
            if (File.Exists(m_outputFileName))
            {
                try
                {
                    // Any exception while loading the XML, collecting paths or deleting the file
                    // leads to RaiseError, and in that case the output file may be left on disk.
                    XmlDocument doc = new XmlDocument();
                    doc.Load(m_outputFileName);
                    XmlNode sceneNode = doc.SelectSingleNode(IMPORTSCENELIST_XPATH);
                    if (null != sceneNode)
                    {
                        m_outputFiles = null;
                        ConverteXmlToString(sceneNode);
                        File.Delete(m_outputFileName);

                        OnImportFinished(ImportFinishedType.Normal);
                    }
                    else
                    {
                        // Without a contents node the list is cleared, so GetOutputMaterialFiles
                        // returns an empty list for this import.
                        m_outputFiles = null;
                        File.Delete(m_outputFileName);

                        OnImportFinished(ImportFinishedType.NoFileImport);
                    }
                }
                catch
                {
                    OnImportFinished(ImportFinishedType.RaiseError);
                }
            }
            else
            {
                OnImportFinished(ImportFinishedType.NoFileImport);
            }
        }
        #endregion

        #region
        /// <summary>
        /// Builds a new list from each child's sourcePath value, in document order. Children
        /// without attributes, or with a missing or empty sourcePath, are skipped. For example,
        /// three children where the second has sourcePath="" give a list of two paths.
        /// </summary>
        private static void ConverteXmlToString(XmlNode node)
        {
            m_outputFiles = new MaterialArrayList();
            for (int i = 0; i < node.ChildNodes.Count; i++) 
            {
                XmlNode child = node.ChildNodes[i];
                if (0 < child.Attributes.Count )
                {
                    if (child.Attributes[ATTRIBUTE_SOURCEPATH_NAME] != null)
                    {
                        if (!String.IsNullOrEmpty(child.Attributes[ATTRIBUTE_SOURCEPATH_NAME].Value))
                        {
                            m_outputFiles.Add(child.Attributes[ATTRIBUTE_SOURCEPATH_NAME].Value);
                        }
                    }
                }
            }

        }
        #endregion

        #region Fill process info
        /// <summary>
        /// Fill process argument
        /// </summary>
        /// <param name="info">ProcessStartInfo</param>
        static private void FillProcessArgument(ProcessStartInfo info)
        {
            // For input file IN and output file OUT, the result is: /importmodal "IN" "OUT"
            // VMStory.
            StringBuilder sb = new StringBuilder(VCIMPORTER_ORDER);
            sb.Append(MaterialImporterMgr.ORDER_SPLITTOR);
            sb.Append("\"" + m_inputFileName + "\"");
            sb.Append(MaterialImporterMgr.ORDER_SPLITTOR);
            // The output path is placed in the same folder as the input file, and it is known only
            // after this method runs.
            m_outputFileName = String.Format("{0}{1}", PBEnvironment.VCIInputFilePath, OUTPUTFILE_NAME);
            sb.Append("\"" + m_outputFileName + "\"");
            sb.Append(MaterialImporterMgr.ORDER_SPLITTOR);
            sb.Append(GENERATER_NAME);
            info.Arguments = sb.ToString();
        }
        #endregion

        #region Set import types
        #region Build input file
        static private void BuildInputFile()
        {
            //Get vciimporter input file doc.
            XmlDocument inputFileDoc = VCImporterFrameworkLoader.GetVCImporterFrameworkInputDocument();
            // The folder path and the file name are joined with no separator, so VCIInputFilePath
            // must end with one for the file to land inside that folder.
            m_inputFileName = String.Format("{0}{1}", PBEnvironment.VCIInputFilePath, INPUTFILE_NAME);
            // The folder is created when it is missing, because XmlDocument.Save cannot write into
            // a folder that does not exist.
            if (!Directory.Exists(PBEnvironment.VCIInputFilePath))
            {
                Directory.CreateDirectory(PBEnvironment.VCIInputFilePath);
            }
            inputFileDoc.Save(m_inputFileName);
        }
        #endregion

        #region SetImportType()
        /// <summary>
        /// SetImportType
        /// </summary>
        /// <param name="doc"></param>
        static private void SetImportType(XmlDocument doc)
        {
            // These setters overwrite attributes of the template document in place, so the node
            // and its attribute must already exist.
            XmlNode importType = doc.SelectSingleNode(IMPORTTYPENODE_XPATH);
            importType.Attributes[ATTRIBUTE_TYPE_NAME].Value = "Drive";
        }

        /// <summary>
        /// SetImportDirectory
        /// </summary>
        /// <param name="doc"></param>
        static private void SetImportDirectory(XmlDocument doc)
        {
            XmlNode importDirectory = doc.SelectSingleNode(IMPORTDIRECTORYNODE_XPATH);
            importDirectory.Attributes[ATTRIBUTE_DESTINATIONPATH_NAME].Value = PBEnvironment.MaterialFolder;
        }

        static private void SetImportCreateNewFolderOption(XmlDocument doc)
        {
            XmlNode importCreateNewFolderOption = doc.SelectSingleNode(IMPORTCREATENEWFOLDEROPTIONNODE_XPATH);
            importCreateNewFolderOption.Attributes[ATTRIBUTE_CREATENEWFOLDER_NAME].Value = "1";
            importCreateNewFolderOption.Attributes[ATTRIBUTE_FOLDERNAME_NAME].Value = "VCMSTORY";
        }
        #endregion

        #endregion

        #region Get output file path
        /// <summary>
        /// GetOutputFileName
        /// </summary>
        /// <returns>String: output file path</returns>
        static public string GetOutputFileName()
        {
            // This value is empty until StartImport has filled in the process arguments.
            return m_outputFileName;
        }
        
        /// <summary>
        /// GetOutputMaterialFiles
        /// </summary>
        /// <returns>MaterialArrayList</returns>
        static public MaterialArrayList GetOutputMaterialFiles()
        {
            // A null list is replaced with an empty one that is kept, so callers never receive
            // null. The same list is returned until the next import replaces it.
            if (null == m_outputFiles)
            {
                m_outputFiles = new MaterialArrayList();
            }
            return m_outputFiles;
        }
        #endregion

        #region import finished 的事件处理
        static public void RegisteImportFinishedEvent(ImportMaterialFinishedEventHandler handler)
        {
            // Registering the same handler twice makes it run twice per import, and each
            // unregister call removes one copy.
            ImportMaterialFinished += handler;
        }

        static public void UnRegisteImportFinishedEvent(ImportMaterialFinishedEventHandler handler)
        {
            ImportMaterialFinished -= handler;
        }

        static private void OnImportFinished(ImportFinishedType type)
        {
            // When no handler is registered, the result is dropped.
            if (null != ImportMaterialFinished)
            {
                ImportMaterialFinished(new ImportMaterialFinishedEventArgs(type));
            }
        }
        #endregion
        #endregion
    }
}
