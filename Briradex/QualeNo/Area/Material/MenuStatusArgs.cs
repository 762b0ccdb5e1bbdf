using System.Windows;

namespace Briradex.QualeNo.Area.Material
{
    /// <summary>
    /// Menu status event argument.
    /// </summary>
    public class MenuStatusArgs : RoutedEventArgs
    {

        /// <summary>
        /// Every flag starts false and stays false until the raiser sets it.
        /// </summary>
        private bool previewEnable;
        private bool extendMoreMenuEnable;
        private bool closeMoreMenuEnable;
        /// <summary>
        /// These two fields back SetTo3DEnable and SetTo3DChecked; the field names differ from the
        /// property names.
        /// </summary>
        private bool setTo3DMenuEnable;
        private bool setTo3DmenuChecked;
        private bool menuExtendShowEnable;

        /// <summary>
        /// Rotate, rotate minus and delete flags are independent of the menu flags above; nothing
        /// here keeps them consistent.
        /// </summary>
        private bool rotateEnable;
        private bool rotateMinusEnable;
        private bool deleteMaterialEnable;
        
        /// <summary>
        /// perview enable/false
        /// </summary>
        public bool PreviewEnable 
        {
            get { return previewEnable; }
            set { previewEnable = value; }
        }
        /// <summary>
        /// extend more material menu enable/false 
        /// </summary>
        public bool ExtendMoreMenuEnable
        {
            get { return extendMoreMenuEnable; }
            set { extendMoreMenuEnable = value; }
        }
        /// <summary>
        /// show more material menu enable/false
        /// </summary>
        public bool CloseMoreMenuEnable
        {
            get { return closeMoreMenuEnable; }
            set { closeMoreMenuEnable = value; }
        }
        /// <summary>
        /// perview more material menu enable/false 
        /// </summary>
        public bool MenuExtendShowEnable
        {
            get { return menuExtendShowEnable; }
            set { menuExtendShowEnable = value; }
        }
        /// <summary>
        /// set 3D user's texture enable/false
        /// </summary> 
        public bool SetTo3DEnable
        {
            get { return setTo3DMenuEnable; }
            set { setTo3DMenuEnable = value; }
        }
        /// <summary>
        /// set 3D user's texture checked status
        /// </summary>
        public bool SetTo3DChecked
        {
            get { return setTo3DmenuChecked; }
            set { setTo3DmenuChecked = value; }
        }
        /// <summary>
        /// rotate enable/false
        /// </summary> 
        public bool RotateEnable
        {
            get { return rotateEnable; }
            set { rotateEnable = value; }
        }
        /// <summary>
        /// rotate minus enable/false
        /// </summary> 
        public bool RotateMinusEnable
        {
            get { return rotateMinusEnable; }
            set { rotateMinusEnable = value; }
        }

        /// <summary>
        /// delete material enable/false
        /// </summary>
        public bool DeleteMaterialEnable
        {
            get { return deleteMaterialEnable; }
            set { deleteMaterialEnable = value; }
        }
    }
}
