using System.Data;
#if TestVersion
using FlowWorks_Tests.CodeModelStubs;
#else


#endif
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;
using Debug = System.Diagnostics.Debug;

namespace LANTALOR.Net.FlowWorks {
    public class CallDefinition {
        private static LantalorDataSet.FlowchartCallsDataTable _callDefTable;
        public static void SetCallDefTableRef(LantalorDataSet.FlowchartCallsDataTable callDefTable) { _callDefTable = callDefTable; }

        #region Property: Row

        public LantalorDataSet.FlowchartCallsRow Row {get;}

        #endregion

        #region Property: _callerOIDValue

        private string _callerOIDValue {
            get => Row.CallerOID;
            set => Row.CallerOID = value;
        }

        #endregion

        #region Property: _calledOIDValue

        private string _calledOIDValue {
            get => Row.CalledOID;
            set => Row.CalledOID = value;
        }

        #endregion

        #region Property: BlockNumber

        public int BlockNumber {
            get => Row.CallerBlkNum;
            set => Row.CallerBlkNum = value;
        }

        #endregion

        #region Property: CallingChartOID

        private COID _callingChartOID;

        public COID CallingChartOID {
            get => _callingChartOID;
            set {
                // If value stays the same, nothing to do
                if (_callingChartOID == value) return;

                // Save new value
                _callingChartOID = value;

                // Transfer to database dataset
                _callerOIDValue = value.HexValue;
            }
        }

        #endregion

        #region Property: CalledChartOID

        private COID _calledChartOID;

        public COID CalledChartOID {
            get => _calledChartOID;
            set {
                // If value stays the same, nothing to do
                if (_calledChartOID == value) return;

                // Save new value
                _calledChartOID = value;

                // Transfer to database
                _calledOIDValue = value.HexValue;
            }
        }

        #endregion

        #region Property: SortValue

        public ulong SortValue => ((ulong) CallingChartOID.ChartID << 32)
                                  + ((ulong) CalledChartOID.ChartID << 16)
                                  + (ulong) BlockNumber;

        #endregion

        public string CallerName;
        public string CalleeName;

        #region Constructor

        public CallDefinition(LantalorDataSet.FlowchartCallsRow row) {
            Row              = row;
            _callingChartOID = new COID(_callerOIDValue, COID.OIDType.DALSALIA);
            _calledChartOID  = new COID(_calledOIDValue, COID.OIDType.DALSALIA);
        }

        public CallDefinition(COID oidCaller, COID oidCalled, int blkNumber) {
            Row = _callDefTable.NewFlowchartCallsRow();
            CallingChartOID = new COID(oidCaller);
            CalledChartOID  = new COID(oidCalled);
            BlockNumber     = blkNumber;
        }

        public CallDefinition(CallDefinition callDef) {
            LantalorDataSet lantalorDataSet = (LantalorDataSet) callDef.Row.Table.DataSet;
            Row             = lantalorDataSet.FlowchartCalls.NewFlowchartCallsRow();
            CallingChartOID = callDef.CallingChartOID;
            CalledChartOID  = callDef.CalledChartOID;
            BlockNumber     = callDef.BlockNumber;
        }

        #endregion

        #region public interface

        public void Delete() {
            Row.Delete();
            _callDefTable.AcceptChanges();
        }

        public override string ToString() {
            return $"{_callingChartOID.ChartID} calls {_calledChartOID.ChartID} from blk {BlockNumber,2}";
        }

        #endregion
    }
}
