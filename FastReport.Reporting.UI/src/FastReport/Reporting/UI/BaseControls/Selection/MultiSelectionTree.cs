/*
 * A multi-selection tree view control that adds a tooltip held in a component container and
 * exposes a settable Panel property.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace FastReport.Reporting.UI.BaseControls.Selection
{
    public class MultiSelectionTree : MultiSelectionTreeViewBase
    {
        private ToolTip _toolTip1;
        private IContainer components;

        public MultiSelectionTree()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        public Panel SelectionResultPanel { get; set; }

        /// <summary>
        /// Creates the container before the tooltip so the tooltip is added to it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // MultiSelectionTree
            // 
            this.Name = "MultiSelectionTree";
            this.ResumeLayout(false);

        }
    }
}
