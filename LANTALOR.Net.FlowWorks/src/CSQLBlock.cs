/*
 * Represents an SQL block with one outgoing connection and a CSqlExpression, showing the
 * expression's inside and outside strings after each successful parse. Deleting the block also
 * removes a data item whose OID is built from the chart id and this block's index.
 */
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;

namespace LANTALOR.Net.FlowWorks
{
    public class CSQLBlock : COneDestinationBlock
    {
        public CSQLBlock(CFlowchart flowchart, FlowchartDS.BlockRow blockRow) : base(flowchart, blockRow)
        {
            Type = BlockType.SQL;
            _blockExpression = new CSqlExpression(this);
        }

        public CSQLBlock(CSQLBlock originalBlock) : base(originalBlock)
        {
            Type = originalBlock.Type;
            _blockExpression = new CSqlExpression(originalBlock._blockExpression);
        }

        public override CBlockBase DeepCopy()
        {
            return new CSQLBlock(this);
        }

        public override bool ParseExpressionString()
        {
            if (!_blockExpression.ParseIntoExpression(ExpressionString)) return false;

            UpdateBlockText();
            return true;
        }

        public override void UpdateBlockText()
        {
            _blockExpression.GetDisplayStrings(InsideStrings, OutsideStrings);
        }

        public override void DeleteCleanup()
        {
            // The item deleted is the one whose OID CreateSqlQueryOID builds from this chart id
            // and block index. If either value changed before this runs, the call would target a
            // different item.
            var qOID = CSqlExpression.CreateSqlQueryOID(Flowchart.OID.ChartID, OID.Index);
            DataWorks.DeleteDataItem(qOID);
        }
    }
}
