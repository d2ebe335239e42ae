namespace OEEBox.Discover.UI
{
	partial class IPSettingsDialog
	{
		private System.Windows.Forms.Label hostnameLabel;
		private System.Windows.Forms.TextBox hostnameBox;
		private System.Windows.Forms.CheckBox dhcpBox;
		private System.Windows.Forms.Label ipAddressLabel;
		private System.Windows.Forms.TextBox ipAddressBox;
		private System.Windows.Forms.Label gatewayLabel;
		private System.Windows.Forms.TextBox gatewayBox;
		private System.Windows.Forms.Label nameServerLabel;
		private System.Windows.Forms.TextBox nameServerBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.hostnameLabel = new System.Windows.Forms.Label();
			this.hostnameBox = new System.Windows.Forms.TextBox();
			this.dhcpBox = new System.Windows.Forms.CheckBox();
			this.ipAddressLabel = new System.Windows.Forms.Label();
			this.ipAddressBox = new System.Windows.Forms.TextBox();
			this.gatewayLabel = new System.Windows.Forms.Label();
			this.gatewayBox = new System.Windows.Forms.TextBox();
			this.nameServerLabel = new System.Windows.Forms.Label();
			this.nameServerBox = new System.Windows.Forms.TextBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// hostnameLabel
			// 
			this.hostnameLabel.Location = new System.Drawing.Point(12, 15);
			this.hostnameLabel.Name = "hostnameLabel";
			this.hostnameLabel.Size = new System.Drawing.Size(100, 20);
			this.hostnameLabel.Text = "Hostname";
			// 
			// hostnameBox
			// 
			this.hostnameBox.Location = new System.Drawing.Point(118, 12);
			this.hostnameBox.Name = "hostnameBox";
			this.hostnameBox.ReadOnly = true;
			this.hostnameBox.Size = new System.Drawing.Size(200, 20);
			// 
			// dhcpBox
			// 
			this.dhcpBox.Location = new System.Drawing.Point(118, 39);
			this.dhcpBox.Name = "dhcpBox";
			this.dhcpBox.Size = new System.Drawing.Size(200, 20);
			this.dhcpBox.TabIndex = 0;
			this.dhcpBox.Text = "DHCP";
			this.dhcpBox.CheckedChanged += new System.EventHandler(this.onDhcpChanged);
			// 
			// ipAddressLabel
			// 
			this.ipAddressLabel.Location = new System.Drawing.Point(12, 69);
			this.ipAddressLabel.Name = "ipAddressLabel";
			this.ipAddressLabel.Size = new System.Drawing.Size(100, 20);
			this.ipAddressLabel.Text = "IP-Adresse";
			// 
			// ipAddressBox
			// 
			this.ipAddressBox.Location = new System.Drawing.Point(118, 66);
			this.ipAddressBox.Name = "ipAddressBox";
			this.ipAddressBox.Size = new System.Drawing.Size(200, 20);
			this.ipAddressBox.TabIndex = 1;
			// 
			// gatewayLabel
			// 
			this.gatewayLabel.Location = new System.Drawing.Point(12, 96);
			this.gatewayLabel.Name = "gatewayLabel";
			this.gatewayLabel.Size = new System.Drawing.Size(100, 20);
			this.gatewayLabel.Text = "Gateway";
			// 
			// gatewayBox
			// 
			this.gatewayBox.Location = new System.Drawing.Point(118, 93);
			this.gatewayBox.Name = "gatewayBox";
			this.gatewayBox.Size = new System.Drawing.Size(200, 20);
			this.gatewayBox.TabIndex = 2;
			// 
			// nameServerLabel
			// 
			this.nameServerLabel.Location = new System.Drawing.Point(12, 123);
			this.nameServerLabel.Name = "nameServerLabel";
			this.nameServerLabel.Size = new System.Drawing.Size(100, 20);
			this.nameServerLabel.Text = "DNS-Server";
			// 
			// nameServerBox
			// 
			this.nameServerBox.Location = new System.Drawing.Point(118, 120);
			this.nameServerBox.Name = "nameServerBox";
			this.nameServerBox.Size = new System.Drawing.Size(200, 20);
			this.nameServerBox.TabIndex = 3;
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(162, 155);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 4;
			this.okButton.Text = "OK";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(243, 155);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 5;
			this.cancelButton.Text = "Abbrechen";
			// 
			// IPSettingsDialog
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(330, 190);
			this.Controls.Add(this.hostnameLabel);
			this.Controls.Add(this.hostnameBox);
			this.Controls.Add(this.dhcpBox);
			this.Controls.Add(this.ipAddressLabel);
			this.Controls.Add(this.ipAddressBox);
			this.Controls.Add(this.gatewayLabel);
			this.Controls.Add(this.gatewayBox);
			this.Controls.Add(this.nameServerLabel);
			this.Controls.Add(this.nameServerBox);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "IPSettingsDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Netzwerk Einstellungen";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
