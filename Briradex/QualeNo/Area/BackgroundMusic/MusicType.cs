/*
 * Three music origins numbered 0 to 2, with DefaultMusic as the value an unset variable holds.
 */
using System.Windows;

namespace Briradex.QualeNo.Area.BackgroundMusic {
  // ****************************************
  // MusicType
  public enum MusicType {
    DefaultMusic = 0,		// ユーザーが選択してないデフォルトの楽曲
    RecommendedMusic,		// 選択した推薦楽曲
    SelectedMusic,			// ユーザーが選択した楽曲
  }
}
