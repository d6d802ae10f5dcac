/*
 * Keeps a list of flow structures and runs lookups, removals and counts across them in list order.
 * Lookup and removal stop at the first structure that reports success, so with the same key in two
 * structures only the earlier one is found or removed. Counting sums each structure's block
 * container.
 */
using System.Collections.Generic;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
    public class CStructureContainer
    {
        #region Member

        private List< CFlowStructure > m_pStructures;

        #endregion

        #region Construction

        public CStructureContainer()
        {
            m_pStructures = new List<CFlowStructure>();
        }

        public CStructureContainer(CBlockContainer blockContainer)
        {
            m_pStructures = new List<CFlowStructure>();
        }

        public bool FindBlock(uint dwKey, ref CBlockBase pBlock)
        {
            for (int i = 0; i < m_pStructures.Count; i++)
            {
                CFlowStructure fs = m_pStructures[ i ];
                // IsBlockInStructure fills pBlock on a match; pBlock is left to that call when no
                // structure matches.
                if (fs.IsBlockInStructure(dwKey, ref pBlock))
                {
                    return true;
                }
            }
            return false;
        }

        public bool RemoveBlock(uint dwKey)
        {
            var max = m_pStructures.Count;
            for (int i = 0; i < max; i++)
            {
                CFlowStructure fs = m_pStructures[ i ];
                // Later structures are not visited once one reports the removal.
                if (fs.RemoveBlock(dwKey)) return true;
            }
            return false;
        }

        public int GetCount()
        {
            int count = 0;

            foreach( CFlowStructure fs in m_pStructures )
            {
                // Each block container's count adds its own structures' blocks, so nested
                // structures are summed at every depth.
                count += fs.GetBlockContainer().GetCount();
            }
            
            return count;
        }

        #endregion
    }
}
