/*
 * Represents a two-operand comparison between data items that is parsed from a one-line expression
 * string and written back to one. ParseIntoExpression lets the base class build a postfix list and
 * takes the operands and operator from it. It then checks the result by validating and by
 * regenerating the text with GetExpressionString, which must reproduce the input exactly. Validate
 * checks presence, array indexing, timer fields, the allowed operators and type compatibility
 * through the static Rules masks. GetDisplayStrings turns the same fields into the short texts
 * shown inside and beside the block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Utilities.Resources;


namespace LANTALOR.Net.FlowWorks
{
	public sealed class CCompareExpression :CMathExpression
	{
	#region NESTED TYPES
		////////////////////////////////////////////////////////////////////////
		// Nested Types
		[Flags]
		public enum OperandType
		{
			None = 0,
			Array = 1,
			Numeric = 2,
			String = 4,
			StringConst = 8,
			ArrayOrString = Array | String,
			ArrayOrNumber = Array | Numeric,
			/// <summary>
			/// Any sets all eight low bits, so it covers every flag above plus bits that no member
			/// names.
			/// </summary>
			Any = 0xFF
		}
  #endregion

	#region FIELDS
		////////////////////////////////////////////////////////////////////////
		// Fields
		public CItemRef Operand1;
		/// <summary>
		/// Both operands stay null until a non-empty expression is parsed, and IsEmpty is true only
		/// while both are null.
		/// </summary>
		public CItemRef Operand2;
		public MathOperator Operator;
		public bool CaseSensitive; //True if a string comparison is to be considered case sensitive
   /// <summary>
   /// Maps the first operand's root type to a bit mask; Validate rejects any type missing from this
   /// table and any pair whose masks share no bit.
   /// </summary>
   public static Dictionary<DataItemType, uint> Rules;
  #endregion

	#region PROPERTIES



  #endregion

	#region CTORS
		static CCompareExpression()
		{
				// Most item types share this one mask, so they are all compatible with the same
				// set of second-operand types.
				DataItemFilter stringFilter = (DataItemFilter)0x000D1AAB;
				DataItemFilter persistFilter = (DataItemFilter)0x00000401;
				// String constants get the same mask as String plus one extra bit, so they accept
				// every type String accepts and possibly more.
				DataItemFilter constFilter = persistFilter | (DataItemFilter)0x00100000;

				Rules = new Dictionary<DataItemType, uint>(){
						{DataItemType.Flag, (uint)stringFilter},
						{DataItemType.CurrentTime, (uint)stringFilter},
						{DataItemType.Ascii, (uint)stringFilter},
						{DataItemType.Byte, (uint)stringFilter},
						{DataItemType.Number, (uint)stringFilter},
						{DataItemType.Float, (uint)stringFilter},
						{DataItemType.StringConst, (uint)constFilter},
						{DataItemType.String, (uint)persistFilter},
						{DataItemType.Register, (uint)stringFilter},
						{DataItemType.Timer, (uint)stringFilter},
						{DataItemType.Counter, (uint)stringFilter},
						{DataItemType.Array, (uint)stringFilter}
					};
		}
  #endregion

	#region Functions
	/////////////////////////////////////////////////////////////////////////////
	// Funcitons

	public CCompareExpression()
		{
			// A default-built compare is empty and shows as "Compare" until ParseIntoExpression
			// fills it.
			Operand1 = null;
			Operand2 = null;
			Operator = MathOperator.noOp;
      FieldEncoding = COID.FieldEncode.EmbedAllButArrays;
		}

		public CCompareExpression(CBlockBase block)
			:base(block)
		{
			Operand1 = null;
			Operand2 = null;
			Operator = MathOperator.noOp;
      FieldEncoding = COID.FieldEncode.EmbedAllButArrays;
    }

		/// <summary>
		/// Parses the source block's expression text at once, so that text must already be in the
		/// exact form GetExpressionString produces or the round-trip assert fails.
		/// </summary>
		public CCompareExpression(CExpressionBase expression)
			:base(expression)
		{
			string oneline = expression.Block.ExpressionString;
      //When using expressions and not going via a block, use single quotes for strings.
      FieldEncoding = COID.FieldEncode.EmbedAllButArrays;
      ParseIntoExpression(oneline);
		}

    public override bool IsEmpty()
		{
			return (Operand1 == null && Operand2 == null);
		}
    public override void Empty()
		{
			Operand1 = null;
			Operand2 = null;
			Operator =  MathOperator.noOp;
			base.Empty();
		}

    /// <summary>
    /// An empty string leaves the expression empty and still reports success.
    /// </summary>
    public override bool ParseIntoExpression(string csExpression)
		{
			Empty();
			if (csExpression == "") // no expression?
				return true;          // return success
			//call the base class
			base.ParseIntoExpression(csExpression);
			//Should have 3 elements in the postfix list, or 5 if case insensitive
			App.DebugAssert(PostfixList.Count == 3 || PostfixList.Count == 5);
			// Three postfix entries are operand, operand and operator; five entries match the
			// lcase(...) wrapping that GetExpressionString writes, with the operands at 0 and 2
			// and the operator last.
			if (PostfixList.Count == 3)
			{
				Operand1 = PostfixList[0].OperandRef;
				Operand2 = PostfixList[1].OperandRef;
				Operator = PostfixList[2].Operator;
				CaseSensitive = true;
			}
			else
			{
				Operand1 = PostfixList[0].OperandRef;
				Operand2 = PostfixList[2].OperandRef;
				Operator = PostfixList[4].Operator;
				CaseSensitive = false;
			}
			App.DebugAssert(Validate(ValidateMode.Parse));  //should always validate
			// Rebuilding the text and comparing it to the input asserts that parsing and writing
			// are exact inverses, including spacing and the leading "= ".
			string checkString = GetExpressionString();			
			App.DebugAssert(checkString == csExpression);
			return true;
		}

	  /// <value>Validate a Compare expression.  
	  /// <para> REQUIRED:</para>
	  /// <para> 1) Operand1 or 2 are filled in </para>
	  /// <para> 2) Operator is filled in </para></value>
	  /// <returns>true if valid</returns>
	  public override bool Validate(ValidateMode mode)
	  {
		  // Checks stop at the first failure, so each call reports at most one validation error.
		  if (IsEmpty())
		  {
			  string errorMessage = string.Format(FlowWorks_Resources.ERROR_COMPARE_Empty, 1);
			  AddValidationError(mode, errorMessage, Severity.Error);
			  return false;
		  }

		  // An operand whose item was deleted is missing as well.
		  if (Operand1 == null || Operand1.IsEmpty)
		  {
			  string errorMessage = string.Format(FlowWorks_Resources.ERROR_COMPARE_MissingOperand, 1);
			  AddValidationError(mode, errorMessage, Severity.Error);
			  return false;
		  }

		  if (Operand2 == null || Operand2.IsEmpty)
		  {
			  string errorMessage = string.Format(FlowWorks_Resources.ERROR_COMPARE_MissingOperand, 2);
			  AddValidationError(mode, errorMessage, Severity.Error);
			  return false;
		  }

		  // An array operand must carry at least one index, because a bare array cannot be
		  // compared as a single value.
		  if (Operand1.IsArray && Operand1.GetNumberIndexes() == 0)
		  { //Are missing index on array reference
			  string errorMessage = string.Format(FlowWorks_Resources.ERROR_COMPARE_MissingArrayIndex, 1);
			  AddValidationError(mode, errorMessage, Severity.Error);
			  return false;
		  }

		  if (Operand2.IsArray && Operand2.GetNumberIndexes() == 0)
		  { //Are missing index on array reference
			  string errorMessage = string.Format(FlowWorks_Resources.ERROR_COMPARE_MissingArrayIndex, 2);
			  AddValidationError(mode, errorMessage, Severity.Error);
			  return false;
		  }

 		  if (Operand1.RootType==DataItemType.Timer  && Operand1.FieldType == FieldType.None)
		  {//Persist data items must have a field specified.
			  string errorMessage = string.Format(FlowWorks_Resources.ERROR_COMPARE_NoFieldSpecified, 1);
			  AddValidationError(mode, errorMessage, Severity.Error);
			  return false;
		  }

      if (Operand2.RootType==DataItemType.Timer && Operand2.FieldType == FieldType.None)
		  {//Persist data items must have a field specified.
			  string errorMessage = string.Format(FlowWorks_Resources.ERROR_COMPARE_NoFieldSpecified, 2);
			  AddValidationError(mode, errorMessage, Severity.Error);
			  return false;
		  }

      // Only these eight operators are accepted; any other operator, including noOp, fails here.
      if (Operator != MathOperator.equality 
        && Operator != MathOperator.inequality
        && Operator != MathOperator.lessThan	
        && Operator != MathOperator.lteq
        && Operator != MathOperator.greaterThan	
        && Operator != MathOperator.gteq
        && Operator != MathOperator.findi
        && Operator != MathOperator.find)
      {
			  AddValidationError(mode, FlowWorks_Resources.ERROR_COMPARE_InvalidOperator, Severity.Error);
			  return false;
      }

      if (!Rules.ContainsKey(Operand1.RootType))
	    {
			  AddValidationError(mode, FlowWorks_Resources.ERROR_COMPARE_InvalidOperand1, Severity.Error);
			  return false;
      }

      uint filter1 = Rules[Operand1.RootType];
			uint	filter2 = k.DIType2Filter[Operand2.RootType];

			//check that the operands have the proper types
			if ((filter1 & filter2) == 0)
			{
				string errorMessage = String.Format(FlowWorks_Resources.ERROR_COMPARE_OperandTypeMismatch,String.Format("{0}",Operand1.RootType),String.Format("{0}",Operand2.RootType));
				AddValidationError(mode, errorMessage, Severity.Error);
				return false;
			}

			// must be a string constant
			if ((Operator==MathOperator.findi || Operator==MathOperator.find) && Operand1.RootType != DataItemType.StringConst && Operand1.RootType != DataItemType.String)
			{
				AddValidationError(mode, FlowWorks_Resources.ERROR_COMPARE_StringConstant, Severity.Error);
				return false;
			}


			return true;
	  }

    public override string GetExpressionString()
    {
			if (IsEmpty())
				return "";
      StringBuilder exprString = new StringBuilder();

			// Every generated expression starts with "= ", which ParseIntoExpression's round-trip
			// check expects from its input.
			exprString.Append("= ");

			if (CaseSensitive)
			{
				// A case-sensitive find is written in call form, op(a,b) with no spaces, while
				// every other operator is written infix with spaces around it.
				if (Operator == MathOperator.findi || Operator == MathOperator.find)
				{
					exprString.Append(MathOp2String[Operator]+"(");
					exprString.Append(Operand1.GetStringForExpression(FieldEncoding) + ",");
					exprString.Append(Operand2.GetStringForExpression(FieldEncoding) + ")");
				}
				else
				{
					exprString.Append(Operand1.GetStringForExpression(FieldEncoding) ?? "");
					exprString.Append(" " + MathOp2String[Operator] + " ");
					exprString.Append(Operand2.GetStringForExpression(FieldEncoding) ?? "");
				}
			}
			else
			{
				// Only string operands get lcase wrapping, so a non-string compare marked
				// case-insensitive produces the same text as a case-sensitive one and reparses
				// with CaseSensitive true.
				if (Operand1.RootType == DataItemType.StringConst || Operand1.RootType == DataItemType.String)
				{
					exprString.Append(MathOp2String[MathOperator.lcase] + "(");
					exprString.Append(Operand1.GetStringForExpression(FieldEncoding) + ")");
					exprString.Append(" " + MathOp2String[Operator] + " ");
					exprString.Append(MathOp2String[MathOperator.lcase] + "(");
					exprString.Append(Operand2.GetStringForExpression(FieldEncoding) + ")");
				}
				else
				{
					exprString.Append(Operand1.GetStringForExpression(FieldEncoding) ?? "");
					exprString.Append(" " + MathOp2String[Operator] + " ");
					exprString.Append(Operand2.GetStringForExpression(FieldEncoding) ?? "");
				}
			}

      return exprString.ToString();
    }

    public override bool GetDisplayStrings(List<string> insideStrings, List<string> outsideStrings)
    {
      // Both lists are cleared first, so callers can reuse them between calls.
      insideStrings.Clear();
      outsideStrings.Clear();

			if (IsEmpty())
			{
				insideStrings.Add("Compare");
				return true;
			}
			App.DebugAssert(PostfixList.Count == 3 || PostfixList.Count == 5);

      insideStrings.Add(Operand1.GetDisplayText());

			string opStr = MathOp2String[Operator]; 
			// The [cs] or [nc] marker is added only when the first operand is a string, since case
			// sensitivity has no effect on other types.
			if (Operand1.IsString)
				opStr += CaseSensitive ? " [cs]" : " [nc]"; //Let the user known if string comparison is Cs or CI.
				insideStrings.Add(opStr);

      insideStrings.Add(Operand2.GetDisplayText());

      //add the items from the rung display string
			if (Operand1.IsConstRef && Operand1.IsString)
				AddOutsideString("\"...\"");
			else
				AddOutsideString(Operand1.GetLogicalID());
      AddOutsideString(opStr);  //add the operator
      // A non-string constant second operand shows its value with no field encoding, and a string
      // constant shows only an ellipsis.
      if (Operand2.IsConstRef)
      {
				if(Operand2.IsString)
					AddOutsideString("...");
				else
					AddOutsideString(Operand2.GetStringForExpression(COID.FieldEncode.None));
      }
      else
      {
        AddOutsideString(Operand2.GetLogicalID());
      }
      return true;
    }

		/// <summary>
		/// Appends to the block's OutsideStrings member rather than to the list passed to
		/// GetDisplayStrings.
		/// </summary>
		public void AddOutsideString(string csText)
		{
			// On a one-row block, an empty entry is inserted before the seventh text, so that text
			// lands at index 7 instead of 6.
			if (Block.Height == 1 && OutsideStrings.Count == 6)
				OutsideStrings.Add("");
			OutsideStrings.Add(csText);
		}
    public override void Tokenize(CLantalorStack tokenStack)
    {
      base.Tokenize(tokenStack);
    }

    public override void BuildListOfAllDI(List<CDataItem> pDIArray, List<ushort> pModifierArray)
    {
      base.BuildListOfAllDI(pDIArray, pModifierArray);
    }

    public override void XRef(CXref xref)
    {
      base.XRef(xref);
    }

    /// <summary>
    /// Reports success without doing anything, since a compare holds no state to refresh.
    /// </summary>
    public override bool Refresh()
    {
      return true;
    }

  #endregion


	}
}
