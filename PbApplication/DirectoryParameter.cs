/*
 * Command-line parameter holding a material list. The constructor keeps the caller's ArrayList
 * reference, so later changes to that list show through CommandValue.
 */
using System.Collections;

namespace PbApplication
{
    public class DirectoryParameter : ICommandLineParameter
    {
        ArrayList m_MaterialList;

        public DirectoryParameter(ArrayList materialList)
        {
            this.m_MaterialList = materialList;
        }

        #region ICommandLineParameter Members

        public object CommandValue
        {
            get { return m_MaterialList; }
        }

        #endregion

    }
}
