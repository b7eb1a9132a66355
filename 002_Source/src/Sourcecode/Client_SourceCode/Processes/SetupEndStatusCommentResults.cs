namespace Evvinia.CEApp.Processes.ItemIdentification
{
    /// <summary>
    /// Branch ids of the end status comment steps (IH_SetupEndStatusCmt, IH_SetEndComment): both go on to the
    /// next screen of their branch.
    /// </summary>
    public enum SetupEndStatusCommentResults
    {
        Next = Evvinia.CEApp.ProcessControl.Constants.WorkFlowResultNext
    }
}
