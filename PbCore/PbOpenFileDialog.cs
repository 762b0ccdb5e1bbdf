/*
 * Collects dialog options in properties and passes them to the helper facade's open-file dialog in
 * Show. The returned paths become a MaterialArrayList of full paths. Show reports Cancel when the
 * facade returns null and OK otherwise.
 */
using System;
using System.Collections.Generic;
using Qualeno.DataSource.ProjectData;

using Qualeno.HelperFacade;
namespace PbCore
{
    class PbOpenFileDialog : IOpenFileDialog
    {
        #region IOpenFileDialog Members
        /// <summary>
        /// Stays null until the first successful Show. A cancelled Show leaves the list from the
        /// previous success in place.
        /// </summary>
        private MaterialArrayList m_fileNames;
        public MaterialArrayList FileNames
        {
            get { return m_fileNames; }
        }

        private string m_title = string.Empty;
        public string Title
        {
            get
            {
                return m_title;
            }
            set
            {
                m_title = value;
            }
        }

        private IntPtr m_hwnd = IntPtr.Zero;
        public IntPtr HWnd
        {
            get
            {
                return m_hwnd;
            }
            set
            {
                m_hwnd = value;
            }
        }

        private string m_InitialDirectory = string.Empty;
        public string InitialDirectory
        {
            get
            {
                return m_InitialDirectory;
            }
            set
            {
                m_InitialDirectory = value;
            }
        }

        private string m_Filter = string.Empty;
        public string Filter
        {
            get
            {
                return m_Filter;
            }
            set
            {
                m_Filter = value;
            }
        }

        private bool m_Multiselect = false;
        public bool Multiselect
        {
            get
            {
                return m_Multiselect;
            }
            set
            {
                m_Multiselect = value;
            }
        }

        public VistaFileDialogResualt Show()
        {
            FileDialogOption opt = new FileDialogOption();
            opt.Filter = Filter;
            opt.InitDir = InitialDirectory;
            opt.Title = Title;
            opt.hWnd = HWnd;
            opt.MutiSelect = Multiselect;
            System.Collections.IList list = PbFacadeManager.CreateHelperFacde().OpenFileDialog(opt);
            if (list == null)
            {
                return VistaFileDialogResualt.Cancel;
            }
            else
            {
                // A non-null but empty list still counts as OK and yields an empty FileNames.
                BuildFileName(list);
                return VistaFileDialogResualt.OK;
            }
        }

        private void BuildFileName(System.Collections.IList fileList)
        {
            m_fileNames = new MaterialArrayList();
            for (int i = 0; i < fileList.Count; i++)
            {
                // GetFullPath resolves relative entries against the current directory. ToString is
                // called on each entry, so a null entry throws.
                m_fileNames.Add(System.IO.Path.GetFullPath(fileList[i].ToString()));
            }
        }
        #endregion
    }
}
