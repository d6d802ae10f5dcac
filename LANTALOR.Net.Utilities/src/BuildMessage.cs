/*
 * Holds one build message: which tool produced it, the document and object it concerns, its text
 * and severity. Both constructors copy the location from a CompilerContext.
 */
namespace LANTALOR.Net.Utilities
{
    public struct BuildMessage
    {
        public int Index;
        public ToolType Tool;
        public COID DocOID;
        public int ObjID;
        public string Message;
        public Severity Severity;
        public string GUID;
        public string AuxInfo;

        public BuildMessage(int index, ToolType tool, CompilerContext context, string message, Severity severity)
        {
            Index = index;
            Tool = tool;
            // A null DocOID in the context is replaced by a new COID, so DocOID is never null
            // after construction; GUID and AuxInfo start empty rather than null.
            DocOID = context.DocOID == null ? new COID() : context.DocOID;
            ObjID = context.ObjID;
            Message = message;
            Severity = severity;
            GUID = "";
            AuxInfo = "";
        }

        public BuildMessage(ToolType tool, CompilerContext context, Severity severity, string message) 
        {
            Index = 0;
            Tool = tool;
            DocOID = context.DocOID==null ? new COID() : context.DocOID;
            ObjID = context.ObjID;
            Message = message;
            Severity = severity;
            GUID = "";
            AuxInfo = "";
        }

        public override string ToString() 
        { 
            return $"{Index}, {Message}"; 
        }
    }
}
