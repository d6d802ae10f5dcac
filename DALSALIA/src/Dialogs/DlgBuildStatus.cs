namespace DALSALIA.Dialogs
{
    /// <summary>
    /// The build status dialog under the name BuildProject uses. The dialog itself stands in the
    /// repository as DALSALIA.BuildStatusDialog; this is that dialog.
    /// </summary>
    public class DlgBuildStatus : BuildStatusDialog
    {
    }
}
