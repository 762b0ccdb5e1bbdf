/*
 * Quality choices where -1 marks unknown and 24M, 16M and 9M take 0, 1 and 2.
 */
namespace Briradex.Export {
  public enum AVCHDQualityType
  {
    AVCHDQualityUnknown = -1,
    AVCHDQuality_24M,
    AVCHDQuality_16M,
    AVCHDQuality_9M,
  }
}
