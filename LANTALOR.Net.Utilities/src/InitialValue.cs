/*
 * Holds an initial value for a data item, keeping the parsed result only in the field matching its
 * DataItemType and turning it back into text.
 */
namespace LANTALOR.Net.Utilities
{
    public struct InitialValue
    {
        public DataItemType ValueType;
        public double FloatValue;
        public int IntValue;
        public string StringValue;

        public InitialValue(DataItemType diType, string valueString)
        {
            ValueType = diType;
            FloatValue = 0.0;
            IntValue = 0;
            StringValue = "";

            // Unparsable text yields 0 or 0.0 rather than an error; parsing uses the current
            // culture, so "3.5" reads as 3.5 only where the decimal separator is a point.
            switch(diType)
            {
                case DataItemType.String    :
                    StringValue = valueString; 
                    break;
                case DataItemType.Float     :
                    if (double.TryParse(valueString, out double floatValue))
                        FloatValue = floatValue; 
                    else 
                        FloatValue = 0.0; 
                    break;
                default                     :
                    if (int.TryParse(valueString, out int intValue))
                        IntValue = intValue; 
                    else 
                        IntValue = 0; 
                    break;
            }
        }
    
        public override string ToString()
        {
            switch(ValueType)
            {
                case DataItemType.String    : return StringValue;
                case DataItemType.Float     : return string.Format("{0}", FloatValue);
            }
            // Every type other than String and Float is shown as IntValue.
            return string.Format("{0}", IntValue);
        }
    }
}
