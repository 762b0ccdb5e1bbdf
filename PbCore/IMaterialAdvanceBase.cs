using System;
using System.Windows;
using System.Windows.Media;
using System.Collections;

using HELPER = Qualeno.HelperFacade.HelperFacade;

using Qualeno.HelperFacade;
using Qualeno.DataSource.ProjectData;
using PbResource;



namespace PbCore
{
    /// <summary>
    /// IMaterialAdvanceBase
    /// </summary>
    public interface IMaterialAdvanceBase : IMaterial, IPresentationTimeTarget, ISamuraiItemBase
    {
        /// <summary>
        /// 優先度ボタンを表示する
        /// </summary>
        Visibility ShowSelectPriority
            {
                get;
                set;
            }
        /// <summary>
        /// 素材
        /// </summary>
        IMaterial Material
            {
                // Read-only, so callers cannot replace the wrapped material through this
                // interface.
                get;
            }
        /// <summary>
        /// 画像
        /// </summary>
        ImageSource ImageSource
        {
            get;
            set;
        }

        /// <summary>
        /// 画像のファイル名
        /// </summary>
        String ShortFileName
        {
            get;
        }

        /// <summary>
        /// 画像の幅
        /// </summary>
        Double ImageWidth
        {
            get;
        }

        /// <summary>
        /// 画像の高さ
        /// </summary>
        Double ImageHeight
        {
            get;
        }

        /// <summary>
        /// ThumbnailImage
        /// </summary>
        IThumbnailImage ThumbnailImage
        {
            get;
            set;
        }

        /// <summary>
        /// TempPriorityArray
        /// </summary>
        ArrayList TempPriorityArray
        {
            get;
            // The whole list can be swapped, and it is untyped, so readers must not assume what it
            // holds.
            set;
        }

        /// <summary>
        /// ExpandInsertIndex
        /// </summary>
        Int32 ExpandInsertIndex
        {
            get;
            set;
        }

        /// <summary>
        /// RecorderTicks
        /// </summary>
        Int64 RecorderTicks
        {
            get;
        }
        /// <summary>
        /// PrioritySortPath
        /// </summary>
        int PrioritySortPath
        {
            get;
        }

        Double Size
        {
            get;
        }

        void ReleaseFacadeMaterial();

        /// <summary>
        /// False while the file's drive or network folder cannot be reached
        /// </summary>
        Boolean IsAvailablePath
        {
            // Settable, so the flag holds whatever was last stored until someone sets it again.
            get;
            set;
        }

        /// <summary>
        /// True for a material of the browsing pool (not of the project)
        /// </summary>
        Boolean IsIexploreMaterial
        {
            // Has no setter, so callers cannot move a material between the pool and the project
            // through this interface.
            get;
        }

        /// <summary>
        /// The priority marks saved with the project (frames of a video; 0 for a marked still)
        /// </summary>
        IList PriorityList
        {
            get;
            // The whole list can be replaced. The entries are the marks as saved with the project.
            set;
        }
    }
}
