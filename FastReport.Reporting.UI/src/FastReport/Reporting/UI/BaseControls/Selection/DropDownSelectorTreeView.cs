/*
 * Hosts a TreeViewSelector as drop-down content and exposes its result panel through this control.
 * The parameterless constructor attaches nothing. Until a tree view is assigned, the result panel
 * reads as null and writes to it are ignored.
 */
using System.Windows.Forms;
using System.Drawing.Design;
using System.Drawing;
using System.ComponentModel.Design;

namespace FastReport.Reporting.UI.BaseControls.Selection
{
  /// <summary>
  /// derived dropdown class for a SelektorTreeView
  /// </summary>
  public class DropDownSelectorTreeView : DropDownControl
  {
    TreeViewSelector _treeView;

    #region Ctor

    public DropDownSelectorTreeView()
    {
      this.initialize();
    }

    /// <summary>
    /// Attaching the view before initialize means the font and size set there apply after
    /// InitializeDropDown has run.
    /// </summary>
    public DropDownSelectorTreeView(TreeViewSelector treeView)
    {
      this.SelektorTreeView = treeView;
      this.initialize();
    }
    #endregion

    public TreeViewSelector SelektorTreeView
    {
      get
      {
        return this._treeView;
      }

      // Null is ignored, so once a view is set it can only be replaced, not removed. The previous
      // view's result panel is not carried over.
      set
      {
        if (value == null)
        {
          return;
        }

        this._treeView = value;
        this.InitializeDropDown(this._treeView);
      }
    }

    /// <summary>
    /// The result panel is controlled from the SelectorTreeView
    /// </summary>
    public Panel SelectionResultPanel
    {
      get
      {
        if (this.SelektorTreeView == null)
        {
          return null;
        }

        return this.SelektorTreeView.SelectionResultPanel;
      }

      set
      {
        if (this.SelektorTreeView == null)
        {
          return;
        }

        this.SelektorTreeView.SelectionResultPanel = value;
      }
    }
    /// <summary>
    /// Fills the parent and uses a bold 8.25-point font.
    /// </summary>
    private void initialize()
    {
      this.BackgroundImageLayout = ImageLayout.Center;
      this.Dock = DockStyle.Fill;
      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
      this.Location = new System.Drawing.Point(23, 0);
      this.Margin = new System.Windows.Forms.Padding(3, 0, 10, 0);
      this.Size = new System.Drawing.Size(115, 17);
      this.TabIndex = 9;
      this.DropDownContentSize = new Size(400, 400);
    }

    private void InitializeComponent()
    {
      this.SuspendLayout();
      //
      // SelectionResultPanel
      //
      this._selectionResultPanel.Size = new System.Drawing.Size(447, 208);
      // 
      // DropDownSelectorTreeView
      //

      AnchorSize = new System.Drawing.Size(466, 21);
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.Name = "DropDownSelectorTree";
      this.Size = new System.Drawing.Size(466, 208);
      this.ResumeLayout(false);
    }

  }
}
