/*
 * Two small implementations of PbCore interfaces. InputParameter returns a list of input files as
 * its command-line value, and VCExporterChecker reports whether an exporter path is configured in
 * PBEnvironment.
 */
using System.Collections;
using PbCore;

namespace PbApplication
{
    public class InputParameter : ICommandLineParameter
    {
        ArrayList m_fileList;

        public InputParameter(ArrayList fileList)
        {
            // Keeps a reference to the caller's ArrayList, so later changes to that list show
            // through CommandValue.
            m_fileList = fileList;
        }

        public object CommandValue
        {
            get { return m_fileList; }
        }
    }

    public class VCExporterChecker : IAppChecker
    {
        #region IAppChecker メンバ

        public bool Check()
        {
            return CheckVCEExist();
        }

        public CheckerType CheckerType
        {
            get { return CheckerType.VCExporterChecker; }
        }

        #endregion

        private bool CheckVCEExist()
        {
            // Only checks that a path string is configured. It does not check whether a file
            // exists at that path.
            if (string.IsNullOrEmpty(PbCore.PBEnvironment.VCExporterPath))
                return false;

            return true;
        }
    }
}
