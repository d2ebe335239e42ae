/*
 * Wraps a calendar week browser in a drop-down. The browser is the drop-down content, its result
 * panel serves as the control's face, and its colors, read-only flag and week value are exposed
 * here as properties that pass straight through to it. Property changes raised by the browser are
 * re-raised here under the same names, and the ReadOnly and week setters raise their own
 * notifications as well. The Browser setter is the one place where a browser is hooked in, so both
 * constructors assign Browser before touching any property that dereferences it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FastReport.Reporting.Shared.Base;

namespace FastReport.Reporting.UI.BaseControls.Selection
{
  public class DropDownCalendarWeekBrowserControl : DropDownControlEx, ISupportColorProvider
  {
    /// <summary>
    /// Current content control. It is replaced only through the Browser setter, which keeps the
    /// event subscription on exactly one instance.
    /// </summary>
    CalendarWeekBrowserControl _browser;
    /// <summary>
    /// Read-only flag of this control itself. The getter reports it only while a browser is
    /// attached.
    /// </summary>
    bool _readOnly;
    public DropDownCalendarWeekBrowserControl()
    {
      // Assigned before initialize because the SelectionResultPanel setter below dereferences
      // Browser without a null check.
      this.Browser = new CalendarWeekBrowserControl()
      {
        Dock = System.Windows.Forms.DockStyle.Fill,
        BorderStyle = BorderStyle.None,
      };
      initialize();
      // Hands the panel sized in InitializeComponent to the browser. The browser has no panel yet,
      // so no Enabled state is copied.
      this.SelectionResultPanel = _selectionResultPanel;
      this.UseOverlay = false;
      this.DropDownContentSize = new Size(585, 256);
      this.AllowResize = false;
    }

    public DropDownCalendarWeekBrowserControl(CalendarWeekBrowserControl control)
    {
      // With no previous browser, the Browser setter replaces the given control's result panel
      // with null. Unlike the default constructor, this one applies no panel, overlay, content
      // size or resize setting.
      this.Browser = control;
      this.Browser.Dock = System.Windows.Forms.DockStyle.Fill;
      this.initialize();
    }

    public Color ControlSelectedForeColor
    {
      get
      {
        return this.Browser.ControlSelectedForeColor;
      }
      set
      {
        this.Browser.ControlSelectedForeColor = value;
      }
    }

    public Color ControlPressedColor
    {
      get
      {
        return this.Browser.ControlPressedColor;
      }
      set
      {
        this.Browser.ControlPressedColor = value;
      }
    }

    public Color ControlLostFocusColor
    {
      get
      {
        return this.Browser.ControlLostFocusColor;
      }
      set
      {
        this.Browser.ControlLostFocusColor = value;
      }
    }

    public Color ControlMouseHoverColor
    {
      get
      {
        return this.Browser.ControlMouseHoverColor;
      }
      set
      {
        this.Browser.ControlMouseHoverColor = value;
      }
    }

    public CalendarWeekBrowserControl Browser
    {
      get
      {
        return this._browser;
      }

      // Swaps the browser, carries the previous browser's result panel over to the new one and
      // moves the PropertyChanged subscription, so a replaced browser's events are no longer
      // forwarded. Setting null leaves nothing attached, and the week and color properties then
      // need another browser before they can be used.
      set
      {
        Panel resultpanel = null;
        if (this._browser != null)
        {
          resultpanel = this._browser.SelectionResultPanel;
          this._browser.PropertyChanged -= this.onBrowserPropertyChanged;
        }

        this._browser = value;
        if (this._browser == null)
        {
          return;
        }

        this._browser.SelectionResultPanel = resultpanel;
        this.InitializeDropDown(this._browser);
        this._browser.PropertyChanged += this.onBrowserPropertyChanged;
      }
    }

    [Bindable(true)]
    [Description("ReadOnly")]
    public bool ReadOnly
    {
      get
      {
        if (this.Browser == null)
        {
          return false;
        }

        return this._readOnly;
      }

      // Disables the result panel so the face cannot be used, pushes the flag into the browser and
      // notifies bindings.
      set
      {
        this._readOnly = value;
        if (this.SelectionResultPanel != null)
        {
          this.SelectionResultPanel.Enabled = !value;
        }

        if (this.Browser != null)
        {
          this.Browser.ReadOnly = value;
        }

        this.FirePropertyChanged(nameof(ReadOnly));
      }
    }

    [Bindable(true)]
    [Description("ID der Kalenderwoche. ID=0 ist ohne Verwendung. Basis ist KW1 in 2005")]
    public int KalenderwocheID
    {
      get
      {
        return this.Browser.KalenderwocheID;
      }

      // Raises both names, so bindings on either KalenderwocheID or Kalenderwoche refresh,
      // whichever one was written.
      set
      {
        this.Browser.KalenderwocheID = value;
        this.FirePropertyChanged(nameof(KalenderwocheID));
        this.FirePropertyChanged(nameof(Kalenderwoche));
      }
    }
    [Bindable(true)]
    [Description("Kalenderwoche")]
    public KalenderWoche Kalenderwoche
    {
      get
      {
        return this.Browser.Kalenderwoche;
      }

      set
      {
        this.Browser.Kalenderwoche = value;
        this.FirePropertyChanged(nameof(KalenderwocheID));
        this.FirePropertyChanged(nameof(Kalenderwoche));
      }
    }

    public Panel SelectionResultPanel
    {
      get
      {
        if (this.Browser == null)
        {
          return null;
        }

        return this.Browser.SelectionResultPanel;
      }

      // Carries the current panel's Enabled state, which ReadOnly sets, over to the replacement
      // panel. While a panel is attached, value must not be null, since its Enabled is written.
      set
      {
        if (this.SelectionResultPanel != null)
        {
          value.Enabled = this.SelectionResultPanel.Enabled;
        }

        this.Browser.SelectionResultPanel = value;
      }
    }

    /// <summary>
    /// A tooltip opening makes the browser read-only even when the control is editable. The flag is
    /// recomputed on every opening: ReadOnly false with openForToolTip true gives a read-only
    /// browser, and the next regular opening makes it editable again.
    /// </summary>
    protected override void doOpenDropDown(Point mousePosition, bool openForToolTip = false)
    {
      this._browser.ReadOnly = this.ReadOnly || openForToolTip;
      base.doOpenDropDown(mousePosition, openForToolTip);
    }
    protected override CreateParams CreateParams
    {
      get
      {
        CreateParams cp = base.CreateParams;
        // Makes Windows compose the control and its children off-screen before painting, which
        // reduces flicker.
        cp.ExStyle |= 0x02000000;      // WS_EX_COMPOSITED
        return cp;
      }
    }

    /// <summary>
    /// InitializeComponent runs first, so its Size of 139x188 is overwritten by the 115x16 set
    /// here. The initial text is that of a KalenderWoche built with ID 0.
    /// </summary>
    private void initialize()
    {
      this.InitializeComponent();
      this.BackgroundImageLayout = ImageLayout.Center;
      this.Dock = DockStyle.None;
      this.Location = new System.Drawing.Point(23, 0);
      this.Margin = new System.Windows.Forms.Padding(3, 0, 2, 0);
      this.Size = new System.Drawing.Size(115, 16);
      this.TabIndex = 9;

      this.Text = new KalenderWoche(0).ToString();
    }

    /// <summary>
    /// Re-raises each browser change under the name it has on the browser, so a binding here sees
    /// it under that same name.
    /// </summary>
    void onBrowserPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      FirePropertyChanged(e.PropertyName);
    }

    private void InitializeComponent()
    {
      this.SuspendLayout();
      //
      // SelectionResultPanel
      //
      this._selectionResultPanel.Size = new System.Drawing.Size(120, 188);
      // 
      // DropDownCalendarWeekBrowserControl
      //

      AnchorSize = new System.Drawing.Size(139, 21);
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.Name = "DropDownCalendarWeekBrowserControl";
      this.Size = new System.Drawing.Size(139, 188);
      this.ResumeLayout(false);
    }
  }
}
