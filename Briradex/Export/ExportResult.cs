/*
 * Outcome codes for an export: -1 error, 0 success, 1 canceled.
 */
namespace Briradex.Export {
  public enum ExportResult {
    ErError = -1,
    ErSucceeded = 0,
    ErCanceled,
  }
}
