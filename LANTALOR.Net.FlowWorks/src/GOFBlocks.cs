/*
 * Defines the concrete flowchart block kinds Calc, Call, COM, Compare, Control and Decision, each
 * pairing a BlockType with its own expression class. Compare and Decision derive from
 * CTwoDestinationBlock; the others derive from COneDestinationBlock. Each class has two
 * constructors: one builds a block from a flowchart and its BlockRow and creates a new expression
 * for it, and the other copies an existing block and is what DeepCopy calls. ParseExpressionString
 * parses the block's ExpressionString into that expression and refreshes the block text only when
 * parsing succeeds.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;
using static LANTALOR.Net.Utilities.Resources.FlowChart_Resources;

namespace LANTALOR.Net.FlowWorks
  {
  //
  // CCalcBlock - This is a traditional Calc flowchart block...
  //
  public class CCalcBlock : COneDestinationBlock
    {
    //  Public interface...
    public CCalcBlock(CFlowchart flowchart, FlowchartDS.BlockRow blockRow) : base(flowchart, blockRow)
      {
      Type = BlockType.Calc;

      // The expression is created after the base constructor has run, and this block is passed to
      // it.
      _blockExpression = new CCalcExpression(this);
      }
    public CCalcBlock(CCalcBlock block) : base(block)
      {
      Type = block.Type;

      // The cast requires the source block's expression to be a CCalcExpression. The copy gets its
      // own expression object built from the source's rather than sharing the original's.
      _blockExpression = new CCalcExpression((CCalcExpression)block._blockExpression);
      }

    public override CBlockBase DeepCopy()
      {
      return new CCalcBlock(this);
      }

    public override bool ParseExpressionString()
      {
      // Returning false before UpdateBlockText leaves the displayed text as it was after the last
      // successful parse.
      if (!_blockExpression.ParseIntoExpression(ExpressionString))
        return false;

      UpdateBlockText();

      return true;
      }
    }


  //
  // CCallBlock - This is a call flowchart block...
  //
  public class CCallBlock : COneDestinationBlock
    {
    //  Public interface...
    public CCallBlock(CFlowchart flowchart, FlowchartDS.BlockRow blockRow) : base(flowchart, blockRow)
      {
      Type = BlockType.Call;

      _blockExpression = new CCallExpression(this);
      }
    public CCallBlock(CCallBlock originalBlock) : base(originalBlock)
      {
      Type = originalBlock.Type;

      // As in the other copying constructors, the cast throws if the source's expression is not a
      // CCallExpression.
      _blockExpression = new CCallExpression((CCallExpression)originalBlock._blockExpression);
      }

    public override CBlockBase DeepCopy()
      {
      return new CCallBlock(this);
      }

    public override bool ParseExpressionString()
      {
      if (!_blockExpression.ParseIntoExpression(ExpressionString))
        return false;

      UpdateBlockText();

      return true;
      }
    }


  //
  // CComBlock - This is a traditional com flowchart block...
  //
  public class CComBlock : COneDestinationBlock
    {
    //  Public interface...
    public CComBlock(CFlowchart flowchart, FlowchartDS.BlockRow blockRow) : base(flowchart, blockRow)
      {
      Type = BlockType.COM;

      _blockExpression = new CComExpression(this);
      }
    public CComBlock(CComBlock originalBlock) : base(originalBlock)
      {
      Type = originalBlock.Type;

      // The new block gets its own CComExpression built from the source's, so edits to one block's
      // expression object do not touch the other's.
      _blockExpression = new CComExpression((CComExpression)originalBlock._blockExpression);
      }

    public override CBlockBase DeepCopy()
      {
      return new CComBlock(this);
      }

    public override bool ParseExpressionString()
      {
      if (!_blockExpression.ParseIntoExpression(ExpressionString))
        return false;

      UpdateBlockText();

      return true;
      }
    }


  //
  // CCompareBlock - This is a traditional compare flowchart block...
  //

  public class CCompareBlock : CTwoDestinationBlock
    {
    //  Public interface...
    public CCompareBlock(CFlowchart flowchart, FlowchartDS.BlockRow blockRow) : base(flowchart, blockRow)
      {
      Type = BlockType.Compare;

      _blockExpression = new CCompareExpression(this);
      }
    public CCompareBlock(CCompareBlock originalBlock) : base(originalBlock)
      {
      Type = originalBlock.Type;

      _blockExpression = new CCompareExpression((CCompareExpression)originalBlock._blockExpression);
      }

    public override CBlockBase DeepCopy()
      {
      return new CCompareBlock(this);
      }

    public CCompareExpression Expression
      {
      // A typed view of the base Expression. The getter's cast throws InvalidCastException if the
      // base holds another expression type, and the setter's parameter type admits only
      // CCompareExpression.
      get { return (CCompareExpression)base.Expression; }
      set { base.Expression = value; }
      }

    public override bool ParseExpressionString()
      {
      if (!_blockExpression.ParseIntoExpression(ExpressionString))
        return false;

      UpdateBlockText();

      return true;
      }
    }


  //
  // CControlBlock - This is a control flowchart block...
  //
  public class CControlBlock : COneDestinationBlock
    {
    //  Public interface...
    public CControlBlock(CFlowchart flowchart, FlowchartDS.BlockRow blockRow) : base(flowchart, blockRow)
      {
      Type = BlockType.Control;

      _blockExpression = new CControlExpression(this);
      }
    public CControlBlock(CControlBlock originalBlock) : base(originalBlock)
      {
      Type = originalBlock.Type;

      _blockExpression = new CControlExpression((CControlExpression)originalBlock._blockExpression);
      }

    public override CBlockBase DeepCopy()
      {
      return new CControlBlock(this);
      }

    public override bool ParseExpressionString()
      {
      if (!_blockExpression.ParseIntoExpression(ExpressionString))
        return false;

      UpdateBlockText();

      return true;
      }

    public override void UpdateBlockText()
      {
      // Lets the expression fill both the inside and the outside string collections itself,
      // replacing the base class's text update.
      _blockExpression.GetDisplayStrings(InsideStrings, OutsideStrings);
      }
    }


  //
  // CDecisionBlock - This is a decision flowchart block...
  //
  public class CDecisionBlock : CTwoDestinationBlock
    {
    //  Public interface...
    public CDecisionBlock(CFlowchart flowchart, FlowchartDS.BlockRow blockRow) : base(flowchart, blockRow)
      {
      Type = BlockType.Decision;

      _blockExpression = new CBooleanExpression(this);
      }
    public CDecisionBlock(CDecisionBlock originalBlock) : base(originalBlock)
      {
      Type = originalBlock.Type;

      _blockExpression = new CBooleanExpression((CBooleanExpression)originalBlock._blockExpression);
      }

    public override CBlockBase DeepCopy()
      {
      return new CDecisionBlock(this);
      }

    public override bool ParseExpressionString()
      {
      if (!_blockExpression.ParseIntoExpression(ExpressionString))
        return false;

      UpdateBlockText();

      return true;
      }

    public override void UpdateBlockText()
      {
      // Same as the Control block: a successful ParseExpressionString ends here, so the displayed
      // strings always come from the expression.
      _blockExpression.GetDisplayStrings(InsideStrings, OutsideStrings);
      }
    }
  }
