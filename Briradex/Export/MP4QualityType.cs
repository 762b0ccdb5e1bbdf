/*
 * MP4 quality choices: -1 is unknown, then eight values from MP4Quality_15M at 0 to
 * MP4Quality_M384_15 at 7.
 */
namespace Briradex.Export {
  public enum MP4QualityType
  {
    MP4QualityUnknown = -1,
    MP4Quality_15M,
    MP4Quality_9M,
    MP4Quality_3M,
    MP4Quality_768_30,/* V1.1.0########################################*/
    MP4Quality_384_30,
    MP4Quality_384_15,
    MP4Quality_M768_30,
    MP4Quality_M384_15,
  }
}
