namespace LANTALOR.Net.FlowView.BlockDialogs
{
	partial class DataItemLookup
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataItemLookup));
			this._dataItemListView = new System.Windows.Forms.ListView();
			this.Item = new System.Windows.Forms.ColumnHeader();
			this.Index = new System.Windows.Forms.ColumnHeader();
			this.Tagname = new System.Windows.Forms.ColumnHeader();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// _dataItemListView
			// 
			this._dataItemListView.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this._dataItemListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.Item,
			this.Index,
			this.Tagname});
			this._dataItemListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this._dataItemListView.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._dataItemListView.FullRowSelect = true;
			this._dataItemListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this._dataItemListView.HideSelection = false;
			this._dataItemListView.Location = new System.Drawing.Point(0, 0);
			this._dataItemListView.MultiSelect = false;
			this._dataItemListView.Name = "_dataItemListView";
			this._dataItemListView.Size = new System.Drawing.Size(229, 141);
			this._dataItemListView.SmallImageList = this.imageList1;
			this._dataItemListView.TabIndex = 2;
			this._dataItemListView.UseCompatibleStateImageBehavior = false;
			this._dataItemListView.View = System.Windows.Forms.View.Details;
			this._dataItemListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DataItemListView_KeyDown);
			this._dataItemListView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.DataItemListView_MouseClick);
			this._dataItemListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.DataItemListView_MouseDoubleClick);
			// 
			// Item
			// 
			this.Item.Text = "Item";
			this.Item.Width = 20;
			// 
			// Index
			// 
			this.Index.Text = "Index";
			this.Index.Width = 20;
			// 
			// Tagname
			// 
			this.Tagname.Text = "Tagname";
			this.Tagname.Width = 200;
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "DataItemGlobal.bmp");
			this.imageList1.Images.SetKeyName(1, "DataItemParam.bmp");
			this.imageList1.Images.SetKeyName(2, "DataItemLocal.bmp");
			// 
			// DataItemLookup
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(229, 141);
			this.ControlBox = false;
			this.Controls.Add(this._dataItemListView);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "DataItemLookup";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.TopMost = true;
			this.Deactivate += new System.EventHandler(this.DlgFindDataItem_Deactivate);
			this.Load += new System.EventHandler(this.DataItemLookup_Load);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.ListView _dataItemListView;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ColumnHeader Item;
		private System.Windows.Forms.ColumnHeader Index;
		private System.Windows.Forms.ColumnHeader Tagname;
	}
}
