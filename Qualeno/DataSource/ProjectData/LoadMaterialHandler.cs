namespace Qualeno.DataSource.ProjectData
{
    /// <summary>Handles a material read while a project loads</summary>
    public delegate void LoadMaterialHandler(object sender, IMaterial material);
}
