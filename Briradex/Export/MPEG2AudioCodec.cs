namespace Briradex.Export {
	/// <summary>
	/// AUTO is 0, so a default-initialized codec is AUTO; the others run from 1 to 3.
	/// </summary>
	internal enum   MPEG2AudioCodec {
		AUTO = 0,	/// 自動
		MP2,		/// CP2出力
		AC3_2CH,	/// 2ch出力
		AC3_5_1CH	/// 5.1入力
	}
}
