namespace FastReport.Reporting.UI.BaseControls
{
    partial class KalenderWocheSelectionBox
    {

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
         
            this.components = new System.ComponentModel.Container();
            this.JahrBox = new System.Windows.Forms.ComboBox();
            this.WocheBox = new System.Windows.Forms.ComboBox();
            this.OhneBox = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(components);
            this.SuspendLayout();
            // 
            // JahrBox
            // 
            this.JahrBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.JahrBox.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.JahrBox.ForeColor = System.Drawing.Color.Black;
            this.JahrBox.FormattingEnabled = true;
            this.JahrBox.Location = new System.Drawing.Point(18, 0);
            this.JahrBox.Margin = new System.Windows.Forms.Padding(0);
            this.JahrBox.Name = "JahrBox";
            this.JahrBox.Size = new System.Drawing.Size(56, 23);
            this.JahrBox.TabIndex = 0;
            // 
            // WocheBox
            // 
            this.WocheBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.WocheBox.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.WocheBox.ForeColor = System.Drawing.Color.Black;
            this.WocheBox.FormattingEnabled = true;
            this.WocheBox.Location = new System.Drawing.Point(74, 0);
            this.WocheBox.Margin = new System.Windows.Forms.Padding(0);
            this.WocheBox.Name = "WocheBox";
            this.WocheBox.Size = new System.Drawing.Size(42, 23);
            this.WocheBox.TabIndex = 1;
            // 
            // OhneBox
            // 
            this.OhneBox.AutoSize = true;
            this.OhneBox.Location = new System.Drawing.Point(2, 5);
            this.OhneBox.Margin = new System.Windows.Forms.Padding(0);
            this.OhneBox.Name = "OhneBox";
            this.OhneBox.Size = new System.Drawing.Size(15, 14);
            this.OhneBox.TabIndex = 2;
            this.OhneBox.UseVisualStyleBackColor = true;
            // 
            // KalenderWocheSelectionBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.OhneBox);
            this.Controls.Add(this.WocheBox);
            this.Controls.Add(this.JahrBox);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "KalenderWocheSelectionBox";
            this.Size = new System.Drawing.Size(116, 24);
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        #endregion

        private System.Windows.Forms.ComboBox JahrBox;
		private System.Windows.Forms.ComboBox WocheBox;
		private System.Windows.Forms.CheckBox OhneBox;
		private System.Windows.Forms.ToolTip toolTip1;
    }
}
