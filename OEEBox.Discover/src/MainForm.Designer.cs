namespace OEEBox.Discover
{
	partial class MainForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem copyURLForExcelItem;

		private System.Windows.Forms.BindingSource discoverBindingSource;
		#region Windows Form Designer generated code

		private System.Windows.Forms.ToolStripMenuItem menuItemBrowser;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.DataGridView discoverBox;
		private System.Windows.Forms.ToolStripMenuItem menuItemPutty;
		private System.Windows.Forms.ToolStripMenuItem menuItemFirmware;
		private System.Windows.Forms.ToolStripMenuItem menuItemReport;
		private System.Windows.Forms.ToolStripMenuItem copyAddressItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem copyHostNameItem;
		private System.Windows.Forms.ToolStripMenuItem copyMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toolsMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem addMenuItem;
		private System.Windows.Forms.ToolStripMenuItem deleteMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem menuItemIPSettings;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuItemBrowser = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemReport = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.copyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyHostNameItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyAddressItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyURLForExcelItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemFirmware = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemPutty = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemIPSettings = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.addMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.discoverBox = new System.Windows.Forms.DataGridView();
			this.contextMenuStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.discoverBox)).BeginInit();
			this.SuspendLayout();
			// 
			// contextMenuStrip
			// 
			this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemBrowser,
            this.toolStripSeparator2,
            this.menuItemReport,
            this.toolStripSeparator3,
            this.copyMenuItem,
            this.toolsMenuItem,
            this.toolStripSeparator4,
            this.addMenuItem,
            this.deleteMenuItem});
			this.contextMenuStrip.Name = "contextMenuStrip";
			this.contextMenuStrip.Size = new System.Drawing.Size(243, 166);
			this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.onContextMenuStripOpening);
			this.contextMenuStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.onContextMenuStripItemClicked);
			// 
			// menuItemBrowser
			// 
			this.menuItemBrowser.Image = global::OEEBox.Discover.Properties.Resources.browser;
			this.menuItemBrowser.Name = "menuItemBrowser";
			this.menuItemBrowser.Size = new System.Drawing.Size(242, 24);
			this.menuItemBrowser.Text = "Öffnen im Browser";
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(239, 6);
			// 
			// menuItemReport
			// 
			this.menuItemReport.Image = global::OEEBox.Discover.Properties.Resources.report;
			this.menuItemReport.Name = "menuItemReport";
			this.menuItemReport.Size = new System.Drawing.Size(242, 24);
			this.menuItemReport.Text = "Berichte";
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(239, 6);
			// 
			// copyMenuItem
			// 
			this.copyMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyHostNameItem,
            this.copyAddressItem,
            this.copyURLForExcelItem});
			this.copyMenuItem.Image = global::OEEBox.Discover.Properties.Resources.copy;
			this.copyMenuItem.Name = "copyMenuItem";
			this.copyMenuItem.Size = new System.Drawing.Size(242, 24);
			this.copyMenuItem.Text = "Copy";
			this.copyMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.onContextMenuStripItemClicked);
			// 
			// copyHostNameItem
			// 
			this.copyHostNameItem.Image = global::OEEBox.Discover.Properties.Resources.copy;
			this.copyHostNameItem.Name = "copyHostNameItem";
			this.copyHostNameItem.Size = new System.Drawing.Size(193, 24);
			this.copyHostNameItem.Text = "Copy Host Name";
			// 
			// copyAddressItem
			// 
			this.copyAddressItem.Image = global::OEEBox.Discover.Properties.Resources.copy;
			this.copyAddressItem.Name = "copyAddressItem";
			this.copyAddressItem.Size = new System.Drawing.Size(193, 24);
			this.copyAddressItem.Text = "Copy Address";
			// 
			// copyURLForExcelItem
			// 
			this.copyURLForExcelItem.Image = global::OEEBox.Discover.Properties.Resources.copy;
			this.copyURLForExcelItem.Name = "copyURLForExcelItem";
			this.copyURLForExcelItem.Size = new System.Drawing.Size(193, 24);
			this.copyURLForExcelItem.Text = "Copy URL for Excel";
			// 
			// toolsMenuItem
			// 
			this.toolsMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemFirmware,
            this.menuItemPutty,
            this.toolStripSeparator1,
            this.menuItemIPSettings});
			this.toolsMenuItem.Image = global::OEEBox.Discover.Properties.Resources.property;
			this.toolsMenuItem.Name = "toolsMenuItem";
			this.toolsMenuItem.Size = new System.Drawing.Size(242, 24);
			this.toolsMenuItem.Text = "Werkzeuge und Update";
			this.toolsMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.onContextMenuStripItemClicked);
			// 
			// menuItemFirmware
			// 
			this.menuItemFirmware.Name = "menuItemFirmware";
			this.menuItemFirmware.Size = new System.Drawing.Size(220, 24);
			this.menuItemFirmware.Text = "Firmware Update";
			// 
			// menuItemPutty
			// 
			this.menuItemPutty.Name = "menuItemPutty";
			this.menuItemPutty.Size = new System.Drawing.Size(220, 24);
			this.menuItemPutty.Text = "Start putty";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(217, 6);
			// 
			// menuItemIPSettings
			// 
			this.menuItemIPSettings.Name = "menuItemIPSettings";
			this.menuItemIPSettings.Size = new System.Drawing.Size(220, 24);
			this.menuItemIPSettings.Text = "Netzwerk Einstellungen";
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(239, 6);
			// 
			// addMenuItem
			// 
			this.addMenuItem.Image = global::OEEBox.Discover.Properties.Resources.add;
			this.addMenuItem.Name = "addMenuItem";
			this.addMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Insert;
			this.addMenuItem.Size = new System.Drawing.Size(242, 24);
			this.addMenuItem.Text = "OEE-Box hinzufügen";
			// 
			// deleteMenuItem
			// 
			this.deleteMenuItem.Image = global::OEEBox.Discover.Properties.Resources.delete;
			this.deleteMenuItem.Name = "deleteMenuItem";
			this.deleteMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
			this.deleteMenuItem.Size = new System.Drawing.Size(242, 24);
			this.deleteMenuItem.Text = "OEE-Box entfernen";
			// 
			// discoverBox
			// 
			this.discoverBox.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.discoverBox.ContextMenuStrip = this.contextMenuStrip;
			this.discoverBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.discoverBox.Location = new System.Drawing.Point(0, 0);
			this.discoverBox.MinimumSize = new System.Drawing.Size(1100, 100);
			this.discoverBox.Name = "discoverBox";
			this.discoverBox.Size = new System.Drawing.Size(1100, 411);
			this.discoverBox.TabIndex = 0;
			// 
			// MainForm
			// 
			this.ClientSize = new System.Drawing.Size(1084, 411);
			this.Controls.Add(this.discoverBox);
			this.Font = new System.Drawing.Font("Century Gothic", 8F);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.MinimumSize = new System.Drawing.Size(1000, 100);
			this.Name = "MainForm";
			this.Text = "Northgate Discovery Tool";
			this.contextMenuStrip.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.discoverBox)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
