/*
 * Wraps a single array index, which is itself an item reference to either a constant or a data
 * item, and keeps the data item reference being indexed alongside it. Most members forward to
 * ItemRef and fall back to false or an empty string when it is null. The copy constructor clones
 * the source's ItemRef after checking whether it is a constant or a data item reference.
 * TokenizeArrayIndex writes the index into a token stack and wraps it in nested address tokens for
 * two or three dimensions. The base load, save, runtime ID and token methods add nothing and
 * return 0.
 */
using System;
using System.Collections.Generic;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.Resources;

namespace LANTALOR.Net.DataWorks
{
    public class CArrayIndexExpression
    {
        public CItemRef ItemRef { get; }

        private CDataItemRef _parent;

        public CArrayIndexExpression()
        {
            ItemRef = null;
            _parent = null;
        }
        public CArrayIndexExpression(CDataItemRef diRefParent)
        {
            ItemRef = null;
            _parent = diRefParent;
        }
        public CArrayIndexExpression(CDataItemRef diRefParent, CItemRef itemRef)
        {
            ItemRef = itemRef;
            _parent = diRefParent;
        }
        /// <summary>
        /// Builds a copy of another index expression for the given parent reference.
        /// </summary>
        public CArrayIndexExpression(CDataItemRef diRefParent, CArrayIndexExpression arrayIndex)
        {
            // With no source to copy, this returns before any assignment, so both ItemRef and
            // _parent stay null.
            if (arrayIndex == null)
                return;

            _parent = diRefParent;
            if (arrayIndex.ItemRef != null)
            {
                // Builds a new ItemRef of the same concrete kind through the constructor that
                // takes that kind. IsConstRef is tested before IsDIRef.
                if (arrayIndex.ItemRef.IsConstRef)
                {
                    ItemRef = new CConstItemRef((CConstItemRef)arrayIndex.ItemRef);
                }
                else if (arrayIndex.ItemRef.IsDIRef)
                {
                    ItemRef = new CDataItemRef((CDataItemRef)arrayIndex.ItemRef);
                }
                else
                {
                    // A reference that is neither a constant nor a data item is reported as a
                    // severe internal error, and ItemRef stays null.
                    LantalorError.CError32(LantalorError.Severity.Severe, Project_Resources.IDS_INTERNAL_ERROR,
                        false, "D:\\.DALSALIA\\LANTALOR.Net\\DataWorks\\ArrayIndexExpression.cs", 49, ".ctor");
                }
            }
        }

        public override string ToString()
        {
            return string.Format("{0}", ItemRef);
        }
        /// <summary>
        /// A constant yields its value text. Anything else is treated as a data item and yields its
        /// logical ID.
        /// </summary>
        public string GetConstOrLID()
        {
            return ItemRef.IsConstRef ? ((CConstItemRef)ItemRef).GetValueString() : ((CDataItemRef)ItemRef).GetLogicalID();
        }
        /// <summary>
        /// With tagName true, the index's tagname goes inside brackets, so a tag named Count gives
        /// "[Count]". Otherwise the logical ID is bracketed.
        /// </summary>
        public string GetArrayIndexString(bool tagName)
        {
            if (tagName)
                return "[" + ItemRef.GetTagname() + "]";
            return "[" + ItemRef.GetLogicalID() + "]";
        }

        /// <summary>
        /// A data item index becomes "$" plus its OID hex value, so hex 1A2B gives "$1A2B". A
        /// constant gives its value text, and any other reference gives an empty string.
        /// </summary>
        public string GetStringForExpression()
        {
            App.DebugAssert(ItemRef != null);

            if (ItemRef.IsDIRef)
                return "$" + ((CDataItemRef)ItemRef).DataItem.OID.HexValue;
            if (ItemRef.IsConstRef)
                return ((CConstItemRef)ItemRef).GetValueString();
            return "";

        }

        public string GetCompleteLogicalID()
        {
            App.DebugAssert(ItemRef != null);
            return ItemRef.GetLogicalID();
        }

        public string GetIndexTagname()
        {
            // Unlike the other string getters here, this one accepts a null ItemRef and returns an
            // empty string.
            return ItemRef != null ? ItemRef.GetIndexTagname() : "";
        }

        public CItemRef GetExpression()
        {
            return ItemRef;
        }

        /// <summary>
        /// The base tokenizers, RTID and token getters below add nothing to the stack and return 0.
        /// </summary>
        public virtual UInt32 StandardLoadTokenize(CLantalorStack tokenStack, bool bPush = true, LoadHint nHint = LoadHint.None)
        {
            return 0;
        }
        public virtual UInt32 StandardSaveTokenize(CLantalorStack tokenStack, bool bPush = true, LoadHint nHint = LoadHint.None)
        {
            return 0;
        }
        public virtual UInt32 EncodeRuntimeID(CLantalorStack tokenStack, LoadHint nHint = LoadHint.None)
        {
            return 0;
        }

        /// <summary>
        /// An nDims outside 1 to 3 matches no case, so nothing is appended between the start mark
        /// and the final count.
        /// </summary>
        public virtual UInt32 TokenizeArrayIndex(CLantalorStack tokenStack, CRTID arrayRTID, int nDims)
        {
            // Marks the stack's current count so that GetCountFromStart at the end measures only
            // what this call appended.
            tokenStack.SetStartCount();
            switch (nDims)
            {
                case 1:
                    // One dimension needs no address wrapper: the index is loaded directly, with
                    // bPush false as in every case below.
                    ItemRef.TokenizeStandardLoad(tokenStack, false);
                    break;
                case 2:
                    // Two dimensions wrap the index load in an address built on arrayRTID. The
                    // UInt16 1 is the dimension number, just as the three-dimension case below
                    // uses 2 outside and 1 inside.
                    tokenStack.Add(Token.MakeArray2Address);
                    tokenStack.AddRTID(arrayRTID);
                    tokenStack.AddUInt16(1);
                    tokenStack.Add(Token.BeginExpressionEval);
                    ItemRef.TokenizeStandardLoad(tokenStack, false);
                    tokenStack.Add(Token.EndExpressionEval);
                    tokenStack.Add(Token.EndAddress);
                    break;

                // Three dimensions nest a dimension 1 address inside a dimension 2 address. Each
                // expression evaluation is closed and followed by the EndAddress of its own
                // address.
                case 3:
                    tokenStack.Add(Token.MakeArray2Address);
                    tokenStack.AddRTID(arrayRTID);
                    tokenStack.AddUInt16(2);
                    tokenStack.Add(Token.BeginExpressionEval);

                    tokenStack.Add(Token.MakeArray2Address);
                    tokenStack.AddRTID(arrayRTID);
                    tokenStack.AddUInt16(1);
                    tokenStack.Add(Token.BeginExpressionEval);
                    ItemRef.TokenizeStandardLoad(tokenStack, false);

                    tokenStack.Add(Token.EndExpressionEval);
                    tokenStack.Add(Token.EndAddress);
                    tokenStack.Add(Token.EndExpressionEval);
                    tokenStack.Add(Token.EndAddress);
                    break;
            }
            return tokenStack.GetCountFromStart();
        }

        public virtual UInt32 GetRTID()
        {
            UInt32 retValue = 0;
            return retValue;
        }

        public void Refresh()
        {
            if (ItemRef != null) ItemRef.Refresh();
        }


        /// <summary>
        /// Like the cross-reference and referenced-item methods below, this forwards to ItemRef and
        /// returns false when there is no index reference.
        /// </summary>
        public virtual bool OffsetDataItems(COffsetInfo pOffsetInfo)
        {
            return ItemRef?.OffsetDataItems(pOffsetInfo) ?? false;
        }

        public virtual void BuildListOfAllDI(List<CDataItem> diList)
        {
            if (ItemRef == null)
                return;

            ItemRef.BuildListOfAllDI(diList);
        }

        public virtual bool FindDataItem(COID oid)
        {
            return ItemRef?.FindDataItem(oid) ?? false;
        }

        public bool Validate(ValidateMode mode, CompilerContext context, ToolType eTool, CItemRef.Validation validateFlags = CItemRef.Validation.Standard)
        {
            // Calls the item's ValidateArrayIndex rather than its Validate. No ItemRef means
            // false.
            return ItemRef?.ValidateArrayIndex(mode, context, eTool, validateFlags) ?? false;
        }
        public virtual bool ValidateLocalsAndParams(ValidateMode mode, CompilerContext context, ToolType eTool, CItemRef.Validation validateFlags = CItemRef.Validation.Standard)
        {
            return ItemRef.ValidateLocalsAndParams(mode, context, eTool, validateFlags);
        }

        public virtual bool XRefChart(CXref xref, COID fcOID, COID blkOID, int blkNum, string csAction)
        {
            return ItemRef?.XRefChart(xref, fcOID, blkOID, blkNum, csAction) ?? false;
        }

        public virtual bool XRefDataSet(CXref xref, COID dataSetOID)
        {
            return ItemRef?.XRefDataSet(xref, dataSetOID) ?? false;
        }

        public virtual bool XRefScreen(CXref xref, COID oid, string csShapeName, string csExpressionName, string csTabName, string csAdditionalInformation)
        {
            return ItemRef?.XRefScreen(xref, oid, csShapeName, csExpressionName, csTabName, csAdditionalInformation) ?? false;
        }


        public virtual bool CreateReferencedDataItems(CDataWorks pDestProj, CDataWorks pSourceProj, string csContextString)
        {
            return ItemRef?.CreateReferencedDataItems(pDestProj, pSourceProj, csContextString) ?? false;
        }

        public virtual byte GetLoadToken(LoadHint nHint)
        {
            return 0;
        }

        protected virtual byte GetSaveToken(LoadHint nHint)
        {
            return 0;
        }

        protected virtual void ConvertIntegralType(CLantalorStack tokenStack, LoadHint nHint)
        {
        }
    }
}
