using System.Windows.Forms;

namespace FastReport.Reporting.UI.BaseControls
{
    partial class SingleRecordView
    {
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
            if (disposing)
            {
                if (components != null) {
                    components.Dispose();
                }

                if (HideTimer != null) {
                    HideTimer.Dispose();
                    HideTimer = null;
                }
            }
            base.Dispose(disposing);

        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.baseTableLayoutPanel = new TableLayoutPanel();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // baseTableLayoutPanel
            // 
            this.baseTableLayoutPanel.AutoScroll = true;
            this.baseTableLayoutPanel.AutoSize = true;
            this.baseTableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.baseTableLayoutPanel.ColumnCount = 2;
            this.baseTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 31.01852F));
            this.baseTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 68.98148F));
            this.baseTableLayoutPanel.Dock = DockStyle.Top;
            this.baseTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.baseTableLayoutPanel.Name = "baseTableLayoutPanel";
            this.baseTableLayoutPanel.Padding = new System.Windows.Forms.Padding(0, 0, _ScrollBarSize, _ScrollBarSize);
            this.baseTableLayoutPanel.RowCount = 2;
            this.baseTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.baseTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.baseTableLayoutPanel.Size = new System.Drawing.Size(421, _ScrollBarSize);
            this.baseTableLayoutPanel.TabIndex = 0;
            // 
            // contentPanel
            // 
            this.contentPanel.AutoScroll = true;
            this.contentPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.contentPanel.Controls.Add(this.baseTableLayoutPanel);
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(0, 0);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(421, 483);
            this.contentPanel.TabIndex = 1;
            // 
            // SingleRecordViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.contentPanel);
            this.Name = "SingleRecordViewControl";
            this.Size = new System.Drawing.Size(421, 483);
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.ResumeLayout(false);
        }



        #endregion

        private TableLayoutPanel baseTableLayoutPanel;
        private System.Windows.Forms.Timer HideTimer;
        private System.Windows.Forms.Panel contentPanel;
    }
}
