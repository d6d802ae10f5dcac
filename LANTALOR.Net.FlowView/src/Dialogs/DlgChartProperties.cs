/*
 * Shows one flowchart's properties in a fixed dialog and writes the edits back to that chart when
 * OK is pressed. The constructor fills the controls from the chart and limits the column count.
 * While the name is typed, txtName_KeyPress works out the coming text and passes it to
 * SetInvalidNameText, whose warning label decides whether OK is enabled. btnOK_Click applies only
 * through the chart and its FCContainer, so Cancel leaves the chart as it was.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LANTALOR.Net.FlowWorks;

namespace LANTALOR.Net.FlowView.Dialogs
{
	/// <summary>
	/// Summary description for DlgChartProperties.
	/// </summary>
	public class DlgChartProperties : Form
	{
		/// <summary>
		/// The chart being edited, fixed in the constructor; every handler and the duplicate-name
		/// check read it.
		/// </summary>
		private readonly CFlowchart		_chart;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label lblType;
		private System.Windows.Forms.TextBox txtType;
		private System.Windows.Forms.Label lblNumber;
		private System.Windows.Forms.TextBox txtNumber;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnHelp;
		private System.Windows.Forms.Label lblColumns;
		private System.Windows.Forms.NumericUpDown updnColumns;
		private System.Windows.Forms.CheckBox chkSimulation;
		private System.Windows.Forms.CheckBox chkUnused;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.RichTextBox rtbDescription;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Label lblMaxColUsed;
		private System.Windows.Forms.Label lblInvalidName;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer? components = null;

		/// <summary>
		/// The chart is dereferenced straight away, so a null chart throws here.
		/// </summary>
		public DlgChartProperties(CFlowchart chart)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Display the information we may want to edit
			_chart = chart;
			txtName.Text = _chart.Name;
			txtType.Text = _chart.FlowchartOID.ChartKind.ToString();
			txtNumber.Text = _chart.ChartNumber.ToString();
			chkSimulation.Checked = _chart.IsSimulationChart();
			chkUnused.Checked = _chart.IsChartUnused();
			rtbDescription.Text = _chart.Description;
			// Value is set before Minimum. Raising Minimum above the value lifts the value to it,
			// so the column count cannot drop below the highest column in use.
			updnColumns.Value = _chart.NumberOfCols;
			// NumberOfCols must fall within the designer range of 5 to 104 when it is assigned
			// above, or NumericUpDown throws; the Minimum set next may still fall below 5.
			int iColsUsed = _chart.GetHighestColumnUsed();
			// Example: NumberOfCols 6 with column 8 in use gives Minimum 8 and lifts Value to 8;
			// with only column 3 in use, Minimum becomes 3.
			updnColumns.Minimum = iColsUsed;
			lblMaxColUsed.Text = string.Format("Max. Column Used: {0}", iColsUsed);
			// This clears the designer's placeholder. The loaded name is not checked until a key
			// is pressed.
			lblInvalidName.Text = "";
		}

		private void DlgChartProperties_Load(object sender, System.EventArgs e)
		{

		}

		private void updnColumns_ValueChanged(object sender, System.EventArgs e)
		{

		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Apply the updated information
			if (_chart.NumberOfCols != updnColumns.Value)
			{
				// DecimalPlaces stays at its default of zero, so Value is whole and the cast drops
				// nothing.
				_chart.SetNumberOfColumns((int)updnColumns.Value);
			}
			if (_chart.Name != txtName.Text)
			{
				_chart.Rename(txtName.Text, out string msg);
			}
			// As the Project Center's chart panel does, through the container, so that the project
			// knows it has changed.
			_chart.FCContainer.ChangeSimulationState(_chart, chkSimulation.Checked);
			_chart.FCContainer.ChangeUnusedState(_chart, chkUnused.Checked);
			if (_chart.Description != rtbDescription.Text)
			{
				_chart.Description = rtbDescription.Text;
				// The description is set on the chart directly, so the container is flagged here
				// by hand.
				_chart.FCContainer.HasChanges = true;
			}

			Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void btnHelp_Click(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// KeyPress fires before the text changes, so the name is rebuilt as it will read after
		/// this key and checked in advance.
		/// </summary>
		private void txtName_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Holds the name as it will read once this key takes effect.
			string	newName = "";

			// Backspace is taken to remove the last character. An empty box stays empty.
			if (e.KeyChar == '\b')
			{
				if (txtName.Text.Length > 0)
                    newName = txtName.Text.Substring(0, txtName.Text.Length - 1);
				SetInvalidNameText(newName);
				// OK stays enabled only while no warning is shown.
				btnOK.Enabled = lblInvalidName.Text == "";
			}
			else
			{
				// Setting Handled discards the key, either at 30 characters or for a character
				// IsValidNameChar rejects. The text then stays as it was and a beep sounds.
				e.Handled = txtName.Text.Length >= 30 || !CFlowchartBase.IsValidNameChar(e.KeyChar);
				if (!e.Handled)
				{
					newName = txtName.Text + e.KeyChar;
				}
				else
				{
					newName = txtName.Text;
				}
				SetInvalidNameText(newName);
				btnOK.Enabled = lblInvalidName.Text == "";

				if (e.Handled)
					Console.Beep();
			}
		}

		/// <summary>
		/// An empty label means no problem was found, and both callers enable OK on exactly that.
		/// </summary>
		private void SetInvalidNameText(string newName)
		{
			// Validity is checked first, so a name that is both invalid and a duplicate shows
			// "Invalid Name!".
			if (!CFlowchartBase.IsValidName(newName))
				lblInvalidName.Text = "Invalid Name!";
			else if (_chart.IsDuplicateName(newName))
				lblInvalidName.Text = "Duplicate Name!";
			else
				lblInvalidName.Text = "";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The designer code never assigns components, so it may still be null.
				components?.Dispose();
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
			lblName = new System.Windows.Forms.Label();
			txtName = new System.Windows.Forms.TextBox();
			lblType = new System.Windows.Forms.Label();
			txtType = new System.Windows.Forms.TextBox();
			lblNumber = new System.Windows.Forms.Label();
			txtNumber = new System.Windows.Forms.TextBox();
			btnOK = new System.Windows.Forms.Button();
			btnCancel = new System.Windows.Forms.Button();
			btnHelp = new System.Windows.Forms.Button();
			lblColumns = new System.Windows.Forms.Label();
			updnColumns = new System.Windows.Forms.NumericUpDown();
			chkSimulation = new System.Windows.Forms.CheckBox();
			chkUnused = new System.Windows.Forms.CheckBox();
			lblDescription = new System.Windows.Forms.Label();
			rtbDescription = new System.Windows.Forms.RichTextBox();
			lblMaxColUsed = new System.Windows.Forms.Label();
			lblInvalidName = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)updnColumns).BeginInit();
			SuspendLayout();
			// 
			// lblName
			// 
			lblName.AutoSize = true;
			lblName.Location = new System.Drawing.Point(13, 13);
			lblName.Name = "lblName";
			lblName.Size = new System.Drawing.Size(121, 18);
			lblName.TabIndex = 0;
			lblName.Text = "Flowchart Name:";
			// 
			// txtName
			// 
			txtName.Location = new System.Drawing.Point(16, 34);
			txtName.Name = "txtName";
			txtName.Size = new System.Drawing.Size(237, 24);
			txtName.TabIndex = 1;
			txtName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(txtName_KeyPress);
			// 
			// lblType
			// 
			lblType.AutoSize = true;
			lblType.Location = new System.Drawing.Point(13, 80);
			lblType.Name = "lblType";
			lblType.Size = new System.Drawing.Size(44, 18);
			lblType.TabIndex = 2;
			lblType.Text = "Type:";
			// 
			// txtType
			// 
			txtType.Location = new System.Drawing.Point(88, 80);
			txtType.Name = "txtType";
			txtType.ReadOnly = true;
			txtType.Size = new System.Drawing.Size(78, 24);
			txtType.TabIndex = 3;
			// 
			// lblNumber
			// 
			lblNumber.AutoSize = true;
			lblNumber.Location = new System.Drawing.Point(13, 115);
			lblNumber.Name = "lblNumber";
			lblNumber.Size = new System.Drawing.Size(65, 18);
			lblNumber.TabIndex = 4;
			lblNumber.Text = "Number:";
			// 
			// txtNumber
			// 
			txtNumber.Location = new System.Drawing.Point(88, 112);
			txtNumber.Name = "txtNumber";
			txtNumber.ReadOnly = true;
			txtNumber.Size = new System.Drawing.Size(78, 24);
			txtNumber.TabIndex = 5;
			// 
			// btnOK
			// 
			btnOK.Location = new System.Drawing.Point(370, 33);
			btnOK.Name = "btnOK";
			btnOK.Size = new System.Drawing.Size(89, 29);
			btnOK.TabIndex = 6;
			btnOK.Text = "OK";
			btnOK.UseVisualStyleBackColor = true;
			btnOK.Click += new System.EventHandler(btnOK_Click);
			// 
			// btnCancel
			// 
			btnCancel.Location = new System.Drawing.Point(370, 82);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size(89, 32);
			btnCancel.TabIndex = 7;
			btnCancel.Text = "Cancel";
			btnCancel.UseVisualStyleBackColor = true;
			btnCancel.Click += new System.EventHandler(btnCancel_Click);
			// 
			// btnHelp
			// 
			btnHelp.Location = new System.Drawing.Point(370, 129);
			btnHelp.Name = "btnHelp";
			btnHelp.Size = new System.Drawing.Size(89, 29);
			btnHelp.TabIndex = 8;
			btnHelp.Text = "Help";
			btnHelp.UseVisualStyleBackColor = true;
			btnHelp.Click += new System.EventHandler(btnHelp_Click);
			// 
			// lblColumns
			// 
			lblColumns.AutoSize = true;
			lblColumns.Location = new System.Drawing.Point(13, 154);
			lblColumns.Name = "lblColumns";
			lblColumns.Size = new System.Drawing.Size(72, 18);
			lblColumns.TabIndex = 9;
			lblColumns.Text = "Columns:";
			// 
			// updnColumns
			// 
			updnColumns.Location = new System.Drawing.Point(88, 152);
			updnColumns.Maximum = new decimal(new int[] { 104, 0, 0, 0 });
			updnColumns.Minimum = new decimal(new int[] { 5, 0, 0, 0 });
			updnColumns.Name = "updnColumns";
			updnColumns.Size = new System.Drawing.Size(78, 24);
			updnColumns.TabIndex = 10;
			updnColumns.Value = new decimal(new int[] { 5, 0, 0, 0 });
			updnColumns.ValueChanged += new System.EventHandler(updnColumns_ValueChanged);
			// 
			// chkSimulation
			// 
			chkSimulation.AutoSize = true;
			chkSimulation.Location = new System.Drawing.Point(18, 195);
			chkSimulation.Name = "chkSimulation";
			chkSimulation.Size = new System.Drawing.Size(99, 22);
			chkSimulation.TabIndex = 13;
			chkSimulation.Text = "Simulation";
			chkSimulation.UseVisualStyleBackColor = true;
			// 
			// chkUnused
			// 
			chkUnused.AutoSize = true;
			chkUnused.Location = new System.Drawing.Point(18, 223);
			chkUnused.Name = "chkUnused";
			chkUnused.Size = new System.Drawing.Size(81, 22);
			chkUnused.TabIndex = 14;
			chkUnused.Text = "Unused";
			chkUnused.UseVisualStyleBackColor = true;
			// 
			// lblDescription
			// 
			lblDescription.AutoSize = true;
			lblDescription.Location = new System.Drawing.Point(13, 270);
			lblDescription.Name = "lblDescription";
			lblDescription.Size = new System.Drawing.Size(87, 18);
			lblDescription.TabIndex = 15;
			lblDescription.Text = "Description:";
			// 
			// rtbDescription
			// 
			rtbDescription.Location = new System.Drawing.Point(15, 300);
			rtbDescription.Name = "rtbDescription";
			rtbDescription.Size = new System.Drawing.Size(444, 170);
			rtbDescription.TabIndex = 16;
			rtbDescription.Text = "";
			// 
			// lblMaxColUsed
			// 
			lblMaxColUsed.AutoSize = true;
			lblMaxColUsed.Location = new System.Drawing.Point(181, 158);
			lblMaxColUsed.Name = "lblMaxColUsed";
			lblMaxColUsed.Size = new System.Drawing.Size(135, 18);
			lblMaxColUsed.TabIndex = 17;
			lblMaxColUsed.Text = "Max. Column Used";
			// 
			// lblInvalidName
			// 
			lblInvalidName.AutoSize = true;
			lblInvalidName.ForeColor = System.Drawing.Color.Red;
			lblInvalidName.Location = new System.Drawing.Point(257, 37);
			lblInvalidName.Name = "lblInvalidName";
			lblInvalidName.Size = new System.Drawing.Size(92, 18);
			lblInvalidName.TabIndex = 18;
			lblInvalidName.Text = "Invalid name!";
			// 
			// DlgChartProperties
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(480, 487);
			Controls.Add(lblInvalidName);
			Controls.Add(lblMaxColUsed);
			Controls.Add(rtbDescription);
			Controls.Add(lblDescription);
			Controls.Add(chkUnused);
			Controls.Add(chkSimulation);
			Controls.Add(updnColumns);
			Controls.Add(lblColumns);
			Controls.Add(btnHelp);
			Controls.Add(btnCancel);
			Controls.Add(btnOK);
			Controls.Add(txtNumber);
			Controls.Add(lblNumber);
			Controls.Add(txtType);
			Controls.Add(lblType);
			Controls.Add(txtName);
			Controls.Add(lblName);
			Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			KeyPreview = true;
			Name = "DlgChartProperties";
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "DlgChartProperties";
			Load += new System.EventHandler(DlgChartProperties_Load);
			((System.ComponentModel.ISupportInitialize)updnColumns).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion
	}
}
