/*
 * Wraps the single project-preferences row of a LantalorDataSet, reading and writing each setting
 * straight through to that row's columns so the dataset is the only store. Change tracking comes
 * from the DataRow itself: setters edit the row, HasChanges reports the pending edit, and
 * AcceptChanges commits it.
 */
using System.Data;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.Resources;
using LANTALOR.Net.Utilities.DataSets;


namespace LANTALOR.Net.Project
{
    public class CProjectPrefs
    {
        /// <summary>
        /// Taken from the first ProjectPreferences row at construction; every accessor below reads
        /// and writes this row, so nothing is cached in this class.
        /// </summary>
        private readonly LantalorDataSet.ProjectPreferencesRow _row;
        /// <summary>
        /// Stored in the row as an int and cast to and from the TargetType enum on each access.
        /// </summary>
        private TargetType _runtimeTarget { get => (TargetType) _row.TargetType; set => _row.TargetType = (int) value; }       // Only one target type allowed
        private int _scanInterval { get => _row.ScanInterval; set => _row.ScanInterval = value; }
        private int _tagnemeLength { get => _row.TagnameLength; set => _row.TagnameLength = value; }
        private bool _tagnamesRequired { get => _row.TagnamesRequired; set => _row.TagnamesRequired = value; }
        private bool _uniqueTagnames { get => _row.UniqueTagnames; set => _row.UniqueTagnames = value; }
        private int _maxFlowcharts { get => _row.MaxFlowcharts; set => _row.MaxFlowcharts = value; }
        private bool _coloredFlowcharts { get => _row.ColorFlowcharts; set => _row.ColorFlowcharts = value; }
        private int _flowchartColumns { get => _row.FlowchartCols; set => _row.FlowchartCols = value; }
        private int _flowchartRows { get => _row.FlowchartRows; set => _row.FlowchartRows = value; }
        private int _controlExpressions { get => _row.ControlExpressions; set => _row.ControlExpressions = value; }
        private int _discreteExpressions { get => _row.DiscreteExpressions; set => _row.DiscreteExpressions = value; }
        private int _blockNumberIncrement { get => _row.BlockNumIncrement; set => _row.BlockNumIncrement = value; }     // Increment of block numbers
        private int _initialBlockNumber { get => _row.InitialBlockNum; set => _row.InitialBlockNum = value; } 	 // Initial block number for project
        private string _trueLabel { get => _row.TrueLabel; set => _row.TrueLabel = value; }
        private string _falseLabel { get => _row.FalseLabel; set => _row.FalseLabel = value; }
        private int _startBlockCol { get => _row.StartBlockCol; set => _row.StartBlockCol = value; }		// Path column for blocks
        private int _startBlockRow { get => _row.StartBlockRow; set => _row.StartBlockRow = value; }		// Path row for blocks
        private int _secondaryBlockCol { get => _row.SecondaryBlockCol; set => _row.SecondaryBlockCol = value; }		// Path column for 2nd use blocks
        private int _secondaryBlockRow { get => _row.SecondaryBlockRow; set => _row.SecondaryBlockRow = value; }		// Path row for 2nd use blocks
        private bool _useBitmaps { get => _row.UseBitmaps; set => _row.UseBitmaps = value; }                             // Use Bitmaps in HMI or PLC
        /// <summary>
        /// Reading builds a new COID from the row's stored value with the DALSALIA OID type on
        /// every call; writing stores the COID's HexValue back into the row.
        /// </summary>
        private COID _projectOID { get => new COID(_row.ProjectOID, COID.OIDType.DALSALIA); set => _row.ProjectOID = value.HexValue; }

        // Public members
        public TargetType RuntimeTarget { get => _runtimeTarget; set => _runtimeTarget = value; }
        public int ScanInterval { get => _scanInterval; set => _scanInterval = value; }

        /// <summary>
        /// True for any row state other than Unchanged, such as Modified after a setter runs; it
        /// turns false after AcceptChanges until the next edit.
        /// </summary>
        public bool HasChanges => _row.RowState.HasFlag(DataRowState.Unchanged) == false;

        public void AcceptChanges()
        {
            // Commits only this row's pending edits and sets its RowState to Unchanged; other rows
            // in the dataset are left as they are.
            _row.AcceptChanges();
        }

        public CProjectPrefs(LantalorDataSet lantalorDS)
        {
            // The ProjectPreferences table must already hold at least one row; only index 0 is
            // used.
            _row = lantalorDS.ProjectPreferences[0];
        }
    }
}
