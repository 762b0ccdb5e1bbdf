/*
 * Names which startup check an IAppChecker performs, with -1 for unknown and 0 through 8.
 */
using System;

namespace PbApplication {
  [FlagsAttribute]
  public enum CheckerType {
    UnKnown = -1,
    DifferentUserChecker = 0,
    GuestChecker = 1,
    PELVOVANChecker = 2,
    VCExporterChecker = 3,
    VCExporterVersionChecker = 4,
    MakingTimelineChecker = 5,
    WindowScreenChecker = 6,
    SystemDPIChecker = 7,
    MVCLisenceChecker = 8,
  }
}
