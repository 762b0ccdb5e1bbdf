/*
 * Hands the current project to the external Toronto program by saving it to a temporary project
 * file and starting that program with the file path on its command line. Export in the base class
 * calls BeforeExport, which here always succeeds, then DoExport, then AfterExport. DoExport builds
 * the temporary path, saves the project, optionally strips material nodes from the XML, logs
 * helper events and starts the process. The static path field carries the file between these
 * steps, and AfterExport reports success exactly when that file still exists.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Xml;

namespace Briradex.Export
{
    using PbCore;
    using System.Windows;

    /// <summary>
    /// 刻录光盘方式的Exporter
    /// </summary>
    public class DiscExporter : ExporterBase
    {
        #region Const
        /// <summary>
        /// Switch placed before the quoted project path; with START_PROCESS_ARGUMENT_FORMAT the
        /// arguments become /input "&lt;temp name&gt;.vmp".
        /// </summary>
        private const string COMMAND_CONST_STR = "/input";
        private const string PROJECT_FILE_EXTENSION = ".vmp";
        private const string START_PROCESS_ARGUMENT_FORMAT = "{0} \"{1}\"";
        /// <summary>
        /// DeleteMaterialInfoInProjectFile finds the contents and sceneList elements only if they
        /// are in this XML namespace.
        /// </summary>
        private const string TMP_PRJ_FILE_XML_NAMESPACE = "http://xmlns.sony.net/pelvovan/vcm";
        #endregion

        #region ExporterBase
        /// <summary>
        /// 刻录光盘导出是否可用。
        /// </summary>
        /// <returns>True/False</returns>
        public override bool IsAvailable()
        {
            // An empty or null path short-circuits before File.Exists, so export is offered only
            // when a path is configured and a file is present there.
            if(!string.IsNullOrEmpty(PbCore.PBEnvironment.TorontoPath)
                && File.Exists(PBEnvironment.TorontoPath))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Nothing to prepare, so Export always goes on to SaveExportSetting and DoExport.
        /// </summary>
        protected override ExportResult BeforeExport()
        {
            return ExportResult.ErSucceeded;
        }

        protected override void DoExport()
        {
            //获得临时的工程文件路径
            try
            {
                // GetTempFileName creates an empty .tmp file and returns its name; the project is
                // saved under that name with ".vmp" appended, e.g. tmp1A.tmp.vmp, not into the
                // .tmp file itself.
                m_tmpPrjFilePath = string.Format("{0}{1}", Path.GetTempFileName(), PROJECT_FILE_EXTENSION);
            }
            catch
            {
                // Any failure getting the temporary name shows the launch error and ends DoExport
                // before anything is saved.
                PbMessageBox.ShowStartTorontoErrorInfo(null);
                return;
            }

            //保存临时的工程文件
            if (!PbProjectMgr.SaveTempProject(m_tmpPrjFilePath, false))
            {
                PbMessageBox.ShowStartTorontoErrorInfo(null);
                return;
            }

            //是否输出视频素材
            if (PBEnvironment.WithMaterials == 0)
            {
                // When WithMaterials is 0 the material nodes are removed from the saved file
                // before the program reads it; if that rewrite fails, nothing is launched.
                if(!DeleteMaterialInfoInProjectFile())
                {
                    PbMessageBox.ShowStartTorontoErrorInfo(null);
                    return;
                }
            }

            //启动Toronto应用程序
            PbCore.PbFacadeManager.CreateHelperFacde().SubmitEventEntry(
                (uint)PbCore.HelperLogEntryCategroy.LecCallToronto);

            // The call-Toronto entry is logged before starting; the succeeded entry only when
            // StartToronto returns true.
            bool processResult = StartToronto();
            if (processResult)
            {
                //用户点击开始发布就记为发布成功
                PbCore.PbFacadeManager.CreateHelperFacde().SubmitEventEntry(
                    (uint)PbCore.HelperLogEntryCategroy.LecToTorontoSucceeded);
            }

            if (!processResult)
            {
                try
                {
                    // Removing the file on a failed launch is what makes AfterExport return
                    // ErError; errors from the delete are ignored.
                    File.Delete(m_tmpPrjFilePath);
                }
                catch
                { }
            }
        }

        protected override ExportResult AfterExport()
        {
            // Example: a successful launch leaves tmp1A.tmp.vmp on disk, giving ErSucceeded; a
            // launch that threw had the file deleted, giving ErError.
            return File.Exists(m_tmpPrjFilePath) ? ExportResult.ErSucceeded : ExportResult.ErError;
        }
        #endregion

        #region Private Member
        /// <summary>
        /// 从保存的工程文件中把指定的节点删掉
        /// </summary>
        bool DeleteMaterialInfoInProjectFile()
        {
            XmlDocument document = new XmlDocument();
            // A null resolver keeps Load from fetching external DTDs or entities.
            document.XmlResolver = null;
            bool result = true;
            try
            {
                // The file is loaded and saved at the same path, so it is rewritten in place; an
                // exception from loading, querying or saving yields false.
                document.Load(m_tmpPrjFilePath);

                //构造节点的命名空间
                XmlNamespaceManager manger = new XmlNamespaceManager(document.NameTable);
                manger.AddNamespace("namespaceName", TMP_PRJ_FILE_XML_NAMESPACE);

                //删除contens节点
                XmlNode contentsNode = document.SelectSingleNode(@"//namespaceName:contents", manger);
                // Only the first match of each element is removed, and a missing element is not
                // treated as an error.
                if (contentsNode != null)
                {
                    contentsNode.ParentNode.RemoveChild(contentsNode);
                }

                //删除sceneList节点
                XmlNode sceneListNode = document.SelectSingleNode(@"//namespaceName:sceneList", manger);
                if (sceneListNode != null)
                {
                    sceneListNode.ParentNode.RemoveChild(sceneListNode);
                }

                document.Save(m_tmpPrjFilePath);
            }
            catch
            {
                result = false;
            }            

            return result;
        }

        /// <summary>
        /// 启动Toronto应用程序
        /// </summary>
        bool StartToronto()
        {
            if (!File.Exists(PbCore.PBEnvironment.TorontoPath))
            {
                PbMessageBox.ShowStartTorontoErrorInfo(null);
            }

            // 程序的启动
            Process process = new Process();
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = PbCore.PBEnvironment.TorontoPath;
            startInfo.Arguments = string.Format(
                START_PROCESS_ARGUMENT_FORMAT,
                COMMAND_CONST_STR,
                m_tmpPrjFilePath);

            // With shell execute off, FileName is started directly as an executable.
            startInfo.UseShellExecute = false;

            process.StartInfo = startInfo;

            bool result = true;
            try
            {
                if (!process.Start())
                {
                    PbMessageBox.ShowStartTorontoErrorInfo(null);
                }
            }
            catch (Exception)
            {
                // Only an exception from Start sets the result to false, which is the case
                // DoExport cleans up after.
                result = false;
            }

            return result;
        }
        #endregion

        #region Private Member
        /// <summary>
        /// Static, so every DiscExporter instance shares the path of the most recent export's
        /// temporary file.
        /// </summary>
        static string m_tmpPrjFilePath;
        #endregion

    }
}
