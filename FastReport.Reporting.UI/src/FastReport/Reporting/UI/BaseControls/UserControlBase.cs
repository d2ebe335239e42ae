/*
 * A WinForms base user control that binds child controls to object properties and dresses them
 * from property metadata. Bind adds a Binding, takes tooltip text from the member's
 * HelpLinkAttribute or Description, and disables the control when ReadOnlyAttribute says so.
 * Tooltip text is stored per control so that mouse enter and leave can raise onTooltip with it.
 * Setting ReadOnly walks the control tree by reflection. Freeze and Unfreeze are a counted pair
 * that lays a screenshot over the client area, and SuspendPaint must be followed by ResumePaint.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using BindingSource = System.Windows.Forms.BindingSource;

#pragma warning disable CS1591
namespace FastReport.Reporting.UI.BaseControls
{
  using Control = System.Windows.Forms.Control;

  public  class UserControlBase : UserControl, INotifyPropertyChanged
  {
    #region Properties


    /// <summary>
    /// Maps each control registered through CreateToolTip to its text; the enter and leave handlers
    /// only raise onTooltip for controls found here.
    /// </summary>
    private Dictionary<Control, String> myToolTipControls = new Dictionary<Control, string>();

    #endregion Properties

    /// <summary>
    /// Nesting depth of Freeze calls; zero means not frozen, and pictureBox exists only while this
    /// is above zero.
    /// </summary>
    private int FreezeCount = 0;

    private System.Windows.Forms.ErrorProvider _errorProvider;
    private System.Windows.Forms.ToolTip _toolTip;
    private System.ComponentModel.IContainer components = null;

    #region ctor

    private PictureBox pictureBox;
    public UserControlBase()
    {
      InitializeComponent();

      // Replaces the 800 ms delay set in InitializeComponent, so it must run after that call.
      _toolTip.AutomaticDelay = 1500;
      _toolTip.ReshowDelay = 1500;
      _toolTip.IsBalloon = false;
    }
    #endregion ctor

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }


    #region Methods

    public bool ReadOnly
    {
      get => false;
      set
      {
        // Only top-level controls are passed here; SetReadOnlyAndEnabled recurses into their
        // children.
        foreach(Control c in Controls)
        {
          SetReadOnlyAndEnabled(c, value);
        }
      }
    }

    private void SetReadOnlyAndEnabled(Control aControl, bool readOnly)
    {
      Type controlType = aControl.GetType();
      var props = controlType.GetProperties();

      // Child recursion and the property change happen between BeginInit and EndInit for controls
      // that support batched initialization.
      if (aControl is ISupportInitialize)
        (aControl as ISupportInitialize).BeginInit();

      foreach(Control child in aControl.Controls)
      {
        SetReadOnlyAndEnabled(child, readOnly);
      }

      // Matched by name only, so any public property called ReadOnly is set. For example, a
      // TextBox gets ReadOnly = true and stays enabled, while a CheckBox, which has no such
      // property, gets Enabled = false.
      var prop = props.Where(p => p.Name.Equals("ReadOnly")).FirstOrDefault();
      if (prop != null)
      {
        prop.SetValue(aControl, readOnly, null);
      }
      else
      {   
          // Containers and these button types keep their Enabled state, because their children
          // were already handled by the recursion above.
          if (!(aControl is TableLayoutPanel) && !(aControl is GroupBox) && !(aControl is Panel) && !(aControl is ReportSplitContainer) && !(aControl is SplitterPanel) && !(aControl is EnabledButton) && !(aControl is MenuButton))
          {
            aControl.Enabled = !readOnly;
          }
      }

      

      if (aControl is ISupportInitialize)
        (aControl as ISupportInitialize).EndInit();
    }

    public void Bind(Control aControl, String PropertyName, object DataSource, String DataMember,Boolean DoErrorCheck,ConvertEventHandler FormatEvent)
    {
      // Formatting is on, and the source is written back as soon as the bound property changes.
      Binding aBinding = new Binding(PropertyName, DataSource, DataMember,true,DataSourceUpdateMode.OnPropertyChanged);

      // With error checking on, each transfer shows or clears an error icon beside the control.
      if (DoErrorCheck)
        aBinding.BindingComplete += new BindingCompleteEventHandler(BindingComplete);

      if (FormatEvent != null)
        aBinding.Format += FormatEvent;

      aControl.DataBindings.Add(aBinding);

      // DataMember must name a property of DataSource's type; if it does not, the descriptor
      // lookup returns null and this line throws.
      String BindingDescription = TypeDescriptor.GetProperties(DataSource.GetType())[DataMember].Description;

      AttributeCollection attrsData = TypeDescriptor.GetProperties(DataSource.GetType())[DataMember].Attributes;

      FastReport.Reporting.Shared.HelpLinkAttribute attribute = (FastReport.Reporting.Shared.HelpLinkAttribute)attrsData.Cast<Attribute>().Where(p => p.GetType() == typeof(FastReport.Reporting.Shared.HelpLinkAttribute)).FirstOrDefault();

      // HelpLinkAttribute text wins over the Description; if neither exists, no tooltip is
      // registered.
      if(attribute != null || !String.IsNullOrEmpty(BindingDescription))
      CreateToolTip(aControl, attribute != null ? attribute.Text : BindingDescription);

      // Only ever disables the control; a member without ReadOnlyAttribute(true) leaves Enabled
      // unchanged.
      var attr = (ReadOnlyAttribute)attrsData.Cast<Attribute>().Where(p => p.GetType() == typeof(ReadOnlyAttribute)).FirstOrDefault();
      if (attr != null)
        if(attr.IsReadOnly)
          aControl.Enabled = false;
    }

    public void Bind(Control aControl, String PropertyName, object DataSource, String DataMember, Boolean DoErrorCheck)
    {
      Bind(aControl, PropertyName, DataSource, DataMember, DoErrorCheck, null);
    }

    private void BindingComplete(object sender, BindingCompleteEventArgs e)
    {
      // An empty string clears any error icon set earlier for the control.
      if (e.BindingCompleteState != BindingCompleteState.Success)
        _errorProvider.SetError(e.Binding.BindableComponent as Control, e.ErrorText);
      else
        _errorProvider.SetError(e.Binding.BindableComponent as Control, "");
    }

    /// <summary>
    /// Depth-first, it clears bindings on every control in the tree, not just on the top level.
    /// </summary>
    public void UnbindAll(Control.ControlCollection controls)
    {
      foreach (Control control in controls)
      {
        control.DataBindings.Clear();
        UnbindAll(control.Controls);
      }
    }

    public void CreateDisplayNameLabel(TableLayoutPanel TablePanel, object DataSource, String DataMember, int Column, int Row)
    {
      // Looks up the instance's properties rather than the type's, as Bind does, and shows the
      // DisplayName.
      String BindingDescription = TypeDescriptor.GetProperties(DataSource)[DataMember].DisplayName;

      LabelGradient lbl = new LabelGradient();
      lbl.Dock = DockStyle.Fill;
      lbl.GradientColorTwo = System.Drawing.Color.DarkGray;
      lbl.Text = BindingDescription;
      lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      lbl.BorderStyle = Border3DStyle.Adjust;
      lbl.Margin = new Padding(0);
      lbl.AutoEllipsis = true;

      AttributeCollection attrsDisplay = TypeDescriptor.GetProperties(DataSource)[DataMember].Attributes;
      var attrDisplay = (ReadOnlyAttribute)attrsDisplay.Cast<Attribute>().Where(p => p.GetType() == typeof(ReadOnlyAttribute)).FirstOrDefault();
      // Read-only members are shown with struck-out label text.
      if (attrDisplay != null)
        if (attrDisplay.IsReadOnly)
          lbl.Font = new System.Drawing.Font(lbl.Font,System.Drawing.FontStyle.Strikeout);


      TablePanel.Controls.Add(lbl, Column, Row);
    }


    public void CreateDescriptionLabel(TableLayoutPanel TablePanel, object DataSource, String DataMember,int DescriptionColumn, int Row)
    {
      // -1 means there is no description column, so nothing is added.
      if (DescriptionColumn == -1)
        return;

      String BindingDescription = TypeDescriptor.GetProperties(DataSource)[DataMember].Description;

      Label lbl = new Label();
      lbl.Dock = DockStyle.Fill;
      lbl.Text = BindingDescription;
      // For example, member "Width" gives a label named "WidthLabel".
      lbl.Name = DataMember + "Label";
      lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      lbl.ForeColor = System.Drawing.Color.DarkGray;
      lbl.AutoEllipsis = true;

      AttributeCollection attrsData = TypeDescriptor.GetProperties(DataSource)[DataMember].Attributes;

      FastReport.Reporting.Shared.HelpLinkAttribute attribute = (FastReport.Reporting.Shared.HelpLinkAttribute)attrsData.Cast<Attribute>().Where(p => p.GetType() == typeof(FastReport.Reporting.Shared.HelpLinkAttribute)).FirstOrDefault();

      // Unlike Bind, this registers a tooltip even when both texts are empty.
      CreateToolTip(lbl, attribute != null ? attribute.Text : BindingDescription);

      TablePanel.Controls.Add(lbl, DescriptionColumn, Row);
    }

    public void CreateToolTip(Control aControl, String toolTipText)
    {
      if (aControl != null)
      {
        // The tooltip is updated on every call, but the dictionary keeps the text from the first
        // registration, and onTooltip reports that first text.
        _toolTip.SetToolTip(aControl, toolTipText);

       
          if (!myToolTipControls.Keys.Contains(aControl))
          {
            myToolTipControls.Add(aControl, toolTipText);
            aControl.MouseEnter += aControl_MouseEnter;
            aControl.MouseLeave += aControl_MouseLeave;

          }

        
      }
        
    }

    private void aControl_MouseLeave(object sender, System.EventArgs e)
    {
      if (onTooltip != null && myToolTipControls.Keys.Contains(sender as Control))
      {
        // Empty text tells listeners the pointer has left the control.
        onTooltip(this, new TooltipEventArgs(sender as Control, ""));
      }
    }

    private void aControl_MouseEnter(object sender, System.EventArgs e)
    {
      if (onTooltip != null && myToolTipControls.Keys.Contains(sender as Control))
      {
         String text = myToolTipControls[sender as Control];
         onTooltip(this, new TooltipEventArgs(sender as Control, text));
      }
        
    }

    /// <summary>
    /// Raised with this control as sender, plus the hovered control and its text.
    /// </summary>
    public event EventHandler<TooltipEventArgs> onTooltip;

    #endregion Methods


    #region Freeze and Unfreeze

    [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessage")]
    public static extern int SendMessage(IntPtr hWnd, int wMsg, bool wParam, int lParam);
    const int WM_SETREDRAW = 11;

    /// <summary>
    /// Call to disable redraw of control while performing updates in it.
    /// DO NOT FORGET TO CALL ResumePaint() !
    /// </summary>
    public void SuspendPaint()
    {
      // Reading Handle creates the window handle if it does not exist yet.
      SendMessage(this.Handle, WM_SETREDRAW, false, 0);
    }

    /// <summary>
    /// Call to re-enable redraw of control after performing updates in it
    /// </summary>
    public void ResumePaint()
    {
      SendMessage(this.Handle, WM_SETREDRAW, true, 0);
      // Forces an immediate repaint of the changes made while redraw was off.
      this.Refresh();
    }



    public void Freeze()
    {
      FreezeCount++;

      // Nested calls only raise the count; the overlay from the first call stays in place.
      if (FreezeCount > 1) //if already frozen
        return;

      pictureBox = new PictureBox();
      pictureBox.SizeMode = PictureBoxSizeMode.AutoSize;

      using (var g = this.CreateGraphics())
      {
        var fSize = this.ClientRectangle;
        pictureBox.Image = new System.Drawing.Bitmap(fSize.Width, fSize.Height, g);
        g.Dispose();

        using (var memoryGraphics = System.Drawing.Graphics.FromImage(pictureBox.Image))
        {
          // Copies whatever is on screen at the client area's position, including any window that
          // overlaps the control.
          memoryGraphics.CopyFromScreen(this.PointToScreen(new System.Drawing.Point(fSize.Left, fSize.Top)), new System.Drawing.Point(0, 0), new System.Drawing.Size(fSize.Width, fSize.Height));
          memoryGraphics.Dispose();
        }
      }

      this.Controls.Add(pictureBox);
      // Brought to the front so that live child controls stay hidden behind the still image while
      // they change.
      pictureBox.BringToFront();
    }

    public void Unfreeze(bool force)
    {
      if (FreezeCount == 0) //if not frozen
        return;

      // For example, three Freeze calls need three Unfreeze(false) calls, while Unfreeze(true)
      // drops the count to zero at once.
      FreezeCount--;

      if (force)
        FreezeCount = 0;

      if (FreezeCount > 0)
        return;

      this.Controls.Remove(pictureBox);
      // The bitmap is disposed separately from the PictureBox that shows it.
      pictureBox.Image.Dispose();
      pictureBox.Dispose();
      pictureBox = null;
    }

    public bool IsFrozen
    {
      get
      {
      return FreezeCount > 0;
      }
    }

    #endregion Freeze and Unfreeze


    #region ErrorProvider + Icon

    public void setErrorProviderSettings(ErrorBlinkStyle blinkStyle, System.Drawing.Icon icon)
    {
      _errorProvider.BlinkStyle = blinkStyle;

      _errorProvider.Icon = icon;
    }

    /// <summary>
    /// Sets where the error icon sits for one control.
    /// </summary>
    public void setErrorProviderSettings(Control toAlign, ErrorIconAlignment align)
    {
      _errorProvider.SetIconAlignment(toAlign, align);
    }

    #endregion ErrorProvider + Icon

    /// <summary>
    /// Lets bindings that target this control's own properties refresh.
    /// </summary>
    public void FirePropertyChanged(String PropertyName)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
      }
    }


    #region Inotify Interface
    public event PropertyChangedEventHandler PropertyChanged;


    #endregion Inotify Interface

    #region protected Properties

    /// <summary>
    /// Lets derived controls reach or replace the tooltip component; replacing it does not move
    /// tooltips already set on the old one.
    /// </summary>
    protected System.Windows.Forms.ToolTip ToolTip
    {
      get { return _toolTip; }
      set { _toolTip = value; }
    }

    #endregion protected Properties

    /// <summary>
    /// Components are created inside the container, so Dispose(true) releases them.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
      this._toolTip = new System.Windows.Forms.ToolTip(this.components);
      ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
      this.SuspendLayout();
      // 
      // _errorProvider
      // 
      this._errorProvider.ContainerControl = this;
      // 
      // _toolTip
      // 
      this._toolTip.AutomaticDelay = 800;
      // 
      // UserControlBase
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Name = "BaseView";
      this.Size = new System.Drawing.Size(595, 390);
      ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
      this.ResumeLayout(false);
    }

  }
}
#pragma warning restore CS1591
