namespace Qualeno.DataSource.ProjectData
{
    /// <summary>Order in which the materials are put on the timeline</summary>
    public enum TacticOrderOfMaterials : int
    {
        /// <summary>The materials with narration first</summary>
        NarrationFirst = 0,
    }
}
