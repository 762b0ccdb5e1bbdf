using System.Windows;

namespace PbCore
{
    /// <summary>
    /// IMaterialTrayUI
    /// </summary>
	public interface IMaterialTrayUI
	{
        /// <summary>
        /// アイテム件数
        /// </summary>
		int ItemsCount
		{
			// ItemsCount has a setter, so the count is stored rather than computed from the items.
			get;
			set;
		}

        /// <summary>
        /// 素材選択チェンジ
        /// </summary>
        void OnMaterialSelectedChanged();
	}
}
