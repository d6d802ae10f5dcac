/*
 * Value type for a grid position as a zero-based row and column, with equality, addition and a
 * readable label. None, at -1,-1, marks "no address".
 */
using System;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
	public struct BlockAddress
	{
    public int Row;
		public int Col;
		/// <summary>
		/// A new value is built on each access. Comparisons go through Equals, so any address
		/// holding -1,-1 counts as None.
		/// </summary>
		public static BlockAddress None { get { return new BlockAddress(-1, -1); } }
		public BlockAddress(int newRow, int newCol)
		{
			Row = newRow;
			Col = newCol;
		}
		public BlockAddress(BlockAddress blockaddress)
		{
			Row = blockaddress.Row;
			Col = blockaddress.Col;
		}
		public void SetRowCol(int row, int col)
		{
			Row = row;
			Col = col;
		}

		public override string ToString()
		{
			if (this == None) return string.Format ("??[?,?]");
			// An address outside 0..MaxRowIndex or 0..MaxColIndex prints its raw numbers, so
			// ColumnNames is never indexed out of range.
			if (Col < 0 || Col > App.Product.MaxColIndex || Row < 0 || Row > App.Product.MaxRowIndex) return string.Format("??[{0},{1}]", Row, Col);
			// The label is the column name, then the row shifted by App.FirstRow, then the raw
			// indices in brackets.
			return string.Format("{0}{1}[{2},{3}]",
				App.ColumnNames[Col],
				Row + App.FirstRow,
				Row,
				Col);
		}

	  public override bool Equals(object obj)
	  {
      // Check for null values and compare run-time types.
      if (obj == null || GetType() != obj.GetType())
        return false;

		BlockAddress address = (BlockAddress)obj;
      return (Row == address.Row && Col == address.Col);
	  }

	  public override int GetHashCode()
	  {
    return base.GetHashCode();
	  }

    /// <summary>
    /// Both operators delegate to Equals, which matches on Row and Col alone.
    /// </summary>
    public static bool operator ==(BlockAddress C1, BlockAddress C2)
     {
      if (((Object)C1 == null) && ((Object)C2 == null))
       return true;
      else if ((Object)C1 == null)
       return false;
      else
       return C1.Equals(C2);
     }

    public static bool operator !=(BlockAddress C1, BlockAddress C2)
     {
      if ((Object)C1 == null && (Object)C2 == null)
       return true;

      else if ((Object)C1 == null)
       return false;

      else
       return !C1.Equals(C2);
     }

    /// <summary>
    /// Adds row to row and column to column, e.g. (2,3) + (1,-1) gives (3,2).
    /// </summary>
    public static BlockAddress operator +(BlockAddress b1,BlockAddress b2)
    {
      return (new BlockAddress(b1.Row + b2.Row,b1.Col + b2.Col));
    }
	}
}
