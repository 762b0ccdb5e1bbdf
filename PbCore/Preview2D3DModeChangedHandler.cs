namespace PbCore
{
    /// <summary>
    /// The preview switched between 2D and 3D
    /// </summary>
    public delegate void Preview2D3DModeChangedHandler();
}
