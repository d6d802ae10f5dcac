using System;
using System.Collections.Generic;
using System.Diagnostics;

using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Utilities;
using Resources = LANTALOR.Net.Utilities.Resources;

namespace LANTALOR.Net.FlowWorks
{
  /// <summary>
  /// An SQL expression refers to an SQL query data item and to the data items
  /// that receive the busy flag, the return number, the return string and the indexes.
  /// </summary>
  public sealed class CSqlExpression : CExpressionBase
  {
    /// <summary>
    /// QueryConfigured equals DIsMapped plus DBConfigured, so the values read as combined bits.
    /// </summary>
    public enum State
    {
      Empty             = 0x0000,
      DIsMapped         = 0x0001,
      DBConfigured      = 0x0002,
      QueryConfigured   = 0x0003
    };

    // All SQL blocks have a runtime token that maps (points) to an SQl DataItem.
    private CDataItem _queryDI;
    private SqlQuery _query;

    public SqlQuery Query
    {
      get { return _query; }
      set { _query = value; }
    }

    public COID RetFlagOID;
    public COID RetNumberOID;
    public COID RetStringOID;
    public COID SelectIndexOID;
    public COID WhereIndexOID;

    private CDataItem _diRetFlag;   
    private CDataItem _diRetNumber;
    private CDataItem _diRetString;
    private CDataItem _diSelectIndex;
    private CDataItem _diWhereIndex; 

    /////////////////
    // Construction
    public CSqlExpression(CBlockBase block)
      : base(block)
    {
      CDataWorks dw = block.DataWorks;
      // The query data item id is derived from the chart id and the block index, so each block has
      // its own query item, created on first use.
      COID querOID = CSqlExpression.CreateSqlQueryOID(block.Flowchart.OID.ChartID, block.OID.Index);

      _queryDI = (dw.FindByOID(querOID) ?? dw.CreateSqlDataItem(querOID));

      // A new block's empty text is parsed now, so its tags read as empty until its dialog sets them.
      if (block.ExpressionString == "")
        ParseIntoExpression("");
    }

    public CSqlExpression(CExpressionBase expression)
      : base(expression)
    {
      string expressionString = expression.Block.ExpressionString;
      ParseIntoExpression(expressionString);
    }

    /// <summary>Returns true if the expression is empty</summary>
    public override bool IsEmpty()
    {
      // Only the three status tags decide emptiness; the index tags do not.
      return ( (RetFlagOID.IsEmpty) && (RetNumberOID.IsEmpty) && (RetStringOID.IsEmpty) );
    }

		/// <summary>Resets all the member variables to default values</summary>
		public override void Empty()
		{
      Block.AuxInfo = "";
      _diRetFlag = null; 
      _diRetNumber = null;
      _diRetString = null;     
      _diSelectIndex = null;  
      _diWhereIndex = null;    
    }

    public override bool ParseIntoExpression(string csExpression)
    {
      COID queryOID = CSqlExpression.CreateSqlQueryOID(Block);
      _queryDI = Block.DataWorks.FindByOID(queryOID);
      Debug.Assert(_queryDI != null);

      // An empty string is replaced in the block by a default with the query id and zeros for the
      // five tags, which is then parsed like any other text, so the tags read as empty.
      if( csExpression=="" )
      {
        Block.ExpressionString = "SQL($"+queryOID.HexValue+",0,0,0,0,0)";
        csExpression = Block.ExpressionString;
      }

      List<string> list = CExpressionBase.SplitExpressionString(csExpression);

      Debug.Assert((list.Count==14) && (list[0]=="SQL") && (list[1]=="(") && (list[13]==")") );
      if (	(list.Count != 14)
         ||  (list[0]!="SQL")
         ||  (list[1]!="(")
         ||  (list[13]!=")") )
      {
        // Malformed text is replaced by the same default and still reported as parsed.
        Block.ExpressionString = "SQL($"+queryOID.HexValue+",0,0,0,0,0)";
        return true;
      }

      // Substring(1) drops the leading '$'; each reference must be at least one character long or
      // this throws.
      COID oid = new COID(list[2].Substring(1),COID.OIDType.DALSALIA);	
      Debug.Assert(queryOID==oid);

      RetFlagOID = new COID(list[4].Substring(1),COID.OIDType.DALSALIA);
      RetNumberOID = new COID(list[6].Substring(1),COID.OIDType.DALSALIA);
      RetStringOID = new COID(list[8].Substring(1),COID.OIDType.DALSALIA);
      SelectIndexOID = new COID(list[10].Substring(1),COID.OIDType.DALSALIA);
      WhereIndexOID = new COID(list[12].Substring(1),COID.OIDType.DALSALIA);

      // get the CDataItem for each oid 
      _diRetFlag = Block.DataWorks.FindByOID(RetFlagOID);
      _diRetNumber = Block.DataWorks.FindByOID(RetNumberOID);
      _diRetString = Block.DataWorks.FindByOID(RetStringOID);
      _diSelectIndex = Block.DataWorks.FindByOID(SelectIndexOID);
      _diWhereIndex = Block.DataWorks.FindByOID(WhereIndexOID);

      // The static DataWorks must be set before building the query, as every SqlQuery shares it.
      SqlQuery.DataWorks = Block.DataWorks;
      _query = new SqlQuery(queryOID, Block.AuxInfo);

      // If loading updated the stored aux info, it is written back to the block and the chart is
      // marked changed so it gets saved.
      if (Query.AuxInfoUpdated)
      {
        Block.AuxInfo = _query.GetAuxInfo();
        Block.Flowchart.SetDirty();
      }

      App.DebugAssert(Validate(ValidateMode.Parse));

      return true;
    }

    public override bool Validate(ValidateMode mode)
    {
      if( IsEmpty() )
      {
        // An empty block is silently accepted while adding or testing, and otherwise accepted with
        // a warning.
        if (mode == ValidateMode.Parse || mode == ValidateMode.Verify)
          return true;
        string error = "SQL block expression is empty.";
        AddValidationError(mode, error, Severity.Warning);
        return true; // DIs can be selected later, even on a running chart.
      }
      
      if( mode == ValidateMode.Parse )
        return true;

      // A default COID or an item deleted in IOView counts as unset; all three status tags are required.
      if (Block.DataWorks.FindByOID(RetFlagOID) == null || Block.DataWorks.FindByOID(RetNumberOID) == null || Block.DataWorks.FindByOID(RetStringOID) == null)
      {
        string error = "Status tag entries missing. All three Status Tags must be configured.";
        AddValidationError(mode, error, Severity.Error);
        return false;
      }

      // An index tag may stay unset, but one whose item was deleted in IOView is reported.
      if ((!SelectIndexOID.IsEmpty && Block.DataWorks.FindByOID(SelectIndexOID) == null) || (!WhereIndexOID.IsEmpty && Block.DataWorks.FindByOID(WhereIndexOID) == null))
      {
        AddValidationError(mode, "The data item of an index tag no longer exists.", Severity.Error);
        return false;
      }

      // A missing connection string is only a warning so the chart can still be saved.
      if (string.IsNullOrEmpty(_query.ConnectString))
      {
        const string error = "No DB connection string";
        AddValidationError(mode, error, Severity.Warning);
        return true;
      }

      _query.Validate(mode);

      if (_query.ValidateMessage != "")
      {
        AddValidationError(mode, _query.ValidateMessage, _query.ValidateSeverity);
        // The query's own message decides the result: only an error severity fails validation.
        return _query.ValidateSeverity != Severity.Error;
      }

      return true;
    }


    /////////////////////
    // CExpressionBase


    public override string GetExpressionString()
    {
      System.Text.StringBuilder expression = new System.Text.StringBuilder();
			
      // Output is SQL($query,$flag,$number,$string,$select,$where), the fourteen entry layout
      // ParseIntoExpression expects.
      expression.Append("SQL(" + "$" + _queryDI.OID.HexValue + ",");
     
      expression.Append("$" + RetFlagOID.HexValue + ",");
      expression.Append("$" + RetNumberOID.HexValue + ",");
      expression.Append("$" + RetStringOID.HexValue + ",");
	    expression.Append("$" + SelectIndexOID.HexValue + ",");
      expression.Append("$" + WhereIndexOID.HexValue + ")");
    
      return expression.ToString();
    }

    public override bool GetDisplayStrings(List<string> insideStrings, List<string> outsideStrings)
    {
      insideStrings.Clear();
      outsideStrings.Clear();

      insideStrings.Add("SQL Block");

      // Before parsing there is no query, so only the title is shown.
      if (_query == null)
        return true;

      if (_query.Name != "")
        insideStrings.Add("  " + _query.Name);

      CDataItem item = Block.DataWorks.FindByOID(RetFlagOID);
      string tag = (item != null) ? item.Tagname : "";
      insideStrings.Add("BusyFlag\t" + tag);

      item = Block.DataWorks.FindByOID(RetNumberOID);
      tag = (item != null) ? item.Tagname : "";
      insideStrings.Add("RetNumber\t" + tag);

      item = Block.DataWorks.FindByOID(RetStringOID);
      tag = (item != null) ? item.Tagname : "";
      insideStrings.Add("RetString\t" + tag);

      insideStrings.Add(string.Format("Type\t{0}", _query.QueryType));

      return true;
    }

    public override void Tokenize(CLantalorStack tokenStack)
    {
      // The runtime query data set is updated and saved before tokens are emitted, so the token
      // ids point to current data.
      UpdateRunTimeSqlDS();

      tokenStack.SetStartCount();
      tokenStack.Add(Token.DoSQL);
      // The query runtime id is written after both the start and the end token.
      tokenStack.AddUInt32((UInt32)_queryDI.RTID.RawValue);     // Query RTI index
      tokenStack.Add(Token.TestSQL);
      tokenStack.AddUInt32((UInt32)_queryDI.RTID.RawValue);     // Query RTI index
    }

    public void UpdateRunTimeSqlDS()
    {
      CSqlManager manager = Block.DataWorks.SqlManager;
      // The parameters take the runtime IDs the build gave their items.
      _query.UpdateRTIDs(Block.DataWorks);
      manager.UpdateQuery(_query, _queryDI.RTID, _diRetFlag, _diRetNumber, _diRetString, _diSelectIndex, _diWhereIndex);
      manager.SaveRuntimeDataSet();
    }

    public override void BuildListOfAllDI(List<CDataItem> pDIArray, List<UInt16> pModifierArray)
    {
    }

    public override void XRef(CXref xref)
    {
      string name = Resources.FlowWorks_Resources.IDS_SQL_BLOCK;
      COID chart = Block.Flowchart.OID;

      xref.AddChartRecord(chart, _queryDI.OID, Block.OID, Block.Number, name);
      xref.AddChartRecord(chart, RetFlagOID, Block.OID, Block.Number, name);
      xref.AddChartRecord(chart, RetNumberOID, Block.OID, Block.Number, name);
      xref.AddChartRecord(chart, RetStringOID, Block.OID, Block.Number, name);
      xref.AddChartRecord(chart, SelectIndexOID, Block.OID, Block.Number, name);
      xref.AddChartRecord(chart, WhereIndexOID, Block.OID, Block.Number, name);
    }

    public override bool OffsetAllDataItems(COffsetInfo pOffsetInfo)
    {
      return true;
    }

    public override bool FindDataItem(COID oid)
    {
      return false;
    }

    public override bool CreateDIReferredInBlockExpr(CDataWorks pDestProj, CDataWorks pSourceProj)
    {
      return true;
    }

    public override bool Refresh()
    {
      return true;
    }

    /// <summary>
    /// The constant 87 fields and zero are shared with the block overload below and must stay the
    /// same in both.
    /// </summary>
    public static COID CreateSqlQueryOID(UInt16 chartID, UInt16 blockID) 
    {
      COID oid = new COID(ObjectType.DataItem, 87, 87, 0, chartID, blockID);
      return oid;
    }
    
    public static COID CreateSqlQueryOID(CBlockBase block)
    {
      COID oid = new COID(ObjectType.DataItem, 87, 87, 0, block.Flowchart.OID.ChartID, block.OID.ID);
      return oid;
    }


  }
}
