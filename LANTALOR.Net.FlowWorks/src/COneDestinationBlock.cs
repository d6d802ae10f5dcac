/*
 * Base for blocks with exactly one Out connection. The constructors create that connection, either
 * a new one leaving from BottomCenter or a field-by-field copy of the original's first connection.
 * UpdateConnection retargets it. Tokenize writes a compiler record: block id token, the block's
 * relative number, the expression token count or 0xffff, then the expression tokens and a
 * block-type-specific tail that names the destination.
 */
using System.Diagnostics;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;

namespace LANTALOR.Net.FlowWorks
{
    public abstract class COneDestinationBlock : CBlockBase
    {
        private const int NumberOfDestinations = 1;

        protected COneDestinationBlock() { }

        protected COneDestinationBlock(CFlowchart flowchart, FlowchartDS.BlockRow blockRow) : base(flowchart, blockRow)
        {
            _connections.Add(new Connection());
            _connections[0].Type = ConnectionType.Out;
            _connections[0].SourceAnchor = Anchor.BottomCenter;
        }

        /// <summary>
        /// Fields are copied one at a time onto a new Connection, so the copy's DestBlock names the
        /// same destination block as the original. This assumes the original has at least one
        /// connection.
        /// </summary>
        protected COneDestinationBlock(CBlockBase originalBlock) : base(originalBlock)
        {
            _connections.Add(new Connection());
            _connections[0].Type = originalBlock.Connections[0].Type;
            _connections[0].SourceAnchor = originalBlock.Connections[0].SourceAnchor;
            _connections[0].DestAnchor = originalBlock.Connections[0].DestAnchor;
            _connections[0].DestBlock = originalBlock.Connections[0].DestBlock;
            _connections[0].OneScanWait = originalBlock.Connections[0].OneScanWait;
        }

        public override int GetNumberOfDestinations() => NumberOfDestinations;

        public override int GetDestBlockNum(int i)
        {
            App.DebugAssert(i < NumberOfDestinations);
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
            Debug.WriteLine($"  Out Conn.   : {Connections[0]}");
        }

        public override void UpdateConnection(ConnectionType connectionType, CBlockBase destinationBlock,
            Anchor sourceAnchor, Anchor destinationAnchor)
        {
            if (connectionType != ConnectionType.Out)
                throw new System.Exception("OneDestinationBlock:UpdateConnection - Connection type passed is not OUT");

            // The Out connection is found by type rather than by index. A null Find result would
            // throw on the next line.
            var outConn = _connections.Find(Connections.IsOutConnection);
            outConn.DestBlock = destinationBlock;
            outConn.SourceAnchor = sourceAnchor;
            outConn.DestAnchor = destinationAnchor;

            // Only this overload marks the block as changed; the two-argument overload below
            // leaves _changesMade alone.
            _changesMade = true;
        }

        public override void UpdateConnection(ConnectionType connectionType, CBlockBase destinationBlock)
        {
            if (connectionType != ConnectionType.Out)
                throw new System.Exception("OneDestinationBlock:UpdateConnection - Connection type passed is not OUT");

            // Clearing the destination also resets DestAnchor to None, which makes HasConnector
            // false. Setting a block changes only DestBlock and leaves both anchors as they were.
            if (destinationBlock == null)
            {
                _connections.Find(Connections.IsOutConnection).DestBlock = null;
                _connections.Find(Connections.IsOutConnection).DestAnchor = Anchor.None;
            }
            else
            {
                _connections.Find(Connections.IsOutConnection).DestBlock = destinationBlock;
            }
        }

        public override void NormalizeConnections()
        {
        }

        public bool HasConnector => _connections.Find(Connections.IsOutConnection).DestAnchor != Anchor.None;

        public override void Tokenize(CLantalorStack tokenStack)
        {
            tokenStack.SetStartCount();
            tokenStack.AddUInt16(CFCCompiler.GetBlockIdToken(Type));
            tokenStack.AddUInt16(BlockRef.RelativeNumber);

            var cts = GetExpressionTokenList();

            // A fragmented token stream gets the 0xffff sentinel in place of a length. The full
            // cts list is still appended in both cases.
            if (_blockExpression.IsTokenStreamFragmented())
                tokenStack.AddUInt16(0xffff);
            else
                tokenStack.AddUInt16(cts.Count);

            tokenStack.Add(cts);
        }

        private CLantalorStack GetExpressionTokenList()
        {
            var exprList = new CLantalorStack();

            _blockExpression.Tokenize(exprList);

            var outConn = _connections.OutConnection;

            switch (Type)
            {
                // Enable and Freeze override Tokenize and Return derives from CNoDestinationBlock,
                // so reaching these cases trips the debug assertion. In release builds the tail is
                // then left empty.
                case BlockType.Enable:
                case BlockType.Freeze:
                case BlockType.None:
                case BlockType.Return:
                    App.DebugAssert(false);
                    break;

                case BlockType.Note:
                    break;

                // PID appends the destination's relative number with no token before it. Here, as
                // in the Wait and default cases, a null DestBlock throws.
                case BlockType.PID:
                    var pidRef = outConn.DestBlock.BlockRef;
                    exprList.AddUInt16(pidRef.RelativeNumber);
                    break;

                // Wait brackets the destination's relative number between SETWAIT and READWAIT.
                case BlockType.Wait:
                    exprList.Add(Token.SETWAIT);

                    var runRef = outConn.DestBlock.BlockRef;
                    exprList.AddUInt16(runRef.RelativeNumber);

                    exprList.Add(Token.READWAIT);
                    break;

                default:
                    // For example, with OneScanWait set and a destination whose RelativeNumber is
                    // 7, the tail is RETVALWAIT followed by the word 7. Without OneScanWait it is
                    // RETVAL 7.
                    var destToken = outConn.OneScanWait ? Token.RETVALWAIT : Token.RETVAL;
                    exprList.Add(destToken);

                    var destRef = outConn.DestBlock.BlockRef;
                    exprList.AddUInt16(destRef.RelativeNumber);
                    break;
            }

            return exprList;
        }
    }
}
