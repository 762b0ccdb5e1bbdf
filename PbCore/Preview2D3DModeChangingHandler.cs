namespace PbCore
{
    /// <summary>
    /// The preview is about to switch between 2D and 3D
    /// </summary>
    public delegate void Preview2D3DModeChangingHandler();
}
