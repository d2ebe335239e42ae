namespace OEEBox.Discover.UI
{
	partial class AddDeviceDialog
	{
		private System.Windows.Forms.Label hostNameLabel;
		private System.Windows.Forms.TextBox hostNameBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.hostNameLabel = new System.Windows.Forms.Label();
			this.hostNameBox = new System.Windows.Forms.TextBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// hostNameLabel
			// 
			this.hostNameLabel.Location = new System.Drawing.Point(12, 15);
			this.hostNameLabel.Name = "hostNameLabel";
			this.hostNameLabel.Size = new System.Drawing.Size(100, 20);
			this.hostNameLabel.Text = "Hostname / IP";
			// 
			// hostNameBox
			// 
			this.hostNameBox.Location = new System.Drawing.Point(118, 12);
			this.hostNameBox.Name = "hostNameBox";
			this.hostNameBox.Size = new System.Drawing.Size(200, 20);
			this.hostNameBox.TabIndex = 0;
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(162, 45);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 1;
			this.okButton.Text = "OK";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(243, 45);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "Abbrechen";
			// 
			// AddDeviceDialog
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(330, 80);
			this.Controls.Add(this.hostNameLabel);
			this.Controls.Add(this.hostNameBox);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "AddDeviceDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "OEE-Box hinzufügen";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
