/*
 * Shows one file's name, folder, size and modification time, and opens the file through the shell.
 * Navigation, refresh and adding are requests: the panel raises Next, Previous or Refill and
 * leaves the tree work to its owner, which calls SelectDocument for the file it lands on. Add
 * copies a chosen file into the project's Documents folder before asking for a refill.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LANTALOR.Net.Utilities;
using LANTALOR.Net.Utilities.Resources;

namespace DALSALIA
{
    /// <summary>
    /// Info panel of a document of the project's Documents folder: its details, opening it with
    /// the program the desktop gives its kind, stepping through the documents and adding one.
    /// </summary>
    public class DocumentPanel : InfoPanelBase
    {
        /// <summary>
        /// These are requests for the owner. Refill follows both Refresh and a completed Add.
        /// </summary>
        public enum Action { Next, Previous, Refill }

        public delegate void ActionHandler(Action action);
        public event ActionHandler Action_Event;

        private string _filePath;
        private readonly Label _lblName;
        private readonly Label _lblDetails;
        private readonly Button _btnOpen;

        public DocumentPanel()
        {
            _lblName = new Label { Location = new Point(12, 12), AutoSize = true, Font = new Font(Font, FontStyle.Bold) };
            _lblDetails = new Label { Location = new Point(12, 40), Size = new Size(500, 60) };
            _btnOpen = new Button { Text = "Open", Location = new Point(12, 108), Size = new Size(90, 26), Enabled = false };
            Button btnPrev = new Button { Text = "<", Location = new Point(108, 108), Size = new Size(40, 26) };
            Button btnNext = new Button { Text = ">", Location = new Point(152, 108), Size = new Size(40, 26) };
            Button btnAdd = new Button { Text = "Add...", Location = new Point(200, 108), Size = new Size(90, 26) };
            Button btnRefresh = new Button { Text = "Refresh", Location = new Point(296, 108), Size = new Size(90, 26) };
            // _filePath is read when the button is clicked, so Open uses whatever SelectDocument
            // set last.
            _btnOpen.Click += (s, e) => OpenDocument(_filePath);
            btnPrev.Click += (s, e) => Action_Event?.Invoke(Action.Previous);
            btnNext.Click += (s, e) => Action_Event?.Invoke(Action.Next);
            btnAdd.Click += BtnAdd_Click;
            btnRefresh.Click += (s, e) => Action_Event?.Invoke(Action.Refill);
            Controls.AddRange(new Control[] { _lblName, _lblDetails, _btnOpen, btnPrev, btnNext, btnAdd, btnRefresh });
        }

        public void SelectDocument(string filePath)
        {
            _filePath = filePath;
            // FileInfo does not require the file to exist. A file removed since the tree was
            // filled gets a message and a disabled Open button.
            FileInfo fi = new FileInfo(filePath);
            _lblName.Text = fi.Name;
            _lblDetails.Text = fi.Exists
                ? string.Format("Folder: {0}\nSize: {1} bytes\nModified: {2}", fi.DirectoryName, fi.Length, fi.LastWriteTime)
                : "The file no longer exists.";
            _btnOpen.Enabled = fi.Exists;
        }

        public void OpenDocument(string filePath)
        {
            try
            {
                // A bare path is handed to the shell, which chooses the program from the file's
                // type.
                Process.Start(filePath);
            }
            catch (Exception exc)
            {
                // Any failure, such as a missing file or no associated program, is shown in a
                // message box rather than thrown.
                MessageBox.Show(exc.Message, "Open Document", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>Copies a file into the Documents folder.</summary>
        private void BtnAdd_Click(object sender, EventArgs e)
        {
            if (Project == null) return;
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                if (dlg.ShowDialog() != DialogResult.OK) return;
                string docDir = Path.Combine(Project.ProjInfo.ProjectDir, Project_Resources.Directory_Documents);
                // Creates the folder if it is missing; an existing folder is left as it is.
                Directory.CreateDirectory(docDir);
                // With overwrite set to true, the copy replaces any document of the same name.
                File.Copy(dlg.FileName, Path.Combine(docDir, Path.GetFileName(dlg.FileName)), true);
            }
            // Refill is raised only after a file was copied, because cancelling the dialog returns
            // earlier.
            Action_Event?.Invoke(Action.Refill);
        }
    }
}
