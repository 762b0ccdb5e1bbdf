/*
 * Hosts a native tree window inside WPF and publishes tree selections as TreeItem events.
 * Construction allocates a zeroed creation block. BuildWindowCore marks that block as a tree,
 * creates the window under the WPF parent and adopts the resulting handle. The SelectedItem setter
 * stores the item and synchronously notifies SelectionChanged listeners. Position changes are
 * relayed to the IWindowTreeUpdate attached through AttachWindowHandler, and disposal destroys the
 * window and frees the block.
 */
using System;
using System.Collections.Generic;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using System.Windows;

namespace Qualeno.FileSelect
{
    public class CFileTree : HwndHost
    {
        private const int WM_SETFOCUS = 0x0007;
        private const uint GW_CHILD = 5;

        /// <summary>
        /// Owned native block; freed and set to null by DestroyCreateWindow.
        /// </summary>
        unsafe CCreateWindow* m_TreeWindowCreate = null;
        /// <summary>
        /// Set only after Window_Create succeeds; null before that and after cleanup.
        /// </summary>
        unsafe NativeWindowHandle* m_hWnd = null;
        IWindowTreeUpdate m_pWindowUpdate = null;
        TreeItem m_SelectedItem = null;
        TreeSelectionChangedEventHandler m_handler = null;

        public unsafe CFileTree()
        {
            // Same 12-byte zeroed allocation as the list host; on a null allocation the field
            // stays null.
            CCreateWindow* pCreate = (CCreateWindow*)Module1.@new(12u);
            if (pCreate != null)
            {
                *pCreate = default(CCreateWindow);
            }
            m_TreeWindowCreate = pCreate;
        }

        /// <summary>
        /// Destroys the adopted window, then any handle still in the block, then frees the block.
        /// Nulling each pointer makes repeated calls harmless.
        /// </summary>
        private unsafe void DestroyCreateWindow()
        {
            if (m_hWnd != null)
            {
                Module1.DestroyWindow(m_hWnd);
                m_hWnd = null;
            }
            if (m_TreeWindowCreate != null)
            {
                CCreateWindow* pCreate = m_TreeWindowCreate;
                if (pCreate->m_hWnd != null)
                {
                    Module1.DestroyWindow(pCreate->m_hWnd);
                }
                pCreate->m_hWnd = null;
                Module1.delete(pCreate);
                m_TreeWindowCreate = null;
            }
        }

        public TreeItem SelectedItem
        {
            get { return m_SelectedItem; }
            // Every assignment raises SelectionChanged, including a null or repeated item;
            // handlers finish before the setter returns.
            set
            {
                m_SelectedItem = value;                
                SelectionChangedEventArgsTree e = new SelectionChangedEventArgsTree(value);
                raise_SelectionChanged(this, e);
            }
        }

        public event TreeSelectionChangedEventHandler SelectionChanged
        {
            add { m_handler = (TreeSelectionChangedEventHandler)System.Delegate.Combine(m_handler, value); }
            remove { m_handler = (TreeSelectionChangedEventHandler)System.Delegate.Remove(m_handler, value); }
        }
        
        /// <summary>
        /// If a listener throws, later listeners are skipped and the exception reaches whoever set
        /// SelectedItem.
        /// </summary>
        public void raise_SelectionChanged(object sender, SelectionChangedEventArgsTree e)
        {
            if (null != m_handler) // Is one or more listeners on the list?
            {
                m_handler(sender, e);
            }
        }

        public unsafe NativeWindowHandle* GetFileTreeHwnd()
        {
            return m_hWnd;
        }

        protected override unsafe HandleRef BuildWindowCore(HandleRef hwndParent)
        {
            HandleRef hwndhost = new HandleRef(this, new System.IntPtr(0));

            // Must be set before Window_Create reads the block; CFileList leaves this field at
            // zero from its constructor.
            m_TreeWindowCreate->m_bTree = 1;
            // Nonzero means failure and returns a zero handle without touching m_hWnd. Zero means
            // the block now holds the new window, which is adopted.
            if (0 != Module1.Window_Create(m_TreeWindowCreate, (NativeWindowHandle*)hwndParent.Handle.ToPointer()))
            {
                return hwndhost;
            }
            NativeWindowHandle* hWND = m_TreeWindowCreate->m_hWnd;

            IntPtr ptrHWND = new IntPtr(hWND);

            hwndhost = new HandleRef(this, ptrHWND);

            m_hWnd = hWND;

            return hwndhost;
        }

        protected override unsafe void DestroyWindowCore(HandleRef hwnd)
        {
            Module1.DestroyWindow((NativeWindowHandle*)hwnd.Handle.ToPointer());
        }

        protected override void OnWindowPositionChanged(Rect rcBoundingBox)
        {
            // The handler is notified first, with the bounding box by reference, then the base
            // class repositions the window.
            Fire_WindowChange(ref rcBoundingBox);
            base.OnWindowPositionChanged(rcBoundingBox);
        }

        protected override unsafe IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_SETFOCUS)
            {
                // WM_SETFOCUS sends focus to the hosted window's first child, one level down,
                // whereas CFileList goes two levels down.
                Module1.SetFocus(Module1.GetWindow(m_hWnd, GW_CHILD));
            }
            return base.WndProc(hwnd, msg, wParam, lParam, ref handled);
        }


        /// <summary>
        /// Null is ignored, and a later non-null call replaces the current handler.
        /// </summary>
        public void AttachWindowHandler(IWindowTreeUpdate pWindow)
        {
            if (pWindow != null)
            {
                m_pWindowUpdate = pWindow;
            }
        }

        private void Fire_WindowChange(ref Rect rcBound)
        {
            IWindowTreeUpdate pWindow = m_pWindowUpdate;
            if (pWindow != null)
            {
                pWindow.OnWindowTreePositionChanged(ref rcBound);
            }
        }

        protected override void Dispose(bool bDisposing)
        {
            // Release runs in try so that base.Dispose always follows, with the same bDisposing
            // value.
            if (bDisposing)
            {
                try
                {
                    DestroyCreateWindow();
                }
                    finally
                    {
                        base.Dispose(true);
                    }
            }
            else
            {
                try
                {
                    DestroyCreateWindow();
                }
                finally
                {
                    base.Dispose(false);
                }
            }    

        }
    }
}
