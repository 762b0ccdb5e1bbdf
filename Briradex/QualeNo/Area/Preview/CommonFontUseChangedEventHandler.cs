/*
 * Handler signature for changes to common font use, with args from Briradex.DataSource.
 */
using Briradex.DataSource;

namespace Briradex.QualeNo.Area.Preview {
  public delegate void CommonFontUseChangedEventHandler(object sender, CommonFontUseChangedEventArgs e);
}
