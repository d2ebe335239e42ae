/*
 * A CheckBox shown as a button whose text, back colour and tooltip switch between a normal set and
 * a checked set each time Checked changes. The values come from the constructors or the six
 * properties, and a CheckedChanged handler applies the set that matches the new state. Nothing is
 * applied at construction or when a property is set, so the shown text stays as it is until the
 * first toggle. The tooltip lives in the designer's component container, which Dispose releases.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.Reporting.UI.BaseControls.ToggleButton
{
    public class ToogleButton : CheckBox
    {
        string _normalText;
        string _checkedText;
        Color _standard;
        Color _normalBackgroundColor;
        Color _checkedBackgroundColor;

        string _normalTooltip;
        string _checkedTooltip;




        public ToogleButton() : base()
        {
            InitializeComponent();
            Appearance = System.Windows.Forms.Appearance.Button;
            this.CheckedChanged += OnCheckChanged;
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the button appearance and the CheckedChanged
        /// handler are in place before the texts are stored.
        /// </summary>
        public ToogleButton(string normalText, string checkedText) :
            this()
        {
            _normalText = normalText;
            _checkedText = checkedText;
        }

        public ToogleButton(string normalText, string checkedText, Color normalBackColor, Color checkedBackColor) :
            this()
        {
            _normalText = normalText;
            _checkedText = checkedText;
            _standard = this.BackColor;
            _normalBackgroundColor = normalBackColor;
            _checkedBackgroundColor = checkedBackColor;
        }

       

        /// <summary>
        /// Chooses the whole set of text, colour and tooltip from the new Checked value, so the
        /// three always change together.
        /// </summary>
        private void OnCheckChanged(object sender, EventArgs e)
        {
            if (Checked)
            {
                Text = _checkedText;
                // With the two-argument constructor the colours stay Color.Empty, and assigning
                // that to BackColor makes the control fall back to its inherited background.
                BackColor = _checkedBackgroundColor;
                toolTip1.SetToolTip(this, _checkedTooltip);
            }
            else
            {
                Text = _normalText;
                BackColor = _normalBackgroundColor;
                toolTip1.SetToolTip(this, _normalTooltip);
            }
        }

        public string NormalText { get => _normalText; set => _normalText = value; }
        public string CheckedText { get => _checkedText; set => _checkedText = value; }
        public Color NormalBackgroundColor { get => _normalBackgroundColor; set => _normalBackgroundColor = value; }
        public Color CheckedBackgroundColor { get => _checkedBackgroundColor; set => _checkedBackgroundColor = value; }
        public string NormalTooltip { get => _normalTooltip; set => _normalTooltip = value; }
        public string CheckedTooltip { get => _checkedTooltip; set => _checkedTooltip = value; }

        private System.Windows.Forms.ToolTip toolTip1;
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // toolTip1 is created inside components, so disposing the container also disposes the
            // tooltip.
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            this.ResumeLayout(false);

        }
        #endregion





    }
}
