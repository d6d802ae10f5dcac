using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.Resources;

namespace LANTALOR.Net.FlowWorks {
  /// <summary>
  /// Condition made of data items joined by and/or, each one optionally negated. It is kept as a
  /// flat list: each node holds its operand, its condition and the operator that joins it to the
  /// next node.
  /// </summary>
  public sealed class CBooleanExpression : CExpressionBase {
    #region Public Types
    public enum BoolNodeType {
      Empty,
      Operand,
      Operator,
      Inversion,
      All
    }

    public enum Condition {
      IsOn,
      IsOff
    }

    public enum OperatorType {
      OpNone,
      OpAnd,
      OpOr
    }

    public class BooleanNode {
      public BoolNodeType Type {
        get; private set;
      }
      public CDataItemRef Operand {
        get; set;
      }
      public Condition Condition {
        get; set;
      }
      public OperatorType Operator {
        get; set;
      }

      #region Constructors
      public BooleanNode(BoolNodeType type = BoolNodeType.Empty) {
        Type = type;
        Operand = null;
        Condition = Condition.IsOn;
        Operator = OperatorType.OpNone;
      }


      public BooleanNode(CDataItemRef diRef) {
        Type = BoolNodeType.Operand;
        Operand = diRef;
        Condition = Condition.IsOn;
        Operator = OperatorType.OpNone;
      }


      public BooleanNode(Condition cond) {
        Type = BoolNodeType.Inversion;
        Operand = null;
        Condition = cond;
        Operator = OperatorType.OpNone;
      }


      public BooleanNode(OperatorType opType) {
        Type = BoolNodeType.Operator;
        Operand = null;
        Condition = Condition.IsOn;
        Operator = opType;
      }


      /// <summary>
      /// Always wraps node.Operand in a new CDataItemRef, even when the source node has no operand.
      /// </summary>
      public BooleanNode(BooleanNode node) {
        Type = node.Type;
        Operand = new CDataItemRef(node.Operand);
        Condition = node.Condition;
        Operator = node.Operator;
      }
      #endregion


      public void Empty() {
        Operand = null;
        Operator = OperatorType.OpNone;
      }

      /// <summary>
      /// A node counts as empty only when it has no operand, whatever its Type is.
      /// </summary>
      public bool IsEmpty() {
        return (Operand == null);
      }

      public override string ToString() {
        string tagname = Operand == null ? "null" : GetTagnameString(Operand);
        return String.Format("{0},{1},{2}", tagname, Condition, Operator);
      }
    }
    #endregion


    #region Private Fields
    private const string BoolExpressionEqual = "=";
    private const string BoolExpressionNot = "not";
    private const string BoolExpressionAnd = "and";
    private const string BoolExpressionOr = "or";
    #endregion

    public readonly List<BooleanNode> BooleanNodes = new List<BooleanNode>();


    #region Constructors
    public CBooleanExpression(CBlockBase block)
        : base(block) {
      FieldEncoding = COID.FieldEncode.EmbedAllButArrays;
    }


    public CBooleanExpression(CExpressionBase expression)
        : base(expression) {
      string csExpression = expression.Block.ExpressionString;
      FieldEncoding = COID.FieldEncode.EmbedAllButArrays;
      ParseIntoExpression(csExpression);
    }
    #endregion

    public override void Empty() {
      BooleanNodes.Clear();
    }

    public override bool IsEmpty() {
      return BooleanNodes.Count == 0;
    }

    /// <summary>
    /// Expected form: "=" followed by operands that start with '$', each optionally preceded by
    /// "not" and joined by "and"/"or". For example "= $A and not $B" gives two nodes. An empty
    /// input gives no nodes and returns true.
    /// </summary>
    public override bool ParseIntoExpression(string csExpression) {
      int operandCount = 0, operatorCount = 0;

      BooleanNodes.Clear();

      if (string.IsNullOrEmpty(csExpression))
        return true;

      var booleanNode = new BooleanNode(BoolNodeType.All);
      List<string> expressionTokens = App.SplitExpressionString(csExpression);

      // The string must begin with "="; otherwise every node is cleared and false is returned.
      if (expressionTokens[0] != BoolExpressionEqual) {
        Empty();
        return false;
      }

      for (int i = 1; i < expressionTokens.Count; i++) {
        // The "not" applies to the node that is still being built, which is the next operand to
        // arrive.
        if (expressionTokens[i] == BoolExpressionNot) {       // Is it a NOT
          booleanNode.Condition = Condition.IsOff;
        } else if (expressionTokens[i] == BoolExpressionAnd) {//Is it an AND
          ++operatorCount;
          // An operator goes on the node before it. An expression that begins with "and" or "or"
          // has no node yet, and is refused.
          if (BooleanNodes.Count == 0)
            return false;
          BooleanNodes[BooleanNodes.Count - 1].Operator = OperatorType.OpAnd;
        } else if (expressionTokens[i] == BoolExpressionOr) { //Is it an OR
          ++operatorCount;
          if (BooleanNodes.Count == 0)
            return false;
          BooleanNodes[BooleanNodes.Count - 1].Operator = OperatorType.OpOr;
        } else if (expressionTokens[i][0] == '$') {           // Otherwise, it must be a di
          var diRef = new CDataItemRef(expressionTokens[i], FieldEncoding, Block.OID);
          // An operand must follow an operator ("= $A $B and" and "= $A and or $B $C" are refused),
          // so with the count below only the last operand carries none.
          if (diRef.IsEmpty || (BooleanNodes.Count > 0 && BooleanNodes[BooleanNodes.Count - 1].Operator == OperatorType.OpNone)) {
            Empty();
            return false;
          }

          booleanNode.Operand = diRef;
          ++operandCount;
          BooleanNodes.Add(booleanNode);
          booleanNode = new BooleanNode(BoolNodeType.All);
        } else {
          // It is none of the above.
          Empty();
          return false;
        }
      }

      // For n operands there must be exactly n-1 operators. On failure every node is cleared and
      // false is returned.
      if (operandCount != operatorCount + 1) {
        App.DebugAssert(false, "Too many Operands.");
        Empty();
        return false;
      }

      // Now do a validate of the ones that have been added
      bool retVal = Validate(ValidateMode.Verify);

      if (retVal == true) {
        // Get the expression string at this point to assure that it is the same string.
        string expString = GetExpressionString();
        App.DebugAssert(expString == csExpression);
      }

      return true;
    }

    /// <summary>
    /// Only a Decision block with no nodes raises a warning. The result is true in every case.
    /// </summary>
    public override bool Validate(ValidateMode mode) {
      // The blocks other than decision blocks can have zero boolean nodes
      if (Block.BlockType == BlockType.Decision && (BooleanNodes == null || BooleanNodes.Count == 0)) {
        // Prepare the error message
        string error = string.Format(FlowWorks_Resources.WARNING_BLOCK_EXPRESSION_EMPTY,
                                     Block.Type);
        AddValidationError(mode, error, Severity.Warning);
        return true;
      }

      return true;
    }

    public override string GetExpressionString() {
      if (BooleanNodes.Count == 0)
        return "";

      var sb = new StringBuilder();
      // Rebuilding gives "= " then each term, with spaces around and/or. This has to match the
      // format that was parsed for the check in ParseIntoExpression to hold.
      sb.Append("= ");
      foreach (var node in BooleanNodes) {
        if (node.Condition == Condition.IsOff)
          sb.Append("not ");
        sb.Append(node.Operand.GetStringForExpression(FieldEncoding));

        switch (node.Operator) {
          default:
            break;
          case OperatorType.OpAnd:
            sb.Append(" and ");
            break;
          case OperatorType.OpOr:
            sb.Append(" or ");
            break;
        }
      }
      return sb.ToString();
    }

    public override bool GetDisplayStrings(List<string> insideStrings, List<string> outsideStrings) {
      insideStrings.Clear();
      outsideStrings.Clear();

      if (BooleanNodes.Count == 0) {
        insideStrings.Add(Block.Title);
        return true;
      }

      switch (Block.Type) {
        case BlockType.Enable:
          insideStrings.Add("ENABLED WHEN");
          AddOutsideString("");
          break;
        case BlockType.Freeze:
          insideStrings.Add("FREEZE CRITERIA");
          AddOutsideString("");
          break;
        case BlockType.Decision:
          // The guard above has already returned when BooleanNodes is empty, so this branch never
          // runs.
          if (BooleanNodes.Count == 0) {
            insideStrings.Add("Decision");
            AddOutsideString("");
          }
          break;
        default:
          break;
      }

      for (int i = 0; i < BooleanNodes.Count; i++) {
        CDataItemRef diRef = BooleanNodes[i].Operand;
        var sb = new StringBuilder();
        sb.Append(diRef.DataItem.Tagname);
        foreach (var expression in diRef.ArrayIndexList) {
          sb.Append(expression.GetArrayIndexString(true));
        }

        if (diRef.FieldType != FieldType.None) {
          string s = "." + k.FieldType2Text[diRef.FieldType];
          sb.Append(s);
        }

        insideStrings.Add(sb.ToString());

        string str1 = (BooleanNodes[i].Condition == Condition.IsOff) ? UIResources_Invariant.Expression_Off : UIResources_Invariant.Expression_On;
        string str2 = "";
        // i is always less than Count inside the loop, so the operator text is always added.
        if (i < BooleanNodes.Count) str2 = GetOperatorString(BooleanNodes[i].Operator);

        insideStrings.Add(str1 + " " + str2);
        AddOutsideString(diRef.DataItem.GetLogicalID() + " " + str1);
        if (i < BooleanNodes.Count) AddOutsideString(str2);
      }
      return true;
    }


    /// <summary>
    /// When a block is one unit high, an empty line is added once six outside strings exist, so
    /// later lines are pushed down.
    /// </summary>
    public void AddOutsideString(string csText) {
      // handle the problem of height 1 block with 3 or more expressions
      if (Block.Height == 1 && OutsideStrings.Count == 6)
        OutsideStrings.Add("");

      OutsideStrings.Add(csText);
    }

    /// <summary>
    /// Writes the condition in postfix order. For every operand after the first, Token.AND is
    /// added before it, in addition to the binary operator tokens.
    /// </summary>
    public override void Tokenize(CLantalorStack tokenStack) {
      if (BooleanNodes.Count == 0)
        return;

      string blkType = k.BlkType2Text[Block.Type];
      string blkName = (Block.Type == BlockType.Decision) ? $"{Block.Number}" : "";

      tokenStack.SetStartCount();

      // Get the post order list of nodes
      var nodeList = CreatePostfixNodeList();
      bool firstOperand = true;
      foreach (var node in nodeList) {
        switch (node.Type) {
          case BoolNodeType.Inversion:
            tokenStack.Add(Token.NOT);
            break;
          case BoolNodeType.Operand: {
              // If we already encountered an operand then add an AND operator between them
              if (!firstOperand)
                tokenStack.Add(Token.AND);
              firstOperand = false;

              CDataItemRef diRef = node.Operand;
              // A protocol item that is not a local or parameter and has no IO mapping raises a
              // warning but is still tokenized.
              if (diRef.RootType == DataItemType.Comm && !diRef.IsLocalOrParam) {
                if (diRef.DataItem.IOMapping.Length == 0) {
                  BuildInformation.AddMessageFW(CFCCompiler.Context, FlowWorks_Resources.IDS_COMM_UNMAPPED, Severity.Warning);
                }
              }

              tokenStack.Add(Token.PUSH);
              diRef.TokenizeItemRef(tokenStack);
          } break;
          case BoolNodeType.Operator:
            if (node.Operator == OperatorType.OpAnd)
              tokenStack.Add(Token.AND);
            else if (node.Operator == OperatorType.OpOr)
              tokenStack.Add(Token.OR);
            else
              throw new LantalorBuildException($"Invalid boolean operator in {blkType} block {blkName}");
            break;
          default:
            throw new LantalorBuildException($"Invalid boolean node in {blkType} block {blkName}");
        }
      }
    }

    public override bool OffsetAllDataItems(COffsetInfo pOffsetInfo) {
      return OffsetDataItems(pOffsetInfo, BooleanNodes.Select(node => node.Operand));
    }

    public override void BuildListOfAllDI(List<CDataItem> pDIArray, List<ushort> pModifierArray) {
      foreach (var node in BooleanNodes) {
        pDIArray.Add(node.Operand.DataItem);
      }
    }

    public override void XRef(CXref xref) {
      string pFace = FlowWorks_Resources.IDS_TEST;
      var pDIArray = new List<CDataItem>();
      BuildListOfAllDI(pDIArray, null);

      foreach (CDataItem di in pDIArray) {
        xref.AddChartRecord(Block.Flowchart.OID, di.OID, Block.OID, Block.Number, pFace);
      }
    }

    public override bool Refresh() {
      return true;
    }

    #region Private Methods
    /// <summary>
    /// Shunting-yard conversion where AND ranks above OR. The last node's OpNone is taken as OpOr;
    /// the stored nodes are left as they are. Operators still on the stack when the loop ends are
    /// not added to the list.
    /// </summary>
    private List<BooleanNode> CreatePostfixNodeList() {
      var operatorPrecedence = new Dictionary<OperatorType, int>() {
                  { OperatorType.OpNone, 0 },
                  { OperatorType.OpOr, 1 },
                  { OperatorType.OpAnd, 2 }
              };

      var reorderedList = ReorderNodeList();
      var stack = new Stack<BooleanNode>();
      var list = new List<BooleanNode>();

      foreach (var node in reorderedList) {
        var op = (node.Operator == OperatorType.OpNone) ? OperatorType.OpOr : node.Operator;

        // Always add the Operand 
        list.Add(new BooleanNode(node.Operand));

        // Add the condition if it is 'not'
        if (node.Condition == Condition.IsOff)
          list.Add(new BooleanNode(Condition.IsOff));

        // If the stack is empty or the operator is higher priority than the one on the stack, push it
        if (stack.Count == 0 || operatorPrecedence[op] > operatorPrecedence[stack.Peek().Operator])
          stack.Push(new BooleanNode(op));
        else {
          // Otherwise, pop off the operator(s) and push it on the list until you find one with lower priority
          while (stack.Count > 0 && (operatorPrecedence[stack.Peek().Operator] >= operatorPrecedence[op]))
            list.Add(stack.Pop());
          stack.Push(new BooleanNode(op));
        }
      }
      return list;
    }

    /// <summary>
    /// Places each AND run first and the other nodes after it. For example A or B and C and D or E
    /// becomes B, C, D, A, E.
    /// </summary>
    private List<BooleanNode> ReorderNodeList() {
      var list = new List<BooleanNode>();
      var andStarted = false;
      var i = 0;

      // First find the AND nodes and reorder them first. e.g. A or B <and> C and D or E = (A) or (B) or (C and D)
      for (i = 0; i < BooleanNodes.Count; i++) {
        if (BooleanNodes[i].Operator == OperatorType.OpAnd) {
          if (!andStarted)
            list.Add(BooleanNodes[i]);

          // Reads the node after an AND. The parse refuses a last node that carries an operator,
          // so that node exists.
          list.Add(BooleanNodes[i + 1]);
          andStarted = true;
        } else if (andStarted) {
          andStarted = false;
        }
      }

      // The second pass starts with andStarted still holding its value from the first pass. It
      // skips the nodes of each AND run, including the node that ends the run.
      for (i = 0; i < BooleanNodes.Count; i++) {
        if (andStarted) {
          andStarted = (BooleanNodes[i].Operator == OperatorType.OpAnd);
        } else if (BooleanNodes[i].Operator == OperatorType.OpAnd) {
          andStarted = true;
        } else {
          list.Add(BooleanNodes[i]);
        }
      }
      return list;
    }

    private static string GetTagnameString(CDataItemRef diRef) {
      if (diRef == null) return "";

      var sb = new StringBuilder();
      sb.Append(diRef.DataItem.Tagname);
      foreach (var expression in diRef.ArrayIndexList) {
        sb.Append(expression.GetArrayIndexString(true));
      }
      return sb.ToString();
    }

    public string GetOperatorString(OperatorType op) {
      string opString = "";
      switch (op) {
        case OperatorType.OpAnd:
          return FlowWorks_Resources.IDS_AND;
        case OperatorType.OpOr:
          return FlowWorks_Resources.IDS_OR;
        case OperatorType.OpNone:
          return "";
        default:
          App.DebugAssert(false, "CError.Severe, Project_Resources.IDS_INTERNAL_ERROR, __FILE__, __LINE__");
          break;
      }
      return opString;
    }
    #endregion
  }
}
