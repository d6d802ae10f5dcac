using System;

namespace NSPlugin
{
    /// <summary>
    /// Callback for registering an item. AppItemHandle is the ID used later as
    /// DeviceItemValue.Handle.
    /// </summary>
    public delegate int AddItem
        (
        int AppItemHandle,      // App defined handle for item, immutable
        string ItemId,          // IN - Item to add
        int AccessRights,       // OPCAccess Rights
        object InitValue,       // Initial value of item
        short quality,          // Initial quality of item
        DateTime timestamp,    // Initial timestamp
        int scanRate            // Requested scan rate
        );

    /// <summary>
    /// Bit flags; All is the OR of the three event kinds (1|2|4 = 7).
    /// </summary>
    [Flags]
    public enum EventType
    {
        SimpleEvent = 1,
        TrackingEvent = 2,
        ConditionEvent = 4,
        All = 7
    }

    [Flags]
    public enum EventFilter
    {
        ByEvent = 1,
        ByCategory = 2,
        BySeverity = 4,
        ByArea = 8,
        BySource = 16
    }

    public enum EventBrowseType
    {
        Area = 1,
        Source = 2
    }

    [Flags]
    public enum ConditionState
    {
        Enabled = 1,
        Active = 2,
        Acked = 4
    }

    [Flags]
    public enum EventChangeMask
    {
        ActiveState = 0x00000001,
        AckState = 0x00000002,
        EnableState = 0x00000004,
        Quality = 0x00000008,
        Severity = 0x00000010,
        SubCondition = 0x00000020,
        Message = 0x00000040,
        Attribute = 0x00000080
    }

    public enum ClientUpdateHandlingMode
    {
        ManyChanges,
        ManyItems
    }

    public enum ExeStartMode
    {
        Partial,
        Full
    }

    public delegate int DeleteItem(int AppItemHandle);

    /// <summary>
    /// Values match the lookupMode codes returned by GetModeDefinitions.
    /// </summary>
    public enum BROWSEMODE
    {
        REAL = 0,
        // represents actual data <device>.<publication>.<tag name>
        VIRTUAL = 2 // represents a virtual view of the data
        // <folder>.<sub folder>...<item>
    }

    /// <summary>
    /// The byte values must match the runtime's type codes, because OIDs and RTIDs carry them. Do
    /// not renumber them.
    /// </summary>
    public enum DataItemType : byte
    {
        Null = 0,
        Input = 1,
        Flag = 2,
        Timer = 3,
        Output = 4,
        Counter = 5,
        Register = 6,
        Number = 7,
        Ascii = 8,
        Comm = 10,
        Axis = 12,
        FKey = 18,
        Float = 19,
        System = 20,
        Array = 21,
        String = 22,
        Param = 23,
        Local = 24,
        Byte = 25,
        TimerPreset = 29,
        AnyArray = 32,
        ByteConst = 33,
        IntegerConst = 34,
        AsciiConst = 35,
        CurrentDate = 36,
        CurrentTime = 37,
        CurrentDateTime = 38,
        BitConst = 39,
        FloatConst = 41,
        StringConst = 42,
        ArrayRef = 43,
        ArrayParam = 44,
        FixedIndex = 45,
        ArrayParamRef = 46,
        CommParam = 47,
        RTID = 48,
        TimerDone = 50,
        TimerEnable = 51,
        StringData = 57,
        Struct = 64,
        StructField = 65,
        FixedDwordParam = 80,
        FixedAsciiParam = 81,
        FixedFloatParam = 85,
        FixedStringParam = 86,
        SqlQuery = 87,
        Ain = 96,
        Aout = 97,
        HSC = 98,
        CurrentDOW = 99,
        CurrentDOM = 100,
        CurrentDOY = 101,
        RegisterN = 102,
        TmrCntr = 103,
        Constant = 104,
        Message = 105,
        MsgIn = 106,
        SysFlag = 107,
        SysRegister = 108,
        CurrentHour = 109,
        CurrentMinute = 110,
        CurrentSecond = 111,
        CurrentYear = 112,
        CurrentMonth = 113
    }

    public enum BlockType
    {
        None = 0,
        Comment = 1,
        COM = 2,
        Compare = 4,
        Control = 5,
        Decision = 6,
        Enable = 8,
        Freeze = 11,
        Calc = 12,
        Motion = 14,
        Move = 18,
        Wait = 27,
        RunPgm = 28,
        PID = 29,
        DoLoop = 30,
        Begin = 31,
        Return = 32,
        Call = 34,
        EFB = 35,
        SQL = 36,
        Note = 128,
        Message = 129
    }
}
