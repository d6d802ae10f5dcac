/*
 * Wraps one DV_ArrayInitialValueRow, the initial value of a single element of an array data item,
 * and exposes its columns as properties. The row-loading constructor rebuilds the OID from the
 * row's stored hex and parses the value text into an InitialValue. The other constructor fills a
 * new row for one flat index. Both fix an element offset that GetRTID adds to the owning array's
 * RTID index.
 */
using System;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.DataWorks
{
    public class CArrayInitVal
    {
        #region construct
        public CArrayInitVal(Utilities.DataSets.LantalorDataSet.DV_ArrayInitialValueRow diRow, CDataItem diBase)
        {
            Row = diRow;

            _diArray = diBase;
            // Row must already be set, because _oidValue reads Row.OID.
            _oid = new COID(_oidValue, COID.OIDType.DALSALIA);

            // RootType reads OID, so _oid has to be assigned before this line.
            _initialValue = new InitialValue(RootType, InitValString);

            // Compute the _rtidOffset
            _rtidOffset = Index1;
            if (Index2 != 0)
                _rtidOffset = _rtidOffset * Index2;
            if (Index3 != 0)
                _rtidOffset = _rtidOffset * Index3;
        }


        public CArrayInitVal(Utilities.DataSets.LantalorDataSet lantalorDS, CDataItem diArray, int index, string initVal)
        {
            Row = lantalorDS.DV_ArrayInitialValue.NewDV_ArrayInitialValueRow();
            _diArray = diArray;
            // The OID setter also writes the OID's HexValue into the row, so Row has to be created
            // first.
            OID = diArray.OID;
            Index1 = (uint)index;
            // With Index2 and Index3 set to zero, the offset is just the index.
            _rtidOffset = (uint)index;
            Index2 = 0;
            Index3 = 0;
            InitValString = initVal;
        }
        #endregion

        #region public interface

        public Utilities.DataSets.LantalorDataSet.DV_ArrayInitialValueRow Row { get; private set; }

        private string _oidValue
        {
            get { return Row.OID; }
            set { Row.OID = value; }
        }

        public uint Index1
        {
            get { return Row.Index1; }
            set { Row.Index1 = value; }
        }

        public uint Index2
        {
            get { return Row.Index2; }
            set { Row.Index2 = value; }
        }

        public uint Index3
        {
            get { return Row.Index3; }
            set { Row.Index3 = value; }
        }

        public string InitValString
        {
            get { return Row.InitialValue; }
            set { Row.InitialValue = value; }
        }

        public COID OID
        {
            get { return _oid; }
            set
            {
                // An equal OID returns early, so the row is not rewritten.
                if (_oid == value)
                    return;

                _oid = value;
                _oidValue = _oid.HexValue;
            }
        }

        public DataItemType ArrayType
        { // These are the root types
            get { return OID.RootType; }
        }

        public InitialValue InitVal
        {
            get { return _initialValue; }
            set
            {
                App.DebugAssert(_initialValue.ValueType == value.ValueType);
                _initialValue = value;
            }
        }

        /// <summary>
        /// Plain Array is reported as AnyArray. The element index is the array's base plus this
        /// offset, so a base of 100 and an offset of 12 give 112.
        /// </summary>
        public CRTID GetRTID()
        {
            DataItemType type = ArrayType;
            if (type == DataItemType.Array)
                type = DataItemType.AnyArray;
            uint index = _diArray.ArrayRTID.Index + _rtidOffset;
            return new CRTID(type, index);
        }

        public DataItemType RootType
        { // These are the root types
            get { return OID.RootType; }
        }
        #endregion

        #region private members

        // Non-record fields
        private COID _oid;          // The OID of the array

        private readonly CDataItem _diArray;  // The array that contains this initial value
        private readonly uint _rtidOffset;    // The resolved position relative to the arrays start
        private InitialValue _initialValue;   // The initial value. This is generated when the record is loaded.

        public void Delete()
        {
            Row.Delete();
        }


        #endregion

        /// <summary>
        /// Null, empty, "0" and "0.0" count as no value once trimmed, so " 0 " returns false.
        /// </summary>
        public bool HasInitialValue()
        {
            return ! ( string.IsNullOrEmpty(InitValString) || InitValString.Trim() == "0.0" || InitValString.Trim() == "0");
        }

        /// <summary>
        /// Only the exact empty string counts, not null or "0".
        /// </summary>
        public bool IsDefaultValue()
        {
            if (InitValString == "") return true;
            return false;
        }

        public override string ToString()
        {
            return $"{OID} { OID.GetType()} {Index1},{Index2},{Index3} {InitValString}";
        }
    }
}
