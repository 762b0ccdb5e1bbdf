/*
 * One-shot state filter. On the first state change into material, preview or BGM selection, it
 * starts VCM management, refills every template's channel data from the template collection, and
 * uninstalls itself so later changes are ignored.
 */
namespace Briradex.QualeNo.State.StateFilters
{
    /// <summary>
    /// Filter for VcmControl
    /// </summary>
    class VcmControlFilter : FilterBase
    {
        protected override void OnStateChanging(object sender, StateChangeEventArgs e)
        {
        }

        protected override void OnStateChange(object sender, StateChangeEventArgs e)
        {
            if ( e.NewState == AppState.asMaterial ||
                e.NewState == AppState.asPreview ||
                e.NewState == AppState.asSelectBGM )
            {
                // The controller is disposed as soon as Start returns.
                using ( PbApplication.VcmMgrControl vcmController = new PbApplication.VcmMgrControl() )
                {
                    vcmController.Start();
                }

                //Refresh the template's video and audio's  path
                PbCore.PbChannelMgr.FillAllTemplate(PbCore.PbTemplateMgr.GetTemplateCollection());

                UnInstall();
            }
        }
    }
}
