/*
 * Three small argument holders for project events: one carries the LoadHandler for a load in
 * progress, one carries the FacadeException from a failed load, and one carries nothing for
 * project creation. Each value is fixed at construction and exposed read-only. The error holder
 * does not derive from System.EventArgs, unlike the other two.
 */
#region

using Qualeno.DataSource.ProjectData;
using Qualeno.EngineFacade;

#endregion//

namespace PbCore
{
    /// <summary>
    /// Load事件参数
    /// </summary>
    public class ProjectLoadingEventArgs : System.EventArgs
    {
        private LoadHandler m_LoadHandler;

        /// <summary>
        /// 构造函数(ProjectLoadingEventArgs)
        /// </summary>
        public ProjectLoadingEventArgs(LoadHandler loadHandler)
        {
            m_LoadHandler = loadHandler;
        }

        public LoadHandler LoadHandler
        {
            get { return m_LoadHandler; }
        }
    }

    /// <summary>
    /// Load异常事件参数
    /// </summary>
    public class LoadProjectErrorEventArgs
    {
        private FacadeException m_FacadeException;

        /// <summary>
        /// 构造函数(LoadProjectErrorEventArgs)
        /// </summary>
        public LoadProjectErrorEventArgs(FacadeException facadeException)
        {
            m_FacadeException = facadeException;
        }

        public FacadeException FacadeException
        {
            get { return m_FacadeException; }
        }
    }

    /// <summary>
    /// New事件参数
    /// </summary>
    public class CreateProjectEventArgs : System.EventArgs
    {
        /// <summary>
        /// 构造函数(CreateProjectEventArgs)
        /// </summary>
        public CreateProjectEventArgs()
        {
        }
    }
}
