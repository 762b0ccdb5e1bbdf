/*
 * Public surface of the file-open manager: the tree and list hosts, plus directory, filter, search
 * and folder operations. DoubleClickEventHandler reuses SelectionChangedEventArgs, so double-click
 * listeners read SelectedItem.
 */
using System;

namespace Qualeno.FileSelect
{
    public delegate void DoubleClickEventHandler(object sender, SelectionChangedEventArgs e);
    public interface ICFileOpenManager
    {
        CFileTree FileTree
        {
            get;
        }
        CFileList FileList
        {
            get;
        }

        void SearchFile();
        void ChangeDirectory(IntPtr pidl);
        void ChangeDirectory(string path);
        void ChangeFileFilter(string flterString);
        void LoadFileOpenManager(String initDirectory, String initFilterString);
        void SelectFolder();
        void SetTreeBackground(System.ValueType color);
    };
}
