/*
 * Pairs a document identifier with an object number to locate build messages.
 */
namespace LANTALOR.Net.Utilities
{
    public struct CompilerContext
    {
        public COID DocOID;
        public int ObjID;

        public CompilerContext(COID docOID, int objID)
        {
            DocOID = docOID;
            ObjID = objID;
        }
    }
}
