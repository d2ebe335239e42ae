/*
 * Shows the keys of the current multi-selection as one line of text inside a panel supplied from
 * outside, and keeps that panel's font in step with this control's font. When the control loads,
 * the panel is filled from an empty collection, and every SelectionModified event fills it again
 * from the new selection. Both paths do nothing while SelectionResultPanel is null. Font changes
 * are stored locally, passed to the base control and copied to the panel, and assigning a panel
 * copies the current font onto it.
 */
using FastReport.Reporting.Shared.Collections;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.Reporting.UI.BaseControls.Selection
{
    using Control = System.Windows.Forms.Control;

    public class TreeMultiSelector : MultiSelectionTreeViewBase
    {
        private ToolTip _toolTip1;
        private System.ComponentModel.IContainer components;
        private Panel _selectionResultPanel;
        /// <summary>
        /// Backing store for the overridden Font getter, so until Font is set the getter returns
        /// Control.DefaultFont rather than base.Font.
        /// </summary>
        private Font _font = Control.DefaultFont;

        public TreeMultiSelector()
        {
            InitializeComponent();
            SelectionModified += TreeSelector_SelectionModified;
            Load += TreeSelector_Load;
        }

        public Panel SelectionResultPanel
        {
            get { return _selectionResultPanel; }
            set
            {
                _selectionResultPanel = value;

                // Reads back through the property just set, so assigning null skips the font copy.
                if (SelectionResultPanel != null)
                {
                    SelectionResultPanel.Font = Font;
                }
            }
        }

        private void TreeSelector_Load(object sender, EventArgs e)
        {
            fillSelectionPanel(new KeyValueCollection());
        }

        private void TreeSelector_SelectionModified(object sender, IKeyValueCollection selectedObjects, bool isClosed)
        {
            fillSelectionPanel(selectedObjects);
        }

        private void fillSelectionPanel(IKeyValueCollection selectedObjects)
        {
            if (SelectionResultPanel == null) return;
            // Each refresh builds a fresh layout sized to the target panel and using this
            // control's font; it docks to fill the panel once added.
            var layoutPanel = new FlowLayoutPanel() { Size = SelectionResultPanel.Size, Font = Font };

            var s = selectedObjects.GetKeyString();
            // The single label spans the whole layout, with a 6-pixel top margin, and carries the
            // key string of the selection.
            var allSelectedKeys = new Label
            {
                Text = s,
                Margin = new Padding(0,6,0,0),
                Size = layoutPanel.Size,
                Anchor = AnchorStyles.Top | AnchorStyles.Left
            };

            layoutPanel.Dock = DockStyle.Fill;
            layoutPanel.Controls.Add(allSelectedKeys);

            // The panel's existing children are handled before the new layout is added, so each
            // refresh swaps in a new layout.
            SelectionResultPanel.Controls.ClearAndDispose();
            SelectionResultPanel.Controls.Add(layoutPanel);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            _toolTip1 = new System.Windows.Forms.ToolTip(components);
            SuspendLayout();
            // 
            // TreeSelector
            // 
            Name = "TreeSelector";
            ResumeLayout(false);
        }

        public override Font Font
        {
            get => _font;
            set
            {
                _font = value;
                // The value also goes to the base so the inherited font handling on the tree
                // itself sees the change.
                base.Font = value;
                if (SelectionResultPanel != null)
                {
                    SelectionResultPanel.Font = value;
                }
                

            }
        }

        protected override void Dispose(bool disposing)
        {
            // The handler is detached whether or not disposing is true, while the component
            // container is disposed only when it is.
            SelectionModified -= TreeSelector_SelectionModified;
            if (disposing)
                components?.Dispose();
            base.Dispose(disposing);
        }
    }
}
