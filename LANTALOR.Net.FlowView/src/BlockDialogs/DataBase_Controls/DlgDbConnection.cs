/*
 * Lets the user pick a database provider type and edit its connection properties, then writes them
 * back into the DbProvider passed in. Each change in the combo box rebuilds one label and text box
 * per property in the panel and records the boxes in _fields, keyed by property ID. OK reads
 * _fields, so it saves exactly the rows currently shown. The combo items and _types are filled
 * from the same key list, so a combo index is also an index into _types.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace LANTALOR.Net.FlowView.BlockDialogs.DataBase_Controls
{
    /// <summary>
    /// Chooses the SQL block's database: the provider and its connection properties (server,
    /// port, database, DSN, user, password, as the provider's PropertyOrder lists them). OK writes
    /// them into the DbProvider given to the constructor; Cancel leaves it unchanged.
    /// </summary>
    public class DlgDbConnection : Form
    {
        private readonly DbProvider _provider;
        private readonly ComboBox cbxProvider;
        private readonly Panel panelProperties;
        private readonly Button btnOK;
        private readonly Button btnCancel;
        private readonly List<DbProvider.ProviderType> _types;
        private readonly Dictionary<DbProvider.PropertyID, TextBox> _fields = new Dictionary<DbProvider.PropertyID, TextBox>();

        public DlgDbConnection(DbProvider provider)
        {
            _provider = provider;
            _types = DbProvider.Provider2Desc.Keys.ToList();

            Text = "Database Connection";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 270);

            var lblProvider = new Label { Text = "Provider", Location = new Point(12, 15), AutoSize = true };
            cbxProvider = new ComboBox { Name = "cbxProvider", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(120, 12), Width = 288 };
            foreach (var type in _types)
                cbxProvider.Items.Add(DbProvider.Provider2Desc[type]);
            panelProperties = new Panel { Location = new Point(0, 44), Size = new Size(420, 180) };
            btnOK = new Button { Name = "btnOK", Text = "OK", Location = new Point(252, 232), Size = new Size(75, 26) };
            btnCancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(333, 232), Size = new Size(75, 26) };
            Controls.AddRange(new Control[] { lblProvider, cbxProvider, panelProperties, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;

            btnOK.Click += BtnOK_Click;
            // The handler is attached before SelectedIndex is set, so selecting the provider's
            // current type builds its rows.
            cbxProvider.SelectedIndexChanged += (s, e) => ShowProperties(SelectedType);
            cbxProvider.SelectedIndex = _types.IndexOf(_provider.Type);
            // When the provider's type isn't in the list, the index stays -1 and no change event
            // fires, so the panel is set to the None state directly.
            if (cbxProvider.SelectedIndex < 0)
                ShowProperties(DbProvider.ProviderType.None);
        }

        private DbProvider.ProviderType SelectedType =>
            cbxProvider.SelectedIndex < 0 ? DbProvider.ProviderType.None : _types[cbxProvider.SelectedIndex];

        /// <summary>
        /// One row per property of the provider type: the current values for the provider's own
        /// type, the type's defaults for another.
        /// </summary>
        private void ShowProperties(DbProvider.ProviderType type)
        {
            panelProperties.Controls.Clear();
            _fields.Clear();
            if (type == DbProvider.ProviderType.None)
                return;

            // Switching away and back to the provider's own type shows its saved values again, and
            // edits typed earlier are lost. Any other type shows a fresh DbProvider's values.
            DbProvider source = type == _provider.Type ? _provider : new DbProvider(type);
            int y = 4;
            // Provider is chosen through the combo box, so it gets no text box.
            foreach (var id in source.PropertyOrder.Where(p => p != DbProvider.PropertyID.Provider))
            {
                var label = new Label { Text = DbProvider.PropertyId2Name[id], Location = new Point(12, y + 3), AutoSize = true };
                var box = new TextBox { Name = "txt" + id, Text = source.GetProperty(id), Location = new Point(120, y), Width = 288 };
                box.UseSystemPasswordChar = id == DbProvider.PropertyID.Password || id == DbProvider.PropertyID.Pwd;
                panelProperties.Controls.Add(label);
                panelProperties.Controls.Add(box);
                _fields.Add(id, box);
                // Rows are 28 pixels apart starting at y = 4, so a sixth row starts at 144 in the
                // 180-pixel panel.
                y += 28;
            }
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            var type = SelectedType;
            if (type != DbProvider.ProviderType.None)
            {
                // The type is changed first, so SetProperty runs on a provider that already has
                // the selected type.
                if (type != _provider.Type)
                    _provider.ChangeType(type);
                foreach (var field in _fields)
                    _provider.SetProperty(field.Key, field.Value.Text.Trim());
            }
            // btnOK has no DialogResult of its own, so it is set here. With None selected, the
            // provider is left untouched but OK is still returned.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
