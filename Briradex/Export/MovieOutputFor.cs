/*
 * Public output target: HD is 0, SD 1, WEB 2, and -1 means unknown.
 */
namespace Briradex.Export {
  public enum MovieOutputFor
  {
    MOVEUSEFORUnKnown = -1,
    MOVEUSEFOR_HD = 0,	// HD用画質
    MOVEUSEFOR_SD = 1,	// SD用画質
    MOVEUSEFOR_WEB = 2,	// WEB用画質
  }
}
