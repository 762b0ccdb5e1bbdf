using System.Collections.Generic;
using Qualeno.DataSource.ProjectData;

namespace PbCore
{
    /// <summary>
    /// Gets the tray pictures of the listed materials in the background, one TaskWorking
    /// (AttachImageTaskWorkingEventArgs) per material
    /// </summary>
    public class AttachImageTaskCommand : TaskCommandBase
    {
        #region Fields

        private List<IMaterialAdvanceBase> m_AttachImageMaterialList = new List<IMaterialAdvanceBase>();

        #endregion

        #region Constructor

        public AttachImageTaskCommand()
            : base()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// The materials whose pictures are wanted
        /// </summary>
        public List<IMaterialAdvanceBase> AttachImageMaterialList
        {
            get { return m_AttachImageMaterialList; }
        }

        #endregion

        #region TaskCommandBase Members

        public override event TaskWorkingEventHandler TaskWorking;

        protected override void Run()
        {
            // Iterates a copy, so the list may change while the task runs without breaking the
            // loop. Materials added during the run are not seen.
            foreach (IMaterialAdvanceBase material in m_AttachImageMaterialList.ToArray())
            {
                // Checked before each material, so a stop takes effect between pictures, never in
                // the middle of one.
                if (!CheckContinue())
                {
                    return;
                }
                // Videos and their parts take the picture at their start frame. Other materials
                // use the default picture.
                IThumbnailImage image = material is IAnimation
                    ? GetThumbnailWithAnimation((IAnimation)material)
                    : PbMaterialMgr.AttachImageNotInCollection(material);
                OnAttachImageWorking(new AttachImageTaskWorkingEventArgs(material, image));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The picture of a video (or of a part of it): its first frame
        /// </summary>
        protected virtual IThumbnailImage GetThumbnailWithAnimation(IAnimation material)
        {
            return PbMaterialMgr.AttachImageNotInCollection(material, material.StartFrame);
        }

        protected virtual void OnAttachImageWorking(AttachImageTaskWorkingEventArgs e)
        {
            // The handler is copied to a local first, so a handler removed between the check and
            // the call cannot cause a call through null.
            TaskWorkingEventHandler handler = TaskWorking;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion
    }
}
