/*
 * Base for decision blocks with a Yes and a No connection. New blocks put Yes at index 0, leaving
 * from BottomCenter, and No at index 1, leaving from the right side. Swaps and normalization can
 * move the types between positions, so most lookups go by type rather than index. The Height
 * setter keeps the right-side anchor matched to the block height. Tokenize writes a plain
 * If-Then-Else record, or a loop record with the loop's block count and loop count when AuxOID
 * names the Do Loop block.
 */
using System;
using System.Diagnostics;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;

namespace LANTALOR.Net.FlowWorks
{
    public abstract class CTwoDestinationBlock : CBlockBase
    {
        private const int NumberOfDestinations = 2;
        /// <summary>
        /// This public field is reset to null by the copy constructor and is set nowhere else in
        /// this class.
        /// </summary>
        public CDoLoopBlock DoLoopBlock;

        protected CTwoDestinationBlock() { }

        protected CTwoDestinationBlock(CFlowchart flowchart, FlowchartDS.BlockRow blockRow)
            : base(flowchart, blockRow)
        {
            _connections.Add(new Connection());
            _connections[0].Type = ConnectionType.Yes;
            _connections[0].SourceAnchor = Anchor.BottomCenter;
            _connections.Add(new Connection());
            _connections[1].Type = ConnectionType.No;
            _connections[1].SourceAnchor = Anchor.BlockRight;
        }

        protected CTwoDestinationBlock(CBlockBase originalBlock) : base(originalBlock)
        {
            _connections.Add(new Connection());
            // Both connections are copied field by field in index order, so a copy of a swapped
            // block keeps the swapped order.
            _connections[0].Type = originalBlock.Connections[0].Type;
            _connections[0].SourceAnchor = originalBlock.Connections[0].SourceAnchor;
            _connections[0].DestAnchor = originalBlock.Connections[0].DestAnchor;
            _connections[0].DestBlock = originalBlock.Connections[0].DestBlock;
            _connections[0].OneScanWait = originalBlock.Connections[0].OneScanWait;

            _connections.Add(new Connection());
            _connections[1].Type = originalBlock.Connections[1].Type;
            _connections[1].SourceAnchor = originalBlock.Connections[1].SourceAnchor;
            _connections[1].DestAnchor = originalBlock.Connections[1].DestAnchor;
            _connections[1].DestBlock = originalBlock.Connections[1].DestBlock;
            _connections[1].OneScanWait = originalBlock.Connections[1].OneScanWait;

            // The copy does not inherit the original's DoLoopBlock link.
            DoLoopBlock = null;
        }

        public override int Height
        {
            set
            {
                // The right-side anchor depends on whether the height is even: even heights use
                // BlockRightBottom and odd ones use BlockRight. For example, height 4
                // gives BlockRightBottom and height 5 gives BlockRight.
                base.Height = value;
                // The null check lets the setter run even when no connection list exists yet.
                if (Connections != null)
                {
                    // Only a connection leaving from a right-side anchor is moved. If none is
                    // found, the height change touches no connection.
                    var c = Connections.Find(Connections.IsRightSideAnchorSource);
                    if (c != null)
                    {
                        c.SourceAnchor = base.Height % 2 == 0 ? Anchor.BlockRightBottom : Anchor.BlockRight;
                    }
                }
            }

            get => base.Height;
        }

        public override int GetNumberOfDestinations() => NumberOfDestinations;

        public override int GetDestBlockNum(int i)
        {
            App.DebugAssert(i < NumberOfDestinations);

            // The index is positional: after NormalizeConnections or SwapYesNo, index 0 need not
            // be the Yes connection.
            return Connections[i].DestBlock.Number;
        }

        public override CBlockBase GetDestBlock(int i)
        {
            App.DebugAssert(i < NumberOfDestinations);

            return Connections[i].DestBlock;
        }

        public override void Dump()
        {
            base.Dump();
            var yesConn = Connections.FindConnection(ConnectionType.Yes);
            Debug.WriteLine($"  Yes Conn.   : {yesConn}");

            var noConn = Connections.FindConnection(ConnectionType.No);
            Debug.WriteLine($"  No  Conn.   : {noConn}");
        }

        public override void UpdateConnection(ConnectionType connectionType, CBlockBase destinationBlock,
            Anchor sourceAnchor, Anchor destinationAnchor)
        {
            // Types other than Yes and No leave targetConnection null. Debug.Assert flags that in
            // debug builds, and in any build the next assignment throws NullReferenceException.
            Connection targetConnection = null;

            switch (connectionType)
            {
                case ConnectionType.Yes:
                    targetConnection = _connections.Find(Connections.IsYes);
                    break;

                case ConnectionType.No:
                    targetConnection = _connections.Find(Connections.IsNo);
                    break;
            }

            Debug.Assert(targetConnection != null, "TargetConnection == null");
            targetConnection.DestBlock = destinationBlock;
            targetConnection.SourceAnchor = sourceAnchor;
            targetConnection.DestAnchor = destinationAnchor;

            // Only this overload sets _changesMade; the two-argument overload below does not.
            _changesMade = true;
        }

        public override void UpdateConnection(ConnectionType connectionType, CBlockBase destinationBlock)
        {
            // A null destination clears the connection and resets DestAnchor to None, which turns
            // HasYesConnector or HasNoConnector false. A non-null destination changes only
            // DestBlock. Both branches throw for types other than Yes and No.
            if (destinationBlock == null)
            {
                Connection targetConnection;
                switch (connectionType)
                {
                    case ConnectionType.Yes:
                        targetConnection = _connections.Find(Connections.IsYes);
                        break;

                    case ConnectionType.No:
                        targetConnection = _connections.Find(Connections.IsNo);
                        break;

                    default:
                        throw new Exception(
                            "TwoDestinationBlock:UpdateConnection - Connection type passed is not YES or NO");
                }

                targetConnection.DestBlock = null;
                targetConnection.DestAnchor = Anchor.None;
            }
            else
            {
                switch (connectionType)
                {
                    case ConnectionType.Yes:
                        _connections.Find(Connections.IsYes).DestBlock = destinationBlock;
                        break;

                    case ConnectionType.No:
                        _connections.Find(Connections.IsNo).DestBlock = destinationBlock;
                        break;

                    default:
                        throw new Exception(
                            "TwoDestinationBlock:UpdateConnection - Connection type passed is not YES or NO");
                }
            }
        }

        public override void NormalizeConnections()
        {
            // After this, index 0 is the connection that leaves from BottomCenter. The types stay
            // with their own connections, so the Yes connection may now be at index 1.
            if (_connections[0].SourceAnchor == Anchor.BottomCenter) return;

            // swap the yes and no connections
            var tempConnection = _connections[0];
            // Once index 0 does not leave from BottomCenter, the swap always happens, even if
            // neither connection leaves from there.
            _connections[0] = _connections[1];
            _connections[1] = tempConnection;
        }

        public override void Tokenize(CLantalorStack tokenStack)
        {
            tokenStack.SetStartCount();

            // i gathers the expression tokens and the branch tokens, and its Count becomes the
            // record's length word.
            var i = new CLantalorStack();
            _blockExpression.Tokenize(i);

            var yesConn = _connections.YesConnection;
            var noConn = _connections.NoConnection;
            if (AuxOID.IsEmpty)
            {
                // Stand alone If-Then-Else
                i.Add(yesConn.OneScanWait ? Token.RETNZVALWAIT : Token.RETNZVAL);
                // Yes gets RETNZVAL, or RETNZVALWAIT when its OneScanWait is set, followed by its
                // destination's relative number. No then gets RETVAL or RETVALWAIT followed by its
                // destination.
                i.AddUInt16(yesConn.DestBlock.BlockRef.RelativeNumber);

                i.Add(noConn.OneScanWait ? Token.RETVALWAIT : Token.RETVAL);
                i.AddUInt16(noConn.DestBlock.BlockRef.RelativeNumber);
            }
            else
            {
                // With AuxOID set, the side whose destination carries that OID is the loop side.
                // Yes is checked first, so if both matched, the Yes form would win. If neither
                // matches, the debug assertion trips and only the expression tokens are written.
                if (yesConn.DestBlock.OID == AuxOID)
                {
                    // Do Loop
                    i.Add(Token.RETVALCLOOP);
                    // For example, with loop block 5, DoLoopBlockCount 3, LoopCount 10 and No
                    // target 8, the branch tokens are RETVALCLOOP 5 3 10 RETVAL 8.
                    i.AddUInt16(yesConn.DestBlock.BlockRef.RelativeNumber);
                    var doLoopBlockCount = DoLoopBlockCount;
                    i.AddUInt16(doLoopBlockCount);
                    // The as-cast yields null when the destination's expression is not a
                    // CDoLoopExpression, and the LoopCount access would then throw.
                    var expr = yesConn.DestBlock.Expression as CDoLoopExpression;
                    i.AddUInt16(expr.LoopCount);
                    i.Add(Token.RETVAL);
                    i.AddUInt16(noConn.DestBlock.BlockRef.RelativeNumber);
                }
                else if (noConn.DestBlock.OID == AuxOID)
                {
                    // Do Loop
                    i.Add(Token.RETNZVAL);
                    // When the No side loops, RETNZVAL to the Yes destination comes first.
                    // RETNZVALCLOOP then follows with the loop block number, the block count and
                    // the loop count.
                    i.AddUInt16(yesConn.DestBlock.BlockRef.RelativeNumber);
                    i.Add(Token.RETNZVALCLOOP);
                    i.AddUInt16(noConn.DestBlock.BlockRef.RelativeNumber);
                    var doLoopBlockCount = DoLoopBlockCount;
                    i.AddUInt16(doLoopBlockCount);
                    var expr = noConn.DestBlock.Expression as CDoLoopExpression;
                    i.AddUInt16(expr.LoopCount);
                }
                else
                {
                    App.DebugAssert(false);
                }
            }
            tokenStack.AddUInt16(CFCCompiler.GetBlockIdToken(Type));
            tokenStack.AddUInt16(BlockRef.RelativeNumber);
            // Unlike COneDestinationBlock, this record never uses the 0xffff sentinel; the length
            // word is always i.Count.
            tokenStack.AddUInt16(i.Count);
            tokenStack.Add(i);
        }

        public void SwapYesNo()
        {
            // Marking the block changed happens here, whereas NormalizeConnections reorders the
            // list without setting _changesMade.
            _connections.SwapYesNo();
            _changesMade = true;
        }

        /// <summary>
        /// This is true when index 0 is not the Yes connection, for example after
        /// NormalizeConnections moves a BottomCenter No connection to the front.
        /// </summary>
        public bool ConnectionsSwapped => _connections[0].Type != ConnectionType.Yes;

        public bool HasYesConnector => _connections.Find(Connections.IsYes).DestAnchor != Anchor.None;

        public bool HasNoConnector => _connections.Find(Connections.IsNo).DestAnchor != Anchor.None;
    }
}
