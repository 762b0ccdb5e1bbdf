namespace Qualeno.DataSource.ProjectData
{
    /// <summary>
    /// Progress of a project load: the engine raises OnLoadMaterial for each material it reads from the
    /// project file, so that the caller can put it into the material tray.
    /// </summary>
    public class LoadHandler
    {
        /// <summary>Raised for each material read from the project file</summary>
        public event LoadMaterialHandler OnLoadMaterial;

        /// <summary>Raises OnLoadMaterial</summary>
        public void raise_OnLoadMaterial(IMaterial material)
        {
            // Copying the event to a local keeps a handler removed on another thread from causing
            // a null call.
            LoadMaterialHandler handler = OnLoadMaterial;
            if (handler != null)
            {
                // The sender is this LoadHandler, not the engine; with no subscriber nobody learns
                // of the material.
                handler(this, material);
            }
        }
    }
}
