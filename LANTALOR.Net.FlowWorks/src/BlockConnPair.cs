/*
 * Pairs a block with one of its connections in two public fields and gives the pair a readable
 * text form.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.DataSets;
using static LANTALOR.Net.Utilities.Resources.FlowChart_Resources;

namespace LANTALOR.Net.FlowWorks
  {
  public class BlockConnPair
    {
    /// <summary>
    /// Pairs a block with one of its connections.
    /// </summary>
    public CBlockBase Block;
    public Connection Connection;

    public BlockConnPair(CBlockBase block, Connection connection)
      {
      this.Block = block;
      this.Connection = connection;
      }

    public override string ToString()
      {
      // Block.Type is read directly, so Block must not be null; a null Connection formats as an
      // empty string.
      return string.Format("{0} Block, {1} Connection", Block.Type, Connection);
      }
    }
  }
