using Qualeno.EngineFacade;

namespace PbCore
{
    /// <summary>
    /// Hands an engine error to IProjectTrack.Notify (ErrorMessager passes it on to the UI thread with it).
    /// </summary>
    public delegate void NotifiyEventHandler(FacadeException fex);
}
