using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;

using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;
using LANTALOR.Net.DataWorks;
using Resources = LANTALOR.Net.Utilities.Resources;

namespace LANTALOR.Net.FlowWorks
{
	/// <summary>
	/// Implements functionality common too all flowchart blocks and provides a
	/// framework for inheriting classes.
	/// </summary>
	public abstract class CBlockBase
	{
		#region Enums
			/// <summary>
			/// Enumerates the possible destination paths out of a CFlowchartBlock instance
			/// 
			/// Name      Value    Description
			/// Bottom    0        The destination is out the bottom of the block
			/// YesDest   0        You wish to test the destination is out the bottom of a decision block
			/// Right     1        The destination is out the right of a decision block, unless this is a move block.
			///					   Then it is ignored.
			/// NoDest    1        You wish to test the destination is out the right of a decision block
			/// </summary>
			public enum Destination
			{
				/// <summary>
				/// Bottom and YesDest share the value 0, and Right and NoDest share 1, so they are
				/// aliases. Comparisons cannot tell them apart, and a switch cannot list both names
				/// of a pair as separate cases.
				/// </summary>
				Bottom   = 0,
				YesDest  = 0,
				Right    = 1,
				NoDest   = 1
			}	// END OF ENUM DECLARATION: Destination
		#endregion
		
		/// <summary>
		/// All blocks have a value that makes a block number
		/// illegal. This for example prevents casing a complex
		/// expression to an int named BlockNumber.
		/// </summary>
		public const int INVALID_BLOCK_NUM = 1000000;
		
		/// <summary>
		/// Every block has a block expression object that contains the block's expression
		/// which determine how the block is displayed in the flowchart. This field is a
		/// reference to that block expression.
		/// </summary>
		protected CExpressionBase _blockExpression;

		/// <summary>
		/// This field is what GetBlockRef returns. It is separate from the auto-implemented
		/// BlockRef property, so setting one does not change the other.
		/// </summary>
		protected CBlockRef blockRef;

		internal Connections _connections;

		internal CFlowchart _flowchart;

		private EasyTracStates _easyTracBlockState;

		internal bool _changesMade;

		internal bool _deleted;

		/// <summary>
		/// This method makes the DataWorks reference available to all blocks
		/// in FlowWorks. 
		/// </summary>
		/// <param name="dataWorks"></param>
		public static void SetDataWorksRef(CDataWorks dataWorks)
		{
            // The reference is static and shared by every block in the process. Each call replaces
            // the reference for all blocks.
            _dataWorksRef = dataWorks;
		}
        
        public CDataWorks DataWorks
        {
            get
            {
                return _dataWorksRef;
            }
        }
        
        static private CDataWorks _dataWorksRef = null;

        // Invariant 
        // 1. _oidValue is always identical with _oid
        // 2. _fcOIDValue is always identical with _fcOID
        // Having _oidValue and _fcOIDValue eliminates the needs to remarshal between CUlong
        // and string types when updating the DataRow or UI controls.

		private BlockType	_blockType
		{ 
			get
			{
				return _type;
			}
			set
			{
				_type = value;
			}
		}
		
		/// <summary>
		/// These private properties keep no state of their own; they read and write columns of
		/// _blockRow. Restore can therefore undo them through RejectChanges.
		/// </summary>
		private string _oidValue
		{
			get
			{
				return _blockRow.OID;
			}
			set
			{
				_blockRow.OID = value;
			}
		}

		private string _fcOIDValue
		{
			get
			{
				return _blockRow.FlowchartOID;
			}
			set
			{
				_blockRow.FlowchartOID = value;
			}
		}

        private bool _incomingConnectionsAllowed;


        /// <summary>
        /// Only the constructors assign this. The parameterless constructor leaves it null, so
        /// every row-backed property fails on a block built that way.
        /// </summary>
        private readonly FlowchartDS.BlockRow _blockRow;

		private BlockType  _type
		{
			get
			{
				return (BlockType)(_blockRow.BlockTypeID);
			}
			set
			{
				_blockRow.BlockTypeID = (int)value;
			}
		}

		private string _auxOIDValue
		{
			get
			{
				return _blockRow.AuxBlockOID;
			}
			set
			{
				_blockRow.AuxBlockOID = value;
			}
		}

		private int _blkNumber
		{
			get
			{
				return _blockRow.Number;
			}
			set
			{
				_blockRow.Number = value;
			}
		}

		private string _description
		{
			get
			{
				return _blockRow.Comments;
			}
			set
			{
				_blockRow.Comments = value;
			}
		}

		private string _exprString
		{
			get
			{
				return _blockRow.Expression;
			}
			set
			{
				_blockRow.Expression = value;
			}
		}

		private int _row
		{
			get
			{
				return _blockRow.Row;
			}
			set
			{
				_blockRow.Row = value;
			}
		}

		private int _col
		{
			get
			{
				return _blockRow.Col;
			}
			set
			{
				_blockRow.Col = value;
			}
		}

		private int _height
		{
			get
			{
				return _blockRow.Height;
			}
			set
			{
				_blockRow.Height = value;
			}
		}

		private string _auxInfo
		{
			get
			{
				return _blockRow.AuxInfo;
			}
			set
			{
				_blockRow.AuxInfo = value;
			}
		}

		private string _guid
		{
			get
			{
				return _blockRow.GUID;
			}
			set
			{
				_blockRow.GUID = value;
			}
		}

        /// <summary>
        /// These cached COIDs mirror the hex strings in the row. The flowchart-only constructor
        /// writes the hex strings and then builds these fields from them.
        /// </summary>
        private COID _oid;

		private COID _fcOID;

		private COID _auxOID;

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public Boolean IsNew()
		{
			return _blockRow.RowState == DataRowState.Added;
		}

		public BlockType BlockType
		{
			get
			{
				return _type;
			}
		}



		private BlockAddress _address
		{
			get
			{
				return new BlockAddress(_row, _col);
			}
			set
			{
				_blockRow.Row = value.Row;
				_blockRow.Col = value.Col;
			}
		}

		#region "Common block properties" 				SECTION


		public COID OID
		{
			get
			{
				return _oid;
			}
			set
			{
				// Returning early on an equal value leaves both the cached COID and the row column
				// untouched.
				if (_oid == value) return;
                
				_oid = value;
				_oidValue = value.HexValue;
			}
		}

		public COID FCOID
		{
			get
			{
				return _fcOID;
			}
			set
			{
				if (_fcOID == value) return;
				_fcOID = value;
                _fcOIDValue = value.HexValue;
			}
		}

		public COID AuxOID
		{
			get
			{
				return _auxOID;
			}
			set
			{
				if (_auxOID == value) return;
				_auxOID = value;
                _auxOIDValue = value.HexValue;
			}
		}

		public int ChartID
		{
			get
			{
				return _oid.ChartID;
			}
		}

		public virtual CExpressionBase Expression
		{
			get
			{
				return _blockExpression;
			}
			set 
			{
				_blockExpression = value;
			}
		}

		public int FlowOrder
		{
			get
			{
				// Gives a row-major ordering. For example, with MaxNumberCols of 5, row 2 column 3
				// gives 2 * 5 + 3 = 13, which sorts after every block in rows 0 and 1.
				return Row * App.Product.MaxNumberCols + Col;
			}
		}

		public CompilerContext Context
		{
			get
			{
				// Without a flowchart there is no flowchart OID, so the context is built from a
				// fresh COID and the block number.
				if (this._flowchart == null)
				{
					// Convenient when unit testing new code
					return new CompilerContext(new COID(), this.Number);
				}

				return new CompilerContext(this._fcOID, this.Number);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		public Queue<BuildMessage> ErrorQueue
		{
			get;
			private set;
		}

		public CBlockContainer BlockContainer
		{
			get;
			set;
		}

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public CBlockRef BlockRef
		{
			get;
			set ;
		}

		/// <summary>
		/// 
		/// </summary>
		public int DoLoopBlockCount
		{
			get;
			set;
		}

		/// <summary>
		/// 
		/// </summary>
		public abstract CBlockBase DeepCopy();

		public abstract void UpdateConnection(ConnectionType connectionType, CBlockBase destinationBlock, Anchor sourceAnchor, Anchor destinationAnchor);

		public abstract void UpdateConnection(ConnectionType connectionType, CBlockBase destinationBlock);

		public abstract void NormalizeConnections();

		public abstract int GetNumberOfDestinations();

		public abstract int GetDestBlockNum(int i);

		public abstract CBlockBase GetDestBlock(int i);

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		protected CBlockBase()
		{

		}


        /// <summary>
        /// Every constructor calls this, so each block starts with an empty Connections list, an
        /// empty error queue and cleared change/delete flags. The copy constructor does not copy
        /// connections.
        /// </summary>
        private void CommonCtor()
		{
			// Flowchart must be done first because we can be called from clients beside Flowchart 
			// when unit testing
            
            this.ErrorQueue = new Queue<BuildMessage>();
			
			this._connections = new Connections();
			this._easyTracBlockState = EasyTracStates.Off;
			this._changesMade = false;
			this._deleted = false;
            this._easyTracBlockState = EasyTracStates.Off;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="flowchart">Reference to our Flowchart object. We may not be part of a flowchart when unit testing new code.</param>

		protected CBlockBase(CFlowchart flowchart)
		{
			this._flowchart = flowchart;
		
			this.CommonCtor();
			// The row is created detached and filled before it is added at the end. Every column
			// therefore holds a value when the row enters the table.
			this._blockRow = flowchart.FlowchartDS.Block.NewBlockRow();
			// Post-increment on the static counter gives each newly constructed block the next
			// value. The counter is never reset here.
			this._oidValue = new COID(CBlockBase._nextCOID++).HexValue;
			this._fcOIDValue = flowchart.OID.HexValue;
			this._auxOIDValue = new COID().HexValue;
			this._oid    = new COID(this._oidValue, COID.OIDType.DALSALIA);
			this._fcOID  = new COID(this._fcOIDValue, COID.OIDType.DALSALIA);
			this._auxOID = new COID(this._auxOIDValue, COID.OIDType.DALSALIA);
			// A type value of 0 marks the block as unset until the flowchart assigns a real type.
			this._blockType = (BlockType)(0);	// Always illegal unless Flowchart is completely in control
			this._blkNumber = 0;
			this._description = String.Empty;
			this._address = BlockAddress.None;
			this._height = 1;
			this._exprString = String.Empty;
			this._auxInfo = String.Empty;		// This is never utilized but stays with us for compatibility with pre-existing programs
			this._guid = String.Empty;

            // Adding the row puts it in the Added state, which is what IsNew checks.
            flowchart.FlowchartDS.Block.AddBlockRow(this._blockRow);
            this._incomingConnectionsAllowed = true;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="flowchart">Reference to our Flowchart object. We may not be part of a flowchart when unit testing new code.</param>
		/// <param name="blockRow">Existing block row that holds this block's fields.</param>

		protected CBlockBase(CFlowchart flowchart, FlowchartDS.BlockRow blockRow)
		{
            this._flowchart = flowchart;
			this.CommonCtor();
			this._blockRow = blockRow;

            // Convert object from string encoded (hex) strings to a more easily managed format

            this._oid    = new COID(this._oidValue, COID.OIDType.DALSALIA);
            this._fcOID  = new COID(this._fcOIDValue, COID.OIDType.DALSALIA);
            this._auxOID = new COID(this._auxOIDValue, COID.OIDType.DALSALIA);

			this._incomingConnectionsAllowed = true ;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="originalBlock"></param>
		protected CBlockBase(CBlockBase originalBlock)
		{
			// This constructor is only needed for Undo management
			this.CommonCtor();

			// Cache reference to FlowchartDS the new block is created within
			this._flowchart = originalBlock._flowchart;

			//Create a new block row
			this._blockRow = this._flowchart.FlowchartDS.Block.NewBlockRow();

			// Copy all block fields
			this.OID = new COID(originalBlock.OID);
			this.FCOID = new COID(originalBlock.FCOID);
			this.AuxOID = new COID(originalBlock.AuxOID);
			// The type must be set before GetBlockExpression below, because the factory chooses
			// the expression class from BlockType.
			this._blockType = originalBlock._blockType;
			this._blkNumber = originalBlock._blkNumber;
			this._description = originalBlock._description;
			this._address = new BlockAddress(originalBlock._address);
			this._height = originalBlock._height;
			this._exprString = originalBlock.ExpressionString;
			this._auxInfo = originalBlock._auxInfo;
			this._guid = originalBlock._guid;
			this._incomingConnectionsAllowed = originalBlock._incomingConnectionsAllowed;
			this._blockExpression = CBlockBase.GetBlockExpression(this);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			string BlockName = App.DbgBlockNames[_blockType];
			string Comma = ",";

			Comma.PadLeft((15 - BlockName.Length), ' ');

			// A raw OID of 0 gets the short form with only the block name and address.
			if (this.OID.RawValue == 0)
			{
				if (this._deleted)
					return string.Format("{0,-14} ({1}) *** DELETED ***", App.DbgBlockNames[_blockType], this._address);
				else
					return string.Format("{0,-14} ({1})", App.DbgBlockNames[_blockType], this._address);
			}
			else
			{
				if (this._deleted)
					return string.Format("${0}: {1,5} {2} {3} {4} ***Deleted***", new object[] { this.OID.HexValue, _blkNumber, _address, BlockName, _exprString });
				else
					return string.Format("${0}: {1,5} {2} {3} {4} ", new object[] { this.OID.HexValue, _blkNumber, _address, BlockName, _exprString });
			}
		}

		/// <summary>
		/// 
		/// </summary>
		public virtual void Dump()
		{
			Debug.WriteLine(String.Format("Dump {0} block", Type));
			Debug.WriteLine(String.Format("  Address     : {0}", _address));
			Debug.WriteLine(String.Format("  Number      : {0:d}", _blkNumber));
			Debug.WriteLine(String.Format("  Height      : {0:d}", _height));
			Debug.WriteLine("  Expression  : " + _exprString);
			Debug.WriteLine("  Comments    : " + _description);
			Debug.WriteLine("  GUID        : " + _guid);
			Debug.WriteLine(String.Format("  OID         : {0}", _oid));
		}

		
		/// <summary>
		/// 
		/// </summary>
		public string ExpressionString
		{
			get
			{
				return _exprString;
			}
			set
			{
				// The change flag is raised only when the value really differs. Assigning the same
				// string leaves ChangesMade as it was.
				if( value == _exprString ) return;
				_changesMade = true;
				_exprString = value;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		public string AuxInfo
		{
			get
			{
				return _auxInfo;
			}
			set
			{
				if( value == _auxInfo ) return;
				_changesMade = true;
				_auxInfo = value;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				if( value == _description ) return;
				_changesMade = true;
				_description = value;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		public virtual int Height
		{
			[DebuggerStepThrough]
			get
			{
				return _height;
			}
			set
			{
				if( _height.Equals( value )) return;
				_changesMade = true;
				_height = value;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		public string InsideText 
		{
			// Block doesn't have this kind of text
			get
			{ return "";}

			set
			{}
		}

		/// <summary>
		/// 
		/// </summary>
		public string OutsideText 
		{
			get
			{ return "";}
			set
			{}
		}

		public List<string> InsideStrings
		{
			get
			{
				return Expression.InsideStrings;
			}

			set
			{
				Expression.InsideStrings = value;
			}
		}

		public List<string> OutsideStrings
		{
			get
			{
				return Expression.OutsideStrings;
			}

			set
			{
				Expression.OutsideStrings = value;
			}
		}

		public EasyTracStates EasyTracBlockState
		{
			get
			{
				return _easyTracBlockState;
			}

			set
			{
				_easyTracBlockState = value;
			}
		}

		public CFlowchart Flowchart
		{
			get
			{
				return _flowchart;
			}
			set
			{
				_flowchart = value;
			}
		}

		public BlockType Type
		{
			[DebuggerStepThrough]
			get
			{
				return _blockType;
			}
			set
			{
				if( value.Equals( _blockType )) return;
				_changesMade = true;
				_blockType = value;
			}
		}

		public bool IncomingConnectionsAllowed
		{
			[DebuggerStepThrough]
			get
			{
				return _incomingConnectionsAllowed;
			}
			set
			{
				_incomingConnectionsAllowed = value;
			}
		}

		public int Number
		{
			[DebuggerStepThrough]
			get
			{
				return _blkNumber;
			}
			set
			{
				if( value > INVALID_BLOCK_NUM || value < 0 ) throw new ArgumentOutOfRangeException("Illegal block number value (" + value.ToString() +")");
				// Equal numbers return before the flag is set, so re-assigning the current number
				// is not recorded as a change.
				if( value.Equals( _blkNumber )) return;
				_changesMade = true;
				_blkNumber = value;
			}
		}

		#region Properties
			/// <summary>
			/// 
			/// </summary>
			public BlockAddress Address
			{
				get
				{
					return _address;
				}
				set
				{
					_address = value;
				}
			}
				
			public Connections Connections
			{
				[DebuggerStepThrough]
				get
				{ 
					return _connections;
				}
				set
				{
					_connections = value;
				}
			}
	
			public bool ChangesMade
			{
				[DebuggerStepThrough]
				get
				{
					return _changesMade;
				}
				set
				{
					_changesMade = value;
				}
			}

			public bool Deleted
			{
				[DebuggerStepThrough]
				get
				{
					return _deleted;
				}
				set
				{
					_deleted = value;
				}
			}

			public string Title
			{
				get
				{
					// Comment, decision variants, structure markers and the wait-all/any types
					// have no title. They fall out of the switch to the assert and return an empty
					// string.
					switch( _type )
					{
						case( BlockType.Begin		):	return UIResources.BlockTitle_Begin;
						case( BlockType.Calc		):	return UIResources.BlockTitle_Calc;
						case( BlockType.Call		):	return UIResources.BlockTitle_Call;
						case( BlockType.COM			):	return UIResources.BlockTitle_Comm;
						case( BlockType.Compare		):	return UIResources.BlockTitle_Compare;
						case( BlockType.Control		):	return UIResources.BlockTitle_Control;
						case( BlockType.Decision	):	return UIResources.BlockTitle_Decision;
						case( BlockType.DoLoop	):	return UIResources.BlockTitle_DoLoop;
						case( BlockType.Enable		):	return UIResources.BlockTitle_Enable;
						case( BlockType.Freeze		):	return UIResources.BlockTitle_Freeze;
						case( BlockType.Motion		):	return UIResources.BlockTitle_Motion;
						case( BlockType.Move		):	return UIResources.BlockTitle_Move;
						case( BlockType.PID			):	return UIResources.BlockTitle_PID;
						case( BlockType.Return		):	return UIResources.BlockTitle_Return;
						case( BlockType.RunPgm		):	return UIResources.BlockTitle_Run;
						case(BlockType.SQL			):	return UIResources.BlockTitle_SQL;
						case( BlockType.Wait		):	return UIResources.BlockTitle_Wait;
				
						case( BlockType.Comment		):
						case( BlockType.None	):
						break;
					}
					App.DebugAssert( false );
					return "";
				}
			}	// END OF PROPERTY Title

			/// <summary>
			/// Gets and sets the Row property
			/// </summary>
			public int Row
			{
				[DebuggerStepThrough]
				get
				{
					// The row comes from a BlockAddress built from the row columns, which gives
					// the same value as the _row column.
					return _address.Row;
				}
				set
				{
					if( _row == value ) return;
					_changesMade = true;
					_row = value;
				}
			}

			/// <summary>
			/// Gets and sets the Col property
			/// </summary>
			public int Col
			{
				[DebuggerStepThrough]
				get
				{
					return _col;
				}
				set
				{
					if( _col == value ) return;
					_changesMade = true;
					_col = value;
				}
			}

			public string BlockName
			{
				get
				{
					// Any type without a case throws, including the types that Title tolerates.
					switch(_blockType)
					{
						case( BlockType.Begin		 ): return Resources.FlowChart_Resources.Name_BeginBlock;
						case( BlockType.Calc		 ): return Resources.FlowChart_Resources.Name_CalculateBlock;
						case( BlockType.Call		 ): return Resources.FlowChart_Resources.Name_CallBlock;
						case( BlockType.COM			 ): return Resources.FlowChart_Resources.Name_CommBlock;
						case( BlockType.Control		 ): return Resources.FlowChart_Resources.Name_ControlBlock;
						case( BlockType.Compare		 ): return Resources.FlowChart_Resources.Name_CompareBlock;
						case( BlockType.Decision	 ): return Resources.FlowChart_Resources.Name_DecisionBlock;
						case( BlockType.DoLoop	 ): return Resources.FlowChart_Resources.Name_DoLoopBlock;
						case( BlockType.Enable		 ): return Resources.FlowChart_Resources.Name_EnableBlock;
						case( BlockType.Freeze		 ): return Resources.FlowChart_Resources.Name_FreezeBlock;
						case( BlockType.Move	     ): return Resources.FlowChart_Resources.Name_MoveBlock;
						case( BlockType.Motion	     ): return Resources.FlowChart_Resources.Name_MotionBlock;
						case( BlockType.PID 	     ): return Resources.FlowChart_Resources.Name_PIDBlock;
						case( BlockType.Return	     ): return Resources.FlowChart_Resources.Name_ReturnBlock;
						case( BlockType.RunPgm       ): return Resources.FlowChart_Resources.Name_RunPgmBlock;
						case( BlockType.SQL 	     ): return Resources.FlowChart_Resources.Name_SQLBlock;
						case( BlockType.Wait         ): return Resources.FlowChart_Resources.Name_WaitBlock;
						default                      : throw new Exception("BlockBase.BlockName Comment block type illegal in this collection");
					}
				}
			}

			/// <summary>
			/// Formats and returns Column Format, Row Format block address
			/// </summary>
			public string FormatBlockAddress
			{
				[DebuggerStepThrough]
				get
				{
					// Only columns 0 to 4 have headings; any other column shows "???". The row is
					// offset by App.FirstRow and padded to at least two digits. For example, row 3
					// with FirstRow 1 becomes the heading followed by "04".
					switch(Col)
					{
						case (0): 
							return String.Format("{0}{1:d2}", Resources.FlowChart_Resources.Col00_Head, (Row + App.FirstRow));
						case (1):
							return String.Format("{0}{1:d2}", Resources.FlowChart_Resources.Col01_Head, (Row + App.FirstRow));
						case (2):
							return String.Format("{0}{1:d2}", Resources.FlowChart_Resources.Col02_Head, (Row + App.FirstRow));
						case (3):
							return String.Format("{0}{1:d2}", Resources.FlowChart_Resources.Col03_Head, (Row + App.FirstRow));
						case (4):
							return String.Format("{0}{1:d2}", Resources.FlowChart_Resources.Col04_Head, (Row + App.FirstRow));
						default:
							return "???";
					}
				}
			}

			public string GUID
			{
				get
				{
					return _guid;
				}
				set
				{
					if( _guid == value ) return;
					_changesMade = true;
					_guid = value;
				}
			}
            #endregion
		#endregion

		#region Methods

            /// <summary>
            /// Called before deleting block from a flowchart. We allow blocks that implement
            /// functionality not handled by the regular block mechanisms to override this method. 
            /// </summary>
            public virtual void DeleteCleanup()
            {
                // 2013-03-11 doing nothing here is intentional.
                ;
            }

			public virtual bool ParseExpressionString()
			{
				Debug.Assert(this._blockExpression != null);

				return this._blockExpression.ParseIntoExpression( this._exprString );
			}

			public virtual Boolean Validate(ValidateMode mode)
			{
				Debug.Assert(this._blockExpression != null);

				return this._blockExpression.Validate(mode);
			}

			public virtual void UpdateBlockText()
			{
				Debug.Assert(this._blockExpression != null);

				this._blockExpression.GetDisplayStrings(this.InsideStrings, this.OutsideStrings);
			}
			
			/// <summary>
			/// 
			/// </summary>
			/// <param name="tokenStack"></param>
			public virtual void Tokenize(CLantalorStack tokenStack)
			{
				Debug.Assert(this._blockExpression != null);

				// This forward method is overriden by each block type and all have the same
				// call to CBlockExpresion.Tokenize method.
				this._blockExpression.Tokenize(tokenStack);
			}

			/// <summary>
			/// 
			/// </summary>
			/// <param name="xref"></param>
			public virtual void XRef(CXref xref)
			{ 
				Debug.Assert(this._blockExpression != null);

				// This forward method is overriden by each block type and all have
				// the same call to CBlockExpresion.XRef method.
				this._blockExpression.XRef(xref);
			}

			/// <summary>
			/// Deletes the block's row in FlowchartDS.Block.
			/// </summary>
			public void Delete()
			{
				// This marks the row Deleted in the DataSet. An Added row is removed from the
				// table outright.
				this._blockRow.Delete();
			}

			/// <summary>
			/// Restores changes made to fields in FlowchartDS.Block.
			/// </summary>
			public void Restore()
			{
				// RejectChanges reverts every row-backed field (type, number, position, expression
				// and so on) to its last accepted values.
				this._blockRow.RejectChanges();
			}

			/// <summary>
			/// 
			/// </summary>
			public void UpdateWaitOneScan(Connection connection, Boolean waitOneScan)
			{
				// The flag is raised only when the wait setting actually changes.
				if( connection.OneScanWait == waitOneScan ) return;
				_changesMade = true;
				connection.OneScanWait = waitOneScan;
			}
		#endregion

		#region Static Methods and Properties
			/// <summary>
			/// Block OIDs are numbered from MakeValue(ObjectType.Block, 1, 0, 0, 0) upward, one per
			/// block constructed from a flowchart.
			/// </summary>
			private static ulong _nextCOID = COID.MakeValue(ObjectType.Block, 1, 0, 0, 0);
            public static readonly COID INVALID_BLOCK_OID = new COID(ObjectType.Block, 0,0, (uint)INVALID_BLOCK_NUM);

			/// <summary>
			/// 
			/// </summary>
			/// <param name="blkNumber"></param>
			/// <returns></returns>
			public static string FormatBlockNumber(int blkNumber)
			{
				//
				//   65534 (BlockConstants.MaxBlockNumber - 1) have special 
				//    meanings that need to be intercepted.
				//    Intercept 65534 to handle ReturnBlock.
                //    65535 = No Block Number
				
				switch(blkNumber)
				{
					// 65535 shows as blank and 65534 shows the return-block label. Every other
					// value is printed as a plain integer.
					case(65535):
						return string.Empty;

					case (65534):
						// Special display value
						return Resources.FlowChart_Resources.BlockNumberDisplay_ReturnBlock;
					default:
						return blkNumber.ToString();
				}
			}

			/// <summary>
			/// 
			/// </summary>
			public string FormattedBlockNumber
			{
				get
				{
					return CBlockBase.FormatBlockNumber(this.Number);
				}
			}

			/// <summary>
			/// THis method parses a string for the block number. Allowable differences do exist,
			/// such as missing leading zeros, etc.
			/// </summary>
			/// <param name="blkNumStr"></param>
			/// <returns></returns>
			public static int ParseBlockNumber(string blkNumStr)
			{
				// Null string is acceptable value
				if (blkNumStr.Length == 0) return (-1);

				// Parse string as an integer
				Int32 BlockNumber;
				if (!Int32.TryParse(blkNumStr, out BlockNumber))
					// Not an numeric string, reject
					return(-1);

				// Range check the results
				if (BlockNumber < 1 || BlockNumber > 999)
					// Bad block number
					return(-1);

				return BlockNumber;
			}
		#endregion

		/// <summary>
		/// 
		/// </summary>
		public void UpdateXRef()
		{
		}


		/// <summary>
		/// 
		/// </summary>
		public void SetOneScanWait( ConnectionType conType, Boolean oneScanWait )
		{
			Connection conn = null;

			switch( conType )
			{
				// Only Out, Yes and No are looked up. Each lookup takes the first connection of
				// that type.
				case (ConnectionType.Out):	conn = this.Connections.Find(Connections.IsOutConnection);	break;
				case (ConnectionType.Yes):	conn = this.Connections.Find(Connections.IsYes);			break;
				case( ConnectionType.No):	conn = this.Connections.Find(Connections.IsNo);				break;
			}

			conn.OneScanWait = oneScanWait;
		}

		/// <summary>
		/// We allow inheriting block types to override if they won't allow wait as a destination
		/// </summary>
		/// <returns></returns>
		public virtual bool CanHaveWaitDestination()
		{
			return true;
		}

        public bool IsIncomingConnectionAllowed()
        {
            // This test is by block type: Begin, Freeze and Enable never accept incoming
            // connections. It does not consult the IncomingConnectionsAllowed flag.
            return (_type != BlockType.Begin 
                && _type != BlockType.Freeze
                && _type != BlockType.Enable );
        }

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public virtual bool CanUserDelete()
		{
			return(true);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public virtual bool CanUserAdd()
		{
			return(true);
		}

		/// <summary>
		/// Allows block types to differentiate which type(s) support the use of locals/parameters
		/// in block expressions.
		/// </summary>
		/// <returns></returns>
		public virtual bool CanSupportLocalsParameters()
		{
			return(true);
		}

		/// <summary>
		/// Determines if block is a start block.
		/// </summary>
		/// <param name="e"></param>
		/// <returns></returns>
		public static bool IsStartBlock( BlockType e )
		{
			// Begin and Enable are the only types treated as start blocks.
			return( ( e == BlockType.Begin ) || ( e == BlockType.Enable ) );
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="e"></param>
		/// <returns></returns>
		public static bool IsSecondaryBlock( BlockType e )
		{
			return( ( e == BlockType.Return) || (e == BlockType.Freeze));
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public virtual bool HasNumericBlockNumber()
		{
			return( true );
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public virtual bool HasBlockNumber()
		{
			return( true );
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public virtual bool CanBeInStructure()
		{
			return( true );
		}
	
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public string GetDescription()
		{
			return( _description );
		}


		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public CFlowchart GetFlowchart()
		{
			return( _flowchart );
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public BlockType GetBlockType()
		{
			return( (BlockType)0 );
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public CBlockRef GetBlockRef()
		{
			return( blockRef );
		}


		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public int GetBlockNumber()
		{
			return( _blkNumber );
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public string GetBlockNumberText()
		{
			string retStr = "";
			
			if( HasBlockNumber() )
			{
				retStr = _blkNumber.ToString();
			}
			else
			{
				// Without a numeric number, only Enable, Freeze, Begin and Return get a label.
				// Other types yield an empty string.
				switch( _type )
				{
					case( BlockType.Enable	): retStr = UIResources.BlockName_Enable; break;
					case( BlockType.Freeze	): retStr = UIResources.BlockName_Freeze; break;
					case( BlockType.Begin	): retStr = UIResources.BlockName_Begin;  break;
					case( BlockType.Return	): retStr = UIResources.BlockName_Return; break;
				}
			}

			return( retStr );
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public string GetBlockTypeString()
		{
			String blockTypeStr;
			GetCompleteBlockTypeStr( out blockTypeStr);
			return( blockTypeStr );
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="csType"></param>
		/// <returns></returns>
		public string GetCompleteBlockTypeStr( out String csType)
		{
			csType = App.BlockNames[_type];
			return( csType );
		}
		

		/// <summary>
		/// Factory method. Creates approriate block expression object to go with a
		/// newly minted pfg block.
		/// </summary>
		/// <param name="block"></param>
		/// <returns>A CExpressionBase object that implements BlockType's tokenizing</returns>
		public static CExpressionBase GetBlockExpression( CBlockBase block )
		{
			// Several block types share one expression class. Enable, Freeze and Decision use the
			// boolean expression, and Compare and Calc use the math expression.
			switch( block.BlockType )
			{
				case ( BlockType.Begin		) :	return( new CBeginExpression ( block ) );
				case ( BlockType.Call       ) :	return( new CCallExpression( block ) );
				case ( BlockType.Enable     ) :	return( new CBooleanExpression( block ) );
				case ( BlockType.Freeze     ) :	return( new CBooleanExpression( block ) );
				case ( BlockType.Decision   ) :	return( new CBooleanExpression( block ) );
				case ( BlockType.COM     	) :	return( new CComExpression( block ) );
				case ( BlockType.Control    ) :	return( new CControlExpression( block ) );
				case ( BlockType.Compare 	) :	return( new CMathExpression( block ) );
				case ( BlockType.RunPgm	    ) :	return( new CRunExpression( block ) );
				case ( BlockType.Calc       ) :	return( new CMathExpression( block ) );
				case ( BlockType.DoLoop) :	return( new CDoLoopExpression( block ) );
				case ( BlockType.Motion     ) :	return( new CMotionExpression( block ) ); 
				case ( BlockType.Move       ) :	return( new CMoveExpression( block ) );
				case ( BlockType.PID 	    ) :	return( new CPIDExpression( block ) );
				case ( BlockType.Return	    ) :	return( new CReturnExpression( block ) );
				case ( BlockType.Wait       ) :	return( new CWaitExpression( block ) );
            	case ( BlockType.SQL        ) :	return( new CSqlExpression( block ) );
				default:
					App.DebugAssert( false ); 
					return( null );
			}
		}

		public void UpdateExperssionString(string csExpression)
		{
			ExpressionString = csExpression;
			// Unlike the ExpressionString setter, this always raises the change flag, even when
			// the string is unchanged.
			ChangesMade = true;
		}

		public void UpdateProperties( CBlockBase sourceBlock )
		{	
			// This is more of a destructive operation as oppossed to a simple assignment
			// Wheneever we replace a block in a flowchart by pasting a block,  we need to update the paste sites connections to match the source, but the new connections
			// will be based off of different block numbers, attributes, etc. We take these into consideration 

			foreach (Connection conn in sourceBlock.Connections)
			{
				// Connections are matched by type, so the paste site needs a connection of every
				// type the source has. Only the destination and the wait flag are copied; the
				// site's own anchors are kept.
				Connection thisConn = this.Connections.FindConnection(conn.Type);
				Debug.Assert(thisConn != null);
				thisConn.DestBlock = conn.DestBlock;
				thisConn.OneScanWait = conn.OneScanWait;
			}
		}
	}	// END OF CLASS DECLARATION CBlockBase
}	// END OF NAMESPACE LANTALOR.Net.FlowWorks
