/*
 * Shows a print preview of a PrintDocument supplied by the host editor, with previous and next
 * page buttons, a zoom drop-down, and a print button that hands printing back to the host. Setup
 * must run before the dialog is used, because it binds the document, stores the host that reports
 * the page count, and hooks EndPrint. After each preview render the page buttons are reset, and
 * after a real print the dialog closes itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Resources = LANTALOR.Net.FlowView.FlowChart_Resources_Invariant;

namespace LANTALOR.Net.FlowView
{
	internal sealed class DlgFlowChartPrint : FrmLogicEditorBase
	{
		public DlgFlowChartPrint()
		{
			InitializeComponent();
		}

		public void Setup(System.Drawing.Printing.PrintDocument document, FrmFlowChartEditor host)
		{
			_host = host;

			PrintPreview.Document = document;
			// EndPrint fires after every preview render as well as after real printing. The
			// handler tells these apart by PrintAction (by the preview controller under Mono,
			// which reports every print as PrintToFile).
			document.EndPrint += Document_EndPrint;
			// 1.5 matches the 150% entry, the seventh in the list below, which is checked once the
			// list is built.
			PrintPreview.Zoom = 1.5;

			// A fresh drop-down is built and attached each time Setup runs.
			var dropdown = new ToolStripDropDown();
			tbZoom.DropDown = dropdown;

			dropdown.Items.AddRange(
				new ToolStripItem[]
				{
					new ZoomButton(Resources.Zoom_Percent_200, 2.00, PrintPreview, tbZoom),
					new ZoomButton(Resources.Zoom_Percent_190, 1.90, PrintPreview, tbZoom),
					new ZoomButton(Resources.Zoom_Percent_180, 1.80, PrintPreview, tbZoom),
					new ZoomButton(Resources.Zoom_Percent_175, 1.75, PrintPreview, tbZoom),
					new ZoomButton(Resources.Zoom_Percent_170, 1.70, PrintPreview, tbZoom),
					new ZoomButton(Resources.Zoom_Percent_160, 1.60, PrintPreview, tbZoom),
					new ZoomButton(Resources.Zoom_Percent_150, 1.50, PrintPreview, tbZoom),
					new ZoomButton(Resources.Zoom_Percent_140, 1.40, PrintPreview, tbZoom),
					new ZoomButton(Resources.Zoom_Percent_130, 1.30, PrintPreview, tbZoom),
					new ZoomButton(Resources.Zoom_Percent_125, 1.25, PrintPreview, tbZoom),
					new ZoomButton(Resources.Zoom_Percent_120, 1.20, PrintPreview, tbZoom),
					new ZoomButton(Resources.Zoom_Percent_110, 1.10, PrintPreview, tbZoom),
					new ZoomButton(Resources.Zoom_Percent_100, 1.00, PrintPreview, tbZoom),
					new ZoomButton(Resources.Zoom_Percent_75, 0.75, PrintPreview, tbZoom),
					new ZoomButton(Resources.Zoom_Percent_50, 0.50, PrintPreview, tbZoom),
					new ZoomButton(Resources.Zoom_Percent_25, 0.25, PrintPreview, tbZoom),
				}
			);
			((ZoomButton)dropdown.Items[6]).Checked = true;
		}

		private void Document_EndPrint(object sender, System.Drawing.Printing.PrintEventArgs e)
		{
			switch (((System.Drawing.Printing.PrintDocument)sender).PrintController.IsPreview ? System.Drawing.Printing.PrintAction.PrintToPreview : e.PrintAction)
			{
			case System.Drawing.Printing.PrintAction.PrintToPreview:
				PrintPreview.StartPage = 0;
				tbPrevious.Enabled = false;
				// Next starts enabled only when the host reports more than one printed page.
				tbNext.Enabled = _host.FlowChartPagesPrinted > 1;
				break;		
			case System.Drawing.Printing.PrintAction.PrintToFile:
			case System.Drawing.Printing.PrintAction.PrintToPrinter:
				Close();
				break;
			}
		}
		/// <summary>
		/// Assigned by Setup; the handlers read it, so Setup must have run first.
		/// </summary>
		private FrmFlowChartEditor _host;

		/// <summary>
		/// The decrement itself has no bound; Previous is kept disabled at page 0 by the handlers.
		/// </summary>
		private void tbPrevious_Click(object sender, EventArgs e)
		{
			PrintPreview.StartPage--;
		}

		private void tbNext_Click(object sender, EventArgs e)
		{
			PrintPreview.StartPage++;
		}

		private void tbPrint_Click(object sender, EventArgs e)
		{
			// The host performs the real print, and the dialog then closes through
			// Document_EndPrint.
			_host.FilePrintPreviewPrint();
		}

		/// <summary>
		/// Drop-down entry that sets the preview zoom and marks itself as the only checked entry.
		/// </summary>
		private sealed class ZoomButton : ToolStripButton
		{
			public ZoomButton(
				string text, 
				double zoom, 
				PrintPreviewControl document, 
				ToolStripDropDownButton parent)
			{
				Text = text;
				_zoom = zoom;
				_document = document;
				_parent = parent;

				Click += ZoomButton_Click;
			}

			private void ZoomButton_Click(object sender, EventArgs e)
			{
				// Every item is cast to ZoomButton, so the drop-down must hold only ZoomButton
				// items or an InvalidCastException follows.
				foreach (ZoomButton button in _parent.DropDown.Items)
				{
					button.Checked = false;
				}
				Checked = true;
				_document.Zoom = _zoom;
			}

			private readonly PrintPreviewControl _document;
			private readonly double _zoom;
			private readonly ToolStripDropDownButton _parent;
		}

		private void PrintPreview_StartPageChanged(object sender, EventArgs e)
		{
			// With three pages, StartPage 1 enables both buttons, and StartPage 2 disables Next
			// because 2 + 1 is not below 3.
			tbPrevious.Enabled = PrintPreview.StartPage != 0;
			tbNext.Enabled = PrintPreview.StartPage + 1 < _host.FlowChartPagesPrinted;
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ToolStrip PrintingToolBar;
		private System.Windows.Forms.ToolStripButton tbPrevious;
		private System.Windows.Forms.ToolStripButton tbNext;
		private System.Windows.Forms.ToolStripSeparator tbSep1;
		private System.Windows.Forms.ToolStripButton tbPrint;
		private System.Windows.Forms.ToolStripSeparator tbSep2;
		private System.Windows.Forms.ToolStripDropDownButton tbZoom;
		private System.Windows.Forms.PrintPreviewControl PrintPreview;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgFlowChartPrint));
			this.PrintingToolBar = new System.Windows.Forms.ToolStrip();
			this.tbPrevious = new System.Windows.Forms.ToolStripButton();
			this.tbNext = new System.Windows.Forms.ToolStripButton();
			this.tbSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.tbPrint = new System.Windows.Forms.ToolStripButton();
			this.tbSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.tbZoom = new System.Windows.Forms.ToolStripDropDownButton();
			this.PrintPreview = new System.Windows.Forms.PrintPreviewControl();
			this.PrintingToolBar.SuspendLayout();
			this.SuspendLayout();
			// 
			// PrintingToolBar
			// 
			this.PrintingToolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.tbPrevious,
				this.tbNext,
				this.tbSep1,
				this.tbPrint,
				this.tbSep2,
				this.tbZoom});
			this.PrintingToolBar.Location = new System.Drawing.Point(0, 0);
			this.PrintingToolBar.Name = "PrintingToolBar";
			this.PrintingToolBar.Size = new System.Drawing.Size(650, 36);
			this.PrintingToolBar.TabIndex = 0;
			this.PrintingToolBar.Text = "toolStrip1";
			// 
			// tbPrevious
			// 
			this.tbPrevious.Image = ((System.Drawing.Image)(resources.GetObject("tbPrevious.Image")));
			this.tbPrevious.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbPrevious.Name = "tbPrevious";
			this.tbPrevious.Size = new System.Drawing.Size(52, 33);
			this.tbPrevious.Text = "Previous";
			this.tbPrevious.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.tbPrevious.ToolTipText = "Previous Page";
			this.tbPrevious.Click += new System.EventHandler(this.tbPrevious_Click);
			// 
			// tbNext
			// 
			this.tbNext.Image = ((System.Drawing.Image)(resources.GetObject("tbNext.Image")));
			this.tbNext.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbNext.Name = "tbNext";
			this.tbNext.Size = new System.Drawing.Size(34, 33);
			this.tbNext.Text = "Next";
			this.tbNext.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.tbNext.ToolTipText = "Next Page";
			this.tbNext.Click += new System.EventHandler(this.tbNext_Click);
			// 
			// tbSep1
			// 
			this.tbSep1.Name = "tbSep1";
			this.tbSep1.Size = new System.Drawing.Size(6, 36);
			// 
			// tbPrint
			// 
			this.tbPrint.Image = ((System.Drawing.Image)(resources.GetObject("tbPrint.Image")));
			this.tbPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbPrint.Name = "tbPrint";
			this.tbPrint.Size = new System.Drawing.Size(33, 33);
			this.tbPrint.Text = "Print";
			this.tbPrint.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.tbPrint.Click += new System.EventHandler(this.tbPrint_Click);
			// 
			// tbSep2
			// 
			this.tbSep2.Name = "tbSep2";
			this.tbSep2.Size = new System.Drawing.Size(6, 36);
			// 
			// tbZoom
			// 
			this.tbZoom.Image = ((System.Drawing.Image)(resources.GetObject("tbZoom.Image")));
			this.tbZoom.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbZoom.Name = "tbZoom";
			this.tbZoom.Size = new System.Drawing.Size(46, 33);
			this.tbZoom.Text = "Zoom";
			this.tbZoom.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			// 
			// PrintPreview
			// 
			this.PrintPreview.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PrintPreview.Location = new System.Drawing.Point(0, 36);
			this.PrintPreview.Margin = new System.Windows.Forms.Padding(2);
			this.PrintPreview.Name = "PrintPreview";
			this.PrintPreview.Size = new System.Drawing.Size(650, 537);
			this.PrintPreview.TabIndex = 1;
			this.PrintPreview.StartPageChanged += new System.EventHandler(this.PrintPreview_StartPageChanged);
			// 
			// DlgFlowChartPrint
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(650, 573);
			this.Controls.Add(this.PrintPreview);
			this.Controls.Add(this.PrintingToolBar);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(2);
			this.Name = "DlgFlowChartPrint";
			this.Text = "FlowChartPrint";
			this.PrintingToolBar.ResumeLayout(false);
			this.PrintingToolBar.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
