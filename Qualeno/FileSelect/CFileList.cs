/*
 * Hosts a native list window inside WPF and turns the list notifications pushed into it into .NET
 * events. The constructor allocates a zeroed native creation block. BuildWindowCore hands that
 * block and the parent handle to Window_Create, then adopts the handle written into it. The
 * SelectedItem and DoubleClickItem setters store the text and raise their events synchronously.
 * Layout changes go to the IWindowListUpdate attached through AttachWindowHandler, and Dispose
 * frees the window and the creation block.
 */
using System;
using System.Collections.Generic;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using System.Windows;


namespace Qualeno.FileSelect
{
    public class CFileList : HwndHost
    {
        private const int WM_SETFOCUS = 0x0007;
        private const uint GW_CHILD = 5;

        /// <summary>
        /// Native creation block owned by this instance; Window_Create fills its m_hWnd, and
        /// DestroyCreateWindow frees it and sets this field to null.
        /// </summary>
        unsafe CCreateWindow* m_ListWindowCreate = null;
        /// <summary>
        /// Null until a build succeeds, and null again after DestroyCreateWindow.
        /// </summary>
        unsafe NativeWindowHandle* m_hWnd = null;
        string m_SelectedItem = String.Empty;
        SelectionChangedEventHandler m_handler = null;
        string m_DoubleClickItem = String.Empty;
        DoubleClickEventHandler m_hDoubleClick = null;

        IWindowListUpdate m_pWindowUpdate = null;

        public unsafe CFileList()
        {
            // Allocates 12 bytes and zero-initialises them as a CCreateWindow; a null allocation
            // leaves the field null.
            CCreateWindow* pCreate = (CCreateWindow*)Module1.@new(12u);
            if (pCreate != null)
            {
                *pCreate = default(CCreateWindow);
            }
            m_ListWindowCreate = pCreate;
        }

        /// <summary>
        /// Releases in a fixed order: the adopted window, then any window still recorded in the
        /// block, then the block itself. Each pointer is nulled after use, so a second call does
        /// nothing.
        /// </summary>
        private unsafe void DestroyCreateWindow()
        {
            if (m_hWnd != null)
            {
                Module1.DestroyWindow(m_hWnd);
                m_hWnd = null;
            }
            if(m_ListWindowCreate != null)
            {
                CCreateWindow* pCreate = m_ListWindowCreate;
                if (pCreate->m_hWnd != null)
                {
                    Module1.DestroyWindow(pCreate->m_hWnd);
                }
                pCreate->m_hWnd = null;
                Module1.delete(pCreate);
                m_ListWindowCreate = null;
            }
        }

        public string SelectedItem
        {
            get { return m_SelectedItem; }
            // Raises SelectionChanged on every assignment, even if the value is unchanged;
            // listeners run on the caller's thread before the setter returns.
            set
            {
                m_SelectedItem = value;
                SelectionChangedEventArgs e = new SelectionChangedEventArgs(value);
                raise_SelectionChanged(this, e);
            }
        }

        public event SelectionChangedEventHandler SelectionChanged
        {
            add { m_handler = (SelectionChangedEventHandler)System.Delegate.Combine(m_handler, value); }
            remove { m_handler = (SelectionChangedEventHandler)System.Delegate.Remove(m_handler, value); }
        }

        /// <summary>
        /// Runs listeners in subscription order; an exception from one skips the rest and
        /// propagates to the setter's caller.
        /// </summary>
        public void raise_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (null != m_handler) // Is one or more listeners on the list?
            {
                m_handler(sender, e);
            }
        }

        public string DoubleClickItem
        {
            get { return m_DoubleClickItem; }
            set
            {
                m_DoubleClickItem = value;
                SelectionChangedEventArgs e = new SelectionChangedEventArgs(value);
                raise_DoubleClickChanged(this, e);
            }
        }

        public event DoubleClickEventHandler DoubleClickChanged
        {
            add { m_hDoubleClick = (DoubleClickEventHandler)System.Delegate.Combine(m_hDoubleClick, value); }
            remove { m_hDoubleClick = (DoubleClickEventHandler)System.Delegate.Remove(m_hDoubleClick, value); }
        }

        public void raise_DoubleClickChanged(object sender, SelectionChangedEventArgs e)
        {
            if (null != m_hDoubleClick) // Is one or more listeners on the list?
            {
                m_hDoubleClick(sender, e);
            }
        }

        public unsafe NativeWindowHandle* GetFileListHwnd()
        {
            return m_hWnd;
        }

        /// <summary>
        /// A null argument is ignored, so passing null cannot detach a handler; a later non-null
        /// call replaces the previous one.
        /// </summary>
        public void AttachWindowHandler(IWindowListUpdate pWindow)
        {
            if(pWindow != null)
            {
                m_pWindowUpdate = pWindow;
            }
        }

        protected override unsafe HandleRef BuildWindowCore(HandleRef hwndParent)
        {

            HandleRef hwndhost = new HandleRef(this, new IntPtr(0));

            // A nonzero result counts as failure: the host gets a zero handle and m_hWnd stays as
            // it was. On zero, the handle from the creation block becomes both the hosted window
            // and m_hWnd.
            if (0 != Module1.Window_Create(m_ListWindowCreate, (NativeWindowHandle*)hwndParent.Handle.ToPointer()))
            {
                return hwndhost;
            }
            NativeWindowHandle* hWND = m_ListWindowCreate->m_hWnd;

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
            // The attached handler sees the new bounds before the base class applies them.
            Fire_WindowChange(ref rcBoundingBox);
            base.OnWindowPositionChanged(rcBoundingBox);
        }

        protected override unsafe IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {            
             // WM_SETFOCUS moves focus two levels down, to the first child of the hosted window's
             // first child; the message still reaches the base handler.
             if (msg == WM_SETFOCUS)
             {
                 Module1.SetFocus(Module1.GetWindow(Module1.GetWindow(m_hWnd, GW_CHILD), GW_CHILD));
             }
             return base.WndProc(hwnd, msg, wParam, lParam, ref handled);
        }

        private void Fire_WindowChange(ref Rect rcBound)
        {
            IWindowListUpdate pHandle = m_pWindowUpdate;
            if (pHandle != null)
            {
                pHandle.OnWindowListPositionChanged(ref rcBound);
            }
        }

        protected override void Dispose(bool bDisposing)
        {
            // Both branches release the same way; finally ensures the base HwndHost disposal runs
            // even if the release throws.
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
