/*
 * Holds the four operands of a run block (a path, arguments, process flags and an error data
 * item), parsed from and written back to text of the form Run(path,args,flags,error).
 * ParseIntoExpression resets the fields, splits the text and builds a constant or a data item
 * reference for each operand, depending on a leading '$'. GetExpressionString rebuilds that text,
 * and parsing compares the result with its input in a debug check. Validate, Tokenize and the data
 * item helpers all work from the fields that parsing sets, and a null path marks the whole
 * expression empty.
 */
using System;
using System.Collections.Generic;


using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Utilities;
using Resources = LANTALOR.Net.Utilities.Resources;

namespace LANTALOR.Net.FlowWorks
{
  /// <summary>
  /// The syntax for the run block is
  /// Run( path, args, flags, error )
  /// 'path' and 'args' are either constant strings or data item references,
  /// 'flags' is the numeric value of the process flags and 'error' is a data item reference.
  /// </summary>
  public sealed class CRunExpression : CExpressionBase
  {
    /// <summary>
    /// Null means empty: IsEmpty tests only this field, and GetExpressionString, GetDisplayStrings
    /// and Tokenize rely on that test.
    /// </summary>
    public CItemRef PathItemRef;
    public CItemRef ArgsItemRef;
    public RunFlags ProcessParams;
    public CDataItemRef ErrorItemRef;

    /// <summary>
    /// Values are combined by OR and stored as one number; the names and values are those of the
    /// Windows process creation flags.
    /// </summary>
    [Flags]
    public enum RunFlags
    {
      RT_PROC_UNDEF = 0x00000000,

      //
      // dwCreationFlag values
      //

      DEBUG_PROCESS = 0x00000001,
      DEBUG_ONLY_THIS_PROCESS = 0x00000002,
      CREATE_SUSPENDED = 0x00000004,
      DETACHED_PROCESS = 0x00000008,

      CREATE_DEFAULT_ERROR_MODE = 0x04000000,
      CREATE_NEW_CONSOLE = 0x00000010,
      CREATE_NEW_PROCESS_GROUP = 0x00000200,
      CREATE_SEPARATE_WOW_VDM = 0x00000800,
      CREATE_SHARED_WOW_VDM = 0x00001000,
      CREATE_UNICODE_ENVIRONMENT = 0x00000400,

      NORMAL_PRIORITY_CLASS = 0x00000020,
      IDLE_PRIORITY_CLASS = 0x00000040,
      HIGH_PRIORITY_CLASS = 0x00000080,
      REALTIME_PRIORITY_CLASS = 0x00000100
    }

    /////////////////
    // Construction

    public CRunExpression(CBlockBase block)
      : base(block)
    {
      ProcessParams   = RunFlags.RT_PROC_UNDEF;
      PathItemRef     = null;
      ArgsItemRef     = null;
      ErrorItemRef    = null;
    }

    /// <summary>
    /// The fields are filled by parsing the source block's expression text, not by reading the
    /// source expression's fields.
    /// </summary>
    public CRunExpression(CExpressionBase expression)
      : base(expression)
    {
      string expressionString = expression.Block.ExpressionString;
      ParseIntoExpression(expressionString);
    }

		/// <summary>Resets all the member variables to default values</summary>
		public override void Empty()
		{
      PathItemRef     = null;
      ArgsItemRef     = null;
      ProcessParams   = RunFlags.RT_PROC_UNDEF;;
      ErrorItemRef    = null;
    }

    public override bool IsEmpty()
    {
      return PathItemRef == null;
    }

    /// <summary>
    /// Converts a string into relevant member variables (if possible). Also, stores
    /// diAddresses contained in the expression, and validates these addresses.
    /// </summary>
    /// <param name="csExpression"></param>
    /// <returns>false on parsing problem.</returns>
    public override bool ParseIntoExpression(string csExpression)
    {
      // Resetting first means a null or empty string leaves an empty expression and still returns
      // success.
      Empty();

      if (string.IsNullOrEmpty(csExpression))
        return true;

      // Ten pieces are expected: Run, the opening parenthesis, four operands separated by three
      // commas, and the closing parenthesis, so the operands sit at indexes 2, 4, 6 and 8.
      List<string> list = App.SplitExpressionString(csExpression);

			App.DebugAssert(list.Count==10);
			App.DebugAssert(list[0]=="Run");
			App.DebugAssert(list[1]=="(");
      App.DebugAssert(list[3]==",");
			App.DebugAssert(list[5]==",");
			App.DebugAssert(list[7]==",");
			App.DebugAssert(list[9]==")");

      // On a wrong shape it returns false, and the fields stay empty from the reset above.
      if (	(list.Count != 10)
        ||  (list[0]!="Run")
        ||  (list[1]!="(")
        ||  (list[3]!=",")
        ||  (list[5]!=",")
        ||  (list[7]!=",")
        ||  (list[9]!=")") )
      {
        return false;
      }

      string itemRef = list[2];
      // A leading '$' marks a data item reference bound to this flowchart; anything else is kept
      // as a constant without field encoding.
      if (itemRef[0]=='$')
        PathItemRef = new CDataItemRef(itemRef,FieldEncoding,Block.Flowchart.OID);
      else
        PathItemRef = new CConstItemRef(itemRef,COID.FieldEncode.None);
     
      itemRef = list[4];
      if (itemRef.StartsWith("$"))
        ArgsItemRef = new CDataItemRef(itemRef,FieldEncoding,Block.Flowchart.OID);
      else
        ArgsItemRef = new CConstItemRef(itemRef,COID.FieldEncode.None);
     
      string tempStr = list[6];
      // Parse throws on text that is not an unsigned decimal number; for example "16" becomes
      // CREATE_NEW_CONSOLE.
      ProcessParams = (RunFlags)UInt32.Parse(tempStr);

      itemRef = list[8];
      // The error operand is always read as a data item reference; it has no constant form.
      ErrorItemRef = new CDataItemRef(itemRef,FieldEncoding,Block.Flowchart.OID);

      App.DebugAssert(Validate(ValidateMode.Verify));
      
      string exp = this.GetExpressionString();
      App.DebugAssert(exp==csExpression);
      return true;
    }

    public override bool Validate(ValidateMode mode)
    {
      bool isProcEmpty = PathItemRef == null || PathItemRef.IsEmpty;
      bool isErrCodeEmpty = ErrorItemRef == null || ErrorItemRef.IsEmpty;

      // Path and error both empty only gives a warning and passes, while exactly one of them empty
      // is an error.
      if (isProcEmpty && isErrCodeEmpty)
      {  // Allow a run block to be fully empty with a warning
        string error = string.Format(Resources.FlowWorks_Resources.WARNING_BLOCK_EXPRESSION_EMPTY, this.Block.Type);
        AddValidationError(mode, error, Severity.Warning);
        return true;
      }

      if (isProcEmpty)
      {
				AddValidationError( mode, Resources.FlowWorks_Resources.IDS_RUN_NO_PATH, Severity.Error );
        return false;
      }

      if (isErrCodeEmpty)
      {
				AddValidationError( mode, Resources.FlowWorks_Resources.IDS_RUN_NO_ERROR, Severity.Error );
        return false;
      }

      // Only a block with both path and error set reaches the local and parameter checks.
      return this.ValidateLocalsAndParams(mode);
    }

    /////////////////////
    // CExpressionBase

    public override string GetExpressionString()
    {
      if (this.IsEmpty())
        return "";

      System.Text.StringBuilder expression = new System.Text.StringBuilder();
			
      expression.Append ("Run");

      expression.Append("(");
      expression.Append(PathItemRef.GetStringForExpression(FieldEncoding)??"");

      expression.Append(",");
      string csStr = ArgsItemRef.GetStringForExpression(FieldEncoding)??"";
      // An args constant of two double quotes, the empty string, is written as $0 instead.
      if ( csStr == "\"\"" )
        expression.Append("$0");
      else
        expression.Append(csStr);

      expression.Append(",");
      // Written as a decimal number; for example CREATE_NEW_CONSOLE | NORMAL_PRIORITY_CLASS gives
      // 0x10 + 0x20 = 48.
      expression.Append( string.Format("{0}", (int)ProcessParams ));

      expression.Append(",");
			expression.Append(ErrorItemRef.GetStringForExpression(FieldEncoding)??"");

			expression.Append(")");

      return expression.ToString();
    }

    public override bool GetDisplayStrings(List<string> insideStrings, List<string> outsideStrings)
    {
      insideStrings.Clear();
      outsideStrings.Clear();

      if (IsEmpty())
      {
        insideStrings.Add("Run Block");
        return true;
      }

      insideStrings.Add("Run:\t"  + PathItemRef.GetDisplayText());
      insideStrings.Add("Args:\t" + ArgsItemRef.GetDisplayText());
      // Flags are shown only as none or Yes, not by name.
      insideStrings.Add( (ProcessParams == 0)? "Params:\t<none>" : "Params:\tYes" );
      insideStrings.Add("Error:\t"+ErrorItemRef.GetDisplayText());

      return true;
    }

    public override void Tokenize(CLantalorStack tokenStack)
    {
      // An empty block adds nothing to the stack, not even the start mark.
      if (PathItemRef == null)
        return;

      // Emits the path, a NOOP, the args, an OR token, the error reference and last the raw 32-bit
      // flags. A constant operand is pushed as a string, and a data item operand is loaded.
      tokenStack.SetStartCount();

      // Add the run token
      if (PathItemRef.IsConstRef)
        tokenStack.Add(Token.PushString);
      else
        tokenStack.Add(Token.LoadString);
      PathItemRef.TokenizeItemRef(tokenStack,LoadHint.None);
      tokenStack.Add(Token.NOOP);

      // Add the args token
      if (ArgsItemRef.IsConstRef)
        tokenStack.Add(Token.PushString);
      else
        tokenStack.Add(Token.LoadString);
      ArgsItemRef.TokenizeItemRef(tokenStack,LoadHint.None);

      // params and error code
      tokenStack.Add(Token.OR);
      // The error reference gets no push or load token before it, unlike path and args.
      ErrorItemRef.TokenizeItemRef(tokenStack, LoadHint.None);

      // then add the process flags
      tokenStack.AddUInt32((UInt32)ProcessParams);
    }

    public override bool OffsetAllDataItems(COffsetInfo pOffsetInfo)
    {
      return OffsetDataItems(pOffsetInfo, new CItemRef[] { PathItemRef, ArgsItemRef, ErrorItemRef });
    }

    public override void BuildListOfAllDI(List<CDataItem> pDIArray, List<UInt16> pModifierArray)
    {
      // The lists are not cleared first, so items are appended to what the caller passed in.
      // Constants add nothing, and the modifier list is never filled.
      if( PathItemRef as CDataItemRef != null )
        pDIArray.Add(((CDataItemRef)PathItemRef).DataItem);

      if( ArgsItemRef as CDataItemRef != null )
        pDIArray.Add(((CDataItemRef)ArgsItemRef).DataItem);

      if( ErrorItemRef as CDataItemRef != null )
        pDIArray.Add(((CDataItemRef)ErrorItemRef).DataItem);
    }

    public override void XRef(CXref xref)
    {
      if( this.PathItemRef as CDataItemRef != null )
        ((CDataItemRef)(this.PathItemRef)).XRefChart( xref, Block.Flowchart.OID, Block.OID, Block.Number, "Path" );

      if( this.ArgsItemRef as CDataItemRef != null )
        ((CDataItemRef)(this.ArgsItemRef)).XRefChart( xref, Block.Flowchart.OID, Block.OID, Block.Number, "Args" );

      // The error operand is already typed as a data item reference, so it needs only a null
      // check, not a cast.
      ErrorItemRef?.XRefChart( xref, Block.Flowchart.OID, Block.OID, Block.Number, "Error" );
    }

    public override bool Refresh()
    {
      return true;
    }

    private bool ValidateLocalsAndParams(ValidateMode mode)
    {
      CompilerContext context = CFCCompiler.Context;
      // Path and error are used without a null check, because Validate calls this only after
      // finding both non-empty.
      if( !this.PathItemRef.ValidateLocalsAndParams(mode, context, ToolType.DataView, CItemRef.Validation.Standard) )
        return false;
      
			// Args may be missing or empty, and then it is skipped.
			if( this.ArgsItemRef!=null && !this.ArgsItemRef.IsEmpty )
			{
				if( !this.ArgsItemRef.ValidateLocalsAndParams(mode, context, ToolType.DataView, CItemRef.Validation.Standard) )
					return false;
			}

			if( !this.ErrorItemRef.ValidateLocalsAndParams(mode, context, ToolType.DataView, CItemRef.Validation.Standard) )
				return false;

      return true;
    }
  }
}
