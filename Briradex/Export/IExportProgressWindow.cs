namespace Briradex.Export {
  /// <summary>
  /// Cancel is found by asking IsStopExportingFile rather than through an event; only finishing
  /// raises an event.
  /// </summary>
  public interface IExportProgressWindow {
    /// <summary>
    /// ムービーの変換が終了したときに発行するイベント
    /// </summary>
    event ExportProgressFinishedEventHandler ExportFinishedEvent;

    /// <summary>
    /// 変換のキャンセルボタン押された事を判断
    /// </summary>
    /// <returns>
    ///     true   -> 変換をキャンセルする
    ///     false  -> 変換を続ける
    /// </returns>
    bool IsStopExportingFile();

    /// <summary>
    /// ReportProgress関数が正常に終わり、ウィンドゥを閉じる
    /// </summary>
    void CloseWindow();
  }
}
