using System;

namespace LANTALOR.Net.Utilities
{
    /// <summary>
    /// Holds one value whose Type selects the field that carries it: StringValue for String, and a
    /// member of NumberValue for the other listed types.
    /// </summary>
    public struct Constant
    {
        public ConstantType Type;
        public string StringValue;
        public DataItemValue NumberValue;

        public override string ToString()
        {
            switch (Type)
            {
                case ConstantType.String    : return StringValue;
                // The stored byte is cast to a single char, e.g. 65 gives "A".
                case ConstantType.ASCII     : return string.Format("{0}", (char)NumberValue.btAsciiValue);
                case ConstantType.Bit       : return NumberValue.bBitValue ? "On" : "Off";
                case ConstantType.Number    : return string.Format("{0}", NumberValue.intVal);
                // The "f" format gives two decimals under the current culture, e.g. 3.14159 ->
                // "3.14".
                case ConstantType.Float     : return string.Format("{0:f}", NumberValue.fFloatValue);
                // Any Type not listed above yields an empty string.
                default                     : return "";
            }
        }
    }
}
