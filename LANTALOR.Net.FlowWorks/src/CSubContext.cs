/*
 * Holds a path of subchart steps that pins down the context a block runs in. Each step records a
 * subchart's OID, its execution order and the number of the block the path forks out from. A path
 * is built by appending items, copying from another context or list, or resetting it to start at a
 * given chart. Paths are compared item by item, either with or without the OIDs. ResolveOIDs fills
 * in each step's OID from its execution order through a chart container, so a path matched with
 * SameNoOID can be given OIDs afterwards.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
    // Describes a path that allows a block's context to be uniquely determined
    [DebuggerStepThrough]
    public partial class CSubContext
    {
        private CFCContainer _fcContainer;

        public CSubContext() { _fcContainer = null; }
        public CSubContext(CFCContainer pCFC) { _fcContainer = pCFC; }
        public void SetFlowchartContainer(CFCContainer pCFC) { _fcContainer = pCFC; }

        /// <summary>
        /// This is a value type, so assignment already gives an independent copy; the copy
        /// constructor does the same as a plain assignment.
        /// </summary>
        public struct SUBCHART_PATH_ITEM
        {
            public COID oidSubchart;     // The subchart the block is embedded in.
            public ushort wSubchartOrder;  // The execution order of the subchart (ExecOrder).
            public ushort wBlockNumber;    // The blockNumber of the subchart block to fork out from (within a debug context).

            public SUBCHART_PATH_ITEM(COID oid, ushort subchartOrder, ushort blockNum)
            {
                oidSubchart = oid;
                wSubchartOrder = subchartOrder;
                wBlockNumber = blockNum;
            }

            public SUBCHART_PATH_ITEM(SUBCHART_PATH_ITEM item)
            {
                oidSubchart = item.oidSubchart;
                wSubchartOrder = item.wSubchartOrder;
                wBlockNumber = item.wBlockNumber;
            }
        };

        /// <summary>
        /// The last item is the one GetSubchartInfo reports.
        /// </summary>
        private List<SUBCHART_PATH_ITEM> m_aptrContext = new List<SUBCHART_PATH_ITEM>();

        public int GetCount() { return m_aptrContext.Count; }

        /// <summary>
        /// Returns a new list, so a caller can change it without affecting this context. The struct
        /// items in it are copies as well.
        /// </summary>
        public List<SUBCHART_PATH_ITEM> GetPtrArray() { return new List<SUBCHART_PATH_ITEM>(m_aptrContext); }

        public List<SUBCHART_PATH_ITEM> GetCopyPtrArray()
        {
            // Unlike GetPtrArray, this returns null instead of an empty list when the path is
            // empty.
            List<SUBCHART_PATH_ITEM> newList = null;
            int nCount = m_aptrContext.Count;
            if (nCount > 0)
            {
                newList = new List<SUBCHART_PATH_ITEM>();
                for (int i = 0; i < nCount; i++)
                {
                    SUBCHART_PATH_ITEM orgItem = m_aptrContext[i];
                    SUBCHART_PATH_ITEM copyItem = new SUBCHART_PATH_ITEM(orgItem);
                    newList.Add(copyItem);
                } // end for i.
            }
            return newList;
        }

        /// <summary>
        /// Reports the last item's OID and order. An empty path returns false and leaves both
        /// outputs untouched. A low order also returns false, but with both outputs already
        /// written. For example, order 12000 gives true, while order 500 gives false with oid and
        /// wOrder filled in.
        /// </summary>
        public bool GetSubchartInfo(ref COID oid, ref ushort wOrder)
        {
            int nCount = m_aptrContext.Count;
            if (0 >= nCount)
                return false;
            int nIndex = nCount - 1;
            SUBCHART_PATH_ITEM item = m_aptrContext[nCount - 1];
            oid = item.oidSubchart;
            wOrder = item.wSubchartOrder;
            if (wOrder < 10000)  // FC.dll's Order:1..9999, FC.ocx's ExecOrder:10000..49151
                return false;
            return true;
        }

        public SUBCHART_PATH_ITEM GetAt(int nIndex)
        {
            return m_aptrContext[nIndex];
        }

        public void AddItem(SUBCHART_PATH_ITEM pItem)
        {
            m_aptrContext.Add(pItem);
        }

        /// <summary>
        /// Returns true only when both paths have the same length and each position matches on raw
        /// OID, order and block number. A single mismatch makes the result false.
        /// </summary>
        public bool Same(CSubContext pContext)
        {
            int nCount = m_aptrContext.Count;
            int nCompareCount = pContext.GetCount();
            if (nCount != nCompareCount)
                return false;
            if (nCount == 0)  // both empty.
                return true;
            bool fSame = true;
            for (int i = 0; i < nCount; i++)
            {
                SUBCHART_PATH_ITEM localItem = m_aptrContext[i];
                SUBCHART_PATH_ITEM compareItem = pContext.GetAt(i);
                if ((localItem.oidSubchart.RawValue != compareItem.oidSubchart.RawValue) ||
                    (localItem.wSubchartOrder != compareItem.wSubchartOrder) ||
                    (localItem.wBlockNumber != compareItem.wBlockNumber))
                    fSame = false;
            }
            return fSame;
        }

        /// <summary>
        /// Runs the same comparison against a plain list instead of another context.
        /// </summary>
        public bool Same(List<SUBCHART_PATH_ITEM> pContext)
        {
            int nCount = m_aptrContext.Count;
            int nCompareCount = pContext.Count;
            if (nCount != nCompareCount)
                return false;
            if (nCount == 0)  // both empty.
                return true;
            bool fSame = true;
            for (int i = 0; i < nCount; i++)
            {
                SUBCHART_PATH_ITEM localItem = m_aptrContext[i];
                SUBCHART_PATH_ITEM compareItem = pContext[i];
                if ((localItem.oidSubchart.RawValue != compareItem.oidSubchart.RawValue) ||
                    (localItem.wSubchartOrder != compareItem.wSubchartOrder) ||
                    (localItem.wBlockNumber != compareItem.wBlockNumber))
                    fSame = false;
            }
            return fSame;
        }
        /// <summary>
        /// Ignores the OIDs and compares only order and block number, so a path whose OIDs are not
        /// known yet can still match. For example, an item with order 10001 and block 3 matches any
        /// other item with those two values, whatever its oidSubchart.
        /// </summary>
        public bool SameNoOID(List<SUBCHART_PATH_ITEM> pContext)
        {
            int nCount = m_aptrContext.Count;
            int nCompareCount = pContext.Count;
            if (nCount != nCompareCount)
                return false;
            if (nCount == 0)  // both empty.
                return true;
            bool fSame = true;
            for (int i = 0; i < nCount; i++)
            {
                SUBCHART_PATH_ITEM localItem = m_aptrContext[i];
                SUBCHART_PATH_ITEM compareItem = pContext[i];
                if ((localItem.wSubchartOrder != compareItem.wSubchartOrder) || (localItem.wBlockNumber != compareItem.wBlockNumber))
                    fSame = false;
            }
            return fSame;
        }

        /// <summary>
        /// Replaces each item's OID with the OID of the chart that has that execution order. Each
        /// item is written back to the list because the items are structs. It stops at the first
        /// order with no chart and returns false, and the items before that point stay updated.
        /// </summary>
        public static bool ResolveOIDs(CFCContainer pCFC, List<SUBCHART_PATH_ITEM> pContext)
        {
            int nCount = pContext.Count;
            for (int i = 0; i < nCount; i++)
            {
                SUBCHART_PATH_ITEM item = pContext[i];
                CFlowchartBase chart;
                if (!pCFC.GetFlowchartByExecOrder(item.wSubchartOrder, out chart))
                    return false;
                item.oidSubchart = chart.OID;
                pContext[i] = item;
            }
            return true;
        }

        /// <summary>
        /// Replaces the whole path with the list's items and always returns true. Each assignment
        /// copies the struct, so later edits to the list do not reach this context.
        /// </summary>
        public bool CopyPtrArray(List<SUBCHART_PATH_ITEM> pContext)
        {
            Clean();
            int nCount = pContext.Count;
            for (int i = 0; i < nCount; i++)
            {
                SUBCHART_PATH_ITEM item = pContext[i];
                SUBCHART_PATH_ITEM copyItem = new SUBCHART_PATH_ITEM(); ;
                copyItem = item;
                m_aptrContext.Add(copyItem);
            }
            return true;
        }

        /// <summary>
        /// Reads the other context's private list directly. Passing this context itself clears the
        /// path first, so it ends up empty.
        /// </summary>
        public void CopyContext(CSubContext pContext)
        {
            Clean();
            int nCount = pContext.m_aptrContext.Count;
            for (int i = 0; i < nCount; i++)
            {
                SUBCHART_PATH_ITEM item = pContext.m_aptrContext[i];
                SUBCHART_PATH_ITEM copyItem = new SUBCHART_PATH_ITEM(); ;
                copyItem = item;
                m_aptrContext.Add(copyItem);
            }
        }

        public void Clean() { m_aptrContext.Clear(); }

        /// <summary>
        /// Does the same as SetDebugContext.
        /// </summary>
        public void ResetContext(CFlowchart pFC)
        {
            SetDebugContext(pFC);
        }

        /// <summary>
        /// Starts the path again at the given chart: empty for a flowchart, and the subchart
        /// itself (no calling block) for a subchart.
        /// </summary>
        public void SetDebugContext(CFlowchart pFC)
        {
            // A null chart also leaves the path empty. For a subchart, Order is cast to ushort to
            // fill the order field.
            m_aptrContext.Clear();
            if (pFC != null && pFC.IsSubchart())
                m_aptrContext.Add(new SUBCHART_PATH_ITEM(pFC.OID, (ushort)pFC.Order, 0));
        }
    }
}
