using System;

namespace LANTALOR.Net.DataWorks
{
    /// <summary>
    /// Which data item kinds a lookup or an entry field offers. The type bits are those of
    /// k.DIType2Filter (CCompareExpression builds filters from the raw values), so a filter can be
    /// tested with HasFlag against CDataItem.BaseFilter or RootFilter.
    /// </summary>
    [Flags]
    public enum DataItemFilter : uint
    {
        None         = 0,
        Array        = 0x1,
        Byte         = 0x2,
        Constant     = 0x4,
        Counter      = 0x8,
        Flag         = 0x10,
        Float        = 0x20,
        Input        = 0x40,
        Number       = 0x80,
        Output       = 0x100,
        Register     = 0x200,
        String       = 0x400,
        System       = 0x800,
        Timer        = 0x1000,
        Local        = 0x2000,
        Param        = 0x4000,
        ByteConst    = 0x10000,
        AsciiConst   = 0x20000,
        FloatConst   = 0x40000,
        IntegerConst = 0x80000,
        StringConst  = 0x100000,
        CurrentDate  = 0x200000,
        CurrentTime  = 0x400000,
        All          = 0x7F7FFF,
    }
}
