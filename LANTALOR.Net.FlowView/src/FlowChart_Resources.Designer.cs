namespace LANTALOR.Net.FlowView
{
    /// <summary>
    /// Strongly typed access to FlowChart_Resources.resx: the chart editor's texts, messages and
    /// menu images. The bitmaps are blank placeholders.
    /// </summary>
    internal class FlowChart_Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("LANTALOR.Net.FlowView.FlowChart_Resources", typeof(FlowChart_Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string AutoRoute_UnableToRoute1b => ResourceManager.GetString("AutoRoute_UnableToRoute1b", Culture);

        internal static string BlockConnector_WaitOneScan_Indicator => ResourceManager.GetString("BlockConnector_WaitOneScan_Indicator", Culture);

        internal static string BlockName_Begin => ResourceManager.GetString("BlockName_Begin", Culture);

        internal static string BlockName_Calculation => ResourceManager.GetString("BlockName_Calculation", Culture);

        internal static string BlockName_Call => ResourceManager.GetString("BlockName_Call", Culture);

        internal static string BlockName_Communication => ResourceManager.GetString("BlockName_Communication", Culture);

        internal static string BlockName_Compare => ResourceManager.GetString("BlockName_Compare", Culture);

        internal static string BlockName_Control => ResourceManager.GetString("BlockName_Control", Culture);

        internal static string BlockName_Decision => ResourceManager.GetString("BlockName_Decision", Culture);

        internal static string BlockName_DoLoop => ResourceManager.GetString("BlockName_DoLoop", Culture);

        internal static string BlockName_Enable => ResourceManager.GetString("BlockName_Enable", Culture);

        internal static string BlockName_Freeze => ResourceManager.GetString("BlockName_Freeze", Culture);

        internal static string BlockName_Message => ResourceManager.GetString("BlockName_Message", Culture);

        internal static string BlockName_Motion => ResourceManager.GetString("BlockName_Motion", Culture);

        internal static string BlockName_Move => ResourceManager.GetString("BlockName_Move", Culture);

        internal static string BlockName_PID => ResourceManager.GetString("BlockName_PID", Culture);

        internal static string BlockName_Return => ResourceManager.GetString("BlockName_Return", Culture);

        internal static string BlockName_RunPgm => ResourceManager.GetString("BlockName_RunPgm", Culture);

        internal static string BlockName_SQL => ResourceManager.GetString("BlockName_SQL", Culture);

        internal static string BlockName_Wait => ResourceManager.GetString("BlockName_Wait", Culture);

        internal static string BlockNoComment => ResourceManager.GetString("BlockNoComment", Culture);

        internal static string BlockNumberFormat_LantaLor => ResourceManager.GetString("BlockNumberFormat_LantaLor", Culture);

        internal static string BlockText_More => ResourceManager.GetString("BlockText_More", Culture);

        internal static string BlockTitle_Begin => ResourceManager.GetString("BlockTitle_Begin", Culture);

        internal static string BlockTitle_Calculation => ResourceManager.GetString("BlockTitle_Calculation", Culture);

        internal static string BlockTitle_Call => ResourceManager.GetString("BlockTitle_Call", Culture);

        internal static string BlockTitle_Communication => ResourceManager.GetString("BlockTitle_Communication", Culture);

        internal static string BlockTitle_Compare => ResourceManager.GetString("BlockTitle_Compare", Culture);

        internal static string BlockTitle_Control => ResourceManager.GetString("BlockTitle_Control", Culture);

        internal static string BlockTitle_Decision => ResourceManager.GetString("BlockTitle_Decision", Culture);

        internal static string BlockTitle_DoLoop => ResourceManager.GetString("BlockTitle_DoLoop", Culture);

        internal static string BlockTitle_Enable => ResourceManager.GetString("BlockTitle_Enable", Culture);

        internal static string BlockTitle_Freeze => ResourceManager.GetString("BlockTitle_Freeze", Culture);

        internal static string BlockTitle_Message => ResourceManager.GetString("BlockTitle_Message", Culture);

        internal static string BlockTitle_Motion => ResourceManager.GetString("BlockTitle_Motion", Culture);

        internal static string BlockTitle_Move => ResourceManager.GetString("BlockTitle_Move", Culture);

        internal static string BlockTitle_PID => ResourceManager.GetString("BlockTitle_PID", Culture);

        internal static string BlockTitle_Return => ResourceManager.GetString("BlockTitle_Return", Culture);

        internal static string BlockTitle_RunPgm => ResourceManager.GetString("BlockTitle_RunPgm", Culture);

        internal static string BlockTitle_SQL => ResourceManager.GetString("BlockTitle_SQL", Culture);

        internal static string BlockTitle_Wait => ResourceManager.GetString("BlockTitle_Wait", Culture);

        internal static string CCP_CantDropReason1 => ResourceManager.GetString("CCP_CantDropReason1", Culture);

        internal static string CCP_CantDropReason2 => ResourceManager.GetString("CCP_CantDropReason2", Culture);

        internal static string CCP_CantDropReason3 => ResourceManager.GetString("CCP_CantDropReason3", Culture);

        internal static string CCP_CantDropReason4 => ResourceManager.GetString("CCP_CantDropReason4", Culture);

        internal static string CCP_CantDropReason5_Move => ResourceManager.GetString("CCP_CantDropReason5_Move", Culture);

        internal static string CCP_CantDropReason5_Paste => ResourceManager.GetString("CCP_CantDropReason5_Paste", Culture);

        internal static string CCP_CantMoveHeader => ResourceManager.GetString("CCP_CantMoveHeader", Culture);

        internal static string CCP_CantMoveReason5 => ResourceManager.GetString("CCP_CantMoveReason5", Culture);

        internal static string CCP_CantPasteHeader => ResourceManager.GetString("CCP_CantPasteHeader", Culture);

        internal static string ChangesMade => ResourceManager.GetString("ChangesMade", Culture);

        internal static string Compare_Decision_IS => ResourceManager.GetString("Compare_Decision_IS", Culture);

        internal static string Compare_Decision_Question => ResourceManager.GetString("Compare_Decision_Question", Culture);

        internal static string Connector => ResourceManager.GetString("Connector", Culture);

        internal static string EditExpressionMenu => ResourceManager.GetString("EditExpressionMenu", Culture);

        internal static string EditPasteOffsetMenu => ResourceManager.GetString("EditPasteOffsetMenu", Culture);

        internal static string EditPropertiesMenu => ResourceManager.GetString("EditPropertiesMenu", Culture);

        internal static string Error_BlockConnectionErrorSection => ResourceManager.GetString("Error_BlockConnectionErrorSection", Culture);

        internal static string Error_BlockConnectionWarningSection => ResourceManager.GetString("Error_BlockConnectionWarningSection", Culture);

        internal static string Error_BlockCountExceeded_Flowchart => ResourceManager.GetString("Error_BlockCountExceeded_Flowchart", Culture);

        internal static string Error_BlockCountExceeded_Project => ResourceManager.GetString("Error_BlockCountExceeded_Project", Culture);

        internal static string Error_BlockNumberInvalid => ResourceManager.GetString("Error_BlockNumberInvalid", Culture);

        internal static string Error_CellOccupiedDoLoop => ResourceManager.GetString("Error_CellOccupiedDoLoop", Culture);

        internal static string Error_ColAddressInvalid => ResourceManager.GetString("Error_ColAddressInvalid", Culture);

        internal static string Error_Copy_SelectionHasPermanentBlock => ResourceManager.GetString("Error_Copy_SelectionHasPermanentBlock", Culture);

        internal static string Error_Delete_MulitHighBlock => ResourceManager.GetString("Error_Delete_MulitHighBlock", Culture);

        internal static string Error_Delete_RowHasPermanentBlock => ResourceManager.GetString("Error_Delete_RowHasPermanentBlock", Culture);

        internal static string Error_Delete_SelectionHasPermanentBlock => ResourceManager.GetString("Error_Delete_SelectionHasPermanentBlock", Culture);

        internal static string Error_DoLoopConnectorCannotBeDeleted => ResourceManager.GetString("Error_DoLoopConnectorCannotBeDeleted", Culture);

        internal static string Error_DoLoopInvalidBoundaryDrop => ResourceManager.GetString("Error_DoLoopInvalidBoundaryDrop", Culture);

        internal static string Error_FCEConnectorErrorDetails => ResourceManager.GetString("Error_FCEConnectorErrorDetails", Culture);

        internal static string Error_FCEConnectorErrorSection => ResourceManager.GetString("Error_FCEConnectorErrorSection", Culture);

        internal static string Error_FCEOpenRecoverableErrors => ResourceManager.GetString("Error_FCEOpenRecoverableErrors", Culture);

        internal static string Error_InProcessLineOverlay => ResourceManager.GetString("Error_InProcessLineOverlay", Culture);

        internal static string Error_InProcessLineToOutgoingConnection => ResourceManager.GetString("Error_InProcessLineToOutgoingConnection", Culture);

        internal static string Error_InProcessLine_CompareFull => ResourceManager.GetString("Error_InProcessLine_CompareFull", Culture);

        internal static string Error_InProcessLine_CompareNoFull => ResourceManager.GetString("Error_InProcessLine_CompareNoFull", Culture);

        internal static string Error_InProcessLine_CompareYesFull => ResourceManager.GetString("Error_InProcessLine_CompareYesFull", Culture);

        internal static string Error_InProcessLine_DecisionFull => ResourceManager.GetString("Error_InProcessLine_DecisionFull", Culture);

        internal static string Error_InProcessLine_DecisionNoFull => ResourceManager.GetString("Error_InProcessLine_DecisionNoFull", Culture);

        internal static string Error_InProcessLine_DecisionYesFull => ResourceManager.GetString("Error_InProcessLine_DecisionYesFull", Culture);

        internal static string Error_InProcessLine_MultiCellBlockConnect => ResourceManager.GetString("Error_InProcessLine_MultiCellBlockConnect", Culture);

        internal static string Error_InProcessLine_NoConnection => ResourceManager.GetString("Error_InProcessLine_NoConnection", Culture);

        internal static string Error_InProcessLine_OutboundConnectionExists => ResourceManager.GetString("Error_InProcessLine_OutboundConnectionExists", Culture);

        internal static string Error_InProcessLine_ToBlockGeneric => ResourceManager.GetString("Error_InProcessLine_ToBlockGeneric", Culture);

        internal static string Error_InProcessLine_ToCompareNo_Lantalor => ResourceManager.GetString("Error_InProcessLine_ToCompareNo_Lantalor", Culture);

        internal static string Error_Insert_MulitHighBlock => ResourceManager.GetString("Error_Insert_MulitHighBlock", Culture);

        internal static string Error_Insert_TooManyRows => ResourceManager.GetString("Error_Insert_TooManyRows", Culture);

        internal static string Error_LineOverlay => ResourceManager.GetString("Error_LineOverlay", Culture);

        internal static string Error_NoConnectionRightSide_Lantalor => ResourceManager.GetString("Error_NoConnectionRightSide_Lantalor", Culture);

        internal static string Error_RecursiveCall => ResourceManager.GetString("Error_RecursiveCall", Culture);

        internal static string Error_RowAddressInvalid => ResourceManager.GetString("Error_RowAddressInvalid", Culture);

        internal static string Error_SpoolerError => ResourceManager.GetString("Error_SpoolerError", Culture);

        internal static string MenuItemShortCut_Print => ResourceManager.GetString("MenuItemShortCut_Print", Culture);

        internal static string MenuItemShortcut_Save => ResourceManager.GetString("MenuItemShortcut_Save", Culture);

        internal static string MsgBox_ActionIncomplete => ResourceManager.GetString("MsgBox_ActionIncomplete", Culture);

        internal static string MsgBox_ChangesMade => ResourceManager.GetString("MsgBox_ChangesMade", Culture);

        internal static string MsgBox_ConfirmDelete => ResourceManager.GetString("MsgBox_ConfirmDelete", Culture);

        internal static string MsgBox_FCE_GoToCell => ResourceManager.GetString("MsgBox_FCE_GoToCell", Culture);

        internal static string Msgbox_ValidationError => ResourceManager.GetString("Msgbox_ValidationError", Culture);

        internal static string N => ResourceManager.GetString("N", Culture);

        internal static string Note => ResourceManager.GetString("Note", Culture);

        internal static string Note_FontBold => ResourceManager.GetString("Note_FontBold", Culture);

        internal static string Note_FontItalic => ResourceManager.GetString("Note_FontItalic", Culture);

        internal static string Note_FontPoint => ResourceManager.GetString("Note_FontPoint", Culture);

        internal static string Note_FontStrikeThrough => ResourceManager.GetString("Note_FontStrikeThrough", Culture);

        internal static string Note_FontUnderLine => ResourceManager.GetString("Note_FontUnderLine", Culture);

        internal static string Note_NoNote => ResourceManager.GetString("Note_NoNote", Culture);

        internal static string Preferences_XML_Error_New => ResourceManager.GetString("Preferences_XML_Error_New", Culture);

        internal static string Preferences_XML_Error_Open => ResourceManager.GetString("Preferences_XML_Error_Open", Culture);

        internal static string PrintDialog_PrinterInvalid => ResourceManager.GetString("PrintDialog_PrinterInvalid", Culture);

        internal static string PrintDialog_PrinterStatus => ResourceManager.GetString("PrintDialog_PrinterStatus", Culture);

        internal static string PrintDialog_PrinterStatus_Idle => ResourceManager.GetString("PrintDialog_PrinterStatus_Idle", Culture);

        internal static string PrintDialog_PrinterStatus_Offline => ResourceManager.GetString("PrintDialog_PrinterStatus_Offline", Culture);

        internal static string PrintDialog_PrinterStatus_Other => ResourceManager.GetString("PrintDialog_PrinterStatus_Other", Culture);

        internal static string PrintDialog_PrinterStatus_Printing => ResourceManager.GetString("PrintDialog_PrinterStatus_Printing", Culture);

        internal static string PrintDialog_PrinterStatus_Stopped => ResourceManager.GetString("PrintDialog_PrinterStatus_Stopped", Culture);

        internal static string PrintDialog_PrinterStatus_Unknown => ResourceManager.GetString("PrintDialog_PrinterStatus_Unknown", Culture);

        internal static string PrintDialog_PrinterStatus_Warmup => ResourceManager.GetString("PrintDialog_PrinterStatus_Warmup", Culture);

        internal static string Properties_DecreaseColumnsCaption => ResourceManager.GetString("Properties_DecreaseColumnsCaption", Culture);

        internal static string Properties_DecreaseColumnsWarning_Multiple => ResourceManager.GetString("Properties_DecreaseColumnsWarning_Multiple", Culture);

        internal static string Properties_DecreaseColumnsWarning_Single => ResourceManager.GetString("Properties_DecreaseColumnsWarning_Single", Culture);

        internal static string ReDo_Menu => ResourceManager.GetString("ReDo_Menu", Culture);

        internal static string ReDo_Menu_NothingToRedo => ResourceManager.GetString("ReDo_Menu_NothingToRedo", Culture);

        internal static string ReDo_Suffix => ResourceManager.GetString("ReDo_Suffix", Culture);

        internal static string Recorded_Action_CreateDoLoop => ResourceManager.GetString("Recorded_Action_CreateDoLoop", Culture);

        internal static string RowDeleteWithDoLoopWarning => ResourceManager.GetString("RowDeleteWithDoLoopWarning", Culture);

        internal static string RowSelectorContextMenu_DeleteRow => ResourceManager.GetString("RowSelectorContextMenu_DeleteRow", Culture);

        internal static string RowSelectorContextMenu_DeleteRowContents => ResourceManager.GetString("RowSelectorContextMenu_DeleteRowContents", Culture);

        internal static string RowSelectorContextMenu_InsertAfter => ResourceManager.GetString("RowSelectorContextMenu_InsertAfter", Culture);

        internal static string RowSelectorContextMenu_InsertBefore => ResourceManager.GetString("RowSelectorContextMenu_InsertBefore", Culture);

        internal static string Status_BlockDropped => ResourceManager.GetString("Status_BlockDropped", Culture);

        internal static string Status_CalculateBlockDrop => ResourceManager.GetString("Status_CalculateBlockDrop", Culture);

        internal static string Status_CallBlockDrop => ResourceManager.GetString("Status_CallBlockDrop", Culture);

        internal static string Status_CommBlockDrop => ResourceManager.GetString("Status_CommBlockDrop", Culture);

        internal static string Status_CompareBlockDrop => ResourceManager.GetString("Status_CompareBlockDrop", Culture);

        internal static string Status_ControlBlockDrop => ResourceManager.GetString("Status_ControlBlockDrop", Culture);

        internal static string Status_DecisionBlockDrop => ResourceManager.GetString("Status_DecisionBlockDrop", Culture);

        internal static string Status_DoLoopBlockDrop => ResourceManager.GetString("Status_DoLoopBlockDrop", Culture);

        internal static string Status_InProcessLineCancel => ResourceManager.GetString("Status_InProcessLineCancel", Culture);

        internal static string Status_InProcessLineStart => ResourceManager.GetString("Status_InProcessLineStart", Culture);

        internal static string Status_LoadingPrintDialog => ResourceManager.GetString("Status_LoadingPrintDialog", Culture);

        internal static string Status_MessageBlockDrop => ResourceManager.GetString("Status_MessageBlockDrop", Culture);

        internal static string Status_MotionBlockDrop => ResourceManager.GetString("Status_MotionBlockDrop", Culture);

        internal static string Status_MoveBlockDrop => ResourceManager.GetString("Status_MoveBlockDrop", Culture);

        internal static string Status_NoteBlockDrop => ResourceManager.GetString("Status_NoteBlockDrop", Culture);

        internal static string Status_PIDBlockDrop => ResourceManager.GetString("Status_PIDBlockDrop", Culture);

        internal static string Status_PasteComplete => ResourceManager.GetString("Status_PasteComplete", Culture);

        internal static string Status_Ready => ResourceManager.GetString("Status_Ready", Culture);

        internal static string Status_RunPgmBlockDrop => ResourceManager.GetString("Status_RunPgmBlockDrop", Culture);

        internal static string Status_SQLBlockDrop => ResourceManager.GetString("Status_SQLBlockDrop", Culture);

        internal static string Status_WaitBlockDrop => ResourceManager.GetString("Status_WaitBlockDrop", Culture);

        internal static string UnDo_Item_Block => ResourceManager.GetString("UnDo_Item_Block", Culture);

        internal static string UnDo_Item_BlockType => ResourceManager.GetString("UnDo_Item_BlockType", Culture);

        internal static string UnDo_Item_Blocks => ResourceManager.GetString("UnDo_Item_Blocks", Culture);

        internal static string UnDo_Item_Connector => ResourceManager.GetString("UnDo_Item_Connector", Culture);

        internal static string UnDo_Item_Connectors => ResourceManager.GetString("UnDo_Item_Connectors", Culture);

        internal static string UnDo_Item_Note => ResourceManager.GetString("UnDo_Item_Note", Culture);

        internal static string UnDo_Item_Notes => ResourceManager.GetString("UnDo_Item_Notes", Culture);

        internal static string UnDo_Item_Row => ResourceManager.GetString("UnDo_Item_Row", Culture);

        internal static string UnDo_Item_Selection => ResourceManager.GetString("UnDo_Item_Selection", Culture);

        internal static string UnDo_Menu => ResourceManager.GetString("UnDo_Menu", Culture);

        internal static string UnDo_Menu_NothingToUndo => ResourceManager.GetString("UnDo_Menu_NothingToUndo", Culture);

        internal static string UnDo_Operation_Create => ResourceManager.GetString("UnDo_Operation_Create", Culture);

        internal static string UnDo_Operation_Cut => ResourceManager.GetString("UnDo_Operation_Cut", Culture);

        internal static string UnDo_Operation_Delete => ResourceManager.GetString("UnDo_Operation_Delete", Culture);

        internal static string UnDo_Operation_Edit => ResourceManager.GetString("UnDo_Operation_Edit", Culture);

        internal static string UnDo_Operation_Insert => ResourceManager.GetString("UnDo_Operation_Insert", Culture);

        internal static string UnDo_Operation_Move => ResourceManager.GetString("UnDo_Operation_Move", Culture);

        internal static string UnDo_Operation_Paste => ResourceManager.GetString("UnDo_Operation_Paste", Culture);

        internal static string UnDo_Operation_Resize => ResourceManager.GetString("UnDo_Operation_Resize", Culture);

        internal static string UnDo_StepAction_Change => ResourceManager.GetString("UnDo_StepAction_Change", Culture);

        internal static string UnDo_StepAction_Create => ResourceManager.GetString("UnDo_StepAction_Create", Culture);

        internal static string UnDo_StepAction_Delete => ResourceManager.GetString("UnDo_StepAction_Delete", Culture);

        internal static string UnDo_Suffix => ResourceManager.GetString("UnDo_Suffix", Culture);

        internal static string ValidationError => ResourceManager.GetString("ValidationError", Culture);

        internal static string Y => ResourceManager.GetString("Y", Culture);

        internal static global::System.Drawing.Bitmap Browse => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Browse", Culture);

        internal static global::System.Drawing.Bitmap CopyHS => (global::System.Drawing.Bitmap)ResourceManager.GetObject("CopyHS", Culture);

        internal static global::System.Drawing.Bitmap CutHS => (global::System.Drawing.Bitmap)ResourceManager.GetObject("CutHS", Culture);

        internal static global::System.Drawing.Bitmap Expression => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Expression", Culture);

        internal static global::System.Drawing.Bitmap PasteHS => (global::System.Drawing.Bitmap)ResourceManager.GetObject("PasteHS", Culture);

        internal static global::System.Drawing.Bitmap PrintHS => (global::System.Drawing.Bitmap)ResourceManager.GetObject("PrintHS", Culture);

        internal static global::System.Drawing.Bitmap Properties => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Properties", Culture);

        internal static global::System.Drawing.Bitmap saveHS => (global::System.Drawing.Bitmap)ResourceManager.GetObject("saveHS", Culture);
    }
}
