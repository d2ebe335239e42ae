namespace OEEBox.Discover.UI
{
	partial class WhoopsDialog
	{
		private System.Windows.Forms.Label messageLabel;
		private System.Windows.Forms.TextBox detailsBox;
		private System.Windows.Forms.Button okButton;

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.messageLabel = new System.Windows.Forms.Label();
			this.detailsBox = new System.Windows.Forms.TextBox();
			this.okButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// messageLabel
			// 
			this.messageLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.messageLabel.Name = "messageLabel";
			this.messageLabel.Padding = new System.Windows.Forms.Padding(8);
			this.messageLabel.Size = new System.Drawing.Size(584, 48);
			// 
			// detailsBox
			// 
			this.detailsBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.detailsBox.Multiline = true;
			this.detailsBox.Name = "detailsBox";
			this.detailsBox.ReadOnly = true;
			this.detailsBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.okButton.Name = "okButton";
			this.okButton.Text = "OK";
			// 
			// WhoopsDialog
			// 
			this.AcceptButton = this.okButton;
			this.ClientSize = new System.Drawing.Size(584, 311);
			this.Controls.Add(this.detailsBox);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.messageLabel);
			this.Name = "WhoopsDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Fehler";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
