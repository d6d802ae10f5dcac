/*
 * Collects a project name and a parent folder, and on Create works out the project folder and its
 * .lantalor file path, which the caller reads from the public fields after DialogResult.OK. The
 * constructor sets the captions for the chosen mode and fills the location from the saved
 * ProjectsDirectory setting. The two TextChanged handlers keep Create enabled only while both
 * boxes hold text. BtnCreate_Click re-reads both boxes, refuses a project folder that already
 * exists, then checks the folder and the name in that order before closing with OK.
 */
using LANTALOR.Net.FlowView.BlockDialogs.Common_Controls;
using LANTALOR.Net.Utilities;
using System;
using System.IO;
using System.Windows.Forms;

namespace DALSALIA
{
	public class NewProjectDialog : Form
	{
		/// <summary>
		/// Read only by the constructor's switch, to choose the window title, button caption and
		/// note text.
		/// </summary>
		public enum Mode
		{
			New,
			SaveAs
		}

		#region Member Variables
		/// <summary>
		/// Results for the caller, set in BtnCreate_Click: ProjectDir is RootDir joined with the
		/// name, and ProjectPath is the .lantalor file inside it.
		/// </summary>
		public string ProjectDir;
		public string RootDir;
		public string ProjectPath;
		/// <summary>
		/// Starts as None and changes only through the checkbox handler.
		/// </summary>
		public eProjFlags HmiFlag;

		//------------------------------------------------------------
		private Mode _mode;
		//------------------------------------------------------------
		private RegistryTools _registryTools;
		//------------------------------------------------------------

		#endregion
		#region Properties

		public string ProjectName
		{
			// Reads and writes the text box directly, so the value is exactly what was typed and
			// is not trimmed.
			get { return tbProjectName.Text; }
			set { tbProjectName.Text = value; }
		}
		//------------------------------------------------------------
		#endregion

		public NewProjectDialog(Mode mode, RegistryTools registryTools)
		{
			InitializeComponent();
			_mode = mode;
			_registryTools = registryTools;
			HmiFlag = eProjFlags.None;

			switch (_mode)
			{
				case Mode.New:
					Text = @"New Project";
					btnCreate.Text = @"Create";
					lblNote.Text = Properties.Resources.ProjectNewNote;
					break;

				case Mode.SaveAs:
					Text = @"Project SaveAs";
					btnCreate.Text = @"SaveAs";
					lblNote.Text = Properties.Resources.ProjectSaveAsNote;
					break;
			}

			// The saved projects folder becomes the starting location, or an empty string if no
			// setting is stored.
			RootDir = (string)_registryTools.GetSetting(@"ProjectCenter\Options", "ProjectsDirectory", "");
			tbLocation.Text = RootDir;
		}

		private void TbProjectName_TextChanged(object sender, EventArgs e)
		{
			// Only emptiness is tested here, so text made only of spaces still enables Create and
			// is left to the checks run on click.
			btnCreate.Enabled = (tbProjectName.Text != "") && (tbLocation.Text != "");
		}

		private void TbLocation_TextChanged(object sender, EventArgs e)
		{
			btnCreate.Enabled = (tbProjectName.Text != "") && (tbLocation.Text != "");
		}


		private void BtnBrowse_Click(object sender, EventArgs e)
		{
			// The picker opens at the current RootDir, and a cancelled or blank choice leaves both
			// RootDir and the box unchanged.
			using (FolderBrowserDialog fbd = new FolderBrowserDialog())
			{
				fbd.SelectedPath = RootDir;

				DialogResult result = fbd.ShowDialog();

				if ((result == DialogResult.OK) && (!string.IsNullOrWhiteSpace(fbd.SelectedPath)))
				{
					RootDir = fbd.SelectedPath;
					tbLocation.Text = fbd.SelectedPath;
				}
			}
		}

		private void BtnCreate_Click(object sender, EventArgs e)
		{
			// The fields are re-read because the location can be typed as well as browsed. For
			// example, "C:\Work" and "Demo" give "C:\Work\Demo\Demo.lantalor".
			RootDir = tbLocation.Text;
			ProjectName = tbProjectName.Text;
			ProjectDir = Path.Combine(RootDir, ProjectName);
			ProjectPath = Path.Combine(ProjectDir, ProjectName + ".lantalor");

			// A folder with this name already exists, so a warning is shown and the dialog stays
			// open without setting a result.
			if (Directory.Exists(ProjectDir))
			{
				string str = string.Format(Properties.Resources.ProjectSaveAsNote, ProjectDir);
				LantaLorMessageBox messageBox = new LantaLorMessageBox(str, @"Directory Conflict", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				messageBox.ShowDialog();
			}
			else
			{
				// The folder is checked before the name, and either failure shows its own error
				// and keeps the dialog open.
				if (!CheckValidDirectory())
					return;

				if (!CheckValidProjectName())
					return;

				DirectoryInfo dirInfo = new DirectoryInfo(ProjectDir);

				if (dirInfo.Exists)
				{
					if (dirInfo.GetFileSystemInfos().Length != 0)
					{
						MessageBox.Show(@"'" + ProjectDir + @"' is not empty.", @"Path Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
				}

				DialogResult = DialogResult.OK;
				Close();
			}

		}

		private bool CheckValidDirectory()
		{
			if (!Directory.Exists(RootDir))
			{
				MessageBox.Show(@"'" + RootDir + @"' is not a valid directory name.", @"Path Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			return true;
		}

		private bool CheckValidProjectName()
		{
			if (ProjectName.Length == 0)
			{
				MessageBox.Show(@"Project name is empty.", @"Project Name Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			else if (ProjectName.Length > 40)
			{
				MessageBox.Show(@"Project name must be less than 40 characters.",  @"Project Name Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			try
			{
				// GetFullPath normalises the path, so a rooted path built from a plain name such
				// as "C:\Work\Demo\Demo.lantalor" comes back equal. A name like ".." or a relative
				// location resolves to a different path and gives false with no message. Input the
				// call rejects throws and reaches the catch.
				return Path.GetFullPath(ProjectPath) == ProjectPath;
			}
			catch
			{
				MessageBox.Show(@"'" + ProjectName + @"' is not a valid file name.", @"Project Name Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			return false;
		}
		private void BtnCancel_Click(object sender, EventArgs e)
		{
			// Cancel closes the dialog without changing the result fields.
			DialogResult = DialogResult.Cancel;
			Close();
		}


		#region InitializeComponent

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tbProjectName = new System.Windows.Forms.TextBox();
			this.tbLocation = new System.Windows.Forms.TextBox();
			this.lblName = new System.Windows.Forms.Label();
			this.lblLocation = new System.Windows.Forms.Label();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.btnCreate = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.lblNote = new System.Windows.Forms.Label();
			this.checkEdge = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// tbProjectName
			// 
			this.tbProjectName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tbProjectName.Location = new System.Drawing.Point(13, 30);
			this.tbProjectName.Margin = new System.Windows.Forms.Padding(4);
			this.tbProjectName.Name = "tbProjectName";
			this.tbProjectName.Size = new System.Drawing.Size(244, 26);
			this.tbProjectName.TabIndex = 0;
			this.tbProjectName.TextChanged += new System.EventHandler(this.TbProjectName_TextChanged);
			// 
			// tbLocation
			// 
			this.tbLocation.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tbLocation.Location = new System.Drawing.Point(16, 81);
			this.tbLocation.Margin = new System.Windows.Forms.Padding(4);
			this.tbLocation.Name = "tbLocation";
			this.tbLocation.Size = new System.Drawing.Size(409, 26);
			this.tbLocation.TabIndex = 1;
			this.tbLocation.TextChanged += new System.EventHandler(this.TbLocation_TextChanged);
			// 
			// lblName
			// 
			this.lblName.AutoSize = true;
			this.lblName.Location = new System.Drawing.Point(13, 9);
			this.lblName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(192, 17);
			this.lblName.TabIndex = 2;
			this.lblName.Text = "Project name (40 characters)";
			// 
			// lblLocation
			// 
			this.lblLocation.AutoSize = true;
			this.lblLocation.Location = new System.Drawing.Point(13, 60);
			this.lblLocation.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblLocation.Name = "lblLocation";
			this.lblLocation.Size = new System.Drawing.Size(62, 17);
			this.lblLocation.TabIndex = 3;
			this.lblLocation.Text = "Location";
			// 
			// btnBrowse
			// 
			this.btnBrowse.Location = new System.Drawing.Point(433, 81);
			this.btnBrowse.Margin = new System.Windows.Forms.Padding(4);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(41, 28);
			this.btnBrowse.TabIndex = 4;
			this.btnBrowse.Text = "...";
			this.btnBrowse.UseVisualStyleBackColor = true;
			this.btnBrowse.Click += new System.EventHandler(this.BtnBrowse_Click);
			// 
			// btnCreate
			// 
			this.btnCreate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCreate.Location = new System.Drawing.Point(268, 217);
			this.btnCreate.Margin = new System.Windows.Forms.Padding(4);
			this.btnCreate.Name = "btnCreate";
			this.btnCreate.Size = new System.Drawing.Size(100, 28);
			this.btnCreate.TabIndex = 5;
			this.btnCreate.Text = "Create";
			this.btnCreate.UseVisualStyleBackColor = true;
			this.btnCreate.Click += new System.EventHandler(this.BtnCreate_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Location = new System.Drawing.Point(376, 217);
			this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(100, 28);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
			// 
			// lblNote
			//
			this.lblNote.AutoSize = true;
			this.lblNote.Location = new System.Drawing.Point(10, 164);
			this.lblNote.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.lblNote.Name = "lblNote";
			this.lblNote.Size = new System.Drawing.Size(42, 17);
			this.lblNote.TabIndex = 7;
			this.lblNote.Text = "Note:";
			this.lblNote.Click += this.LblNote_Click;
			// 
			// checkEdge
			// 
			this.checkEdge.AutoSize = true;
			this.checkEdge.Location = new System.Drawing.Point(16, 123);
			this.checkEdge.Name = "checkEdge";
			this.checkEdge.Size = new System.Drawing.Size(200, 21);
			this.checkEdge.TabIndex = 8;
			this.checkEdge.Text = "Create Aveva Edge Project";
			this.checkEdge.UseVisualStyleBackColor = true;
			this.checkEdge.CheckedChanged += new System.EventHandler(this.checkEdge_CheckedChanged);
			// 
			// NewProjectDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(492, 260);
			this.Controls.Add(this.checkEdge);
			this.Controls.Add(this.lblNote);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnCreate);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.lblLocation);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.tbLocation);
			this.Controls.Add(this.tbProjectName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Margin = new System.Windows.Forms.Padding(4);
			this.Name = "NewProjectDialog";
			this.Text = "New Project";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.TextBox tbProjectName;
		private System.Windows.Forms.TextBox tbLocation;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Label lblLocation;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.Button btnCreate;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblNote;
		private System.Windows.Forms.CheckBox checkEdge;
		#endregion

		private void LblNote_Click(object sender, EventArgs e)
		{

		}

        private void checkEdge_CheckedChanged(object sender, EventArgs e)
        {
            // Only the checkbox's bit is set or cleared; any other bits in HmiFlag are left as
            // they were.
            if(checkEdge.Checked)
				HmiFlag |= eProjFlags.AvevaEdge23;
			else
				HmiFlag &= ~eProjFlags.AvevaEdge23;
		}
	}
}
