/*
 * Handler signature for export success notifications, taking a sender and plain EventArgs.
 */
using System;

namespace Briradex.Export {
  public delegate void OnExportSucceedEventHandler(object sender, EventArgs e);
}
