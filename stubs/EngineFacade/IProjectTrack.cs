// Part of the contract of the native video engine (Qualeno.EngineFacade): the engine reports the errors and the
// progress of a project load to the program through this interface (implemented by PbCore.ErrorMessager).
using Qualeno.DataSource.ProjectData;

namespace Qualeno.EngineFacade
{
    /// <summary>Receives the errors and progress of a project load</summary>
    public interface IProjectTrack
    {
        /// <summary>Tells of an error that did not stop the load</summary>
        void Notify(FacadeException fex);

        /// <summary>Progress of the load</summary>
        LoadHandler LoadEvent { get; }
    }
}
