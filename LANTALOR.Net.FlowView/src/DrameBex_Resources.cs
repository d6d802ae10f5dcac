/*
 * Exposes each string of an embedded resource table as a static property that looks up its key on
 * every read. The ResourceManager is made on first use and then shared. Culture, when set, picks
 * which localized set the lookups use. When Culture is null, ResourceManager uses the current UI
 * culture.
 */
namespace LANTALOR.Net.FlowView
{
    /// <summary>
    /// Strongly typed access to the strings of DrameBex_Resources.resx (dialog captions, messages
    /// and preference names of FlowView).
    /// </summary>
    internal class DrameBex_Resources
    {
        /// <summary>
        /// Static, so all properties share one manager; null until ResourceManager is first read.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The base name must match the embedded resource's name. If it does not, lookups
                // throw MissingManifestResourceException instead of returning text.
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("LANTALOR.Net.FlowView.DrameBex_Resources", typeof(DrameBex_Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// Nothing is cached per property, so changing Culture affects every read made after the
        /// change.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        /// <summary>
        /// Each key is a string literal equal to the property name. The literal must exist in the
        /// table; GetString returns null for a key that is missing.
        /// </summary>
        internal static string Close => ResourceManager.GetString("Close", Culture);

        /// <summary>
        /// Strings for the rename dialog and for the explorer view, read the same way.
        /// </summary>
        internal static string DlgFlowChartRename_Status_Name => ResourceManager.GetString("DlgFlowChartRename_Status_Name", Culture);

        internal static string FlowChartExplorer_Name => ResourceManager.GetString("FlowChartExplorer_Name", Culture);

        internal static string FlowChartExplorer_Rename => ResourceManager.GetString("FlowChartExplorer_Rename", Culture);

        /// <summary>
        /// Menu captions. A caller that stores the returned text keeps the old language after
        /// Culture changes.
        /// </summary>
        internal static string Menu_CloseFlowChart => ResourceManager.GetString("Menu_CloseFlowChart", Culture);

        internal static string Menu_FlowChartNotes => ResourceManager.GetString("Menu_FlowChartNotes", Culture);

        internal static string Menu_PrintFlowChart => ResourceManager.GetString("Menu_PrintFlowChart", Culture);

        internal static string Menu_SaveFlowChart => ResourceManager.GetString("Menu_SaveFlowChart", Culture);

        internal static string Menu_ViewComments => ResourceManager.GetString("Menu_ViewComments", Culture);

        /// <summary>
        /// A single message key, read through the same manager and Culture as the others.
        /// </summary>
        internal static string MsgBox_ActionIncomplete => ResourceManager.GetString("MsgBox_ActionIncomplete", Culture);

        /// <summary>
        /// The Preferences_* keys start here, in alphabetical order by key. The four BlockEzTrac*
        /// keys are separate entries with a shared prefix.
        /// </summary>
        internal static string Preferences_BlockBorder => ResourceManager.GetString("Preferences_BlockBorder", Culture);

        internal static string Preferences_BlockEzTracActiveBlock => ResourceManager.GetString("Preferences_BlockEzTracActiveBlock", Culture);

        internal static string Preferences_BlockEzTracAlways => ResourceManager.GetString("Preferences_BlockEzTracAlways", Culture);

        internal static string Preferences_BlockEzTracNever => ResourceManager.GetString("Preferences_BlockEzTracNever", Culture);

        internal static string Preferences_BlockEzTracSomeTimes => ResourceManager.GetString("Preferences_BlockEzTracSomeTimes", Culture);

        internal static string Preferences_BlockSelected => ResourceManager.GetString("Preferences_BlockSelected", Culture);

        internal static string Preferences_BlockSelectedText => ResourceManager.GetString("Preferences_BlockSelectedText", Culture);

        internal static string Preferences_BlockText => ResourceManager.GetString("Preferences_BlockText", Culture);

        /// <summary>
        /// One key per block kind follows, each looked up independently.
        /// </summary>
        internal static string Preferences_CalculateBlock => ResourceManager.GetString("Preferences_CalculateBlock", Culture);

        internal static string Preferences_CallBlock => ResourceManager.GetString("Preferences_CallBlock", Culture);

        internal static string Preferences_CommBlock => ResourceManager.GetString("Preferences_CommBlock", Culture);

        internal static string Preferences_CompareBlock => ResourceManager.GetString("Preferences_CompareBlock", Culture);

        internal static string Preferences_Connector => ResourceManager.GetString("Preferences_Connector", Culture);

        internal static string Preferences_ControlBlock => ResourceManager.GetString("Preferences_ControlBlock", Culture);

        /// <summary>
        /// Two debug colour names, stored as separate keys.
        /// </summary>
        internal static string Preferences_DebugBreakpointColor => ResourceManager.GetString("Preferences_DebugBreakpointColor", Culture);

        internal static string Preferences_DebugStoppedColor => ResourceManager.GetString("Preferences_DebugStoppedColor", Culture);

        internal static string Preferences_DecisionBlock => ResourceManager.GetString("Preferences_DecisionBlock", Culture);

        /// <summary>
        /// The plain and Selected designer surface names are two distinct keys.
        /// </summary>
        internal static string Preferences_DesignerSurface => ResourceManager.GetString("Preferences_DesignerSurface", Culture);

        internal static string Preferences_DesignerSurface_Selected => ResourceManager.GetString("Preferences_DesignerSurface_Selected", Culture);

        internal static string Preferences_DoLoopBlock => ResourceManager.GetString("Preferences_DoLoopBlock", Culture);

        internal static string Preferences_DoLoopLinesColor => ResourceManager.GetString("Preferences_DoLoopLinesColor", Culture);

        internal static string Preferences_EditCaption => ResourceManager.GetString("Preferences_EditCaption", Culture);

        internal static string Preferences_EnableBlock => ResourceManager.GetString("Preferences_EnableBlock", Culture);

        internal static string Preferences_Error => ResourceManager.GetString("Preferences_Error", Culture);

        /// <summary>
        /// Each font attribute has its own key, not one shared formatted string.
        /// </summary>
        internal static string Preferences_FontBold => ResourceManager.GetString("Preferences_FontBold", Culture);

        internal static string Preferences_FontItalic => ResourceManager.GetString("Preferences_FontItalic", Culture);

        internal static string Preferences_FontPoint => ResourceManager.GetString("Preferences_FontPoint", Culture);

        internal static string Preferences_FontStrikeThrough => ResourceManager.GetString("Preferences_FontStrikeThrough", Culture);

        internal static string Preferences_FontUnderLine => ResourceManager.GetString("Preferences_FontUnderLine", Culture);

        internal static string Preferences_FreezeBlock => ResourceManager.GetString("Preferences_FreezeBlock", Culture);

        /// <summary>
        /// Names for lines and mouse hot spots on the surface, looked up like the rest.
        /// </summary>
        internal static string Preferences_GridLines => ResourceManager.GetString("Preferences_GridLines", Culture);

        internal static string Preferences_InProcessLine => ResourceManager.GetString("Preferences_InProcessLine", Culture);

        internal static string Preferences_InProcessMouseLine => ResourceManager.GetString("Preferences_InProcessMouseLine", Culture);

        internal static string Preferences_MotionBlock => ResourceManager.GetString("Preferences_MotionBlock", Culture);

        internal static string Preferences_MouseHotSpotIn => ResourceManager.GetString("Preferences_MouseHotSpotIn", Culture);

        internal static string Preferences_MouseHotSpotOut => ResourceManager.GetString("Preferences_MouseHotSpotOut", Culture);

        internal static string Preferences_MoveBlock => ResourceManager.GetString("Preferences_MoveBlock", Culture);

        internal static string Preferences_PIDBlock => ResourceManager.GetString("Preferences_PIDBlock", Culture);

        internal static string Preferences_ReturnBlock => ResourceManager.GetString("Preferences_ReturnBlock", Culture);

        internal static string Preferences_RunPgmBlock => ResourceManager.GetString("Preferences_RunPgmBlock", Culture);

        internal static string Preferences_SQLBlock => ResourceManager.GetString("Preferences_SQLBlock", Culture);

        internal static string Preferences_SegmentAnchor => ResourceManager.GetString("Preferences_SegmentAnchor", Culture);

        internal static string Preferences_SelectedConnector => ResourceManager.GetString("Preferences_SelectedConnector", Culture);

        internal static string Preferences_WaitBlock => ResourceManager.GetString("Preferences_WaitBlock", Culture);

        /// <summary>
        /// The Print_* keys start here. The text is returned as stored, with no formatting applied
        /// in this class.
        /// </summary>
        internal static string Print_ColumnsNotNumeric => ResourceManager.GetString("Print_ColumnsNotNumeric", Culture);

        internal static string Print_ColumnsRequired => ResourceManager.GetString("Print_ColumnsRequired", Culture);

        /// <summary>
        /// First-page and last-page messages are two separate keys, one for each field.
        /// </summary>
        internal static string Print_FirstPageGreaterThanLastPage => ResourceManager.GetString("Print_FirstPageGreaterThanLastPage", Culture);

        internal static string Print_LastPageLessThanFirstPage => ResourceManager.GetString("Print_LastPageLessThanFirstPage", Culture);

        internal static string Print_MarginError => ResourceManager.GetString("Print_MarginError", Culture);

        internal static string Print_MarginMeasure => ResourceManager.GetString("Print_MarginMeasure", Culture);

        internal static string Print_MarginValue => ResourceManager.GetString("Print_MarginValue", Culture);

        /// <summary>
        /// Also a Print_* key, read the same way.
        /// </summary>
        internal static string Print_NoInstalledPrinters => ResourceManager.GetString("Print_NoInstalledPrinters", Culture);

        internal static string Print_PageLayoutInvalid => ResourceManager.GetString("Print_PageLayoutInvalid", Culture);

        internal static string Print_PagesFromNotNumeric => ResourceManager.GetString("Print_PagesFromNotNumeric", Culture);

        internal static string Print_PagesToNotNumeric => ResourceManager.GetString("Print_PagesToNotNumeric", Culture);

        internal static string Print_RowsNotNumeric => ResourceManager.GetString("Print_RowsNotNumeric", Culture);

        internal static string Print_RowsRequired => ResourceManager.GetString("Print_RowsRequired", Culture);

        /// <summary>
        /// Last key. A new string needs both a table entry and a property here, because nothing at
        /// run time pairs them.
        /// </summary>
        internal static string Status_Ready => ResourceManager.GetString("Status_Ready", Culture);
    }
}
