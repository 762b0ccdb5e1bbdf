/*
 * Command-line option kinds from Material at 0 to ShopDemo at 7, with -1 for unknown.
 */
using System;

namespace PbApplication {
  [ Flags ]
  public enum CommandOption {
    UnKnown = -1,
    Material = 0,
    Directory,
    Project,
    Input,
    Quit,
    TempProject,
    DeleteProject,
    ShopDemo
  }
}
