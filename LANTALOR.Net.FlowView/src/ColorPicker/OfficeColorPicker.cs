/*
 * Shows a 5 by 8 grid of colour swatches above a button that opens the system colour dialog, as a
 * control that floats on a form. The constructor fixes the layout from three constants. Show moves
 * the picker into the form. OnPaint and OnMouseUp both use CellRectangle to find where each swatch
 * is. A palette click and an OK in the dialog both end in Pick, which is the only place that
 * changes Color.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LANTALOR.Net.FlowView.ColorPicker
{
    /// <summary>
    /// A small colour picker: a palette of 40 swatches and a "More Colors..." button (ColorDialog).
    /// Show places it on the form of a parent control, so the parent does not clip it, at a point
    /// in that control's coordinates; picking a colour sets Color, raises SelectedColorChanged and
    /// hides the picker, as does leaving it. A click on the palette leaves the focus where it is.
    /// </summary>
    public class OfficeColorPicker : UserControl
    {
        private const int Columns = 8;
        private const int Cell = 18;
        private const int Gap = 4;

        /// <summary>
        /// Holds 40 entries in row-major order, so with 8 columns Palette.Length / Columns gives 5
        /// rows.
        /// </summary>
        private static readonly Color[] Palette =
        {
            Color.FromArgb(0, 0, 0), Color.FromArgb(153, 51, 0), Color.FromArgb(51, 51, 0), Color.FromArgb(0, 51, 0),
            Color.FromArgb(0, 51, 102), Color.FromArgb(0, 0, 128), Color.FromArgb(51, 51, 153), Color.FromArgb(51, 51, 51),
            Color.FromArgb(128, 0, 0), Color.FromArgb(255, 102, 0), Color.FromArgb(128, 128, 0), Color.FromArgb(0, 128, 0),
            Color.FromArgb(0, 128, 128), Color.FromArgb(0, 0, 255), Color.FromArgb(102, 102, 153), Color.FromArgb(128, 128, 128),
            Color.FromArgb(255, 0, 0), Color.FromArgb(255, 153, 0), Color.FromArgb(153, 204, 0), Color.FromArgb(51, 153, 102),
            Color.FromArgb(51, 204, 204), Color.FromArgb(51, 102, 255), Color.FromArgb(128, 0, 128), Color.FromArgb(153, 153, 153),
            Color.FromArgb(255, 0, 255), Color.FromArgb(255, 204, 0), Color.FromArgb(255, 255, 0), Color.FromArgb(0, 255, 0),
            Color.FromArgb(0, 255, 255), Color.FromArgb(0, 204, 255), Color.FromArgb(153, 51, 102), Color.FromArgb(192, 192, 192),
            Color.FromArgb(255, 153, 204), Color.FromArgb(255, 204, 153), Color.FromArgb(255, 255, 153), Color.FromArgb(204, 255, 204),
            Color.FromArgb(204, 255, 255), Color.FromArgb(153, 204, 255), Color.FromArgb(204, 153, 255), Color.FromArgb(255, 255, 255)
        };

        private readonly Button _moreColors;

        public Color Color { get; private set; }

        public event EventHandler SelectedColorChanged;

        public OfficeColorPicker(Color color)
        {
            Color = color;
            // The button sits below the grid: y = 2*4 + 5*18 = 98, and it is 8*18 = 144 wide.
            int rows = Palette.Length / Columns;
            BorderStyle = BorderStyle.FixedSingle;
            BackColor = SystemColors.Menu;
            DoubleBuffered = true;
            SetStyle(ControlStyles.Selectable, false);
            Visible = false;
            _moreColors = new Button
            {
                Text = "More Colors...",
                Location = new Point(Gap, 2 * Gap + rows * Cell),
                Size = new Size(Columns * Cell, 24)
            };
            _moreColors.Click += MoreColors_Click;
            Controls.Add(_moreColors);
            // With the button's Bottom at 122, this gives 154 by 128, which is 2 pixels more than
            // the content plus margins in each direction.
            Size = new Size(Columns * Cell + 2 * Gap + 2, _moreColors.Bottom + Gap + 2);
            // Leave fires when focus moves out of the picker, so clicking elsewhere on the form
            // hides it.
            Leave += (s, e) => Hide();
        }

        /// <summary>Shows the picker on parent's form at location (parent coordinates).</summary>
        public void Show(Control parent, Point location)
        {
            Form form = parent.FindForm();
            form.Controls.Add(this);
            // The point goes from parent coordinates to screen coordinates and then into the
            // form's client coordinates.
            Location = form.PointToClient(parent.PointToScreen(location));
            // Near the foot of the form the picker moves up, so that all of it shows.
            Top = Math.Min(Top, form.ClientSize.Height - Height);
            // Puts the picker at the top of the form's z-order, so sibling controls are drawn
            // under it.
            BringToFront();
            Visible = true;
            Focus();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            for (int i = 0; i < Palette.Length; i++)
            {
                Rectangle r = CellRectangle(i);
                using (var brush = new SolidBrush(Palette[i]))
                    e.Graphics.FillRectangle(brush, r.X + 2, r.Y + 2, r.Width - 4, r.Height - 4);
                // Colours are compared by ToArgb because Color equality also checks the colour's
                // name, so a named colour would not match the same FromArgb value.
                e.Graphics.DrawRectangle(Palette[i].ToArgb() == Color.ToArgb() ? Pens.Black : SystemPens.ControlDark,
                    r.X + 1, r.Y + 1, r.Width - 3, r.Height - 3);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            for (int i = 0; i < Palette.Length; i++)
            {
                // Rectangle.Contains leaves out the right and bottom edges, so each point falls in
                // at most one cell. Clicks between cells or outside the grid pick nothing.
                if (CellRectangle(i).Contains(e.Location))
                {
                    Pick(Palette[i]);
                    return;
                }
            }
        }

        private void MoreColors_Click(object sender, EventArgs e)
        {
            using (var dlg = new ColorDialog { Color = Color, FullOpen = true })
            {
                // Cancelling the dialog hides the picker without raising SelectedColorChanged.
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    Pick(dlg.Color);
                else
                    Hide();
            }
        }

        private void Pick(Color color)
        {
            Color = color;
            Hide();
            // Color is set and the picker hidden before the event is raised, so handlers read the
            // new value. The event is raised even when the colour picked is the current one.
            SelectedColorChanged?.Invoke(this, EventArgs.Empty);
        }

        private static Rectangle CellRectangle(int index)
        {
            // For example, index 10 is in column 2 and row 1, which gives x = 4 + 36 = 40 and y =
            // 4 + 18 = 22.
            return new Rectangle(Gap + (index % Columns) * Cell, Gap + (index / Columns) * Cell, Cell, Cell);
        }
    }
}
