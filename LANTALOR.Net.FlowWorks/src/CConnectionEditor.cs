/*
 * Declares an empty connection-editor class with only a default constructor.
 */
using System.Diagnostics;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
    [DebuggerStepThrough]
    public class CConnectionEditor
    {
        public CConnectionEditor() { }
    }
}
