/*
 * Holds flow blocks in a dictionary keyed by COID, mostly through thin wrappers over the
 * dictionary's own operations. Its count also takes in blocks held by the structures in its
 * structure container, and nested structures are summed through their own containers. Two
 * largest-number queries differ: LargestKey scans the blocks held, while GetLargestBlockNum
 * returns a stored field that starts at 1000000.
 */
using System.Collections.Generic;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
    public class BLOCKPOSITION
    {    
        public CFlowStructure pStructure;
        public CBlockBase pNextBlock;
        public int MapPos = -1;
    }

    public class CBlockContainer : Dictionary<COID, CBlockBase>
	{
        #region Member

        private uint m_dwLargestNum;

	    CStructureContainer m_pStructureContainer;

        #endregion

        #region Construction

        public CBlockContainer()
		{
            m_dwLargestNum = 1000000;
            m_pStructureContainer = new CStructureContainer();
		}

        public void SetFCParent(CFlowchart pParent )
        {
        }

        public void SetAt(COID oid, CBlockBase block)
        {
            // Indexer assignment adds the block or replaces the one already under this key, so a
            // duplicate key does not throw as Add would.
            this[oid] = block;
        }

        public bool RemoveKey(COID oid)
        {
            Remove(oid);

            // Removing a key that is absent changes nothing, so true is reported either way.
            return true;
        }


        public void RemoveAll()
        {
            Clear();
        }

        public int GetCount()
        {
            int count = Count;
            // Blocks inside structures are counted through each structure's own block container,
            // not through this dictionary.
            count += m_pStructureContainer.GetCount();
            return count;
        }

        public void RemoveAllRecursive()
        {
            RemoveAll();
        }

        public uint GetLargestBlockNum()
        {
            return m_dwLargestNum;
        }

        /// <summary>
        /// The largest block number held here, 0 when empty.
        /// </summary>
        public uint LargestKey()
        {
            uint largest = 0;
            // Example: blocks numbered 4 and 12 give 12.
            foreach (CBlockBase block in Values)
                largest = System.Math.Max(largest, (uint)block.Number);
            return largest;
        }

        public CFlowStructure GetOwningStructure()
        {
            return null;
        }

        #endregion
    }
}
