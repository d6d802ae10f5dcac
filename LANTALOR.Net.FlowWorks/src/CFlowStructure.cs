/*
 * Base for flow structures that group blocks between a begin block and an end block inside one
 * block container. Subclasses supply the row and column bounds. The base class tells whether a
 * block is one of the two endpoints, finds the structure that owns a block through that block's
 * container, and removes blocks from its container by block number. The constructor leaves the
 * begin block, the end block and the container null, and RemoveBlock returns false while the
 * container is still null.
 */
using System.Diagnostics;
using System.Collections.Generic;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
    [DebuggerStepThrough]
    public abstract class CFlowStructure
    {
        CBlockBase m_pBeginBlock;
        CBlockBase m_pEndBlock;
        CBlockContainer m_pBlockContainer;

        public abstract void GetRowBounds(ref double wTopRow, ref double wBottomRow);
        public abstract void GetColBounds(ref double wBeginCol, ref double wEndCol);

        public CFlowStructure()
        {
            m_pBeginBlock = null;
            m_pEndBlock = null;
            m_pBlockContainer = null;
        }

        public CBlockContainer GetBlockContainer() { return m_pBlockContainer; }

        public virtual bool GetOrderedListOfBlocks(List<object> pOrderedList)
        {
            return true;
        }
        public virtual bool IsBlockInStructure(uint dwBlockNumber, ref CBlockBase pFB)
        {
            return true;
        }
        public bool IsEndpointBlock(CBlockBase pFB) { return ((m_pBeginBlock == pFB) || (m_pEndBlock == pFB));  }

        /// <summary>
        /// Returns null when the block has no container; otherwise the container decides which
        /// structure owns the block.
        /// </summary>
        public static CFlowStructure GetOwningStructure(CBlockBase block)
        {
            CBlockContainer container = block.BlockContainer;
            if (container == null)
                return null;
            return container.GetOwningStructure();
        }

        /// <summary>
        /// Removes the block with this number from the structure's container; false when it holds
        /// no such block.
        /// </summary>
        public bool RemoveBlock(uint dwKey)
        {
            if (m_pBlockContainer == null)
                return false;
            // Matches on each block's Number rather than on the container key, and the key of the
            // first match is the one removed. Returning from inside the loop means the container
            // is never changed while it is still being enumerated.
            foreach (var pair in m_pBlockContainer)
            {
                if ((uint)pair.Value.Number == dwKey)
                    return m_pBlockContainer.Remove(pair.Key);
            }
            return false;
        }

        public CBlockBase GetBeginBlock() { return m_pBeginBlock; }
        public CBlockBase GetEndBlock() { return m_pEndBlock; }

        /* Return the largest Key in the container, including child containers. */
        public uint LargestKey()
        {
            // Delegates to the container, so the container must be set before this is called.
            return m_pBlockContainer.LargestKey();
        }
    }
}
