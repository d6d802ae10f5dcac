/*
 * Represents one chart in the call graph, linked to its callers and callees by chart OID, with
 * duplicate links skipped. TokenizePath walks depth-first from this node's callees down to the
 * leaves, pushing each visited node's ChartOrder onto one static stack. Each time a leaf is
 * reached, a copy of that stack is stored, so each stored entry is one chain of orders. The stack
 * and the result list are static and shared by all nodes, so each call to TokenizePath clears and
 * refills the same list that an earlier call returned.
 */
using System.Collections.Generic;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks {
    public class CallNode {
        public COID ChartOID;
        public List<CallNode> CalledByList = new List<CallNode>(); // downstream from Root/LANTALOR
        public List<CallNode> CallsList = new List<CallNode>();    // upstream from Root/LANTALOR

        public int MaxDepth;

        public string   ChartName;
        public ushort   ChartOrder;
        public bool     IsLeaf { get; set; }      // No calls to others, it's a tip
        public bool     IsRoot => ChartOID.ChartKind == FCKind.Standard;
        public bool     IsEFB => ChartOID.ChartKind == FCKind.ExtModule;
        public ushort    ChartID => ChartOID.ChartID;
        private static readonly CLantalorStack _tokenizedPath                  = new CLantalorStack();
        public static           List<CLantalorStack> TokenizedPathList = new List<CLantalorStack>();

        public CallNode(CFlowchartBase chart) {
            // A null chart becomes a placeholder for an external module with chart ID 0. Its order
            // 0xFFFF lies above the 0x8000 limit that GetPathsListsFromRoot checks, so that method
            // leaves it out of every path.
            if (chart == null) {
                ChartOID  = new COID(ObjectType.Flowchart, (byte) FCKind.ExtModule, 0);
                ChartName = "EFB";
                ChartOrder = 0xFFFF;
                IsLeaf    = false;
            } else {
                ChartOID  = chart.OID;
                ChartName = chart.Name;
                ChartOrder = (ushort) chart.Order;
                IsLeaf    = false;
            }
        }

        #region public interface

        public void AddCalledBy(CallNode node) {
            if (CalledByList.Find(o => o.ChartOID.Equals(node.ChartOID)) == null) CalledByList.Add(node);
        }

        public void AddCallee(CallNode node, int blockNumber) {
            if (CallsList.Find(o => o.ChartOID == node.ChartOID) == null) CallsList.Add(node);
        }

        #endregion

        /// <summary>
        /// This node's own order is not pushed, so each path starts with one of its direct callees.
        /// </summary>
        public List<CLantalorStack> TokenizePath() {
            TokenizedPathList.Clear();
            foreach (CallNode subNode in CallsList) {
               _tokenizedPath.Clear();
               subNode.RecursiveTokenize();
            }

            return TokenizedPathList;
        }

        void RecursiveTokenize() {
            // Pushed on entry and popped at the end, so the stack always holds the orders from the
            // first callee down to the current node.
            _tokenizedPath.AddUInt16(ChartOrder);

            foreach (CallNode subNode in CallsList)
            {
                subNode.RecursiveTokenize();
            }

            // A leaf is recorded after its own subtree has been visited, and the copy is taken so
            // that later pops do not change the stored path.
            if (IsLeaf)
            {
                CLantalorStack newTokenizedPath = new CLantalorStack();
                newTokenizedPath.AddRange(_tokenizedPath);
                TokenizedPathList.Add(newTokenizedPath);
            }
            _tokenizedPath.RemoveUInt16();
        }

        public override string ToString() {
            string stringMode = ChartOID.ChartKind == FCKind.Standard ? "FC" : "SC";
            return $"{stringMode}:{ChartOID.ChartID:x4} MaxDepth:{MaxDepth} #Callers:{CalledByList.Count} #Calls:{CallsList.Count}";
        }
    }
}
