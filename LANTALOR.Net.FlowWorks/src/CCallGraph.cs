using System.Collections.Generic;
using System.Linq;
using System.Text;
#if TestVersion
using FlowWorks_Tests.CodeModelStubs;
#else

#endif
using LANTALOR.Net.FlowView.BlockDialogs.Common_Controls;
using LANTALOR.Net.Utilities;
using Debug = System.Diagnostics.Debug;

using Application = System.Windows.Forms.Application;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;

namespace LANTALOR.Net.FlowWorks {
    public class CCallGraph {
        private readonly CFCContainer _fcContainer;

        public readonly List<CallNode> NodeList;
        public readonly List<CallNode> LeafNodes;
        public List<CallNode>          RootNodes;
        private int                    _recursionDepth;
        readonly List<CallDefinition> _callDefList;
        private CallNode               _dumpRoot;

        public CCallGraph(CFCContainer fcContainer) {
            _fcContainer = fcContainer;
            _callDefList = fcContainer.CallDefList;
            NodeList = new List<CallNode>();
            RootNodes = new List<CallNode>();
            LeafNodes = new List<CallNode>();
            _recursionDepth = 0;
        }

        public bool Build() {
            NodeList.Clear();
            RootNodes.Clear();
            LeafNodes.Clear();

            _recursionDepth = 0;

            _callDefList.Sort((o1, o2) => o1.SortValue.CompareTo(o2.SortValue));

            FindLeaves();
            LeafNodes.Sort((o1, o2) => o1.ChartOID.ChartID.CompareTo(o2.ChartOID.ChartID));
            RecurseUp(LeafNodes);

            DumpTree();

            return _recursionDepth <= 100;
        }

        private void FindLeaves() {
            foreach (var callDef in _callDefList) {
                Debug.Assert(callDef.CalledChartOID.ChartKind != FCKind.Standard);
                if (callDef.CalledChartOID.ChartKind == FCKind.Standard) continue;

                bool   isLeaf  = _callDefList.Find(o => callDef.CalledChartOID == o.CallingChartOID) == null;
                if (!isLeaf) continue;

                bool isEFB = callDef.CalledChartOID.ChartKind == FCKind.ExtModule ;

                var node = NodeList.Find(o => o.ChartOID == callDef.CalledChartOID);
                if (node != null) continue;

                CFlowchartBase chart = _fcContainer.FindByOID(callDef.CalledChartOID);
                Debug.Assert(chart !=null || isEFB);
                CallNode leafCallNode = new CallNode(chart);
                leafCallNode.IsLeaf = true;
                LeafNodes.Add(leafCallNode);
                NodeList.Add(leafCallNode);
            }
        }

        private void RecurseUp(List<CallNode> inNodes) {
            List<CallNode> upLevelNodes = new List<CallNode>();

            _recursionDepth++;
            if (_recursionDepth > 100) {
                LantaLorMessageBox mb = new LantaLorMessageBox($"Subchart Call Depth exceeded", "Call Depth",MessageBoxButtons.OK, MessageBoxIcon.Error);
                mb.ShowDialog();

                return;
            }

            foreach (var thisNode in inNodes) {
                List<CallDefinition> callDefList = _callDefList.FindAll(o => o.CalledChartOID.Equals(thisNode.ChartOID));

                foreach (var callDef in callDefList) {
                    CallNode callerNode = NodeList.Find(o => o.ChartOID == callDef.CallingChartOID); // caller, not actual node in this recursion
                    if (callerNode == null) {
                        CFlowchartBase chart =  _fcContainer.FindByOID(callDef.CallingChartOID);
                        callerNode = new CallNode(chart);
                        NodeList.Add(callerNode);
                    }

                    callerNode.MaxDepth = _recursionDepth;
                    callerNode.AddCallee(thisNode, callDef.BlockNumber);
                    thisNode.AddCalledBy(callerNode);

                    if (callerNode.IsRoot) {
                        AddRootNode(callerNode);
                    } else {
                        if (upLevelNodes.Find(o => o.ChartOID.Equals(callerNode.ChartOID)) == null) upLevelNodes.Add(callerNode);
                    }
                }
            }

            upLevelNodes.Sort((o1, o2) => o1.ChartOID.ChartID.CompareTo(o2.ChartOID.ChartID));

            if (upLevelNodes.Count > 0)
                RecurseUp(upLevelNodes);
        }

        public bool IsCallRecursive(COID callingChartOID, COID calledChartOID) {
            if (callingChartOID == calledChartOID) return true;

            var node = NodeList.Find(o => o.ChartOID == callingChartOID);
            if (node == null) return false;

            // Gather all of callers that called the node.
            var callerList = node.CalledByList.ToList();

            foreach (var caller in callerList) {
                if (caller.ChartOID == calledChartOID) return true;
                if (IsCallRecursive(caller.ChartOID, calledChartOID)) return true;
            }

            return false;
        }

        public List<CLantalorStack> Tokenize(COID chartOID) {
            var node = FindNode(chartOID);
            if (node == null) return null;
            Debug.Assert(node.CallsList.Count != 0);
            var pathList = node.TokenizePath();
            return pathList;
        }

        public List<List<ushort>> GetPathsListsFromRoot(COID chartOID) {
            List<List<ushort>> retList = new List<List<ushort>>();
        
            var tokenizedList = Tokenize(chartOID);
            if (tokenizedList == null) return retList;
        
            foreach (CLantalorStack tokenizedPath in tokenizedList) {
                List<ushort> path = new List<ushort>();

                for (int n = 0; n < tokenizedPath.Count / 2; n++) {
                    ushort order = (ushort) (tokenizedPath[n * 2] + (tokenizedPath[n * 2 + 1] << 8));

                    // Don't add error to path
                    if (order < 0x8000) path.Add(order);
                }

                if (path.Count > 0) retList.Add(path);
            }
        
            return retList;
        }

        public CallNode FindNode(COID fcOID) {
            return NodeList.Find(o => o.ChartOID == fcOID);
        }

        private void AddRootNode(CallNode node) {
            Debug.Assert(node.ChartOID.ChartKind == FCKind.Standard);
            if (RootNodes.Find(o => o.ChartOID == node.ChartOID) == null) RootNodes.Add(node);
        }

        private void DumpTree() {
            var dumpQueue  = new Queue<CallNode>();
            int recurseDepth = 0;
            foreach (var rootNode in RootNodes) {
                dumpQueue.Clear();
                _dumpRoot = rootNode;
                DumpSubTree(rootNode, dumpQueue, ref recurseDepth);
            }
        }

        private void DumpSubTree(CallNode subNode, Queue<CallNode> dumpQueue, ref int recurseDepth) {
            if (subNode.IsLeaf) {
                DumpQueue(dumpQueue);
                return;
            }

            foreach (var subSubNode in subNode.CallsList) {
                dumpQueue.Enqueue(subSubNode);
                recurseDepth++;
                DumpSubTree(subSubNode, dumpQueue, ref recurseDepth);
                recurseDepth--;
                dumpQueue.Dequeue();
            }
        }

        private void DumpQueue(Queue<CallNode> dumpQueue) {
            var strb = new StringBuilder();
            strb.Append($"{_dumpRoot.MaxDepth,2} {_dumpRoot.ChartID:x4} ");
            foreach (var node in dumpQueue) {
                strb.Append($"{node.ChartID:x4} ");
            }
        }
    }
}
