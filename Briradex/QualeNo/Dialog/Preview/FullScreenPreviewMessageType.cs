/*
 * Message kinds for full-screen preview, with None at zero as the default.
 */
namespace Briradex.QualeNo.Dialog.Preview {
  public enum FullScreenPreviewMessageType {
    None = 0,
    LocationErrorInfo,
    Preview3DExitInfo
  }
}
