// Stand-in for the node controls of Aga.Controls TreeViewAdv, which no registry serves: each
// draws one part of a row (check box, icon, text) from the property of the node's model object
// that its DataPropertyName names. Only the members that this project calls (see TreeViewAdv.cs).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Aga.Controls.Tree.NodeControls
{
    public abstract class NodeControl : Component
    {
        public TreeViewAdv Parent { get; internal set; }
        public TreeColumn ParentColumn { get; set; }
        public int LeftMargin { get; set; }

        internal abstract int MeasureWidth(TreeNodeAdv node, DrawContext context);
        internal abstract void Draw(TreeNodeAdv node, DrawContext context);

        /// <summary>Returns true when the control handled the press.</summary>
        internal virtual bool MouseDown(TreeNodeAdvMouseEventArgs args)
        {
            return false;
        }
    }

    public abstract class BindableControl : NodeControl
    {
        public string DataPropertyName { get; set; }
        public bool IncrementalSearchEnabled { get; set; }

        public virtual object GetValue(TreeNodeAdv node)
        {
            var property = node.Tag == null || DataPropertyName == null ? null : node.Tag.GetType().GetProperty(DataPropertyName);
            return property == null ? null : property.GetValue(node.Tag, null);
        }

        public virtual void SetValue(TreeNodeAdv node, object value)
        {
            node.Tag.GetType().GetProperty(DataPropertyName).SetValue(node.Tag, value, null);
        }
    }

    public abstract class InteractiveControl : BindableControl
    {
        public bool EditEnabled { get; set; }
    }

    public class NodeCheckBox : InteractiveControl
    {
        public bool ThreeState { get; set; }

        /// <summary>A user changed the check state of the node at Path.</summary>
        public event EventHandler<TreePathEventArgs> CheckStateChanged;

        public CheckState GetCheckState(TreeNodeAdv node)
        {
            object value = GetValue(node);
            if (value is CheckState) return (CheckState)value;
            return value is bool && (bool)value ? CheckState.Checked : CheckState.Unchecked;
        }

        /// <summary>Writes the state to the bound property (as bool or CheckState, as it is typed).</summary>
        public void SetCheckState(TreeNodeAdv node, CheckState state)
        {
            bool isBool = node.Tag.GetType().GetProperty(DataPropertyName).PropertyType == typeof(bool);
            SetValue(node, isBool ? (object)(state == CheckState.Checked) : state);
            if (CheckStateChanged != null)
                CheckStateChanged(this, new TreePathEventArgs(Parent.GetPath(node)));
            Parent.UpdateView();
        }

        internal override int MeasureWidth(TreeNodeAdv node, DrawContext context)
        {
            return 16;
        }

        internal override void Draw(TreeNodeAdv node, DrawContext context)
        {
            var box = new Rectangle(context.Bounds.X + 1, context.Bounds.Y + (context.Bounds.Height - 13) / 2, 13, 13);
            CheckState state = GetCheckState(node);
            if (state == CheckState.Indeterminate)
                ControlPaint.DrawMixedCheckBox(context.Graphics, box, ButtonState.Checked | ButtonState.Flat);
            else
                ControlPaint.DrawCheckBox(context.Graphics, box, (state == CheckState.Checked ? ButtonState.Checked : ButtonState.Normal) | ButtonState.Flat);
        }

        internal override bool MouseDown(TreeNodeAdvMouseEventArgs args)
        {
            if (!EditEnabled || args.Button != MouseButtons.Left)
                return false;
            CheckState state = GetCheckState(args.Node);
            CheckState next = state == CheckState.Unchecked ? CheckState.Checked
                : state == CheckState.Checked && ThreeState ? CheckState.Indeterminate : CheckState.Unchecked;
            SetCheckState(args.Node, next);
            return true;
        }
    }

    public class NodeIcon : BindableControl
    {
        public ImageScaleMode ScaleMode { get; set; }

        internal override int MeasureWidth(TreeNodeAdv node, DrawContext context)
        {
            return 16;
        }

        internal override void Draw(TreeNodeAdv node, DrawContext context)
        {
            var image = GetValue(node) as Image;
            if (image == null) return;
            var bounds = new Rectangle(context.Bounds.X, context.Bounds.Y + (context.Bounds.Height - 16) / 2, 16, 16);
            if (ScaleMode == ImageScaleMode.Clip)
                context.Graphics.DrawImageUnscaledAndClipped(image, bounds);
            else
                context.Graphics.DrawImage(image, bounds);
        }
    }

    public class NodeTextBox : InteractiveControl
    {
        /// <summary>Text to mark (case-insensitively) in every node's text.</summary>
        public string HighlightText { get; set; }

        private string text(TreeNodeAdv node)
        {
            object value = GetValue(node);
            return value == null ? string.Empty : value.ToString();
        }

        internal override int MeasureWidth(TreeNodeAdv node, DrawContext context)
        {
            return TextRenderer.MeasureText(text(node), context.Font).Width + 4;
        }

        internal override void Draw(TreeNodeAdv node, DrawContext context)
        {
            string value = text(node);
            int at = string.IsNullOrEmpty(HighlightText) ? -1 : value.IndexOf(HighlightText, StringComparison.CurrentCultureIgnoreCase);
            if (at >= 0)
            {
                int left = TextRenderer.MeasureText(value.Substring(0, at), context.Font, Size.Empty, TextFormatFlags.NoPadding).Width;
                int width = TextRenderer.MeasureText(value.Substring(at, HighlightText.Length), context.Font, Size.Empty, TextFormatFlags.NoPadding).Width;
                context.Graphics.FillRectangle(Brushes.Yellow, context.Bounds.X + left + 2, context.Bounds.Y + 1, width, context.Bounds.Height - 2);
            }
            TextRenderer.DrawText(context.Graphics, value, context.Font, context.Bounds,
                context.DrawSelection && at < 0 ? SystemColors.HighlightText : SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
        }
    }
}
