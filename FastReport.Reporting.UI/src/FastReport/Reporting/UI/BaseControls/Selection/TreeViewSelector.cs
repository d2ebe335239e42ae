/*
 * Tree view that, whenever the selected node changes, rebuilds SelectionResultPanel to show the
 * path from the top-level node down to the selected one. Each level appears as an icon label
 * followed by a text label in a flow layout. A panel must be assigned before a node is selected,
 * since the rebuild reads its size and fills it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace FastReport.Reporting.UI.BaseControls.Selection
{
  /// <summary>
  /// TreeView of selectable items
  /// </summary>
  [System.Obsolete("deprecated, avoid usage")]
  public class TreeViewSelector : TreeViewBase
  {
    private ToolTip _toolTip1;
    private IContainer components;

    public TreeViewSelector() : base()
    {
      this.InitializeComponent();
      this.SelectedNodeChanged += this.TreeViewSelector_SelectedNodeChanged;
    }

    /// <summary>
    /// control to fill with infos about selected node
    /// </summary>
    public Panel SelectionResultPanel
    {
      get;
      set;
    }

    /// <summary>
    /// A null node leaves the panel as it is. Each ancestor is inserted at the front of the list,
    /// so for C under B under A it reads A, B, C.
    /// </summary>
    public void FillSelectionPanel(TreeNode treeNode)
    {
      if (treeNode == null)
      {
        return;
      }

      FlowLayoutPanel layoutPanel = new FlowLayoutPanel() { Size = this.SelectionResultPanel.Size, Font = this.Font };
      layoutPanel.Dock = DockStyle.Fill;
      System.Collections.Generic.List<TreeNode> nodeStack = new System.Collections.Generic.List<TreeNode>();
      TreeNode parent = treeNode;
      while (parent != null)
      {
        nodeStack.Insert(0, parent);
        parent = parent.Parent;
      }

      foreach (TreeNode node in nodeStack)
      {
        string treenodetextCaption = string.Empty;
        if (!string.IsNullOrEmpty(node.Text))
        {
          treenodetextCaption = node.Text;
        }

        using (Graphics graphics = this.CreateGraphics())
        {
          graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
          // Measures the caption, which is empty when the node has no text, to size the text
          // label.
          SizeF sizeText = TextRenderer.MeasureText(graphics, treenodetextCaption, this.Font);
          int imgWidth = 0;
          int imgHeight = 0;
          // Without an image list the icon label is 0x0.
          if (node.TreeView.ImageList != null)
          {
            imgWidth = node.TreeView.ImageList.ImageSize.Width;
            imgHeight = node.TreeView.ImageList.ImageSize.Height;
          }

          // The -20 left margin pulls each label back over the space before it.
          layoutPanel.Controls.Add(new Label() { ImageIndex = node.ImageIndex, ImageList = node.TreeView.ImageList, Size = new System.Drawing.Size(imgWidth, imgHeight), Margin = new System.Windows.Forms.Padding(-20, 0, 0, 0), Font = this.Font });
          layoutPanel.Controls.Add(new Label() { Text = node.Text, Size = new System.Drawing.Size((int)sizeText.Width, (int)sizeText.Height), Margin = new System.Windows.Forms.Padding(-20, 0, 0, 0), Font = this.Font });
        }
      }

      // Old contents are disposed, not just removed, before the new layout is added.
      this.SelectionResultPanel.Controls.ClearAndDispose();
      this.SelectionResultPanel.Controls.Add(layoutPanel);
    }

    private void TreeViewSelector_SelectedNodeChanged(object sender, ComboBoxTreeSelectEventArgs e)
    {
      this.FillSelectionPanel(e.Node);
    }

    private void InitializeComponent()
    {
      this.components = new Container();
      this._toolTip1 = new ToolTip(this.components);
      this.SuspendLayout();
      //
      // TreeViewSelector
      //
      this.Name = "TreeSelector";
      this.ResumeLayout(false);

    }

  }
}
