/*
 * An abstract type with only a protected constructor, for subclasses.
 */
using System.Diagnostics;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
    [DebuggerStepThrough]
    public abstract class CStructureBlock
    {
        protected CStructureBlock() { }
    }
}
