using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowView.BlockDialogs.Common_Controls
{
    /// <summary>
    /// Shows a block's first validation message: an error with OK, a warning with Yes/No/Cancel
    /// ("Do you want to save?"), as LantaLorMessageBox does for a build message.
    /// </summary>
    public class ShowValidationMessage : LantaLorMessageBox
    {
        public ShowValidationMessage(string title, BuildMessage message)
            : base(message, title)
        {
        }
    }
}
