using System;
using System.Windows;
using System.Windows.Media.Effects;
using System.Windows.Controls;
using System.Windows.Documents;

using PbCore;
using PbResource;
using PbControls;

namespace Briradex.QualeNo.Area.Preview
{
	/// <summary>
	/// AddMaterialEventArgs は AddMaterialの Eventargです。
	/// </summary>
	public class AddMaterialEventArgs : EventArgs
	{
		#region メンバー
		/// <summary>
		/// 素材リスト
		/// </summary>
		private MaterialArrayList _materialList = null;

		/// <summary>
		/// ストーリーボードのリストアイテム
		/// </summary>
		private StoryBoardListViewItem _listItem = null;
		#endregion

		#region コンストラクタ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="materialList">素材データ</param>
		/// <param name="listItem">ストーリすーボードのリストデータ情報</param>
		public AddMaterialEventArgs(MaterialArrayList materialList, StoryBoardListViewItem listItem)
		{
			// Both values are stored as given, with no null check. The args are read-only
			// afterwards, so every handler sees the same list and item.
			_materialList = materialList;
			_listItem = listItem;
		}

		#endregion

		#region プロパティ

		/// <summary>
		/// 素材リストのプロパティ
		/// </summary>
		public MaterialArrayList MaterialList
		{
			get
			{
				return _materialList;
			}
		}

		/// <summary>
		/// ストーリーボードのリストアイテム
		/// </summary>
		public StoryBoardListViewItem ListItem
		{
			get
			{
				return _listItem;
			}
		}
		#endregion
	}
}
