using System;

namespace LANTALOR.Net.Utilities
{
    /// <summary>
    /// Bit flags; the low byte picks the load width, 0x100-0x400 pick the conversion, and the upper
    /// bits are independent modifiers that can be ORed onto either.
    /// </summary>
    [Flags]
    public enum LoadHint
    {
        None       = 0,
        LdByte     = 0x0000001,
        LdWord     = 0x0000002,
        LdDword    = 0x0000004,
        LdFloat    = 0x0000008,
        LdString   = 0x0000010,
        CxFloat    = 0x0000100,
        CxDword    = 0x0000200,
        FromString = 0x0010000, // Float is this kind of String
        ToBits     = 0x0020000,
        NoBackup   = 0x0040000,
        NoIndex    = 0x0080000, // Ignore Array index - add for OnRead events to no require specific index for Tag.
        DValue     = 0x0100000,
        FValue     = 0x0200000,
        CxNone     = 0x0400000,
        // The following are just convenience names:
        LdByte2Float  = (LdByte  | CxFloat), 
        LdWord2Float  = (LdWord  | CxFloat), 
        LdDword2Float = (LdDword | CxFloat),
        // Modifiers the data item and constant operands test while tokenizing:
        Signed          = 0x00800000, // load with sign extension
        SelectBit       = 0x01000000, // load one selected bit of a byte
        NoSaveModifiers = 0x02000000, // the caller put no save modifier before the index tokens
        AO8             = 0x04000000, // 8-bit analog output
        LookUpAddress   = 0x08000000, // push the operand's address, not its value
        LookUpAddressF  = 0x10000000, // the same for a float operand
        myDi            = 0x20000000, // the operand is the block's own data item
    }
    //
    // Define the group/permission bits
    [Flags]
    public enum FCGroup : uint // Was single prior v10.0
    {
        None       = 0u,
        Standard123 = 0x00000001u,
        Subchart    = 0x00000002u,
        AllABC     = 0x00000004u,
        Simulation = 0x00000008u,
        Unused     = 0x00000010u,
        User5      = 0x00000020u,
        User6      = 0x00000040u,
        User7      = 0x00000080u,
        User8      = 0x00000100u,
        User9      = 0x00000200u,
        User10     = 0x00000400u,
        User11     = 0x00000800u,
        User12     = 0x00001000u,
        User13     = 0x00002000u,
        User14     = 0x00004000u,
        User15     = 0x00008000u,
        User16     = 0x00010000u,
        User17     = 0x00020000u,
        User18     = 0x00040000u,
        User19     = 0x00080000u,
        User20     = 0x00100000u,
        User21     = 0x00200000u,
        User22     = 0x00400000u,
        User23     = 0x00800000u,
        User24     = 0x01000000u,
        User25     = 0x02000000u,
        User26     = 0x04000000u,
        User27     = 0x08000000u,
        User28     = 0x10000000u,
        User29     = 0x20000000u,
        User30     = 0x40000000u,
        User31     = 0x80000000u,
        //
        // These are just convenience names:
        FirstUser = User5,
        Last      = User31,
        // The subchart group and every user group together (the groups a chart move refills).
        UserAndSubchart = 0xFFFFFFE2u
    }
    /// <summary>
    /// Several names here match eProjFlags names but use different bit positions, so values must be
    /// mapped by name, never cast from one enum to the other.
    /// </summary>
    [Flags]
    public enum RTProcessFlags
    {
        None          = 0,
        Simulation    = 0x0001,
        Retentive     = 0x0002,
        DataLog       = 0x0004,
        SqlProcess    = 0x0008,
        ScreenView    = 0x0100,
        OPC_UA        = 0x0200,
        AvevaEdge20   = 0x0400,
        AvevaEdge23   = 0x0800,
    }
    //
    // 64-bit enum for Project Flags
    [Flags]
    public enum eProjFlags : UInt64
    {
        None              = 0x00000000,
        Simulation        = 0x00000001,
        EnableRegisters   = 0x00000002,
        EnableCounters    = 0x00000004,
        LantaLor81Compatible   = 0x00000008,
        AlwaysBuildAll    = 0x00000010,
        ImageLoc_SD_Card  = 0x00000020,
        // Set on every project the 8.x upgrader writes:
        PlcgenAddStartupTransition = 0x00000040,
        GenerateLANTALORRuntime    = 0x00000080,
        ClearMembersBeforeCall     = 0x00000100,
        PIDOnly           = 0x00000200, // rebuild the PID tables only (one build)
        CaseInsensitiveDI = 0x00000400, // string compares against a constant ignore case
        AlreRexAdvFxns    = 0x00000800, // target's advanced functions (fixed subchart order)
        SyranexPLCFileTransfer = 0x00001000, // target's PLC file transfer (fixed subchart order)
        // Byte 3:
        DataLogging       = 0x00010000,
        Retentive         = 0x00020000,
        ScreenViewT       = 0x00040000,
        ScreenView        = 0x00080000,
        OPC_UA            = 0x00100000,
        AvevaEdge20       = 0x00200000,
        SqlProcess        = 0x00400000,
        CMoreMap          = 0x00800000,
        AvevaEdge23       = 0x01000000,
        // Byte 4:
        LastBuildGood        = 0x0000000100000000,
        BuildAll             = 0x0000000200000000,
        BuildDataItems       = 0x0000000400000000,
        BuildAllCharts       = 0x0000000800000000,
        BuildDataLog         = 0x0000001000000000,
        BuildIO              = 0x0000002000000000,
        BuildUnusedCharts    = 0x0000004000000000,
        BuildCallDefs        = 0x0000008000000000,
        // Byte 6:
        SimTest                 = 0x0000010000000000,
        ClearModeChanged        = 0x0000020000000000,
        ClearExpressionsChanged = 0x0000040000000000,
        ProjectChanged          = 0x0000080000000000,
        // Byte 8:
        RegenIOMapText       = 0x0200000000000000,
        InhibitXrefLoad      = 0x0400000000000000,
        ShowSqlDIs           = 0x0800000000000000,
        UseOldOIDsInMap      = 0x1000000000000000,
        StickyRTIDs          = 0x2000000000000000,
        StickySubChartOrder  = 0x4000000000000000,
        JustUpgraded         = 0x8000000000000000,
        //
        AllBuildFlags        = 0x0000003C00000000,
        /// <summary>
        /// UnusedFlags marks the bit positions no named flag uses, so ANDing a value with it gives
        /// zero when only known flags are set.
        /// </summary>
        UnusedFlags          = 0x03FFF000FE00E000,
    }

    public enum FCSortOrder
    {
        ByOrder = 0,
        ByName  = 1,
    }

    public enum FieldFilter
    {
        None    = 0,
        Bit     = 1,
        Integer = 2,
        NonArray = 3,   // Compare block operands
    }

    /// <summary>
    /// The low byte (FieldMask 0xff) holds the field number and the second byte holds its family,
    /// e.g. TimerDone is 3 | 0x0300 = 0x0303, so (TimerDone &amp; FieldMask) is 3.
    /// </summary>
    public enum FieldType
    {
        None        = 0,
        FieldMask   = 0xff,

        TimerAccum  = 1 | 0x0300,
        TimerPreset = 2 | 0x0300, 
        TimerDone   = 3 | 0x0300,
        TimerEnable = 4 | 0x0300,

        ComReadDone  = 1 | 0x0A00,
        ComWriteDone = 2 | 0x0A00,
        ComError     = 3 | 0x0A00,

        AxisReset       = 1 | 0x0C00,
        AxisEnableFlags = 2 | 0x0C00,

        /// <summary>
        /// BitValue and BitForce carry no family byte, so they are 1 and 2, the same as the masked
        /// field numbers of TimerAccum and TimerPreset.
        /// </summary>
        BitValue    = 1,
        BitForce    = 2,

        /// <summary>
        /// A whole struct compared as its integer fields (Compare block).
        /// </summary>
        AllInt      = 0x0F00
    }
    public enum FlowChartObjectTypes
    {	
        None = 0,
        Block,	
        Connection,	
        Connector,	
        Note,	
        Row,
        Col,
        
    }
    public enum FvDisplayMode    // For display in the Flow View and Data View
    {
        TagNameOnly = 0,
        AliasOnly,
        Both,
    }

    public enum HelpID
    {
        Dialog_NoteBlock,
        Dialog_Preferences,
        Dialog_PreferencesSave,
    }

    public enum IOVItemStatus : byte
    {
        None     = 0,
        New      = 1,
        Modified = 2,
        Delete   = 3,
    }

    public enum LineType : int
    {
        None = 0,
        Normal,		//Hit end---end normal connection
        DoLoop,		//Hit both ends---end normal looping connection
        LoopBack,	//Hit both ends---end loopback connection
    }

    /// <summary>
    /// These codes are stored as single bytes, so a new operator must stay at or below 0xFF and
    /// must not reuse an existing number.
    /// </summary>
    public enum MathOperator : byte
    {
        noOp = 0,
        openParenOp = 0x01,
        closeParenOp = 0x02,
        add = 0x03, // 3 - three_operand  
        subtract = 0x04, //   - three_operand        
        multiply = 0x05, //   - three_operand     
        divide = 0x06, //   - three_operand
        divAndTrunc = 0x07,
        mod  = 0x08, // 8 - three_operand
        exponential = 0x09, // 9
        unaryPlus = 0x0a, // 10   - single_operand
        unaryMinus = 0x0b, //       - single_operand
        unaryNot = 0x0c, //         - single_operand
        bitwiseAnd = 0x0d, // 13   - three_operand
        bitwiseOr = 0x0e, //       - three_operand   
        bitwiseXor = 0x0f, //      - three_operand
        bitwiseNot = 0x10, // 16   - single_operand
        //
        sqrt = 0x11, //        - single_operand
        sin  = 0x12, //        - single_operand
        cos  = 0x13, //        - single_operand
        tan  = 0x14, // 20 - single_operand
        scale = 0x15, // 21 - three_operand
        unscale = 0x16, // 22 - three_operand
        min = 0x17, // 23 - three_operand
        max = 0x18, // 24 - three_operand
        trunc = 0x19,
        round = 0x1a,
        shiftRt = 0x1b,
        shiftLf = 0x1c,
        rotateRt = 0x1d,
        rotateLf = 0x1e,
        bcd = 0x1f,     // 31 - single_operand
        inverse = 0x20, // 32 - single_operand
        abs = 0x21, // 33
        assignment = 0x22, // 34
        log = 0x23, // 35
        log10 = 0x24, // 36
        exp = 0x25, // 37
        find = 0x26, // 38
        findi = 0x27, // 39
        left = 0x28, // 40
        len = 0x29, // 41
        mid = 0x2a, // 42
        right = 0x2b, // 43
        comma = 0x2c, // 44
        greaterThan   = 0x2d, // 45 
        lessThan      = 0x2e, // 46
        gteq          = 0x2f, // 47
        lteq          = 0x30, // 48
        equality      = 0x31, // 49
        inequality    = 0x32, // 50
        nand          = 0x33, // 51
        time      = 0x34, // 52
        second    = 0x35, // 53
        minute    = 0x36, // 54
        hour      = 0x37, // 55
        date      = 0x38, // 56
        day       = 0x39, // 57
        dayOfWeek = 0x3A, // 58
        month     = 0x3B, // 59
        year      = 0x3C, // 60
        keyPress  = 0x3D, // 61
        radians   = 0x3E, // 62
        degrees   = 0x3F, // 63
        asc       = 0x40, // 64
        chr       = 0x41, // 65
        val       = 0x42, // 66
        str       = 0x43, // 67
        bin       = 0x44, // 68
        hex       = 0x45, // 69
        single2dbl = 0x46, // 70
        dbl2single = 0x47, // 71
        pi        = 0x48, // 72
        lcase     = 0x49, // 73
        ucase     = 0x4A, // 74
        span      = 0x4B, // 75
        midx      = 0x4C, // 76
        // Calc block functions with no operator above:
        square      = 0x4D,
        cube        = 0x4E,
        rand        = 0x4F,
        damped      = 0x50,
        limit       = 0x51,
        dateTime    = 0x52,
        addDays     = 0x53,
        addHours    = 0x54,
        addMinutes  = 0x55,
        addSeconds  = 0x56,
        secondsDiff = 0x57,
        dayDiff     = 0x58,
        exp2        = 0x59, // two-argument power, exp2(a, b)
  }
    /// <summary>
    /// Stored as a byte; the order sets the numbers 0 to 4, so members must not be reordered.
    /// </summary>
    public enum MathType : byte
    {
        noMath = 0,
        floatMath,    
        dwordMath,    
        stringMath,
        relOpMath,
   }

    public enum Modes
    {
        New      = 0,
        Existing = 1,
        View     = 2,
        Edit     = 3,
    }

    /// <summary>
    /// None is 0xFF and not zero, while OneToOne is zero, so testing for None with a bitwise AND
    /// also matches every other value; compare whole values for it.
    /// </summary>
    [Flags]
    public enum MoveType
    {
        None       = 0x000000FF,
        OneToOne   = 0x00000000,
        OneToMany  = 0x00000001,
        ManyToOne  = 0x00000002,
        /// <summary>
        /// ManyToMany is the same as OneToMany | ManyToOne; the low two bits form one field, and
        /// Shift and Rotate sit above it.
        /// </summary>
        ManyToMany = 0x00000003,
        Shift      = 0x00000010,
        Rotate     = 0x00000020,
    }

    public enum NodeType
    {
        Empty        = 0,
        TagString    = 1,
        Operand      = 2,
        Operator     = 3,
        Function     = 4,
        Comma        = 5,
        OpenParen    = 6,
        CloseParen   = 7,
    }
    public enum NoteAlign
    {
        Left = 0,
        Center,
    }
    public enum ObjectType : byte
    {
        Invalid      = 0,
        Flowchart    = 1,
        Screen       = 2,
        DataItem     = 3,
        Project      = 4,
        DataTypeDef  = 5,
        StructFieldDef = 6,
        EFB          = 7,
        DataLogSet   = 8,
        MessageSet   = 9,
        Recipe       = 10,
        Live         = 11,
        IOConfiguration = 12,
        Block        = 13,
    }

    public enum ParamPassBy : byte
    {
        Reference = 0,			//Parameter is passed by reference.
        Value,				    //Parameter is passed by value.
        TypeAndIndex,           //Parameter is passed as a type and index.
        Undefined = 0xFF,       //Not a parameter (new data items).
    }
    public enum PrefType
    {
        User    = 0,
        Project = 1,
    }

    public enum ScreenObjType : byte
    {
        SRegular = 0,
    }

    /// <summary>
    /// Values 0x10 and above are informational kinds, so a value of Information or more can be told
    /// apart from errors, warnings and faults.
    /// </summary>
    public enum Severity
    {
        NoType = 0,
        Error = 1,
        Warning = 2,
        Fault = 3,
        Information = 0x10,
        ProjInfo = 0x11,
        ToolInfo = 0x12,
        DocInfo = 0x13
    }

    /// <summary>
    /// The 0xFFF1 to 0xFFF4 values sit far above real chart kinds so they can be used as grouping
    /// filters without colliding with them.
    /// </summary>
    public enum FCKind
    {
        Standard     = 0,
        Subchart     = 1,
        ExtModule    = 2,
        Trend        = 3,
        CommChart    = 4,       // peer-communication chart called by an 8.x project
        AllCharts    = 0xFFF1,
        Simulation   = 0xFFF2,
        Unused       = 0xFFF3,
        IO           = 0xFFF4,
        Unknown      = 0xffff
    }

    public enum SpecialFunctions
    {
        abs_func = 0,
        sin_func,
        cos_func,
        tan_func,
        sqrt_func,
        trunc_func,
        round_func,
        exp_func,
        log10_func,
        log_func,
        find_func,
        findi_func,
        left_func,
        len_func,
        mid_func,
        right_func,
        secs_func,
        mins_func,
        hours_func,
        day_func,
        dayOfWeek_func,
        month_func,
        year_func,
        keyPress_func,
        radians_func,
        degrees_func,
        asc_func,
        chr_func,
        val_func,
        str_func,
        bin_func,
        hex_func,
        single2dbl_func,
        dbl2single_func,
        pi_func,
        lcase_func,
        ucase_func,
        sign_func,
        modulo_func,
        arcsin_func,
        arccos_func,
        arctan_func,
        atan2_func,
    }

    public enum SpecialOperators
    {
        and_bitwise = 0,
        or_bitwise,
        not_bitwise,
        xor_bitwise,
        mod_func,
        notEqualTo,
        shiftRight,
        shiftLeft,
        greaterThanEqualTo,
        lessThanEqualTo,
        greaterThan,
        lessThan,
        equalTo,
        not_boolean,
        nAnd,
    }

    public enum SqlItemType
    {
        Mapping = 0,
        Select,
        From,
        Where,
        Order,
        Into,
        Value,
        Set,
        Index
    }
    [Flags]
    public enum SqlModifier
    {
        None    = 0,
        ASC     = 1 << 0,
        DESC    = 1 << 1,
        EQ      = 1 << 2,
        NE      = 1 << 3,
        LT      = 1 << 4,
        GT      = 1 << 5,
        LTEQ    = 1 << 6,
        GTEQ    = 1 << 7,
        LIKE    = 1 << 8,
        AND     = 1 << 12,
        OR      = 1 << 13,
        //
        OperatorMask = EQ | NE | GT | LT | GTEQ | LTEQ | LIKE,
        OrderMask    = ASC | DESC,
        AndOrMask    = AND | OR
    }
    public enum SqlQueryType
    {
        None,
        Select,
        Insert,
        Update,
        Delete,
        FreeForm,
    }
    public enum SqlSelectType
    {
        Single  = 0,    // Auto get result on first row, Close result set after done (Non recorset)
        Multiple,       // Auto advance 1 row, then Close (Non recordset)
        Refresh,        // SqlGet again on same row
        Close,          // Close result set  - (Non Recordset)
        First,          // Move to first row - (Non Recordset)
        Previous,       // Move to previous row - (Non Recordset)
        Next,           // Move to next row
        Last,           // Move to last row - (Non Recordset)
    }

    public enum SqlTriggerType
    {
        InactiveQuery       = 0,
        RequestToExecuteQuery,
        QueryInProcess,
        QueryIsComplete
    }

    public enum TCFields : int
    {
        Enable,
        Done,
        Preset,
        Accumulator,
    }
    /// <summary>
    /// Negative values are special selectors, not real runtimes: -2 means every target except
    /// SelroRiaWinPLC and -1 means none.
    /// </summary>
    public enum TargetType
    {
        //
        AllButSelroRiaWinPLC = -2,
        UndefinedRT     = -1,
        ControlSuiteRT  = 0,
        SelroRiaNT    = 1,
        OFL             = 2,
        SelroRiaWinPLC = 3,
        SelroRiaRuntimePC = 4,
        //
        FC2000CE        = 5,
        ExorPC          = 6,
        ExorCEngine     = 7,
        DynaProPC       = 8,
        MomentumCE      = 9,
        EDASCE          = 10,
        PhoenixContactCE = 11,
        SolterelWinPLC  = 12,
    }

    public enum LantalorGrammar : byte
    {
        noGrammar           = 0,
        math                = 0x01,
        screen              = 0x02,
        compare             = 0x03,
        decision            = 0x04,
        screenState         = 0x05,
        screenSingleDataInput = 0x06,
        screenStateNoStrings = 0x07,
        screenToggle        = 0x08,
        lastGrammar         = 0x09,
    }
    /// <summary>
    /// These are compiled instruction codes stored as bytes, so every value must stay in 0 to 255,
    /// and gaps in the numbering must not be filled with reused codes.
    /// </summary>
    public enum Token : byte
    {
        NOOP=0,
        RETVAL=1,
        RETNZVAL=2,
        RETDNZVAL=3,
        RETDZVAL=4,
        RETTONEXT=5,
        LABEL=6,
        RETTOLABEL=7,
        RETVALCLOOP=10,
        RETNZVALCLOOP=11,
        RETDNZVALCLOOP=12,
        RETDZVALCLOOP=13,
        RETVALWAIT=14,
        RETNZVALWAIT=15,
        RETDNZVALWAIT=16,
        RETDZVALWAIT=17,
        SETBIT=20,
        CLRBIT=21,
        LoadBitAsWORD=22,
        NOTBIT=23,
        SAVEBIT=24,
        LoadBitAsDWORD=25,
        SAVEFOV=26,
        SETFBIT=27,
        CLRFBIT=28,
        SAVEFBIT=29,
        SETWAIT=30,
        READWAIT=31,
        APPENDBIT=32,
        GETOV=33,
        LOADBITSASDWORD=34,
        SAVEDWORDINBITS=35,
        IncLONG=36,
        DecLONG=37,
        IncFLOAT=38,
        DecFLOAT=39,
        IncSWORD=40,
        DecSWORD=41,
        SetDWORD=42,
        SetWORD=43,
        SWORDTEST=44,
        RRWORD=45,
        RRDWORD=46,
        DWORDTOWORD=47,
        RRACC=48,
        ONEBASEDBITTEST=49,
        PUSH=50,
        AND=52,
        OR=53,
        POP=55,
        NOT=58,
        XOR=59,
        LoadByteAsWORD=60,
        LoadByteAsDWORD=61,
        LoadWORD=62,
        LoadWORDAsDWORD=63,
        LoadDWORD=64,
        LoadBCDAsWORD=65,
        LoadBCDAsDWORD=66,
        LoadDIAsDWORD=67,
        LoadDWORDAsWORD=68,
        LoadFloat=69,
        LoadValue=70,
        LoadDValue=71,
        LoadKEYBUF=72,
        LoadKEYBUFC=73,
        LoadKEYVAL=74,
        LoadFValue=75,
        LoadRef=76,
        LOADARRAYRTID=77,
        DoSQL=78,
        TestSQL=79,
        CMP=80,
        CMPD=81,
        CMPF=82,
        SAVEWORD=90,
        SAVEDWORD=91,
        SAVEBYTE=92,
        SAVEASBCD=93,
        SAVEDE=94,
        SAVEFLOAT=95,
        ADDD=100,
        SUBD=101,
        MULD=102,
        DIVD=103,
        ADDF=104,
        SUBF=105,
        MULF=106,
        DIVF=107,
        MODD=108,
        MODF=109,
        TORADIANS=110,
        TODEGREES=111,
        DISPSCREEN=112,
        COMRead=113,
        COMWrite=114,
        COMControl=116,
        EXPROCESS=117,
        DWORDTOSTR=118,
        STRTODWORD=119,
        DWORDTOFLOAT=120,
        FLOATTOWORD=121,
        FLOATTODWORD=122,
        FLOATTOSTR=123,
        STRTOFLOAT=124,
        DOPID=125,
        BLOCKMOVE=126,
        RunProgram=127,
        ABS=133,
        ABSF=134,
        SINF=135,
        COSF=136,
        TANF=137,
        SQRTF=138,
        POWF=139,
        TRUNCF=140,
        RNDF=141,
        DOMOTION=142,
        LOGF=143,
        LOG10F=144,
        EXPF=145,
        BITSHIFTLEFT=146,
        BITSHIFTRIGHT=147,
        NEGATE=148,
        NEGATEF=149,
        LoadString=150,
        LoadSValue=151,
        LOADWORDFROMSTR=152,
        SAVEWORDINTOSTR=153,
        PushString=154,
        SAVESTR=155,
        MIDSTR=156,
        LEFTSTR=157,
        RIGHTSTR=158,
        LENSTR=159,
        FINDSTR=160,
        CMPSTR=161,
        ADDSTR=162,
        LOADBYTESASSTR=163,
        STRTOBYTES=164,
        WORDTOSTR=165,
        CALLSUBCHART=166,
        RETFROMSUB=167,
        ARRAYROTATE=168,
        ARRAYSHIFT=169,
        LOADARRAYASSTR=170,
        STRTOARRAY=171,
        CURTIMETOSTR=172,
        CURDATETOSTR=173,
        ARRAYLEN=174,
        STOREEFB=175,
        STORESTREFB=176,
        LOADEFB=177,
        LOADSTREFB=178,
        DOEFBFUNCTION=179,
        PULSEOUTPUTON=180,
        PULSEOUTPUTOFF=181,
        LOADARRAYDIM=182,
        SETARRAYINDEX=183,
        SETSTRWORDINDEX=184,
        SUBCHARTPARAM=185,
        FINDSTRI=186,
        ARRAYFILL=187,
        SINGLETODOUBLE=188,
        DOUBLETOSINGLE=189,
        ASC=190,
        DWORDTOHEXSTR=191,
        DWORDTOBINSTR=192,
        TOUPPER=193,
        TOLOWER=194,
        // Array and string index addressing, constant address pushes, and the debugger break:
        DEBUG_BREAK=195,
        BeginExpressionEval=196,
        EndExpressionEval=197,
        EndAddress=198,
        MakeArray2Address=199,
        IndexArray=200,
        SWAP=201,
        PUSH_ADDR=202,
        POP_ADDR=203,
        CALCULATE_BYTE_ADDRESS=204,
        PUSHMYADDR2=205,
        PUSHMYADDRFLOAT=206,
        // Operand and move codes (FlowWorks):
        PUSHWORD=232,        // push the 16-bit constant that follows
        PUSHDOUBLE=233,      // push the 8-byte double that follows
        ARRAYINDEXPARAM=234, // the pushed index addresses an array parameter
        DUPLICATE=235,       // duplicate the value on top of the stack
        INT32=236,           // the pushed constant is a 32-bit integer
        TIMERLOADEX=237,     // load a range of timers; a UInt16 count follows the RTID
        TIMERUPDATE=238,     // store a range of timers; a UInt16 count follows the RTID
	    
        //RPN Compare Operations
        GT			= 0xf0,
        LT			= 0xf1,
        EQ			= 0xf2,
        GTEQ		= 0xf3,
        LTEQ		= 0xf4,
        
        //RPN String Compare Operations
        INSTR		= 0xf0,		//inString().
        EQSTR		= 0xf1,		//equalTo().
        GTSTR		= 0xf2,		//greaterThan().
        LTSTR		= 0xf3,		//lessThan().
        INSTRI		= 0xf4,		//inStringI().
        EQSTRI		= 0xf5,		//equalToI().
        GTSTRI		= 0xf6,		//greaterThanI().
        LTSTRI		= 0xf7,		//lessThanI().
        GTEQSTR		= 0xf8,		//greaterThanEqualTo().
        LTEQSTR		= 0xf9,		//lessThanEqualTo().
        GTEQSTRI	= 0xfa,		//greaterThanEqualToI().
        LTEQSTRI	= 0xfb,		//lessThanEqualToI().
    }

    public enum TokenType : byte
    {
        noToken			=0,
        openParen,			//'('
        closeParen,			//')'
        operatorToken,		//'+', '-', 'x', 'sin()', 'bcd()', etc.
        constantOperandToken,	//Either a floating point number constant or a string constant, i.e. '5.6' or '"abc"'.
        variableOperandToken,	//A tag string.
        space,
        newline,
    }

    /// <summary>
    /// These values serve as a count and as indexes, so new tools go before Unknown, and Last has
    /// to keep pointing at the final entry.
    /// </summary>
    public enum ToolType
    {
        //
        // Starts at 0 because this is an actual count
        //
        ProjectCenter = 0,
        FlowView,
        DataView,
        AppTracker,
        ScreenWorksG,
        /// <summary>
        /// ScreenView is another name for ScreenWorksG and uses the same index, so it does not add
        /// to the count.
        /// </summary>
        ScreenView = ScreenWorksG,
        IOView,
        DataLog,
        Live,
        CrossRef,
        Unknown,
        Last      = Unknown,// Points to last value
     }
    public enum TransientClass : int
    {
        Param = 0,
        Local,
    }
    public enum TypeAdditionalInfo : int
    {
        SimpleType      = 0,
        DerivedType     = 1,
        ConstructedType = 2,
    }
    public enum ValidateMode
    {
        Parse  = 0,
        Build  = 1,
        Verify = 2,
        /// <summary>
        /// None is 3 and not 0, so a default ValidateMode is Parse, not None.
        /// </summary>
        None   = 3, // Imply that in the context.
        Parsing = 4,       // batch parsing: a message is only kept in ParseErrorMsg
        FunctionPoint = 5  // messages are dropped
    }

    public enum XRefDocType
    {
        Flowchart = 0,
        Screen,
        DataLogSet,
        IOMapping,
    }

    public enum ConstantType
    {
        String,
        ASCII,
        Bit,
        Number,
        Float
    }

    /// <summary>
    /// What a data entry field accepts; single bits, so that a byte constant is IntegerConst | Hex.
    /// </summary>
    [Flags]
    public enum DataEntryType : uint
    {
        None         = 0,
        TagOrDI      = 0x1,
        IntegerConst = 0x2,
        Hex          = 0x4,
        FloatConst   = 0x8,
        StringConst  = 0x10,
        Browse       = 0x20,    // the entry offers the data item lookup (browse) button
    }

    /// <summary>
    /// How an operand's value is shown and entered (names as UIResources_Invariant.DISubTypeName_*).
    /// </summary>
    public enum DISubType
    {
        None,
        Integer,
        Boolean,
        Date,
        Time,
        DOW,
        HMS,
        Sec10,
        Message,
        Deleted
    }

    /// <summary>
    /// How a data log set starts its log files; stored in the DataLogSets row and as a byte in the .dld file.
    /// </summary>
    public enum DataLogType
    {
        NewFileOnTrigger = 0,
        Interval         = 1,
        IntervalReset    = 2,
    }
}
