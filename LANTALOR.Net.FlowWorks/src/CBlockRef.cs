/*
 * Pairs a flow block with a relative number that starts at 0; its text is the block's own text.
 */
namespace LANTALOR.Net.FlowWorks
{
    public class CBlockRef
    {
        public CBlockBase Block { get; set; }

        public ushort RelativeNumber { get; set; }

        public CBlockRef(CBlockBase block)
        {
            Block = block;
            RelativeNumber = 0;
        }

        public override string ToString()
        {
            return Block.ToString();
        }
    }
}
