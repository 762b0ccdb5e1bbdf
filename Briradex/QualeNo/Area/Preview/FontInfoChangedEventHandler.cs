/*
 * Handler signature for font information changes, with args from Briradex.DataSource.
 */
using Briradex.DataSource;

namespace Briradex.QualeNo.Area.Preview {
  public delegate void FontInfoChangedEventHandler(object sender, FontInfoChangedEventArgs e);
}
