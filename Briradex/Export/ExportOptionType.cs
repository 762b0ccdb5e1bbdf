/*
 * Export destinations: file is 0, web upload 1, disc 2, and -1 means unknown.
 */
namespace Briradex.Export {
  public enum ExportOptionType
  {
    EotUnknown = -1,
    EotExportFile = 0,
    EotWebUpload,
    EotExportToDisc
  }
}
