/*
 * Loads product limits such as row, column and block counts from an encrypted configuration file
 * when constructed, and exposes them as read-only properties. The file text is split on the
 * literal "999", and segments 1 through 7 are each passed through Encryption.Decrypt and converted
 * to integers. If the file cannot be opened, a message box is shown, FatalError is set and every
 * limit stays zero. In designer mode no file is read and the limits also stay zero.
 * SavePreferences encrypts the same values and joins them with the same delimiter.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;

namespace LANTALOR.Net.Utilities
{
    public class ProductPreferences
    {
        #region Constants

        /// <summary>
        /// Fixed limits that do not come from the configuration file.
        /// </summary>
        public const int MinNumDataItems =    0;
        public const int MaxNumDataItems =    65535;
        public const int MaxNumTimers =       4096;
        public const int MinNumCOMs =         1;
        public const int MaxNumCOMs =         255;
        public const int MinNumCols =         5;

        #endregion

        #region Properties

        public int MinNumberCols { get {return MinNumCols; } }
        public bool FatalError { get; private set; }
        /// <summary>
        /// With the zero limits left after a failed or designer-mode load, both index bounds become
        /// -1.
        /// </summary>
        public int MaxRowIndex => MaxNumberRows - 1;
        public int MaxColIndex => MaxNumberCols - 1;

        #endregion

        #region Configuration Info

        public int MaxNumberRows { get; }
        public int MaxNumberCols { get; }
        public int MaxBlocksPerProject { get; }
        public int MaxBlocksPerChart { get; }
        public int MaxNumberFlowcharts { get; }
        public int BlockSeed { get; }
        public int BlockIncrement { get; }

        #endregion

        #region Constructor

        public ProductPreferences(string path)
        {
            // Every limit starts at zero so each early return leaves a defined state.
            FatalError = false;
            MaxNumberRows = 0;
            MaxNumberCols = 0;
            MaxBlocksPerProject = 0;
            MaxBlocksPerChart = 0;
            MaxNumberFlowcharts = 0;
            BlockSeed = 0;
            BlockIncrement = 0;

            // In the forms designer the file is not read and no error is raised.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) return;
            StreamReader reader;
            // path is joined without a separator, so it must already end with one.
            try { reader = new StreamReader(path + "Support\\Product.cfg"); }
            catch
            {
                MessageBox.Show(UIResources.Error_NoProductConfig, UIResources.MsgBox_Preferences, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                FatalError = true;
                return;
            }
            string All = reader.ReadToEnd();
            reader.Close();
            // Empty segments are dropped and index 0 is never read. Fewer than eight segments
            // throws IndexOutOfRangeException, and a decrypted value that is not an integer throws
            // FormatException.
            string[] strs = All.Split(new string[] { "999" }, StringSplitOptions.RemoveEmptyEntries);
            MaxNumberRows = Convert.ToInt32(Encryption.Decrypt(strs[1]));
            MaxNumberCols = Convert.ToInt32(Encryption.Decrypt(strs[2]));
            MaxBlocksPerProject = Convert.ToInt32(Encryption.Decrypt(strs[3]));
            MaxBlocksPerChart = Convert.ToInt32(Encryption.Decrypt(strs[4]));
            MaxNumberFlowcharts = Convert.ToInt32(Encryption.Decrypt(strs[5]));
            BlockSeed = Convert.ToInt32(Encryption.Decrypt(strs[6]));
            BlockIncrement = Convert.ToInt32(Encryption.Decrypt(strs[7]));
        }

        #endregion

        #region Methods

        private void SavePreferences(string path)
        {
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) return;
            StreamWriter writer;
            // Slot 0 stays null and concatenates as empty, so the written text begins with the
            // delimiter.
            string[] strs = new string[8];
            strs[1] = Encryption.Encrypt(MaxNumberRows.ToString());
            strs[2] = Encryption.Encrypt(MaxNumberCols.ToString());
            strs[3] = Encryption.Encrypt(MaxBlocksPerProject.ToString());
            strs[4] = Encryption.Encrypt(MaxBlocksPerChart.ToString());
            strs[5] = Encryption.Encrypt(MaxNumberFlowcharts.ToString());
            strs[6] = Encryption.Encrypt(BlockSeed.ToString());
            strs[7] = Encryption.Encrypt(BlockIncrement.ToString());
            // Here the separator is added by the code, and the file goes directly under path with
            // a different name from the one the constructor reads.
            try { writer = new StreamWriter(path + Path.DirectorySeparatorChar + "New_Product.cfg"); }
            catch
            {
                MessageBox.Show(UIResources.Error_NoProductConfig, UIResources.MsgBox_ProductConfiguration, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                FatalError = true;
                return;
            }

            string AllStr = strs[0] + "999" + strs[1] + "999" + strs[2] + "999" + strs[3] + "999" + strs[4] + "999" + strs[5] + "999" + strs[6] + "999" + strs[7];
            writer.Write(AllStr);
            writer.Close();
        }

        #endregion
    }
}
