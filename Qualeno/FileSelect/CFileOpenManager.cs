/*
 * Owns the tree and list hosts plus a native options object, and routes native callbacks among
 * them. Native code reports list selection, double-click and tree selection through
 * IFileOpenManagerUpdate. Each callback copies the wide string into a .NET string and assigns it
 * to the matching host property, which raises that host's event. Rectangles reported through
 * IWindowTreeUpdate and IWindowListUpdate are forwarded to the options object.
 */
using System;
using System.IO;
using System.Windows;

namespace Qualeno.FileSelect
{
    public sealed partial class CFileOpenManager : ICFileOpenManager, IFileOpenManagerUpdate, IWindowTreeUpdate, IWindowListUpdate, IDisposable
    {
        CFileTree m_FileTree = null;
        CFileList m_FileList = null;
        unsafe CFileSelectOpetion* m_pFileSelectOpetion = null;
        unsafe NativeWindowHandle* m_TreeHwnd = null;
        unsafe NativeWindowHandle* m_ListHwnd = null;

        public unsafe CFileOpenManager()
        {
            // The error handler is process-wide; only the manager that finds it null creates it
            // and subscribes OnErrorRaise, and later managers reuse it.
            if (null == GlobalObjects.g_MusicHandler)
            {
                GlobalObjects.g_MusicHandler = new ErrorNotifyHandler();
                GlobalObjects.g_MusicHandler.OnErrorHandler += new ErrorHandler(OnErrorRaise);
                GlobalObjects.g_MusicParam = new ErrorEventArgs();
            }

            // Constructs the options object in place in 64 bytes. If construction throws, the raw
            // block is freed before rethrowing. A null allocation leaves the field null, which
            // turns the rectangle callbacks into no-ops.
            CFileSelectOpetion* pFileSelectOpetion = (CFileSelectOpetion*)Module1.@new(64u);
            if (pFileSelectOpetion != null)
            {
                try
                {
                    pFileSelectOpetion = Module1.FileSelectOpetion_Construct(pFileSelectOpetion);
                }
                catch
                {
                    Module1.delete(pFileSelectOpetion);
                    throw;
                }
            }
            m_pFileSelectOpetion = pFileSelectOpetion;

            m_FileTree = new CFileTree();
            m_FileList = new CFileList();
        }

        ~CFileOpenManager()
        {
            Dispose(false);
        }

        public CFileTree FileTree
        {
            get { return m_FileTree; }            
        }

        public CFileList FileList
        {
            get { return m_FileList; }
        }

        public void SearchFile()
        {
        }

        public unsafe void OnChangeSelectedItemList(NativeWideString* strSelectedItem)
        {
            if (null != m_FileList)
            {
                // new string copies the characters up to the terminating null, so the native
                // string may be released after this returns.
                m_FileList.SelectedItem = new string(Module1.c_str(strSelectedItem));
            }
        }

        public unsafe void OnDoubleClickItemList(NativeWideString* strSelectedItem)
        {
            if (null != m_FileList)
            {
                m_FileList.DoubleClickItem = new string(Module1.c_str(strSelectedItem));
            }
        }

        public unsafe void OnChangeSelectedItemTree(NativeWideString* strSelectedItem, HICON__* hIcon)
        {
            if (null != m_FileList)
            {  
                TreeItem treeItem;
				// The icon handle is wrapped, not duplicated, so listeners receive the same native
				// handle.
				IntPtr iconHandle = new IntPtr(hIcon);

                treeItem = new TreeItem(new string(Module1.c_str(strSelectedItem)), iconHandle);
                m_FileTree.SelectedItem = treeItem;
            }
        }

        public unsafe void OnWindowListPositionChanged(ref Rect rcList)
        {
            CFileSelectOpetion* pFileSelectOpetion = m_pFileSelectOpetion;
            if (pFileSelectOpetion != null)
            {
                Module1.FileSelectOpetion_SetListRect(pFileSelectOpetion, ref rcList);
            }    
        }

        public unsafe void OnWindowTreePositionChanged(ref Rect rcTree)
        {
            CFileSelectOpetion* pFileSelectOpetion = m_pFileSelectOpetion;
            if (pFileSelectOpetion != null)
            {
                Module1.FileSelectOpetion_SetTreeRect(pFileSelectOpetion, ref rcTree);
            }
        }

        private void OnErrorRaise(object sender, IErrorEventArgs Param)
        {
        }

        protected void Dispose(bool bDisposing)
        {
            DestroyCreateWindow();
        }

        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization stops the finalizer from running Dispose(false) a second
            // time.
            System.GC.SuppressFinalize(this);
        }
    }
}
