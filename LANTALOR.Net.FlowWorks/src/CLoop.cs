/*
 * Abstract base for loop structures. Each subclass must name the loop's exit destination, and
 * TokenizeLoop returns 0 unless it is overridden.
 */
using System.Diagnostics;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
    [DebuggerStepThrough]
    public abstract class CLoop : CFlowStructure
    {
        public CLoop() { }

        public abstract CBlockBase.Destination GetLoopExit();

        public virtual uint TokenizeLoop(CLantalorStack tokenStack, Token ucToken)
        {
            return 0;
        }
    }
}
