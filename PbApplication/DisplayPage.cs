/*
 * Analysis pages as single bits from 0x08 to 0x40; All is -1, whose bits are all set.
 */
namespace PbApplication {
  public enum DisplayPage {
    All = -1,
    GroupInfoAnalysis = 0x08,
    AnimationAnalysis = 0x10,
    StillPictureAnalysis = 0x20,
    MusicAnalysis = 0x40
  }
}
