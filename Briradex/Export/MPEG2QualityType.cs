/*
 * Quality choices where -1 marks unknown and 9M, 6M and 3M take 0, 1 and 2.
 */
namespace Briradex.Export {
  public enum MPEG2QualityType
  {
    MPEG2QualityUnknown = -1,
    MPEG2Quality_9M,
    MPEG2Quality_6M,
    MPEG2Quality_3M,
  }
}
