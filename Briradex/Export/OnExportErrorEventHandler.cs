/*
 * Handler signature for export error notifications, taking a sender and plain EventArgs.
 */
using System;

namespace Briradex.Export {
  public delegate void OnExportErrorEventHandler(object sender, EventArgs e);
}
