/*
 * Checks, prints and serializes calculation-block expressions of the form "result = expression",
 * held as a list of infix nodes built by the base class. Parsing hands the text to the base class,
 * then Validate checks the node shape, parenthesis balance and unresolved identifiers, and throws
 * if any check fails. GetExpressionString rebuilds the standard text from the nodes, and
 * GetDisplayStrings builds the title-cased text shown on the flowchart shape. Tokenize writes a
 * version word and a length word ahead of the base class's token stream, and GetInfixList treats
 * the EmptyCalcExpr template as no expression at all.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.Resources;


namespace LANTALOR.Net.FlowWorks
{
  public sealed class CCalcExpression :CMathExpression
  {
    /// <summary>
    /// Template text of a calculation block with nothing after the assignment; GetInfixList returns
    /// null only on an exact match with it.
    /// </summary>
    public static string EmptyCalcExpr ="**Result** = ";
    /// <summary>
    /// Static lists shared by every instance that group the function operators by kind.
    /// </summary>
    public static List<SpecialFunctions> StringFunction = new List<SpecialFunctions>
                                                              {
                                                                SpecialFunctions.trunc_func,
                                                                SpecialFunctions.trunc_func,
                                                                SpecialFunctions.abs_func,
                                                                SpecialFunctions.sign_func,
                                                                SpecialFunctions.modulo_func,
                                                                SpecialFunctions.round_func,
                                                                SpecialFunctions.round_func,

                                                                SpecialFunctions.sin_func,
                                                                SpecialFunctions.cos_func,
                                                                SpecialFunctions.tan_func,
                                                                SpecialFunctions.arcsin_func,
                                                                SpecialFunctions.arccos_func,
                                                                SpecialFunctions.arctan_func,
                                                                SpecialFunctions.atan2_func,
                                                              };

    public static List<MathOperator> MathFunction = new List<MathOperator>
                                                      {
                                                        MathOperator.square,
                                                        MathOperator.sqrt,
                                                        MathOperator.cube,
                                                        MathOperator.log,
                                                        MathOperator.log,
                                                        MathOperator.rand,
                                                        MathOperator.max,
                                                        MathOperator.min,
                                                        MathOperator.exponential,
                                                        MathOperator.damped,  
                                                        MathOperator.limit
                                                      };
    public static List<MathOperator> MiscFunction = new List<MathOperator>
                                                      {
                                                        MathOperator.dateTime,
                                                        MathOperator.addDays,
                                                        MathOperator.addHours,
                                                        MathOperator.addMinutes,
                                                        MathOperator.addSeconds,
                                                        MathOperator.secondsDiff,
                                                        MathOperator.dayDiff
                                                      };

    public enum MathType : byte
    {
      None = 0,
      Float = 1,
      Dword = 2,
      String = 3,
      RelOp = 4,
      Any = 5,
      Numeric = 6,
      StrSpan = 7,
    }

    public CCalcExpression(CBlockBase block):base(block) { }
    /// <summary>
    /// Parses the source expression's Block.ExpressionString right away, so this constructor can
    /// throw LantalorValidateException when that text fails validation.
    /// </summary>
    public CCalcExpression(CExpressionBase expression):base(expression) 
    {
      var infix = expression.Block.ExpressionString;
      ParseIntoExpression(infix);
    }

    public CCalcExpression CopyFrom(CCalcExpression rhs)
    {
      return this;
    }

    //----------------------------------------------------------------------//
    public void SetInfixList(List<CMathNode> infixList)
    {
      // Replaces the node list as given, without validating it; later rendering and validation
      // read it directly.
      InfixList = infixList;
    }
    public override void Empty()
    {
      base.Empty();
    }
    //----------------------------------------------------------------------//
    public override bool ParseIntoExpression(string csExpression)
    {
      // A base parse failure returns false without validating; only a validation failure throws.
      if (!base.ParseIntoExpression(csExpression))
        return false;

      // The exception message carries the block number and flowchart name so the bad block can be
      // found.
      if (!Validate(ValidateMode.Parse))
        throw new LantalorValidateException(String.Format("Validation error in Block {0} in flowchart {1}", 
                                            Block.Number, Block.Flowchart.Name));

      // Round-trip check: rendering the parsed nodes must give back the input exactly, so the
      // input is expected to be in standard form already. It is only asserted, and parsing still
      // returns true on a mismatch.
      var strExpr = GetExpressionString();
      App.DebugAssert(strExpr == csExpression, "");

      return true;
    }

    //----------------------------------------------------------------------//
    public override bool Validate(ValidateMode mode)
    {
      // A null list, for example from the EmptyCalcExpr template, is only a warning and still
      // counts as valid.
      if (InfixList == null)
      {
        var errorMsg = string.Format(FlowWorks_Resources.WARNING_BLOCK_EXPRESSION_EMPTY, Block.Type);
        AddValidationError(mode, errorMsg, Severity.Warning);
        return true;
      }
      // The first node must be the result data item; if the text starts with the assignment, as in
      // "= A + B", the result is reported as missing rather than as the wrong kind.
      if (!InfixList[0].IsDataItem)
      {
        if (InfixList[0].IsAssignment)
          AddValidationError(mode, FlowWorks_Resources.ERROR_CALC_MissingResult, Severity.Error);
        else
          AddValidationError(mode, FlowWorks_Resources.ERROR_CALC_ResultNotDataItem, Severity.Error);
        return false;
      }
      // The second node must be the assignment operator, as in "X = ...".
      if (InfixList.Count < 2 || !InfixList[1].IsAssignment)
      {
        AddValidationError(mode, FlowWorks_Resources.ERROR_CALC_MissingAssignmentOperator, Severity.Error);
        return false;
      }
      // At least one node must follow the assignment; "X =" alone is rejected.
      if (InfixList.Count <= 2)
      {
        AddValidationError(mode, FlowWorks_Resources.ERROR_CALC_MissingExpression, Severity.Error);
        return false;
      }
      // nest is open parens minus close parens, counted from the first node after the assignment.
      // For "X = (A + B))" it goes 1, 0, -1, the loop stops, and the mismatch is reported below.
      var nest = 0;
      for (int i = 2; i < InfixList.Count; i++)
      {
        switch (InfixList[i].NodeType)
        {
          case NodeType.OpenParen:
            nest++;
            // "()" after a function without parameters is its call, as in keyPress().
            if (i < InfixList.Count - 1 && InfixList[i + 1].IsCloseParen && !InfixList[i - 1].IsNoParamFunction)
            {
              AddValidationError(mode, FlowWorks_Resources.ERROR_CALC_EmptyParens, Severity.Error);
              return false;
            }
            break;
          case NodeType.CloseParen:
            nest--;
            break;
        }
        // A close paren before its open paren is mismatched, even when the counts agree.
        if (nest < 0)
          break;
      }

      // This catches both unclosed parens (nest > 0) and an early break on a stray close paren
      // (nest < 0).
      if (nest != 0)
      {
        AddValidationError(mode, FlowWorks_Resources.ERROR_CALC_MismatchedParens, Severity.Error);
        return false;
      }

      // Tag-string nodes are names the parser could not resolve; only the first one is reported.
      foreach (var node in InfixList)
      {
        if (node.IsTagString)
        {
          AddValidationError(mode, FlowWorks_Resources.ERROR_CALC_MissingIdentifier + ": " + node.TagString,
                             Severity.Error);
          return false;
        }
      }
      return true;

    }

    //----------------------------------------------------------------------//
    /// <returns>Expression string in standard form</returns>
    public override string GetExpressionString()
    {
      // An empty expression renders as an empty string, not as the template.
      if (IsEmpty())
        return "";

      var strBldr = new StringBuilder();
      for (int i = 0; i < InfixList.Count; i++)
      {
        // leadingOper is true when the previous node is an operator or an open paren; a span
        // operator in that position gets no trailing space.
        var leadingOper = (i == 0) ? false : InfixList[i - 1].IsOperator || InfixList[i - 1].IsOpenParen;
        var node = InfixList[i];
        switch (node.NodeType)
        {
          case NodeType.Operand:
            // Each operand is followed by a space; a later comma or close paren removes that space
            // again.
            var str = node.OperandRef.GetStringForExpression(COID.FieldEncode.EmbedAllButArrays);
            strBldr.Append(str);
            strBldr.Append(' ');
            break;

          case NodeType.Operator:
            strBldr.Append(MathOp2String[node.Operator]);
            if (!(node.Operator == MathOperator.span && leadingOper))
              strBldr.Append(' ');
            break;

          case NodeType.Function:
            strBldr.Append(MathOp2String[node.Operator]);
            // A date-time function not followed by its own open paren gets "() " added, so the
            // standard form always shows the call parens; this happens only when at least two
            // nodes follow it.
            if (node.IsDateTime && i < InfixList.Count - 2 && InfixList[i + 1].NodeType != NodeType.OpenParen)
              strBldr.Append("() ");
            break;

          case NodeType.Comma:
            // Trimming here and before ")" keeps argument lists tight. A function f with nodes f (
            // A , B ) renders as "f(A,B)", because functions and open parens add no space.
            if (strBldr[strBldr.Length - 1] == ' ')
              strBldr.Length -= 1;

            strBldr.Append(',');
            break;

          case NodeType.OpenParen:
            strBldr.Append('(');
            break;

          case NodeType.CloseParen:
            if (strBldr[strBldr.Length - 1] == ' ')
              strBldr.Length -= 1;
            strBldr.Append(") ");
            break;
        }
      }
      // Drops the space left after the final operand or close paren.
      return strBldr.ToString().TrimEnd();
    }

    //----------------------------------------------------------------------//
    /// <summary>
    /// Produce the string for display in the flowchart.
    /// </summary>
    public override bool GetDisplayStrings(List<String> insideStrings, List<String> outsideStrings)
    {
      // Both lists are cleared, but only the inside list is filled; the outside list stays empty.
      insideStrings.Clear();
      outsideStrings.Clear();
      if (IsEmpty())
      {
        insideStrings.Add("Calculation Block");
        return true;
      }

      var textInfo = CultureInfo.CurrentCulture.TextInfo;
      var strBldr = new StringBuilder();
      for (int i = 0; i < InfixList.Count; i++)
      {
        var node = InfixList[i];
        switch (node.NodeType)
        {
          case NodeType.Operand:
            var str = node.OperandRef.GetDisplayText();
            strBldr.Append(str);
            // An operand gets a following space unless it is last or is followed by a paren or a
            // comma.
            if (i < InfixList.Count - 1 && NodeIsNotParen(InfixList[i + 1]) && InfixList[i + 1].NodeType != NodeType.Comma)
              strBldr.Append(' ');
            break;

          case NodeType.Operator:
          case NodeType.Function:
            // An exp2 node is shown only as its two arguments, "A, B", and the operator name and
            // both parens are dropped. This assumes the nodes are exactly exp2 ( A , B ): i moves
            // to A, then past the comma to B, and ends on the close paren, which the loop's own
            // increment then steps over.
            if (node.Operator == MathOperator.exp2)
            {
              i += 2;
              strBldr.Append(InfixList[i++].OperandRef.GetDisplayText());
              strBldr.Append(", ");
              i++; //comma
              strBldr.Append(InfixList[i].OperandRef.GetDisplayText());
              i++;
            }
            else
            {
              // Operator names are title-cased for display, so a lowercase "max" shows as "Max".
              var strOper = textInfo.ToTitleCase(MathOp2String[node.Operator]);
              strBldr.Append(strOper);
            }
            // After exp2, i points at its close paren, so this tests the node after that paren.
            if (i < InfixList.Count - 1 && NodeIsNotParen(InfixList[i + 1]))
              strBldr.Append(' ');
            break;

          case NodeType.Comma:
            strBldr.Append(',');
            break;
          case NodeType.OpenParen:
            strBldr.Append('(');
            break;
          case NodeType.CloseParen:
            strBldr.Append(')');
            break;
        }
      }

      insideStrings.Add(strBldr.ToString());
      return true;
    }

    //----------------------------------------------------------------------//
    private bool NodeIsNotParen(CMathNode node)
    {
      // True for operands, operators, functions and commas.
      return node.NodeType != NodeType.OpenParen && node.NodeType != NodeType.CloseParen;
    }

    //----------------------------------------------------------------------//
    public override void Tokenize(CLantalorStack tokenStack)
    {
      tokenStack.SetStartCount();
      UInt16 version = 1;
      TokenStreamIsFragmented = true;

      CLantalorStack myStack = new CLantalorStack();
      
      // With no postfix nodes, only the header is written: version 1 and a length word of 3.
      if (PostfixList == null || PostfixList.Count == 0)
      {
        tokenStack.AddUInt16(1);
        tokenStack.AddUInt16(3);
      }
      else 
      {
        // The base tokens go into a separate stack first so their count is known before the length
        // word is written. For example, 10 base tokens give the words 1 and 13, followed by those
        // 10 tokens.
        base.Tokenize(myStack);
        tokenStack.AddUInt16((UInt16)version);
        tokenStack.AddUInt16((UInt16)(myStack.Count+3));
        tokenStack.Add(myStack);
      }

      return;
    }

    //----------------------------------------------------------------------//
    // Interface Functions from CExpressionBase.

    public override void BuildListOfAllDI(List<CDataItem> pDIArray, List<UInt16> pModifierArray)
    {
      base.BuildListOfAllDI(pDIArray, pModifierArray);
    }

    public override void XRef(CXref xref)
    {
      base.XRef(xref);
    }

    /// <summary>
    /// Only the exact template counts as empty; "**Result** = X" is parsed normally, and Validate
    /// then warns on the null result.
    /// </summary>
    public override List<CMathNode> GetInfixList(string csExpression)
    {
      if (csExpression == EmptyCalcExpr)
        return null;
      return base.GetInfixList(csExpression);
    }
  }

}
