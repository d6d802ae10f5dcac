/*
 * Builds a modal dialog that lets the user pick one call chain for a flowchart. The constructor
 * merges the steps of every chain into a tree, sharing nodes where chains begin with the same
 * caller and block, and hangs a highlighted leaf naming the callee under each chain's last step,
 * with the chain in its Tag. Selecting a node enables OK only when it carries a chain. OK stores
 * that chain in CallChain and closes with DialogResult.OK, while Cancel leaves CallChain null.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using LANTALOR.Net.FlowWorks;

namespace LANTALOR.Net.FlowView.Dialogs
{
	/// <summary>
	/// Summary description for DlgSelectCallChain.
	/// </summary>
	public class DlgSelectCallChain : Form
	{
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label lblChartName;
		private System.Windows.Forms.Button btnHelp;
		private System.Windows.Forms.TreeView treeCallChain;
		/// <summary>
		/// Holds the result; it stays null unless OK was clicked.
		/// </summary>
		public CallChain?		CallChain;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer? components = null;

		public DlgSelectCallChain(CFlowchartBase flowchart, CallChainList callChainList)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			btnOK.Enabled = false;
			CallChain = null;
			lblChartName.Text = flowchart.Name;

			foreach (CallChain callChain in callChainList)
			{
				TreeNodeCollection nodes = treeCallChain.Nodes;
				for (int i=0; i<callChain.Count; i++)
				{
					string name = string.Format("{0} @ {1}", callChain[i].CallerName, callChain[i].BlockNumber);
					// Searches only the current level, by Name key, so chains with the same
					// leading steps reuse those nodes. For example, two chains starting with "Main
					// @ 3" share one root.
					TreeNode[] tnc = nodes.Find(name, false);
					TreeNode node;
					if (tnc.Length > 0)
					{
						Debug.WriteLine("Found " + name);
						node = tnc[0];
					}
					else
					{
						node = new TreeNode(name);
						node.Name = name;
						Debug.WriteLine("Adding " + name);
						nodes.Add(node);
					}
					nodes = node.Nodes;

					// The callee leaf is added without a lookup, so two chains with identical
					// steps and callee give two sibling leaves.
					if (i == callChain.Count-1)
					{
						name = callChain[i].CalleeName ?? "";
						node = new TreeNode(name);
						node.Name = name;
						node.BackColor = System.Drawing.Color.GreenYellow;
						node.Tag = callChain;
						Debug.WriteLine("Adding " + name);
						nodes.Add(node);
					}
				}
			}

			treeCallChain.ExpandAll();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// OK is enabled only after a tagged leaf is selected, so this yields that leaf's
			// chain.
			CallChain = treeCallChain.SelectedNode.Tag as CallChain;
			DialogResult = DialogResult.OK;
			Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void btnHelp_Click(object sender, System.EventArgs e)
		{
		}

		private void treeCallChain_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Only callee leaves carry a Tag, so selecting an intermediate step keeps OK disabled.
			btnOK.Enabled = treeCallChain.SelectedNode.Tag != null;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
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
			btnOK = new System.Windows.Forms.Button();
			btnCancel = new System.Windows.Forms.Button();
			lblChartName = new System.Windows.Forms.Label();
			btnHelp = new System.Windows.Forms.Button();
			treeCallChain = new System.Windows.Forms.TreeView();
			SuspendLayout();
			// 
			// btnOK
			// 
			btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			btnOK.Location = new System.Drawing.Point(228, 445);
			btnOK.Name = "btnOK";
			btnOK.Size = new System.Drawing.Size(84, 26);
			btnOK.TabIndex = 0;
			btnOK.Text = "OK";
			btnOK.UseVisualStyleBackColor = true;
			btnOK.Click += new System.EventHandler(btnOK_Click);
			// 
			// btnCancel
			// 
			btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			btnCancel.Location = new System.Drawing.Point(138, 445);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size(84, 26);
			btnCancel.TabIndex = 1;
			btnCancel.Text = "Cancel";
			btnCancel.UseVisualStyleBackColor = true;
			btnCancel.Click += new System.EventHandler(btnCancel_Click);
			// 
			// lblChartName
			// 
			lblChartName.AutoSize = true;
			lblChartName.Location = new System.Drawing.Point(14, 9);
			lblChartName.Name = "lblChartName";
			lblChartName.Size = new System.Drawing.Size(88, 18);
			lblChartName.TabIndex = 4;
			lblChartName.Text = "Chart Name";
			// 
			// btnHelp
			// 
			btnHelp.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			btnHelp.Enabled = false;
			btnHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			btnHelp.Location = new System.Drawing.Point(48, 445);
			btnHelp.Name = "btnHelp";
			btnHelp.Size = new System.Drawing.Size(84, 26);
			btnHelp.TabIndex = 2;
			btnHelp.Text = "Help";
			btnHelp.UseVisualStyleBackColor = true;
			btnHelp.Click += new System.EventHandler(btnHelp_Click);
			// 
			// treeCallChain
			// 
			treeCallChain.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			treeCallChain.Location = new System.Drawing.Point(12, 34);
			treeCallChain.Name = "treeCallChain";
			treeCallChain.Size = new System.Drawing.Size(300, 390);
			treeCallChain.TabIndex = 5;
			treeCallChain.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(treeCallChain_AfterSelect);
			// 
			// DlgSelectCallChain
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(324, 483);
			Controls.Add(treeCallChain);
			Controls.Add(lblChartName);
			Controls.Add(btnHelp);
			Controls.Add(btnCancel);
			Controls.Add(btnOK);
			Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			Name = "DlgDebugContext";
			Text = "Debug Context";
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion
	}
}
