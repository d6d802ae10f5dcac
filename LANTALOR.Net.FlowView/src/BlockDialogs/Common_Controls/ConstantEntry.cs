/*
 * Edits one constant of a data item type in a text box, with a menu of control characters beside
 * it. Setup fixes the constant kind and the starting value. After that, every user edit runs
 * through TextBox_TextChanged into Parse, and a valid result replaces ItemRef and raises
 * ConstChanged_Event. Text written by code passes under the _updating flag, so it is never parsed
 * or reported. AllowHex and AllowControlCharacters are read at each parse and display, and
 * WithType keeps a character constant's type across edits.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using LANTALOR.Net.DataWorks;
using LANTALOR.Net.Utilities;

namespace LANTALOR.Net.FlowView.BlockDialogs.Common_Controls
{
    /// <summary>
    /// A text box for one constant of a given type. Each edit the user makes is parsed into a new
    /// CConstItemRef; a valid one becomes ItemRef and raises ConstChanged_Event, an invalid one
    /// turns the text red and leaves ItemRef as it was (the last valid value is shown again when
    /// the box is left). Text set by code (Setup, UpdateValue, Text) is shown without parsing.
    ///
    /// Rules: integers are decimal, or hex "0x1F" when AllowHex; floats as double.TryParse reads
    /// them; bits 0 or 1; strings as typed. A byte or character is one character ("A"), a quoted
    /// character ('A'), hex "0x0D" when AllowHex, or a control character "^M" (^@ = 0 ... ^_ = 31,
    /// ^? = 127) when AllowControlCharacters.
    /// </summary>
    public class ConstantEntry : UserControl
    {
        public delegate void ConstChangedHandler(object sender, CItemRef itemRef);
        public event ConstChangedHandler ConstChanged_Event;

        private enum Kind { Integer, Float, Bit, String, Byte }

        private static readonly string[] ControlNames =
        {
            "NUL", "SOH", "STX", "ETX", "EOT", "ENQ", "ACK", "BEL", "BS", "HT", "LF", "VT", "FF", "CR", "SO", "SI",
            "DLE", "DC1", "DC2", "DC3", "DC4", "NAK", "SYN", "ETB", "CAN", "EM", "SUB", "ESC", "FS", "GS", "RS", "US"
        };

        private readonly TextBox _textBox;
        private readonly Button _asciiButton;
        private readonly ContextMenuStrip _asciiMenu;
        private Kind _kind = Kind.Integer;
        /// <summary>
        /// True while code sets the text, so TextBox_TextChanged neither parses it nor raises
        /// ConstChanged_Event.
        /// </summary>
        private bool _updating;

        public CConstItemRef ItemRef { get; private set; }
        public bool AllowHex { get; set; }
        /// <summary>
        /// Read by Parse and ByteText on every call, so set it before Setup. With it off, a zero
        /// byte shows as "0x00"; with it on, as "^@".
        /// </summary>
        public bool AllowControlCharacters { get; set; }

        public bool ShowAsciiButton
        {
            get { return _asciiButton.Visible; }
            set { _asciiButton.Visible = value; }
        }

        public override string Text
        {
            get { return _textBox.Text; }
            set
            {
                // The guard wraps the write because assigning TextBox.Text raises TextChanged. The
                // colour reset clears the red left by an earlier invalid edit.
                _updating = true;
                _textBox.Text = value;
                _textBox.ForeColor = SystemColors.WindowText;
                _updating = false;
            }
        }

        public ConstantEntry()
        {
            _textBox = new TextBox { Dock = DockStyle.Fill, Name = "textValue" };
            _asciiButton = new Button { Dock = DockStyle.Right, Width = 24, Text = "...", Name = "btnAscii" };
            _asciiMenu = new ContextMenuStrip();
            for (int i = 0; i < 32; i++)
                AddAsciiItem((byte)i, string.Format("^{0}  0x{1:x2}  {2}", (char)(i ^ 0x40), i, ControlNames[i]));
            AddAsciiItem(127, "^?  0x7f  DEL");

            SuspendLayout();
            Controls.Add(_textBox);
            Controls.Add(_asciiButton);
            Size = new Size(120, 22);
            ResumeLayout(false);

            _textBox.TextChanged += TextBox_TextChanged;
            // Leaving the box redraws the last valid ItemRef. This replaces red text and
            // normalises input such as "'A'" to "A".
            _textBox.Leave += (s, e) => UpdateValue();
            _asciiButton.Click += (s, e) => _asciiMenu.Show(_asciiButton, new Point(0, _asciiButton.Height));
        }

        /// <summary>Starts a zero constant of the type's constant kind.</summary>
        public void Setup(DataItemType type)
        {
            _kind = KindOf(type);
            switch (_kind)
            {
                case Kind.Byte:
                    ItemRef = new CConstItemRef((byte)0);
                    break;
                case Kind.Float:
                    ItemRef = new CConstItemRef(0.0);
                    break;
                case Kind.Bit:
                    ItemRef = new CConstItemRef(DataItemType.BitConst, "0");
                    break;
                case Kind.String:
                    ItemRef = new CConstItemRef(DataItemType.StringConst, "");
                    break;
                default:
                    ItemRef = new CConstItemRef(0);
                    break;
            }
            UpdateValue();
        }

        /// <summary>Edits the given constant; the first valid edit replaces it with a new one.</summary>
        public void Setup(CConstItemRef itemRef)
        {
            ItemRef = itemRef;
            // With null, _kind keeps its earlier value and the box is emptied.
            if (itemRef != null)
                _kind = KindOf(itemRef.ConstType);
            UpdateValue();
        }

        /// <summary>Shows ItemRef's value.</summary>
        public void UpdateValue()
        {
            if (ItemRef == null)
                Text = "";
            else if (_kind == Kind.Byte)
                Text = ByteText(ItemRef.GetByteConstantValue());
            else if (_kind == Kind.String)
                Text = ItemRef.GetStringConstantValue();
            else
                Text = ItemRef.GetValueString();
        }

        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            if (_updating)
                return;

            CConstItemRef parsed = Parse(_textBox.Text);
            // Invalid text only turns red; ItemRef and listeners keep the last valid value.
            _textBox.ForeColor = parsed == null ? Color.Red : SystemColors.WindowText;
            if (parsed == null)
                return;

            // A new object replaces ItemRef, so the constant given to Setup is never modified
            // here.
            ItemRef = parsed;
            ConstChanged_Event?.Invoke(this, ItemRef);
        }

        private CConstItemRef Parse(string text)
        {
            string t = text.Trim();
            // Hex needs more than two characters, so "0x" alone isn't hex; "0x1F" gives the digits
            // "1F".
            bool hex = AllowHex && t.Length > 2 && t.StartsWith("0x", StringComparison.OrdinalIgnoreCase);

            switch (_kind)
            {
                case Kind.Byte:
                    byte b;
                    // Hex digits that don't fit a byte, such as "0x100", fall through to the other
                    // forms and fail there.
                    if (hex && byte.TryParse(t.Substring(2), NumberStyles.AllowHexSpecifier, null, out b))
                        return WithType(new CConstItemRef(b));
                    // Two characters starting with '^' are read only as a control character. Lower
                    // case is raised first, so "^m" gives 'M' = 77, and 77 ^ 0x40 = 13. "^1" is
                    // rejected.
                    if (AllowControlCharacters && t.Length == 2 && t[0] == '^')
                    {
                        char c = char.ToUpperInvariant(t[1]);
                        if (c == '?')
                            return WithType(new CConstItemRef((byte)127));
                        if (c >= '@' && c <= '_')
                            return WithType(new CConstItemRef((byte)(c ^ 0x40)));
                        return null;
                    }
                    // A quoted character such as "'A'" is reduced to A before the single-character
                    // test.
                    if (t.Length == 3 && t[0] == '\'' && t[2] == '\'')
                        t = t.Substring(1, 1);
                    // The untrimmed text is used here so that a lone space, which Trim would
                    // empty, gives byte 32.
                    if (text.Length == 1)
                        t = text;
                    if (t.Length == 1 && t[0] <= 0xFF)
                        return WithType(new CConstItemRef((byte)t[0]));
                    return null;

                case Kind.Float:
                    double d;
                    // The trimmed text is stored rather than the parsed double, so the constant
                    // keeps the user's spelling. double.TryParse follows the current culture.
                    return double.TryParse(t, out d) ? new CConstItemRef(DataItemType.FloatConst, t) : null;

                case Kind.Bit:
                    return (t == "0" || t == "1") ? new CConstItemRef(DataItemType.BitConst, t) : null;

                case Kind.String:
                    // Strings accept any text, including empty text, and keep their leading and
                    // trailing spaces.
                    return new CConstItemRef(DataItemType.StringConst, text);

                default:
                    int i;
                    if (hex)
                        return int.TryParse(t.Substring(2), NumberStyles.AllowHexSpecifier, null, out i) ? new CConstItemRef(t) : null;
                    return int.TryParse(t, out i) ? new CConstItemRef(i) : null;
            }
        }

        /// <summary>A character constant keeps its type when it is edited.</summary>
        private CConstItemRef WithType(CConstItemRef byteRef)
        {
            // Only AsciiConst is carried over; any other current type leaves whatever type the
            // byte constructor gave.
            if (ItemRef != null && ItemRef.ConstType == DataItemType.AsciiConst)
                byteRef.SetType(DataItemType.AsciiConst);
            return byteRef;
        }

        private string ByteText(byte b)
        {
            // With control characters allowed, codes 0–31 and 127 show in caret form, so 13
            // becomes "^M". Otherwise they fall through to hex.
            if (AllowControlCharacters && (b < 32 || b == 127))
                return "^" + (char)(b ^ 0x40);
            if (b >= 32 && b < 127)
                return ((char)b).ToString();
            // Everything else, including 128–255, shows as two lower-case hex digits, so 200
            // becomes "0xc8".
            return string.Format("0x{0:x2}", b);
        }

        /// <summary>
        /// A data item type and its constant type map to the same kind. Any type not listed is
        /// edited as an integer.
        /// </summary>
        private static Kind KindOf(DataItemType type)
        {
            switch (type)
            {
                case DataItemType.Byte:
                case DataItemType.ByteConst:
                case DataItemType.Ascii:
                case DataItemType.AsciiConst:
                    return Kind.Byte;
                case DataItemType.Float:
                case DataItemType.FloatConst:
                    return Kind.Float;
                case DataItemType.Flag:
                case DataItemType.Input:
                case DataItemType.Output:
                case DataItemType.BitConst:
                    return Kind.Bit;
                case DataItemType.String:
                case DataItemType.StringConst:
                case DataItemType.StringData:
                    return Kind.String;
                default:
                    return Kind.Integer;
            }
        }

        private void AddAsciiItem(byte value, string label)
        {
            var item = new ToolStripMenuItem(label);
            // TextChanged ignores text set by UpdateValue, so the event is raised here directly.
            item.Click += (s, e) =>
            {
                ItemRef = WithType(new CConstItemRef(value));
                UpdateValue();
                ConstChanged_Event?.Invoke(this, ItemRef);
            };
            _asciiMenu.Items.Add(item);
        }
    }
}
