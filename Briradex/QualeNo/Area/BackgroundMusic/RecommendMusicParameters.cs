
/*
 * Value type pairing a recommended BgmListItem with a thumbnail file path, copied by value on
 * assignment.
 */
namespace Briradex.QualeNo.Area.BackgroundMusic {
  // ****************************************
  // RecommendMusicParameters
  public struct RecommendMusicParameters {
    public BgmListItem recommendMusic; // 推薦音楽の情報
    public string thumbnailPath; // サムネイル番号（ファイルのフルパス）
  }
}
