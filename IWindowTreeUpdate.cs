/*
 * Callback that receives a tree host's new bounds, passed by reference.
 */
using System.Windows;

public interface IWindowTreeUpdate
{
    void OnWindowTreePositionChanged(ref Rect rcTree);
}
