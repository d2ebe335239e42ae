/*
 * Puts a TreeMultiSelector into a drop-down and exposes its filter switch, selection type and
 * result panel as pass-through properties. A tree view is attached through the
 * MultiSelektorTreeView setter. That setter keeps the previous view's selection type and result
 * panel, gives the new view this control's font and registers it as drop-down content. Font is
 * cached in a field, so the getter returns the value last assigned, and each assignment is also
 * pushed into the tree view.
 */
using System.Drawing;
using System.Windows.Forms;
using FastReport.Reporting.Shared.Base;

namespace FastReport.Reporting.UI.BaseControls.Selection
{
  using Control = System.Windows.Forms.Control;

  /// <summary>
  /// a dropdown using a TreeMultiSelector
  /// </summary>
  public class DropDownMultiSelectionTree : DropDownControl
  {
    TreeMultiSelector _treeView;
    public bool ShowInstantFilter
    {
      get
      {
        return _treeView.ShowInstantFilter;
      }
      set
      {
        _treeView.ShowInstantFilter = value;
      }
    }

    /// <summary>
    /// Starts as the default control font. The field initializer runs before the constructor, so
    /// the first tree view attached already gets this font.
    /// </summary>
    Font _font = Control.DefaultFont;
    #region Ctor

    /// <summary>
    /// initialize sets a 400x400 content size, which the last line replaces with 590x300.
    /// </summary>
    public DropDownMultiSelectionTree()
    {
      this.initialize();
      this.MultiSelektorTreeView = new TreeMultiSelector();
      this.DropDownContentSize = new Size(590, 300);
    }

    public DropDownMultiSelectionTree(TreeMultiSelector treeView)
    {
      this.MultiSelektorTreeView = treeView;
      this.initialize();
      this.DropDownContentSize = new Size(590, 300);
    }
    #endregion

    public TreeMultiSelector MultiSelektorTreeView
    {
      get
      {
        return this._treeView;
      }

      // With no previous view, the selection type defaults to MultiSelect and the result panel to
      // null. Assigning null clears the view, and ShowInstantFilter, SelectionType and the
      // SelectionResultPanel setter then need a new view before use.
      set
      {
        MultiSelectionTreeViewBase.SelectionTypes selectionoption = MultiSelectionTreeViewBase.SelectionTypes.MultiSelect;
        Panel resultpanel = null;
        if (this._treeView != null)
        {
          selectionoption = this._treeView.SelectionType;
          resultpanel = this._treeView.SelectionResultPanel;
        }

        this._treeView = value;
        if (this._treeView == null)
        {
          return;
        }
        this._treeView.SelectionType = selectionoption;
        this._treeView.SelectionResultPanel = resultpanel;
        this._treeView.Font = this.Font;
        this.InitializeDropDown(this._treeView);
      }
    }

    public MultiSelectionTreeViewBase.SelectionTypes SelectionType
    {
      get
      {
        return this._treeView.SelectionType;
      }

      set
      {
        this._treeView.SelectionType = value;
      }
    }

    /// <summary>
    /// The result panel is controlled from the MultiSelectorTreeView
    /// </summary>
    public override Panel SelectionResultPanel
    {
      get
      {
        if (this.MultiSelektorTreeView == null)
        {
          return null;
        }

        return this.MultiSelektorTreeView.SelectionResultPanel;
      }

      set
      {
        this.MultiSelektorTreeView.SelectionResultPanel = value;
      }
    }

    private void initialize()
    {
      this.BackgroundImageLayout = ImageLayout.Center;
      this.Dock = DockStyle.None;
      this.Location = new System.Drawing.Point(23, 0);
      this.Margin = new System.Windows.Forms.Padding(3, 0, 10, 0);
      this.Size = new System.Drawing.Size(115, 23);
      this.TabIndex = 9;
      this.DropDownContentSize = new Size(400, 400);
    }

    /// <summary>
    /// Base Font is set as well, but the getter reads only the cached field.
    /// </summary>
    public override Font Font
    {
      get
      {
        return this._font;
      }
      set
      {
        this._font = value;
        base.Font = value;
        if (this.MultiSelektorTreeView != null)
        {
          this.MultiSelektorTreeView.Font = value;
        }
      }
    }

    /// <summary>
    /// Sizes the base result panel and names the control.
    /// </summary>
    private void InitializeComponent()
    {
      this.SuspendLayout();
      //
      // SelectionResultPanel
      //
      this._selectionResultPanel.Size = new System.Drawing.Size(206, 208);
      //
      // DropDownMultiSelectionTree
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.Name = "DropDownMultiSelectionTree";
      this.ResumeLayout(false);
    }
  }
}
