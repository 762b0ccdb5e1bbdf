namespace PbCore
{
    /// <summary>
    /// The background analysis is about to look at one material
    /// </summary>
    public delegate void AnalysisOneMaterialBeginEventHandler(object sender, AnalysisOneMaterialBeginEventArgs e);
}
