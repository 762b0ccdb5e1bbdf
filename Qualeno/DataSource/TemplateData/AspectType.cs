namespace Qualeno.DataSource.TemplateData
{
    /// <summary>Aspect of the movie; equal values are one aspect under two names</summary>
    public enum AspectType : int
    {
        /// <summary>16:9</summary>
        AspectHD = 0,
        /// <summary>16:9 (same as AspectHD)</summary>
        WideSize = AspectHD,
        /// <summary>4:3</summary>
        Aspect4x3 = 1,
        /// <summary>4:3 (same as Aspect4x3)</summary>
        SquareSize = Aspect4x3,
        /// <summary>1:1</summary>
        Aspect1x1 = 2,
        /// <summary>16:9 in 3D</summary>
        Wide3DSize = 3,
    }
}
