/// <summary>
/// Callback that receives a list host's new bounds, passed by reference.
/// </summary>
public interface IWindowListUpdate
{
    void OnWindowListPositionChanged(ref System.Windows.Rect rcList);
}
