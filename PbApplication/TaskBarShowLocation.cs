/*
 * Four named edge positions: top, left, right and bottom.
 */
namespace PbApplication
{
    /// <summary>
    /// Members take implicit values 0 to 3 in declared order.
    /// </summary>
    public enum TaskBarShowLocation
    {
        ShowTop,
        ShowLeft,
        ShowRight,
        ShowBottom
    }

}
