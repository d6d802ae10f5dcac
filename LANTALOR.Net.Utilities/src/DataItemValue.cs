/*
 * Stores a data item's value in eight shared bytes that every field overlays, parsed from text
 * according to its DataItemType.
 */
using System.Runtime.InteropServices;

namespace LANTALOR.Net.Utilities
{
    [StructLayout(LayoutKind.Explicit)]
    public struct DataItemValue
    {
        [FieldOffset(0)] public uint uintVal; // BS_val
        [FieldOffset(0)] public int intVal ;
        [FieldOffset(0)] public ushort ushortValue ; // REG_val
        [FieldOffset(0)] public bool bBitValue ; // I_val
        [FieldOffset(0)] public byte btAsciiValue ; // AS_val
        [FieldOffset(0)] public ushort wCounterRegisterValue; // CR_val
        [FieldOffset(0)] public int lNumberTimerValue; // TD_val
        [FieldOffset(0)] public ulong lLongFloat;
        [FieldOffset(0)] public double fFloatValue; // FP_val

        public DataItemValue(string value, DataItemType diType)
        {
            // C# requires every field of a struct to be assigned in its constructor; since all
            // overlay the same bytes, together these leave all eight bytes zero, which is also
            // what String items keep.
            bBitValue = false;
            btAsciiValue = 0;
            ushortValue = 0;
            wCounterRegisterValue = 0;
            lNumberTimerValue = 0;
            lLongFloat = 0;
            fFloatValue = 0;
            uintVal = 0;
            intVal = 0;

            if (diType == DataItemType.String)
                return;
                
            if(diType == DataItemType.Float)
            {
                if (double.TryParse(value, out double dVal))
                    fFloatValue = dVal;
            }
            else
            {
                // Integer types write only the low four bytes and the upper ones stay zero, so on
                // a little-endian machine "42" reads back as 42 through intVal, uintVal and
                // ushortValue too. Unparsable text leaves zero.
                if (int.TryParse(value, out int intVal))
                    lNumberTimerValue = intVal;                
            }
        }

        public bool IsZero()
        {
            return lNumberTimerValue == 0 && fFloatValue == 0.0;
        }
    }
}
