using System;

using Qualeno.HelperFacade;
using Qualeno.DataSource.ProjectData;
using Qualeno.DataSource.TemplateData;

using HELPER = Qualeno.HelperFacade.HelperFacade;

using PbResource;

namespace PbCore
{
	/// <summary>
	/// ISwitchSourceItem
	/// </summary>

	public interface ISwitchSourceItem
	{
		/// <summary>
		/// タイトル
		/// </summary>
		ITitle Title
		{
			get;
		}

        /// <summary>
        /// ファイルの順番
        /// </summary>
        int CopyIndex
        {
            // Position of the file among the copies, as an index.
            get;
        }

		/// <summary>
		///  素材のファイル名
		/// </summary>
		string FileName
		{
			get;
		}

		/// <summary>
		///  写真の方向（スチルのみ）
		/// </summary>
		StillOrientationEnum StillOrientation
		{
			// Only meaningful for stills. Video and animation items have no orientation to give.
			get;
		}

        /// <summary>
        /// SBS 3Dの情報
        /// </summary>
        TreeDStructureInfoEnum SBSTreeDStructure
		{
            get;
		}

		/// <summary>
		///  開始フレーム　（動画・アニメーションのみ）
		/// </summary>
		UInt64 StartFrame
		{
			// Frame and point are only meaningful for video and animation. Both are unsigned, so
			// they are never negative.
			get;
		}

		/// <summary>
		///  開始Point　（動画・アニメーションのみ）
		/// </summary>
		UInt64 StartPoint
		{
			get;
		}
	}
}
