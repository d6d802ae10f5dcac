/*
 * Base for blocks that lead to no other block. It reports zero destinations and rejects every
 * connection update with an exception. Each constructor still adds one default Connection, so
 * index 0 exists for GetDestBlock and GetDestBlockNum.
 */
using System;
using System.Diagnostics;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;

namespace LANTALOR.Net.FlowWorks
{
    public abstract class CNoDestinationBlock : CBlockBase
    {
        /// <summary>
        /// This stays at 1 to bound the index assertions below, even though GetNumberOfDestinations
        /// reports 0.
        /// </summary>
        private const int NumberOfDestinations = 1;

        protected CNoDestinationBlock(CFlowchart flowchart, FlowchartDS.BlockRow blockRow) : base(flowchart, blockRow)
        {
            _connections.Add(new Connection());
        }

        protected CNoDestinationBlock(CBlockBase originalBlock) : base(originalBlock)
        {
            _connections.Add(new Connection());
        }

        public override int GetNumberOfDestinations() => 0;

        public override int GetDestBlockNum(int i)
        {
            App.DebugAssert(i < NumberOfDestinations);

            // If the default connection's DestBlock is null, the Number access throws
            // NullReferenceException.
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
            Debug.WriteLine("  No Destinations");
        }

        public override void UpdateConnection(ConnectionType connectionType, CBlockBase destinationBlock,
            Anchor sourceAnchor, Anchor destinationAnchor)
        {
            // Both overloads assert in debug builds and then throw in every build. Callers must
            // never send connection edits to these blocks.
            App.DebugAssert(false, "NoDestinationBlock.UpdateConnection - No connections to update");
            throw new Exception("NoDestinationBlock.UpdateConnection - No connections to update");
        }

        public override void UpdateConnection(ConnectionType connectionType, CBlockBase destinationBlock)
        {
            App.DebugAssert(false, "NoDestinationBlock.UpdateConnection - No connections to update");
            throw new Exception("NoDestinationBlock.UpdateConnection - No connections to update");
        }

        /// <summary>
        /// There is nothing to reorder, since the block holds only its single default connection.
        /// </summary>
        public override void NormalizeConnections()
        {
        }
    }
}
