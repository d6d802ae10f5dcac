/*
 * Models the expression of a return block, which holds no data of its own. Every query reports it
 * empty and valid, and editing and data-item operations do nothing. Only Tokenize produces output:
 * a fixed record made of the return block's id token, the block's relative number, a count of one
 * and the single return-from-subroutine token.
 */
using System;
using System.Collections.Generic;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
  /// <summary>
  /// The expression of a return block. It has no content of its own and only
  /// emits the exit token at runtime.
  /// </summary>
  public class CReturnExpression : CExpressionBase
  {
    /////////////////
    // Construction

    public CReturnExpression(CBlockBase block)
      : base(block)
    {
    }

    public CReturnExpression()
    {
    }

    /////////////////////
    // CExpressionBase

    public override void Empty()
    {
    }

    // A return block has no expression of its own.
    public override bool IsEmpty()
    {
      return true;
    }

    public override bool ParseIntoExpression(string csExpression)
    {
      // Any text, even null, is accepted and ignored, so nothing is stored and GetExpressionString
      // still returns an empty string afterwards.
      return true;
    }

    public override bool Validate(ValidateMode mode)
    {
      return true;
    }

    public override string GetExpressionString()
    {
      return "";
    }

    public override bool GetDisplayStrings(List<string> insideStrings, List<string> outsideStrings)
    {
      insideStrings.Clear();
      outsideStrings.Clear();
      return true;
    }

    public override void Tokenize(CLantalorStack tokenStack)
    {
      // Called before any of this block's tokens are added, so the record written below starts at
      // this mark.
      tokenStack.SetStartCount();
      tokenStack.AddUInt16(CFCCompiler.GetBlockIdToken(BlockType.Return));	// token + 2 bytes
      tokenStack.AddUInt16(Block.BlockRef.RelativeNumber);
      tokenStack.AddUInt16(1);  // number of expression tokens
      tokenStack.Add(Token.RETFROMSUB);
    }

    public override void BuildListOfAllDI(List<CDataItem> pDIArray, List<UInt16> pModifierArray)
    {
      pDIArray.Clear();
      pModifierArray.Clear();
    }

    public override void XRef(CXref xref)
    {
    }

    public override bool OffsetAllDataItems(COffsetInfo pOffsetInfo)
    {
      return true;
    }

    public override bool FindDataItem(COID oid)
    {
      // No data item is referenced, so no OID can match.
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

    public override bool HandleDIConflictForPaste()
    {
      return true;
    }
  }
}
