/*
 * Declares an abstract loop type that adds nothing to its CLoop base.
 */
using System.Diagnostics;

namespace LANTALOR.Net.FlowWorks
{
    [DebuggerStepThrough]
    public abstract class CDoUntilLoop : CLoop
    {
    }
}
