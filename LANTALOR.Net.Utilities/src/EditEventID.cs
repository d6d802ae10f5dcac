namespace LANTALOR.Net.Utilities
{
    /// <summary>
    /// The numbers are grouped by hundreds for each kind of error, so a new code belongs in the
    /// block of its group.
    /// </summary>
    public enum EditEventID
    {
        // These are for Flowchart File open, save, validate events
        FCE_Open      = 10,
        FCE_Opened    = 20,
        FCE_OpenError = 21,
        FCE_OpenDetails = 22,
        FCE_Save      = 30,
        //
        // These are for edit events
        MoveEvent      = 40,
        PasteEvent     = 41,
        DeleteEvent    = 42,
        RowInsertEvent = 43,
        RowDeleteEvent = 44,
        UnDoEvent      = 45,
        ReDoEvent      = 46,
        //
        FCE_Validate  = 90, 
        FCE_Validated = 91,
        //
        // These are for different types of Edit/Validate errors...
        CellsBoundsError        = 100,
        //
        // These are for Cell Errors:
        CellIsNull         = 200,
        CellHasNullBlock   = 201,
        CellHasWrongBlock  = 202,
        /// <summary>
        /// Codes in the 300 range are further cell checks filed under the cell errors heading;
        /// CellHasNullBlock2 is a separate code from CellHasNullBlock at 201.
        /// </summary>
        CellHasMissingBlock= 300,
        CellBlockIsDeleted = 301,
        CellHasNullBlock2  = 302,
        CellBlockAndCenterSegment = 303,

        // These are for FlowConnectors:
        FCECon_NullSourceBlock     = 400,
        FCECon_NullDestBlock       = 401,
        FCECon_NoBlkRightSource    = 402,
        FCECon_NoBlkBottomSource   = 403,
        FCECon_NoBlkLeftSource     = 404,
        FCECon_InvalidSourceAnchor = 405,
        FCECon_DestBlockNull       = 406,
        FCECon_DestBlockDeleted    = 407,
        FCECon_DestAddressMismatch = 408,
        FCECon_DestAnchorMismatch  = 409,
        FCECon_NoBlkTopDest        = 410,
        FCECon_NoBlkLeftDest       = 411,
        FCECon_InvalidDestAnchor   = 412,
        //
        DuplicateConnector         = 450,
        MissingFCEConnector        = 500,
        ExtraFCEConnector          = 501,

        // These are for problems with FC Connector cells
        FCECon2Cell_EmptyStartCell = 600,
        FCECon2Cell_NoSegInStartCell = 601,
        FCECon2Cell_EmptyEndCell   = 602,
        FCECon2Cell_NoSegInEndCell = 603,
        
        // These are for problem at the intersection of segments and FCEconnectors
        Seg2FCECon_NoSegInStartCell= 700,
        Seg2FCECon_NoSegInEndCell  = 701,

        // Miscellaneous
        SharedSegPointsInFCEConnectors = 800,
        SharedBlkAddrsInFCEConnectors  = 801,
        CellSegmentNotInFCEConnectors  = 802,

        // These are for connector segment problems:
        FCECon_1SegNotLoopback     = 900,
        FCECon_LoopbackToDiffBlock = 901,
        FCECon_LoopbackStartNotRight=902,
        FCECon_LoopbackEndNotTop   = 903,
        FCECon_LoopbackNot1Seg     = 904,
        FCECon_SegPointsNotInLine  = 905,
        FCECon_SegDirectionWrong   = 906,
        FCECon_SegPointsSame       = 907,
        FCECon_SegTooLong          = 908,
        FCECon_SegLinkDifferent    = 909,
        FCECon_SegLinkBroken       = 910, 
    }
}
