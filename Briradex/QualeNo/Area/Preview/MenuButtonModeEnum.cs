/*
 * Menu button styles with explicit values: split 0, dropdown 1, plain button 2.
 */
namespace Briradex.QualeNo.Area.Preview {
  public enum MenuButtonModeEnum {
    SplitButton = 0,
    DropdownButton = 1,
    Button = 2,
  }
}
