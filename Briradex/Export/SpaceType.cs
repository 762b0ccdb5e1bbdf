/*
 * Size kinds for a space figure: TotolSize 0, UseSize 1, FreeSize 2.
 */
namespace Briradex.Export {
  public enum SpaceType
  {
    TotolSize = 0,
    UseSize,
    FreeSize,
  }
}
