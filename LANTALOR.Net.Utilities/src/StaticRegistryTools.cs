/*
 * Offers registry-backed settings through a static API, with the key path prefix shared
 * process-wide through Root. Each call opens HKEY_CURRENT_USER\Software for writing and creates
 * Root plus section when missing, so Root must be set before the first call. Form bounds and state
 * go to a Form sub-key of the given section. Control values are written and read back by walking
 * the control tree recursively.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace LANTALOR.Net.Utilities
{
    public class StaticRegistryTools
    {
        #region Members

        /// <summary>
        /// Joined to section without a separator, so it must end with a backslash: Root "App\" and
        /// section "Main" give Software\App\Main.
        /// </summary>
        public static string Root;
        #endregion

        #region Methods

        public static void SaveSetting(string section, string name, object value)
        {
            RegistryKey root = Registry.CurrentUser.OpenSubKey("Software", true);
            RegistryKey key = root?.CreateSubKey(Root + section);

            key?.SetValue(name, value);
        }

        public static object GetSetting(string section, string name, object defaultValue)
        {
            RegistryKey root = Registry.CurrentUser.OpenSubKey("Software", true);
            RegistryKey key = root?.CreateSubKey(Root + section);

            // Returns defaultValue when the value is missing, or null when Software could not be
            // opened.
            return key?.GetValue(name, defaultValue);
        }

        public static void DeleteSetting(string app_name, string name)
        {
            RegistryKey root = Registry.CurrentUser.OpenSubKey("Software", true);
            // app_name is used as given under Software, without the Root prefix the other methods
            // add.
            RegistryKey key = root?.CreateSubKey(app_name);
            // DeleteValue throws when the value does not exist; that and any other exception are
            // swallowed, so the call does nothing.
            try{key?.DeleteValue(name);}
            catch {}
        }

        public static void LoadFormSettings(string section, Form frm)
        {
            // Form data lives in a Form sub-key of section, under plain value names.
            string name = section + "\\Form";
            frm.SetBounds((int)GetSetting(name, "Left", frm.Left), (int)GetSetting(name, "Top", frm.Top), (int)GetSetting(name, "Width", frm.Width), (int)GetSetting(name, "Height", frm.Height));
            frm.WindowState = (FormWindowState)GetSetting(name, "WindowState", frm.WindowState);
        }

        public static void LoadFormSettings(string section, Form frm, int height, int width)
        {
            string name = section + "\\Form";
            // width and height are the defaults for a first run with nothing saved; they arrive
            // height first, but SetBounds takes width before height.
            frm.SetBounds((int)GetSetting(name, "Left", frm.Left), (int)GetSetting(name, "Top", frm.Top), (int)GetSetting(name, "Width", width), (int)GetSetting(name, "Height", height));
            // State is applied after the bounds, so restoring from maximized uses the saved
            // rectangle.
            frm.WindowState = (FormWindowState)GetSetting(name, "WindowState", frm.WindowState);
        }

        public static void SaveFormSettings(string section, Form frm)
        {
            string name = section + "\\Form";
            // Saved as an int so the load cast unboxes it to FormWindowState.
            SaveSetting(name, "WindowState", (int)frm.WindowState);
            if (frm.WindowState == FormWindowState.Normal)
            {
                SaveSetting(name, "Left", frm.Left);
                SaveSetting(name, "Top", frm.Top);
                SaveSetting(name, "Width", frm.Width);
                SaveSetting(name, "Height", frm.Height);
            }
            else
            {
                // RestoreBounds keeps the normal-state rectangle while the form is minimized or
                // maximized.
                SaveSetting(name, "Left", frm.RestoreBounds.Left);
                SaveSetting(name, "Top", frm.RestoreBounds.Top);
                SaveSetting(name, "Width", frm.RestoreBounds.Width);
                SaveSetting(name, "Height", frm.RestoreBounds.Height);
            }
        }

        /// <summary>
        /// Recurses into containers. Names are matched by exact type name, so subclasses are
        /// skipped.
        /// </summary>
        public static void LoadChildSettings(string app_name, Control parent)
        {
            // Values go in section app_name itself, not its Form sub-key. Control names are the
            // value names, so duplicates in the tree share one value.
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
                        // Booleans round-trip as "True" or "False" text.
                        cb.Checked = Boolean.Parse(GetSetting(app_name, ctrl.Name, cb.Checked.ToString()).ToString());
                        break;

                    case "RadioButton":
                        RadioButton rb = ctrl as RadioButton;
                        rb.Checked = Boolean.Parse(GetSetting(app_name, ctrl.Name, rb.Checked.ToString()).ToString());
                        break;

                    case "VScrollBar":
                        VScrollBar vb = ctrl as VScrollBar;
                        // A saved value outside the scroll bar's range throws
                        // ArgumentOutOfRangeException.
                        vb.Value = ((int)GetSetting(app_name, ctrl.Name, vb.Value));
                        break;

                    case "HScrollBar":
                        HScrollBar hb = ctrl as HScrollBar;
                        hb.Value = ((int)GetSetting(app_name, ctrl.Name, hb.Value));
                        break;

                    case "NumericUpDown":
                        NumericUpDown nu = ctrl as NumericUpDown;
                        // Stored by the registry as ToString text and parsed back under the
                        // current culture.
                        nu.Value = Decimal.Parse(GetSetting(app_name, ctrl.Name, nu.Value).ToString());
                        break;
                }

                // Children of matched controls are visited too.
                LoadChildSettings(app_name, ctrl);
            }
        }

        public static void SaveChildSettings(string app_name, Control parent)
        {
            foreach (Control ctrl in parent.Controls)
            {
                switch (ctrl.GetType().Name)
                {
                    case "TextBox":
                    case "ListBox":
                    case "ComboBox":
                        // The Text of these three controls is saved as a string value.
                        SaveSetting(app_name, ctrl.Name, ctrl.Text);
                        break;

                    case "CheckBox":
                        CheckBox cb = ctrl as CheckBox;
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
                        // A decimal is stored as its ToString text, which LoadChildSettings parses
                        // back.
                        SaveSetting(app_name, ctrl.Name, nu.Value);
                        break;
                }

                // Same traversal as the load, so every value written here is read back.
                SaveChildSettings(app_name, ctrl);
            }
        }

        #endregion
    }
}
