// Stand-in for IOView.exe, the I/O-map and data-item tool of the product, which is not in the
// repository. The Project Center starts it (the explorer's IOView tool, the toolbar's IO View
// button) with the project's .tio file; this stand-in edits the IOView exchange file <name>.iov
// beside it, which the next Project build reads: a line per item with status, OID in the old 32-bit
// form (hex), RTID (hex), logical index, tag name and I/O address. It lists the items, adds one
// (status New), changes an item's I/O address (Modified) and removes one (Delete); Save writes the
// file while it holds the named mutex that CProject takes around the file (Mono keeps a named mutex
// within one process, so there it does not hold the IDE off).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using LANTALOR.Net.Utilities;

namespace IOViewStandIn
{
    static class IOViewProgram
    {
        // The kinds an item can be added as (a Timer or Comm is a structure, the kind its root type).
        static readonly DataItemType[] Types = { DataItemType.Input, DataItemType.Output, DataItemType.Flag, DataItemType.Number, DataItemType.Float, DataItemType.Byte,
            DataItemType.String, DataItemType.Timer, DataItemType.Counter, DataItemType.Register, DataItemType.Comm, DataItemType.Axis };

        static readonly List<string[]> _lines = new List<string[]>();
        static ListView _list;

        static IOVItemStatus Status(string[] fields) => byte.TryParse(fields[0], out byte b) ? (IOVItemStatus)b : IOVItemStatus.None;
        static COID Oid(string[] fields) => new COID(Convert.ToUInt32(fields[1], 16));

        [STAThread]
        static void Main(string[] args)
        {
            string iovPath = Path.ChangeExtension(args.Length > 0 ? args[0] : "", ".iov");
            if (File.Exists(iovPath))
                _lines.AddRange(File.ReadAllLines(iovPath).Select(l => l.Split(',')).Where(f => f.Length == 6));

            Form form = new Form { Text = "IOView (stand-in) - " + iovPath, ClientSize = new Size(640, 400), StartPosition = FormStartPosition.CenterScreen };
            _list = new ListView { View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false, Location = new Point(12, 12), Size = new Size(616, 270) };
            foreach (string header in new[] { "Status", "Type", "Index", "Tag name", "I/O address" })
                _list.Columns.Add(header, header == "Tag name" || header == "I/O address" ? 180 : 80);
            ComboBox type = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(12, 312), Size = new Size(120, 24) };
            type.Items.AddRange(Types.Cast<object>().ToArray());
            type.SelectedIndex = 0;
            TextBox tag = new TextBox { Location = new Point(142, 312), Size = new Size(200, 24) };
            TextBox address = new TextBox { Location = new Point(352, 312), Size = new Size(200, 24) };
            form.Controls.AddRange(new Control[] { _list, type, tag, address,
                new Label { Text = "Type", Location = new Point(12, 292), AutoSize = true },
                new Label { Text = "Tag name", Location = new Point(142, 292), AutoSize = true },
                new Label { Text = "I/O address", Location = new Point(352, 292), AutoSize = true } });
            _list.SelectedIndexChanged += (s, e) => { if (_list.SelectedIndices.Count > 0) address.Text = _lines[_list.SelectedIndices[0]][5]; };

            AddButton(form, "Add", 12, () =>
            {
                string name = tag.Text.Trim();
                if (name.Length == 0 || name.Contains(",") || address.Text.Contains(","))
                    MessageBox.Show("Enter a tag name; neither the tag name nor the I/O address may hold a comma.", form.Text);
                else if (_lines.Any(f => Status(f) != IOVItemStatus.Delete && string.Equals(f[4], name, StringComparison.OrdinalIgnoreCase)))
                    MessageBox.Show("The tag name " + name + " is already used.", form.Text);
                else
                {
                    var diType = (DataItemType)type.SelectedItem;
                    int index = 1 + _lines.Where(f => Oid(f).RootType == diType).Select(f => int.Parse(f[3])).DefaultIfEmpty(0).Max();
                    _lines.Add(new[] { ((int)IOVItemStatus.New).ToString(), $"{new COID(k.DIType2OID[diType].BaseType, diType, (uint)index).GetOldOIDValue():x8}", $"{0:x8}", $"{index,4}", name, address.Text });
                    tag.Text = "";
                }
            });
            AddButton(form, "Change Address", 112, () =>
            {
                if (_list.SelectedIndices.Count == 0) return;
                if (address.Text.Contains(",")) { MessageBox.Show("An I/O address may not hold a comma.", form.Text); return; }
                string[] fields = _lines[_list.SelectedIndices[0]];
                fields[5] = address.Text;
                if (Status(fields) == IOVItemStatus.None)
                    fields[0] = ((int)IOVItemStatus.Modified).ToString();
            });
            AddButton(form, "Delete", 242, () =>
            {
                if (_list.SelectedIndices.Count == 0) return;
                int i = _list.SelectedIndices[0];
                // An item added since the last build is not in the project yet: it just goes.
                if (Status(_lines[i]) == IOVItemStatus.New)
                    _lines.RemoveAt(i);
                else
                    _lines[i][0] = ((int)IOVItemStatus.Delete).ToString();
            });
            AddButton(form, "Save", 342, () =>
            {
                using (var mutex = new Mutex(false, "IOViewMutex"))
                {
                    mutex.WaitOne();
                    File.WriteAllLines(iovPath, _lines.Select(f => string.Join(",", f)));
                    mutex.ReleaseMutex();
                }
            });
            Button close = new Button { Text = "Close", Location = new Point(538, 356), Size = new Size(90, 28) };
            close.Click += (s, e) => form.Close();
            form.Controls.Add(close);
            Fill();
            Application.Run(form);
        }

        static void AddButton(Form form, string text, int x, Action click)
        {
            Button button = new Button { Text = text, Location = new Point(x, 356), Size = new Size(text.Length > 6 ? 120 : 90, 28) };
            button.Click += (s, e) => { click(); Fill(); };
            form.Controls.Add(button);
        }

        static void Fill()
        {
            _list.Items.Clear();
            foreach (string[] f in _lines)
                _list.Items.Add(new ListViewItem(new[] { Status(f).ToString(), Oid(f).RootType.ToString(), f[3].Trim(), f[4], f[5] }));
        }
    }
}
