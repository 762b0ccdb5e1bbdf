/*
 * Handler signature for font setting events, taking FontSettingEvevtArgs from Briradex.DataSource.
 */
using Briradex.DataSource;

namespace Briradex.QualeNo.Area.Preview {
  public delegate void FontSettingEventHander(object sender, FontSettingEvevtArgs e);
}
