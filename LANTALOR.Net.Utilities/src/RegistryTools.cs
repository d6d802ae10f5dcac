/*
 * Stores and restores settings under HKEY_CURRENT_USER\Software, below a root key name given to
 * the constructor and optionally a section sub-key. Every read and write opens Software for
 * writing and calls CreateSubKey, so even a read creates the key path when it is missing. If
 * Software cannot be opened, reads return null and writes do nothing. The form and control helpers
 * build on SaveSetting and GetSetting. Ints are written as registry numbers, and booleans and
 * decimals as text, which the load methods cast or parse back.
 */
using System.Windows.Forms;
using Microsoft.Win32;

namespace LANTALOR.Net.Utilities
{
    public class RegistryTools
    {
        #region Members

        /// <summary>
        /// Key name below Software; sections are nested under it after a backslash.
        /// </summary>
        private string _root;

        #endregion

        #region Constructor

        public RegistryTools(string root)
        {
            _root = root;
        }

        #endregion

        #region Methods

        public void SaveSetting(string name, object value)
        {
            RegistryKey root = Registry.CurrentUser.OpenSubKey("Software", true);
            // CreateSubKey opens the key when it exists and creates it otherwise.
            RegistryKey key = root?.CreateSubKey(_root);

            key?.SetValue(name, value);
        }

        public object GetSetting(string name, object defaultValue)
        {
            RegistryKey root = Registry.CurrentUser.OpenSubKey("Software", true);
            RegistryKey key = root?.CreateSubKey(_root);

            // Returns defaultValue when the value is missing, or null when Software could not be
            // opened.
            return key?.GetValue(name, defaultValue);
        }

        public void SaveSetting(string section, string name, object value)
        {
            RegistryKey root = Registry.CurrentUser.OpenSubKey("Software", true);
            RegistryKey key = root?.CreateSubKey(_root + "\\" + section);

            key?.SetValue(name, value);
        }

        public object GetSetting(string section, string name, object defaultValue)
        {
            RegistryKey root = Registry.CurrentUser.OpenSubKey("Software", true);
            RegistryKey key = root?.CreateSubKey(_root + "\\" + section);

            return key?.GetValue(name, defaultValue);
        }

        public void DeleteSetting(string section, string name)
        {
            RegistryKey root = Registry.CurrentUser.OpenSubKey("Software", true);
            RegistryKey key = root?.CreateSubKey(_root + "\\" + section);

            //Verify that the key exists
            if (key?.GetValue(name, "xxx") as string != "xxx") key?.DeleteValue(name);
        }

        public void LoadFormSettings(string section, Form frm)
        {
            // The int casts expect the numbers written by SaveFormSettings. The defaults are the
            // current bounds, so a first load leaves the form unchanged.
            frm.SetBounds((int)GetSetting(section, "FormLeft", frm.Left), (int)GetSetting(section, "FormTop", frm.Top), (int)GetSetting(section, "FormWidth", frm.Width), (int)GetSetting(section, "FormHeight", frm.Height));
            // Bounds are applied before the state, so a form later restored from maximized returns
            // to the saved rectangle. The stored int unboxes directly to the enum.
            frm.WindowState = (FormWindowState)GetSetting(section, "FormWindowState", frm.WindowState);
        }

        public void SaveFormSettings(string section, Form frm)
        {
            // Stored as an int so LoadFormSettings can cast it back.
            SaveSetting(section, "FormWindowState", (int)frm.WindowState);

            if (frm.WindowState == FormWindowState.Normal)
            {
                SaveSetting(section, "FormLeft", frm.Left);
                SaveSetting(section, "FormTop", frm.Top);
                SaveSetting(section, "FormWidth", frm.Width);
                SaveSetting(section, "FormHeight", frm.Height);
            }
            else
            {
                // While minimized or maximized, RestoreBounds gives the normal-state rectangle, so
                // the maximized size is never saved.
                SaveSetting(section, "FormLeft", frm.RestoreBounds.Left);
                SaveSetting(section, "FormTop", frm.RestoreBounds.Top);
                SaveSetting(section, "FormWidth", frm.RestoreBounds.Width);
                SaveSetting(section, "FormHeight", frm.RestoreBounds.Height);
            }
        }

        /// <summary>
        /// Recurses into containers. Values come from the same section that SaveChildSettings
        /// writes to.
        /// </summary>
        public void LoadChildSettings(string app_name, Control parent)
        {
            // Matching uses the exact type name, so subclasses of these controls fall through and
            // only have their children visited.
            foreach (Control ctrl in parent.Controls)
            {
                switch (ctrl.GetType().Name)
                {
                    case "TextBox":
                    case "ListBox":
                    case "ComboBox":
                        ctrl.Text = GetSetting(app_name, ctrl.Name, ctrl.Text).ToString();
                        break;

                    case "CheckBox":
                        CheckBox cb = ctrl as CheckBox;
                        // Read back from "True" or "False" text with bool.Parse; the default is
                        // the current state as text.
                        cb.Checked = bool.Parse(GetSetting(app_name, ctrl.Name, cb.Checked.ToString()).ToString());
                        break;

                    case "RadioButton":
                        RadioButton rb = ctrl as RadioButton;
                        rb.Checked = bool.Parse(GetSetting(app_name, ctrl.Name, rb.Checked.ToString()).ToString());
                        break;

                    case "VScrollBar":
                        VScrollBar vb = ctrl as VScrollBar;
                        // A stored value outside the scroll bar's Minimum to Maximum range throws
                        // ArgumentOutOfRangeException.
                        vb.Value = (int)GetSetting(app_name, ctrl.Name, vb.Value);
                        break;

                    case "HScrollBar":
                        HScrollBar hb = ctrl as HScrollBar;
                        hb.Value = (int)GetSetting(app_name, ctrl.Name, hb.Value);
                        break;

                    case "NumericUpDown":
                        NumericUpDown nu = ctrl as NumericUpDown;
                        // The decimal was saved as text, and both ToString and decimal.Parse use
                        // the current culture.
                        nu.Value = decimal.Parse(GetSetting(app_name, ctrl.Name, nu.Value).ToString());
                        break;
                }

                // Every child is recursed into, matched or not. Controls with the same Name
                // anywhere in the tree share one registry value.
                LoadChildSettings(app_name, ctrl);
            }
        }

        public void SaveChildSettings(string app_name, Control parent)
        {
            foreach (Control ctrl in parent.Controls)
            {
                switch (ctrl.GetType().Name)
                {
                    case "TextBox":
                    case "ListBox":
                    case "ComboBox":
                        // Value names are the control names, so each name must be unique in the
                        // tree for its control to keep its own value.
                        SaveSetting(app_name, ctrl.Name, ctrl.Text);
                        break;

                    case "CheckBox":
                        CheckBox cb = ctrl as CheckBox;
                        // Booleans are saved as text for LoadChildSettings to parse.
                        SaveSetting(app_name, ctrl.Name, cb.Checked.ToString());
                        break;

                    case "RadioButton":
                        RadioButton rb = ctrl as RadioButton;
                        SaveSetting(app_name, ctrl.Name, rb.Checked.ToString());
                        break;

                    case "VScrollBar":
                        VScrollBar vb = ctrl as VScrollBar;
                        SaveSetting(app_name, ctrl.Name, vb.Value);
                        break;

                    case "HScrollBar":
                        HScrollBar hb = ctrl as HScrollBar;
                        SaveSetting(app_name, ctrl.Name, hb.Value);
                        break;

                    case "NumericUpDown":
                        NumericUpDown nu = ctrl as NumericUpDown;
                        // A decimal is neither an int nor a string, so the registry stores its
                        // ToString text.
                        SaveSetting(app_name, ctrl.Name, nu.Value);
                        break;
                }

                // Follows the same traversal as LoadChildSettings, so every value written here is
                // the one read back.
                SaveChildSettings(app_name, ctrl);
            }
        }

        #endregion
    }
}
