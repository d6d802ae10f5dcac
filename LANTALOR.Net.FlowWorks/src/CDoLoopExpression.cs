using System;
using System.Collections.Generic;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
    /// <summary>
    /// The CDoLoopExpression is a class to support the "DoUntil" Block Expression.
    /// </summary>
    public sealed class CDoLoopExpression : CExpressionBase
    {
        private uint _loopCount;

        public uint LoopCount
        {
            get { return _loopCount; }
            set { _loopCount = value; }
        }

        public CDoLoopExpression(CBlockBase block)
            : base(block)
        {
            _loopCount = 10;
        }

        public CDoLoopExpression(CExpressionBase expression)
            : base ( expression )
        {
            _loopCount = (expression as CDoLoopExpression)?.LoopCount ?? 10;
            string expr = expression.Block.ExpressionString;
            ParseIntoExpression(expr);
        }


        public override void Empty()
        {
            _loopCount = 10;
        }


        public override bool IsEmpty()
        {
            return false;
        }

        // string is like   DoUntil($D0,100);

        public override bool ParseIntoExpression(string csExpression)
        {
            // An empty expression leaves the current count untouched, so a new block keeps its
            // default of 10.
            if (csExpression == "")
                return true;
            List<string> tokens = App.SplitExpressionString(csExpression);
            // Every parse that reaches this point resets to 10 first, so an unrecognised form ends
            // with 10 instead of a leftover count.
            _loopCount = 10;
            if (tokens[0] != "DoUntil")
                return true;
            // The count's token position depends on how many tokens the split produced: index 2
            // when there are four tokens, index 4 when there are six.
            if (tokens.Count == 4)
            {
                // TryParse writes 0 into the field when it fails, so the default has to be put
                // back afterwards; negative or non-numeric text ends up as 10.
                if (!UInt32.TryParse(tokens[2], out _loopCount))
                    _loopCount = 10;
            }
            else if (tokens.Count == 6)
            {
                if (!UInt32.TryParse(tokens[4], out _loopCount))
                    _loopCount = 10;
            }
            else
            {
                _loopCount = 10;
            }
            return true;
        }


        public override bool Validate(ValidateMode mode)
        {
            return true;
        }

        public override string GetExpressionString()
        {
            // Writes only the count, for example DoUntil(100), even when the text that was parsed
            // held more arguments.
            return $"DoUntil({LoopCount})";
        }

        /// <summary>
        /// insols are strings to print in each column in the first line (LoopCount, "&lt;=", Max Loop Count)
        /// later columns are optional and have no string
        /// </summary>
        public override bool GetDisplayStrings(List<string> insideStrings, List<string> outsideString)
        {
            insideStrings.Clear();
            outsideString.Clear();
            insideStrings.Add("LoopCount");
            insideStrings.Add("<=");
            insideStrings.Add("Max Loop Count");
            // The fourth entry holds the numeric value shown under the "Max Loop Count" heading.
            insideStrings.Add($"{_loopCount}");
            return true;
        }

        public override void Tokenize(CLantalorStack tokenStack)
        {

        }

        // called by compiler to list all the items that is uses --
        public override void BuildListOfAllDI(List<CDataItem> pDIArray, List<UInt16> pModifierArray)
        {
        }

        // called by CFlowWorks::XRef - check for items used in this expression, does not check validity, just records
        public override void XRef(CXref pDB)
        {
        }

        // called on copy/paste so changes will be distinct and won't affect original, this does the data items
        public override bool OffsetAllDataItems(COffsetInfo pOffsetInfo)
        {
            // it has no data items
            return true;
        }

        // when do Find
        public override bool FindDataItem(COID oid)
        {
            return false;
        }

        // when paste  to different project
        public override bool CreateDIReferredInBlockExpr(CDataWorks pDestProj, CDataWorks pSourceProj)
        {
            return true;
        }

        // when we take update from PLC for all block screens
        public override bool Refresh()
        {
            return true;
        }

    }
}
