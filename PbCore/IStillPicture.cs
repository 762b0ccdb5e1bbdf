using System.Windows;
using PbResource;
using Qualeno.DataSource.ProjectData;

namespace PbCore
{
	/// <summary>
	/// IStillPicture
	/// </summary>
	public interface IStillPicture : IMaterialAdvanceBase, ISamuraiPeopleItem, ISamuraiFailureExtentItem, ISamuraiSmileItem
	{
        /// <summary>
        /// プレビュー用の方向
        /// </summary>
        StillOrientationEnum PreviewStillOrientation
        {
            // The interface reaches ISamuraiItemBase through several parents. C# merges that
            // shared base, so one implementation serves them all.
            get;
            set;
        }

        /// <summary>
        /// プレビューの開時処理
        /// </summary>
        void PreviewStart();

        /// <summary>
        /// プレビューの終時後処理
        /// </summary>
        void PreviewOverReset();

        /// <summary>
        /// プレビューの早送りと巻戻り時処理
        /// </summary>
        void PreviewFFDorREW();

	}
}
