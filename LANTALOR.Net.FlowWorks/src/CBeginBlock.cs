using System;
using System.Windows.Forms;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Utilities;
using static LANTALOR.Net.Utilities.DataSets.FlowchartDS;

namespace LANTALOR.Net.FlowWorks
{
	///////////////////////////////////////////////////////////////////////////////
	// CBegin
	///////////////////////////////////////////////////////////////////////////////
	public class CBeginBlock : COneDestinationBlock
	{
		public CBeginBlock(CFlowchart flowchart, BlockRow blockRow) : base(flowchart, blockRow)
		{
			Type = BlockType.Begin;
			// A begin block starts the flowchart, so nothing may connect into it.
			IncomingConnectionsAllowed = false;
			_blockExpression = new CBeginExpression(this);
		}

		/// <summary>
		/// The base copy constructor is relied on to carry over the connection rule; only the type
		/// and expression are copied here.
		/// </summary>
		public CBeginBlock(CBeginBlock originalBlock) : base(originalBlock)
		{
			Type = originalBlock.Type;
			// The expression gets its own copy so edits to the copy do not change the original
			// block.
			_blockExpression = new CBeginExpression((CBeginExpression)originalBlock._blockExpression); //  copy ctor
		}

		/// <summary>
		/// Creates a new CBlock with our expression/destination blocks.
		/// </summary>
		/// <returns></returns>
		public override CBlockBase DeepCopy()
		{
			return new CBeginBlock(this); // Copy ctor
		}

		/// <summary>
		/// Parses the current expression string and modifies the current block expression(s)
		/// </summary>
		/// <returns>true on success, false on syntax error (or some other failurre)</returns>
		public override bool ParseExpressionString()
		{
			// In-Place parse
			if (!_blockExpression.ParseIntoExpression(ExpressionString))
				return false;

			// The block's display text needs to be updated.  It does not get updated in In-Place parse.
			UpdateBlockText();

			return true;

		}

		public override void UpdateBlockText()
		{
			_blockExpression.GetDisplayStrings(InsideStrings, OutsideStrings);
		}

		public override void Tokenize(CLantalorStack tokenStack)
		{
			// The start count is set before the expression adds its tokens, so the flowchart's
			// code begins at this block.
			tokenStack.SetStartCount();
			Expression.Tokenize(tokenStack);
		}

	} // CBegin class

}
