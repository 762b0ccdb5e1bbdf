/*
 * Contract for examining a dragged data object held in DropData, classifying it as a
 * DragDropFileType and collecting material, project or music files from it.
 */
using System.Windows;

namespace PbCore
{
	public interface IDragDropFileCollector
	{
		MaterialArrayList CollectMaterialFiles();

		MaterialArrayList CollectFirstMaterialFile();

		string CollectProjectFile();

		string CollectMusicFile();

        bool IsFileDrop
        {
            get;
        }

        bool IsFolderDrop
        {
            get;
        }

		void CheckDropFileType();

		bool CheckDragDataIsMaterial();

		DragDropFileType DragDropFileType
		{
			get;
		}

		IDataObject DropData
		{
			get;
			set;
		}

		MaterialAdvanceBase FirstDragData
		{
			get;
		}
	}
}
