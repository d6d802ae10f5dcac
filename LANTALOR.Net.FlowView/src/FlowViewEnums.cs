/*
 * Declares the named values the flowchart editor switches on: modes for drag, paste, grid and
 * connect, undo-recorder states and steps, redraw scopes, cell sides, text layout, routing
 * segments and cursors. It also declares bit-flag enablement sets and two small structs for key
 * masks and route candidates. Most enums pin explicit numbers, so stored integers keep their
 * meaning. Many put None or another neutral member at 0, which is what default(T) yields for an
 * unset field.
 */
using System;

namespace LANTALOR.Net.FlowView
{
  internal enum MoveableRouteTypes
  {
    HorizontalLeft2Right = 0,
    HorizontalRight2Left = 1,
    VerticalTopToBottom = 2,
    VerticalBottomToTop = 3
  }

  internal enum ObjectDragModes
  {
    None = 0,
    Selection = 1,
    SelectionMove = 2,
    NoteResize = 3,
    ConnectorEdit = 4
  }

  internal enum PasteModes
  {
    Paste = 0,
    Drop = 1
  }

  internal enum PathStatuses
  {
    None = 0,
    Complete = 1,
    Blocked = 2
  }

  internal enum PreferencesSaveActions
  {
    ChangeNothing = 0,
    UpdateProject = 1,
    UpdateProjectAndDefault = 2,
    ResetProject = 3,
    ResetProjectTemplate = 4
  }

  internal enum PrintActions
  {
    None = 0,
    PrintPreview = 1,
    Print = 2
  }

  /// <summary>
  /// Public, unlike most of these enums; its zero member is Unsupported, so an unassigned
  /// ProjectRuntimeType field reads as Unsupported.
  /// </summary>
  public enum ProjectRuntimeType
  {
    ProjectRuntimeType_Unsupported = 0,
    ProjectRuntimeType_SelroRiaNT = 1,
    ProjectRuntimeType_SelroRiaWinPLC = 2,
    ProjectRuntimeType_PhoenixContactCE = 3
  }

  internal enum RecorderOperationTypes
  {
    Create = 0,
    Cut = 1,
    Delete = 2,
    Edit = 3,
    Insert = 4,
    Move = 5,
    Paste = 6,
    Resize = 7
  }

  internal enum RecorderStates
  {
    Stopped = 0,
    Recording = 1,
    Paused = 2,
    Unrecording = 3
  }

  internal enum RecorderStepActions
  {
    NoOp = 0,
    Create = 1,
    Delete = 2,
    Change = 3,
    Insert = 4,
    Remove = 5,
    Restore = 6
  }

  internal enum RedrawModes
  {
    None = 0,
    ViewPort = 1,
    Cell = 2,
    All = 3
  }

  /// <summary>
  /// Top, Right, Bottom and Left run clockwise from 0 to 3, and None is 4, just past that range.
  /// None is not the zero default, so an unset Sides field reads as Top.
  /// </summary>
  internal enum Sides
  {
    Top = 0,
    Right = 1,
    Bottom = 2,
    Left = 3,
    None = 4
  }

  internal enum TextAlignments
  {
    TopRight = 0,
    BottomRight = 1,
    Left = 2,
    TopCenter = 3,
    Center = 4,
    BottomCenter = 5
  }

  internal enum TextRenderingOptions
  {
    Wrap = 0,
    Shrink = 1
  }

  /// <summary>
  /// The uint base is needed because FVEExpandPage sets bit 31 (0x80000000), which an int-based
  /// enum cannot hold as a positive literal. The 32 members fill every bit, so this set has no room
  /// for another flag.
  /// </summary>
  [Flags]
  internal enum LantalorVisFVEEnablements1 : uint
  {
    FVENewChart = 0x00000001,
    FVESave = 0x00000002,
    FVEAddFlowchart = 0x00000004,
    FVEProperties = 0x00000008,
    FVEOnlineChanges = 0x00000010,
    FVEUpdateRTE = 0x00000020,
    FVEBlockExpress = 0x00000040,
    FVEBlockProps = 0x00000080,
    FVECut = 0x00000100,
    FVECopy = 0x00000200,
    FVEPaste = 0x00000400,
    FVEPasteOffset = 0x00000800,
    FVEDelete = 0x00001000,
    FVEOffsetDI = 0x00002000,
    FVEGoto = 0x00004000,
    FVEFindDI = 0x00008000,
    FVEHalt = 0x00010000,
    FVEGo = 0x00020000,
    FVEETActivate = 0x00040000,
    FVEETClearHist = 0x00080000,
    FVEETHistMode = 0x00100000,
    FVEETNoColor = 0x00200000,
    FVEETAutoStart = 0x00400000,
    FVEBreakpoints = 0x00800000,
    FVEToggleBP = 0x01000000,
    FVESteps = 0x02000000,
    FVEStepToBlock = 0x04000000,
    FVEDebugContext = 0x08000000,
    FVELaunch = 0x10000000,
    FVEExplorer = 0x20000000,
    FVELocals = 0x40000000,
    FVEExpandPage = 0x80000000
  }

  /// <summary>
  /// Continues the enablements in a second word and uses only bits 0 to 9 (0x001 to 0x200), leaving
  /// bits 10 to 31 free.
  /// </summary>
  [Flags]
  internal enum LantalorVisFVEEnablements2 : uint
  {
    FVEDebugging = 0x00000001,
    FVEOnline = 0x00000002,
    FVEOnlineMonitor = 0x00000004,
    FVEUpdateStates = 0x00000008,
    FVEETStateAct = 0x00000010,
    FVEETStateHist = 0x00000020,
    FVEETStateNC = 0x00000040,
    FVEETStateAS = 0x00000080,
    FVEChartProps = 0x00000100,
    FVEEditDesc = 0x00000200
  }

  /// <summary>What a mouse action on the grid does.</summary>
  internal enum GridModes
  {
    Drawing = 0,
    BlockDrop = 1,
    BlockDrag = 2,
    Paste = 3,
    Debug = 4,
    Monitor = 5
  }

  /// <summary>InProcess while a connector line is being drawn.</summary>
  internal enum ConnectModes
  {
    None = 0,
    InProcess = 1
  }

  internal enum CursorTypes
  {
    Default = 0,
    Block = 1,
    Connect = 2,
    Diamond = 3,
    Move = 4,
    Paste = 5,
    NoteResize = 6,
    NoDrop = 7
  }

  /// <summary>What becomes of a chart window when it closes.</summary>
  internal enum CloseOptions
  {
    Unknown = 0
  }

  [Flags]
  internal enum EditMenuItems
  {
    None = 0,
    Cut = 0x01,
    Copy = 0x02,
    Paste = 0x04,
    PasteOffset = 0x08,
    UnDo = 0x10,
    ReDo = 0x20,
    /// <summary>
    /// CCP combines four bits, 0x01|0x02|0x04|0x08 = 0x0F, and All adds UnDo 0x10 and ReDo 0x20 for
    /// 0x3F. So (items &amp; CCP) != 0 is true when any of Cut, Copy, Paste or PasteOffset is set.
    /// </summary>
    CCP = Cut | Copy | Paste | PasteOffset,
    All = CCP | UnDo | ReDo
  }

  /// <summary>Why a selection is taken out of the chart.</summary>
  internal enum EditOpTypes
  {
    Move = 0,
    Paste = 1,
    Delete = 2,
    Cut = 3
  }

  internal enum LineStyles
  {
    Permanent = 0,
    InProcess = 1,
    InProcessMouse = 2
  }

  /// <summary>The values are the ones the preferences store ("0", "1", "2").</summary>
  internal enum CrossOverOptions
  {
    None = 0,
    Break = 1,
    HopOver = 2
  }

  /// <summary>The connector segment under the mouse; one per DrawingMetrics.Segment_* area.</summary>
  internal enum MouseSegments
  {
    None = 0,
    TopLeft_TopCenter,
    TopCenter_TopRight,
    Left_Center,
    Center_Right,
    BottomLeft_BottomCenter,
    BottomCenter_BottomRight,
    TopLeft_Left,
    Left_BottomLeft,
    TopCenter_Center,
    Center_BottomCenter,
    TopRight_Right,
    Right_BottomRight,
    BlockBottom_Bottom,
    BlockTop_Top,
    BlockRightSide_Right,
    LoopBack
  }

  /// <summary>The side of a cell a route around its block may take.</summary>
  internal enum InCellRoutes
  {
    /// <summary>
    /// None is 0 and AllBlocked is 1; the eight Across routes follow implicitly as 2 to 9, two
    /// directions for each of the four sides.
    /// </summary>
    None = 0,
    AllBlocked,
    AcrossTheTopLeftRight,
    AcrossTheTopRightLeft,
    AcrossTheBottomLeftRight,
    AcrossTheBottomRightLeft,
    AcrossTheLeftSideTopBottom,
    AcrossTheLeftSideBottomTop,
    AcrossTheRightSideTopBottom,
    AcrossTheRightSideBottomTop
  }

  public enum ChartVisibility
  {
    Visible = 0,
    Hidden = 1
  }

  /// <summary>How the IDE asks FlowView to open a chart: New for a chart just created.</summary>
  [Flags]
  public enum ChartOptions
  {
    /// <summary>
    /// As a flag set, Slow and New combine: Slow | New is 3, so test membership with a mask or
    /// HasFlag rather than with equality.
    /// </summary>
    None = 0,
    Slow = 1,
    New = 2
  }

  [Flags]
  public enum DoNotShowDialog
  {
    None = 0,
    DeleteRowWarning = 1,
    InsertRowWarning = 2
  }

  /// <summary>Trace event ids of App.FV_PaintTrace.</summary>
  internal enum PaintTraceID
  {
    Flowchart_Editor_OnMouseDown = 1,
    Flowchart_Editor_FCE_Paint = 2
  }

  /// <summary>BitVector32 masks of the keys held down (set in the editor's constructor).</summary>
  internal struct KeyBits
  {
    /// <summary>
    /// These are fifteen masks, which fit within the 32 bits of a BitVector32; each field needs a
    /// distinct mask for the keys to be told apart.
    /// </summary>
    public int Alt, BackSpace, Control, Delete, DownArrow, Escape, LeftArrow, RightArrow, Shift, UpArrow,
               ShiftToggle, Home, End, PageUp, PageDown;
  }

  /// <summary>One candidate hop of an auto-route: where it ends and the steps to get there.</summary>
  internal struct BestPath
  {
    public FlowChartPoint End;
    public LANTALOR.Net.Utilities.App.RouteList Route;
  }
}
