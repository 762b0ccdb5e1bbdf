namespace PbApplication {
  /// <summary>
  /// A struct, so a default instance has a null FileName and IsDeleteProject false.
  /// </summary>
  public struct TempProjectParameterArgs {
    /// <summary>
    /// インポートするファイル名
    /// </summary>
    public string FileName;

    /// <summary>
    /// 取込んだ後、プロジェクトを削除する
    /// </summary>
    public bool IsDeleteProject;
  }
}
