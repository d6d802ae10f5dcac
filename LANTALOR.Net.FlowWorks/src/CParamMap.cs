/*
 * Binds one parameter data item (by OID, logical order, pass mode and initial value) to the
 * argument given for it, which can be null, a constant reference or a data item reference.
 * Building from a data item copies its settings and gives a by-value parameter with a blank
 * initial value a zero default. The typed getters cast the argument to a constant reference, so
 * they need IsConstRef to hold first.
 */
using LANTALOR.Net.Utilities;
using LANTALOR.Net.DataWorks;

namespace LANTALOR.Net.FlowWorks
{
    public class CParamMap
    {
        public COID ParamOID;
        public CItemRef ArgumentRef;
        public int Order;
        public ParamPassBy PassBy;
        public string InitialVal;
        public string Tagname;

        public DataItemType RootType { get { return ParamOID.RootType; } }

        public bool IsEmpty()
        {
           // A map is empty when it has no argument or its data item reference reports itself
           // empty; a constant argument never makes it empty.
           if (ArgumentRef == null || (ArgumentRef is CDataItemRef dataRef && dataRef.IsEmpty))
               return true;
           return false;
        }
        public bool IsConstRef
        {
            get { return ArgumentRef is CConstItemRef; }
        }
        public bool IsDataItemRef {
            get { return ArgumentRef is CDataItemRef; }
        }

        public CParamMap(CDataItem paramDI)
        {
            ParamOID = paramDI.OID;
            ArgumentRef = null;
            Order = paramDI.LogicalIndex;
            PassBy = paramDI.PassBy;
            InitialVal = paramDI.InitValueString;
            // Only by-value parameters get a default; a by-reference parameter keeps its initial
            // value as given, even when blank.
            if (PassBy == ParamPassBy.Value)
            {
                if (InitialVal == "")
                {
                    // Float gets "0.0" and every other root type, listed or not, gets "0".
                    switch (ParamOID.RootType)
                    {
                        case DataItemType.Flag:
                        case DataItemType.Byte:
                        case DataItemType.Counter:
                        case DataItemType.Number:
                            InitialVal = "0";
                            break;
                        case DataItemType.Float:
                            InitialVal = "0.0";
                            break;
                        default:
                            InitialVal = "0";
                            break;
                    }
                }
            }
        }

        public CParamMap(COID paramOID, CItemRef argumentRef, int order, ParamPassBy passBy, string initVal)
        {
            ParamOID = paramOID;
            ArgumentRef = argumentRef;
            Order = order;
            PassBy = passBy;
            InitialVal = initVal;
        }

        public override string ToString()
        {
            // Any map that is not a constant is formatted as a data item reference, so a by-value
            // data item goes down this path too; a null argument shows no item.
            if (ArgumentRef is CConstItemRef)
                return $"{ParamOID.HexValue} {Order} {(PassBy == ParamPassBy.Value ? "ByVal" : "ByRef")} {(CConstItemRef)ArgumentRef}";
            return $"{ParamOID.HexValue} {Order} ByRef {((CDataItemRef)ArgumentRef)?.DataItem?.OID.HexValue} {ArgumentRef?.GetDisplayText()}";
        }

        /// <summary>
        /// The bit and byte getters read the same byte constant; each getter throws if the argument
        /// is a data item reference or null.
        /// </summary>
        public byte GetBitValue()
        {
            return ((CConstItemRef)ArgumentRef).GetByteConstantValue();
        }

        public byte GetByteValue()
        {
            return ((CConstItemRef)ArgumentRef).GetByteConstantValue();
        }

        public int GetLongValue()
        {
            return ((CConstItemRef)ArgumentRef).GetLongConstantValue();
        }

        public uint GetDWordValue()
        {
            // The signed constant is reinterpreted in the default unchecked context, so -1 becomes
            // 4294967295.
            return (uint)((CConstItemRef)ArgumentRef).GetLongConstantValue();
        }

        public double GetFloatValue()
        {
            return ((CConstItemRef)ArgumentRef).GetDoubleConstantValue();
        }

        public string GetStringValue()
        {
            return ((CConstItemRef)ArgumentRef).GetStringConstantValue();
        }


        public string GetExpressionString(COID.FieldEncode fieldEncode)
        {
            // Gives text like Param($<hex OID>,<argument>); unlike ToString and GetMappedType,
            // this needs a non-null argument.
            return "Param($" + ParamOID.HexValue + "," + ArgumentRef.GetStringForExpression(fieldEncode) + ")";
        }

        public DataItemType GetMappedType()
        {
            // A map with no argument reports DataItemType.Null.
            return ArgumentRef?.DataType ?? DataItemType.Null;
        }

        public bool HasValue()
        {
            return ArgumentRef != null;
        }

        public bool Refresh()
        {
            // A null argument is skipped, and the result is true either way.
            ArgumentRef?.Refresh();
            return true;
        }
    }


}
