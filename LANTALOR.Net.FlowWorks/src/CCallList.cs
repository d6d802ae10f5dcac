/*
 * For a subchart, walks the call definitions upward from the chart through each caller until a
 * chart that is not a subchart is reached, and keeps each such route as one call chain. The shared
 * _callChain works as a stack: a definition is pushed before the recursion goes to its caller and
 * popped afterwards, so sibling callers reuse the same lower part of the path. CallChain then
 * flattens a finished chain into caller ID and block pairs.
 */
using System;
using System.Collections.Generic;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks {
    public class CallChainList: List<CallChain> {
        private readonly CFlowchartBase _flowchart;
        private readonly CFlowWorks     _flowWorks;
        private          CallChain      _callChain;

        public CallChainList(CFlowchartBase chart) {
            _flowchart = chart;
            _flowWorks = chart.FlowWorks;
            if (chart.Kind == FCKind.Subchart)
                LoadContextsRecursively(_flowchart);
        }

        private void LoadContextsRecursively(CFlowchartBase calledChart) {
            // Every definition whose callee is this chart is one way it can be reached, and each
            // one is followed separately.
            List<CallDefinition> callDefList = _flowWorks.FCContainer.CallDefList.FindAll(o => o.CalledChartOID == calledChart.OID);

            foreach (CallDefinition callDef in callDefList) {
                CFlowchart callingChart = _flowWorks.FindFlowchart(callDef.CallingChartOID);

                callDef.CalleeName = calledChart.Name;
                callDef.CallerName = callingChart.Name;
                
                System.Diagnostics.Debug.Assert(callingChart != null);
                // The chain is created lazily on the first caller found and is then shared by all
                // deeper levels of the recursion.
                if (_callChain == null) _callChain = new CallChain();

                _callChain.Add(callDef);
                if (callingChart.Kind == FCKind.Subchart) {
                    LoadContextsRecursively(callingChart);
                } else {
                    // Built callee-first, so a reversed copy is added that reads from the
                    // top-level chart down.
                    CallChain callChain = new CallChain();
                    callChain.AddRange(_callChain);
                    callChain.Reverse();
                    Add(callChain);
                }
                // The path keeps the definitions below this caller for the next one.
                _callChain.RemoveAt(_callChain.Count - 1);
            }
        } // LoadContextsRecursively
    }

    public class CallChain : List<CallDefinition> {
        public CallChain()
        {
        }

        public List<int> GetDebugContext() {
            List<int> context = new List<int>();
            int i;

            // Example: the chain [A calls B from block 3, B calls C from block 7] gives 3 as A's
            // block, so the result is A, 3, B, 7, C.
            for (i = 0; i < Count; i++)
            {
                context.Add(this[i].CallingChartOID.ChartID);
                context.Add(this[i].BlockNumber);
            }

            // Needs at least one definition, because i equals Count here and the last callee is
            // read at i-1.
            context.Add(this[i-1].CalledChartOID.ChartID);
            return context;
        }
    } // CallChain
}
