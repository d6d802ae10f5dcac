using System;

namespace LANTALOR.Net.Utilities
{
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
        CurrentMonth = 113,

        // Types of the IDE alone, with no runtime code of their own: the timer kinds that k names,
        // and an enumerated choice (a motion command's Combo or Parameter argument).
        OnDelayTimer = 114,
        OffDelayTimer = 115,
        RetentiveTimer = 116,
        Enum = 117,

        // Kinds that CProject lists in the IOView exchange file (.iov) beside Timer.
        Datasource = 118,
        SerialIn = 119,
        Step = 120,
        MotionDwellTime = 121,
        MotionPlanner = 122,
        SubCriteria = 123,
        Criteria = 124,
        MotionSimProfile = 125,

        // Kinds that 8.x projects carry and the upgrader meets: a structure definition, a
        // recovery item, and the data-log sequence-number columns (alone or with a time stamp).
        StructDef = 126,
        Recovery = 127,
        LogSequence = 128,
        LogSequenceTimestamp = 129,

        // The empty string as the source of a Move block (FlowView's Move dialog).
        NullString = 130,

        // A real number the runtime keeps in an integer cell (melriVik's REAL); the IDE makes no
        // such items.
        Real = 131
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
        Print = 37,     // 8.x print block (the upgrader converts its expression)
        Note = 128,
        Message = 129
    }
}
