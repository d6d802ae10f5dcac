/*
 * Wraps one row of a flowchart's Notes table. Text, alignment, border, grid position and pixel
 * size are read and written straight through the row. The font is kept twice: as a Font object in
 * memory and as a "family:size:style" string in the row. The FontInfo and Font setters each
 * rebuild the other so the two stay matched. Constructors load a note from an existing row, create
 * one with zeroed geometry in a chart's DataSet, or copy another note into a new row of the same
 * DataSet.
 */
using System;
using System.Drawing;
using System.Text;
using System.Globalization;
using LANTALOR.Net.Utilities.DataSets;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowWorks
{
	public class CNote
	{
		/// <summary>
		/// The parameterless constructor leaves this null, so row-backed members of such an
		/// instance throw NullReferenceException.
		/// </summary>
		private readonly FlowchartDS.NotesRow _row;
		private COID _fcOID;
		private Font _font;

		public FlowchartDS.NotesRow Row { get { return _row;} }

		public long ID
		{
			get{ return _row.ID;}
			set { _row.ID = value;}
		}

		private string _fcOIDValue
		{
			get { return _row.FlowchartOID; }
			set { _row.FlowchartOID = value; }
		}

		public string Text
		{ 
			get{ return _row.Note;}
			set{ _row.Note = value;}
		}

		/// <summary>
		/// Raw row string; setting it does not rebuild _font, whereas the FontInfo setter does.
		/// </summary>
		public string _fontInfo
		{ 
			get{ return _row.FontInfo;}
			set{ _row.FontInfo = value;}
		}

		public NoteAlign Alignment
		{ 
			get{ return (NoteAlign)_row.Alignment;}
			set{ _row.Alignment = (int)value;}
		}

		public bool AutoSize
		{ 
			get{ return _row.AutoSize;}
			set{ _row.AutoSize = value;}
		}

		public bool Border
		{ 
			get{  return _row.Border;}
			set{ _row.Border = value;}
		}

		public int ChartRow
		{ 
			get{ return _row.Row;}
			set{ _row.Row = value;}
		}

		public int ChartCol
		{
			get{ return _row.Col;}
			set{ _row.Col = value;}
		}

		public int XPos
		{ 
			get{ return _row.X;}
			set{ _row.X = value;}
		}

		public int YPos
		{ 
			get{  return _row.Y;}
			set{ _row.Y = value;}
		}

		public int Width
		{ 
			get{  return _row.W;}
			set{ _row.W = value;}
		}

		public int Height
		{ 
			get{  return _row.H;}
			set{ _row.H = value;}
		}

		public COID FCOID
		{ 
			get{  return _fcOID;}
			// Writes the hex value back to the row as well; a null value throws when HexValue is
			// read.
			set
			{ 
				_fcOID = value;
				_fcOIDValue = value.HexValue;
			}
		}

		public BlockAddress Address
		{ 
			// A new BlockAddress is built on each read; setting one copies its Row and Col into
			// the row.
			get{ return new BlockAddress(ChartRow, ChartCol);}
			set
			{
				ChartRow = value.Row;
				ChartCol = value.Col;
			}
		}

		/// <summary>
		/// Gets or sets the font info.
		/// </summary>
		/// <value>The font info.</value>
		public string FontInfo
		{ 
			get { return _fontInfo;}
			set 
			{ 
				_fontInfo = value;
				_font = CreateFont(_fontInfo);
			}
		}

		/// <summary>
		/// Gets or sets the font.
		/// </summary>
		/// <value>The font.</value>
		public Font Font
		{
			get { return _font;}
			set 
			{ 
				_font = value;
				// Size is written and parsed back with the invariant culture, so a decimal size
				// round-trips whatever the current separator.
				_fontInfo = String.Format(CultureInfo.InvariantCulture, "{0}:{1}:{2}", _font.FontFamily.Name, Font.Size, (int)Font.Style);
			}
		}
		/// <summary>
		/// Filled from X, Y, Width and Height only by the row constructor; later changes to those
		/// properties do not update it.
		/// </summary>
		public RectangleF LayoutRect;
		public bool Deleted; // used only for *deleting* notes (Also see in CFlowchart)
		public bool ChangesMade;

		public CNote(){}

		/// <param name="row">Row.</param>
		public CNote(FlowchartDS.NotesRow row)
		{
			_row = row;
			// if no data was loaded, we are just preallocating instances so no need to set up
			// slower values
			if (_row["Note"] == DBNull.Value)
				return;

			// Going through the Font setter rewrites the row's font string in invariant format, so
			// a stored "Arial:9.5:1" is written back in that same form.
			Font = CreateFont(FontInfo);

			_fcOID = new COID(_fcOIDValue, COID.OIDType.DALSALIA);
			LayoutRect.X      = XPos;   
			LayoutRect.Y	  = YPos;  
			LayoutRect.Width  = Width; 
			LayoutRect.Height = Height;
		}

		/// <summary>
		/// Creates a new note
		/// </summary>
		/// <param name="text">Text.</param>
		public CNote(long id, CFlowchart fc, string text, string fontInfo, 
									   NoteAlign alignment, bool border, bool autoSize)
		{ 
			// The new row comes from the chart's FlowchartDS and is not added to the Notes table
			// here.
			_row = fc.FlowchartDS.Notes.NewNotesRow();
			ID = id;
			FCOID = fc.OID;
			Text = text;
			Font = CreateFont(fontInfo);
			Alignment = alignment;
			Border = border;
			AutoSize = autoSize;
			ChartRow = 0;
			ChartCol = 0;
			XPos = 0;
			YPos = 0;
			Width = 0;
			Height = 0;
		
			Deleted = false;
			ChangesMade = false;
		}

		private Font CreateFont(string fontInfo)
		{
			// Expects "family:size:style"; fewer than three parts throw IndexOutOfRangeException.
			// The underline and italic bits are cleared and then set again from their saved flags,
			// so the final style equals the parsed one.
			string[] s			= fontInfo.Split(new string[]{":"}, StringSplitOptions.None);
			FontStyle style		= (FontStyle)Convert.ToInt32(s[2]);
			bool underline		= (style & FontStyle.Underline) != 0;
			bool italic			= (style  & FontStyle.Italic) != 0;
			style			   &= ~(FontStyle.Underline | FontStyle.Italic); // remove the extra stuff
			style               = (FontStyle)((int)style | (underline ? (int)FontStyle.Underline : 0));
			style               = (FontStyle)((int)style | (italic ? (int)FontStyle.Italic : 0));
			float s1 = float.Parse(s[1], CultureInfo.InvariantCulture.NumberFormat);
			var font = new Font(s[0], s1, style);
			return font;
		}

		/// <summary>
		/// copy constructor
		/// </summary>
		public CNote(CNote orgNote)
		{
			// The copy takes a new row from the original's own DataSet; ID and FCOID are not
			// copied.
			var ds = (FlowchartDS)(orgNote.Row).Table.DataSet;
			_row = ds.Notes.NewNotesRow();
			Deleted = false;
			ChangesMade = false;

			Text      = orgNote.Text; 
			// This builds a Font from the string, and the assignment below replaces it with a Font
			// made from the original's family, size and style.
			FontInfo  = orgNote.FontInfo; 
			AutoSize  = orgNote.AutoSize; 
			ChartRow  = orgNote.ChartRow; 
			ChartCol  = orgNote.ChartCol; 
			XPos      = orgNote.XPos; 
			YPos      = orgNote.YPos; 
			Width     = orgNote.Width; 
			Height    = orgNote.Height; 
			Border    = orgNote.Border; 
			Alignment = orgNote.Alignment;

			// Family, size and style are copied here, so Font and the stored font string match
			// the original.
			Font = new Font(orgNote.Font.FontFamily, orgNote.Font.Size, orgNote.Font.Style);

			Address = new BlockAddress(orgNote.Address.Row, orgNote.Address.Col);
			LayoutRect = new RectangleF(orgNote.LayoutRect.X, orgNote.LayoutRect.Y, orgNote.LayoutRect.Width, orgNote.LayoutRect.Height);
		}

		/// <summary>
		/// Standard CObject override.
		/// Provides basic debugging tool.
		/// </summary>
		public override string ToString()
		{
			if (Deleted)
				return string.Format("Note ID-{0} at {1} ***Deleted***", ID, Address);
			else
				return string.Format("Note ID-{0} at {1}", ID, Address);
		}

		public string GetExpressionString()
		{
			var sb = new StringBuilder();
			// Height is written before Width. Example: row 2, col 3, x 10, y 20, height 40 and
			// width 100 start the line "2,3,10,20,40,100,", followed by alignment name, AutoSize
			// and Border, then the font and text each wrapped in "|~" and "~|".
			sb.Append(string.Format("{0},{1},{2},{3},{4},{5},",
			                        ChartRow, ChartCol, XPos, YPos, Height, Width));
			sb.Append(string.Format("{0},{1},{2},", Alignment, AutoSize, Border));
			sb.Append("|~" + FontInfo + "~|,");
			sb.Append("|~" + Text + "~|");
			return sb.ToString();
		}

		public bool ParseIntoExpression(string csExpression)
		{
			// The first "|~" opens the font field and the next "|~" after it opens the text. The
			// numeric prefix ends before the comma ahead of the font, and each field has its
			// two-character markers stripped. A line without "|~" throws at the first Substring.
			int nPos0 = csExpression.IndexOf("|~");
			int nPos1 = csExpression.Substring(nPos0 + 2).IndexOf("|~") + nPos0 + 2;
			var s = csExpression.Substring(0, nPos0 - 1);
			var fontInfo = csExpression.Substring(nPos0, nPos1 - nPos0 - 1);
			fontInfo = fontInfo.Substring(2, fontInfo.Length - 4);
			var text = csExpression.Substring(nPos1);
			text = text.Substring(2, text.Length - 4);
			var parts = s.Split(',');
			int row;
			if (int.TryParse(parts[0], out row) == false) 
				return false;
			int col;
			if (int.TryParse(parts[1], out col) == false) 
				return false;
			int xpos;
			if (int.TryParse(parts[2], out xpos) == false) 
				return false;
			int ypos;
			if (int.TryParse(parts[3], out ypos) == false) 
				return false;
			int height;
			if (int.TryParse(parts[4], out height) == false) 
				return false;
			int width;
			if (int.TryParse(parts[5], out width) == false) 
				return false;
			NoteAlign a;
			// The flags must match enum names exactly in case, while bool.TryParse accepts True or
			// False in any case; the method returns true only when all nine fields parse.
			if (Enum.TryParse(parts[6], false, out a) == false)
				return false; 
			bool bAuto;
			if (bool.TryParse(parts[7], out bAuto) == false)
				return false;
			bool bBorder;
			if (bool.TryParse(parts[8], out bBorder) == false)
				return false;
			return true;
		}

		public void Delete()
		{
			Row.Delete();
		}
	}
}
