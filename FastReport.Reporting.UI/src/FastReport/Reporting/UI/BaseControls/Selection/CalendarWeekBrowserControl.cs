/*
 * A WinForms user control for choosing a calendar week. The left pane holds a grid of year
 * buttons, topped by a "Kein Termin" button tagged 0; the right pane holds a grid of week buttons
 * for the chosen year, and a context menu can add a day of the week. OnLoad builds the year grid.
 * Clicking a year rebuilds the week grid, and clicking a week writes its ID to KalenderwocheID,
 * which raises PropertyChanged and redraws SelectionResultPanel. The two selected-button fields
 * and the two number-to-button dictionaries are shared by every handler, and the week grid can
 * only exist once a year button is selected.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FastReport.Reporting.Shared;
using FastReport.Reporting.Shared.Base;

#endregion Using Directives

namespace FastReport.Reporting.UI.BaseControls.Selection
{
    using Control = System.Windows.Forms.Control;

    public partial class CalendarWeekBrowserControl : UserControl, INotifyPropertyChanged, ISupportSelectionPanel
    {
        #region Private Fields

        /// <summary>
        /// Raw day number from the day menu, 1 to 7 by the menu items' Tags; reads through
        /// DayOfWeek give 0 while UseDayOfWeek is false.
        /// </summary>
        private decimal _dayOfWeek;
        /// <summary>
        /// Backing ID of the selected week; 0 means no week is chosen.
        /// </summary>
        private int _kalenderwocheID;
        private bool _readOnly;
        /// <summary>
        /// Maps a week-of-year number to its button in the current week grid, so it only covers the
        /// year now shown; createDetailsTableLayout clears and refills it.
        /// </summary>
        private readonly Dictionary<int, Control> _weekNumber2Control = new Dictionary<int, Control>();
        /// <summary>
        /// Maps a year to its button, with key 0 for the "Kein Termin" button;
        /// createMasterTableLayout clears and refills it.
        /// </summary>
        private readonly Dictionary<int, Control> _year2Control = new Dictionary<int, Control>();
        /// <summary>
        /// Highlighted week button, compared by reference in the mouse-leave handler; reset to null
        /// whenever the week grid is rebuilt.
        /// </summary>
        private Control _selectedWeekNumberControl;
        /// <summary>
        /// Highlighted year button; null until a year is chosen and again after the year grid is
        /// rebuilt.
        /// </summary>
        private Control _selectedYearNumberControl;

        #endregion Private Fields

        #region Public Events

        /// <summary>
        /// Raised by the Kalenderwoche, KalenderwocheID, DayOfWeek and ReadOnly setters so bindings
        /// can follow the selection.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Public Events

        #region Constructor

        public CalendarWeekBrowserControl()
        {
            // Builds the designer layout; OnLoad later replaces the year grid and the first year
            // selection replaces the week grid.
            InitializeComponent();
            splitContainer1.Enter += this.splitContainer1_Enter;
            // A one-pixel fixed splitter keeps the year pane at its designer width.
            splitContainer1.SplitterWidth = 1;
            splitContainer1.IsSplitterFixed = true;
            // Runs the setter once: the dictionaries are still empty so nothing is highlighted,
            // the ID is already 0 so no event fires, and fillSelectionPanel returns while no
            // result panel is set.
            KalenderwocheID = 0;
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// Some color.
        /// </summary>
        private Color _controlSelectedForeColor = Color.White;
        /// <summary>
        /// Text colour for selected and hovered buttons.
        /// </summary>
        public Color ControlSelectedForeColor
        {
            get { return _controlSelectedForeColor; }
            set { _controlSelectedForeColor = value; }
        }

        /// <summary>
        /// Some color.
        /// </summary>
        private Color _pressedColor = Color.FromArgb(255, 0, 122, 204);
        /// <summary>
        /// Background of the selected year and week buttons.
        /// </summary>
        public Color ControlPressedColor
        {
            get { return _pressedColor; }
            set { _pressedColor = value; }
        }

        /// <summary>
        /// Some color.
        /// </summary>
        private Color _controlLostColor = Color.White;
        /// <summary>
        /// Background of unselected buttons, also given to every new button.
        /// </summary>
        public Color ControlLostFocusColor
        {
            get { return _controlLostColor; }
            set { _controlLostColor = value; }
        }

        /// <summary>
        /// Some color.
        /// </summary>
        private Color _controlMouseHoverColor = Color.DodgerBlue;
        /// <summary>
        /// Background while the mouse is over a button.
        /// </summary>
        public Color ControlMouseHoverColor
        {
            get { return _controlMouseHoverColor; }
            set { _controlMouseHoverColor = value; }
        }

        /// <summary>
        /// The selected calendarweek.
        /// </summary>
        [Bindable(true)]
        [Description("Kalenderwoche")]
        public KalenderWoche Kalenderwoche
        {
            // Builds a fresh KalenderWoche from the stored ID on every read.
            get { return new KalenderWoche(KalenderwocheID); }
            set
            {
                // Null is ignored, so clearing the selection goes through KalenderwocheID = 0
                // instead.
                if (value == null)
                    return;
                if (value.ID == KalenderwocheID)
                    return;
                // Highlighting, events and the result panel are all handled by the KalenderwocheID
                // setter.
                KalenderwocheID = value.ID;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(nameof(Kalenderwoche)));
            }
        }

        /// <summary>
        /// The  DB-ID of the selected calendarweek.
        /// </summary>
        [Bindable(true)]
        [Description("ID der Kalenderwoche. ID=0 ist ohne Verwendung. Basis ist KW1 in 2005")]
        public int KalenderwocheID
        {
            get { return _kalenderwocheID; }
            set
            {
                // The setter highlights the matching buttons even when the value is unchanged,
                // then raises events only on a real change.
                KalenderWoche currentCalendarWeek = new KalenderWoche(value);
                int currentYear = currentCalendarWeek.Year;
                // ID 0 is mapped to year key 0, the "Kein Termin" button.
                if (value == 0) //not used
                {
                    currentYear = 0;
                }
                Control currentSelectedYear = null;
                _year2Control.TryGetValue(currentYear, out currentSelectedYear);
                // Selecting a different year rebuilds the week grid, so the week lookup below runs
                // against that year's buttons; this order is needed.
                if (currentSelectedYear != null)
                    selectYearNumberButtonControl(currentSelectedYear, false);
                if (value != 0)
                {
                    Control currentSelectedWeek;
                    // Looked up by week-of-year alone, which works because the grid now shows the
                    // right year; false keeps the call from writing back into this setter.
                    _weekNumber2Control.TryGetValue(currentCalendarWeek.WeekOfYear, out currentSelectedWeek);
                    if (currentSelectedWeek != null)
                        selectWeekNumberButtonControl(currentSelectedWeek, false);
                }
                // An unchanged value still redraws the result panel; the ParentChanged handler
                // relies on this when it reassigns the current ID.
                if (_kalenderwocheID == value)
                {
                    fillSelectionPanel(Kalenderwoche);
                    return;
                }
                _kalenderwocheID = value;
                if (PropertyChanged != null)
                {
                    // Both names are raised because both properties read the same field.
                    PropertyChanged(this, new PropertyChangedEventArgs(nameof(KalenderwocheID)));
                    PropertyChanged(this, new PropertyChangedEventArgs(nameof(Kalenderwoche)));
                }
                fillSelectionPanel(Kalenderwoche);
            }
        }

        /// <summary>
        /// The selected date.
        /// </summary>
        public DateTime SelectedDate
        {
            get
            {
                DateTime result;
                // With no week chosen, or a negative ID, the result is DateTime.MinValue.
                if (KalenderwocheID > 0)
                {
                    KalenderWoche selectedCalendarWeek = new KalenderWoche(KalenderwocheID);
                    if (UseDayOfWeek && (DayOfWeek > 0))
                    {
                        // Example: DayOfWeek 3 gives the week's first day plus 2 days; DayOfWeek 0
                        // falls to the else branch and returns the first day.
                        result = selectedCalendarWeek.FirstDayOfWeek.AddDays((double) DayOfWeek - 1);
                    }
                    else
                    {
                        result = selectedCalendarWeek.FirstDayOfWeek;
                    }
                }
                else
                {
                    result = DateTime.MinValue;
                }
                return result;
            }
        }

        /// <summary>
        /// Keeper.
        /// </summary>
        public bool UseDayOfWeek { get; set; }

        /// <summary>
        /// The stored value survives while UseDayOfWeek is false, so turning it back on restores
        /// the last day. The setter raises its event even when the value is unchanged and does not
        /// redraw the result panel; DaySelected does that.
        /// </summary>
        public decimal DayOfWeek
        {
            get
            {
                if (UseDayOfWeek == false)
                    return 0;
                return _dayOfWeek;
            }
            set
            {
                _dayOfWeek = value; 
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(nameof(DayOfWeek)));
            }
        }

        /// <summary>
        /// Setting this to true will disable this control.
        /// </summary>
        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                _readOnly = value;
                // Buttons created later take Enabled = !ReadOnly, and the year grid's
                // EnabledChanged handler also copies its state to the week grid.
                if (tableLayoutPanelMaster != null)
                {
                    tableLayoutPanelMaster.Enabled = !_readOnly;
                }
                if (tableLayoutPanelDetails != null)
                {
                    tableLayoutPanelDetails.Enabled = !_readOnly;
                }
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(nameof(ReadOnly)));
                }
            }
        }

        /// <summary>
        /// The panel to fill when the selection changes.
        /// </summary>
        private Panel _selectionResultPanel;
        public Panel SelectionResultPanel 
        {
            get { return _selectionResultPanel; }
            set { _selectionResultPanel = value; }
        }

        public Action SelectionResultDoubleClickAction { get; set;}

        #endregion Public Properties

        #region Protected Methods

        protected override void OnLoad(EventArgs e)
        {
            // The year buttons are built before base.OnLoad raises Load, so Load subscribers
            // already see them.
            createMasterTableLayout();
            base.OnLoad(e);
            ParentChanged += this.CalendarWeekBrowserControl_ParentChanged;
            // Called once directly so visibility is set and the current ID re-highlights its year
            // and week now that the year buttons exist.
            CalendarWeekBrowserControl_ParentChanged(null, null);

            // Each day item's Click leads to DaySelected, which reads the item's Tag.
            contextMenuStripDaySelector.Items // get collection
                .Cast<ToolStripMenuItem>()    // cast to menu items
                .ForEach(x => x.Click+=DaySelected); // forEach
        }

        /// <summary>
        /// Entering the control moves focus back to the selected year button without rebuilding
        /// anything. The handler is off meanwhile, since that Select can raise Enter again.
        /// </summary>
        private void splitContainer1_Enter(object sender, EventArgs e)
        {
            splitContainer1.Enter -= this.splitContainer1_Enter;
            selectYearNumberButtonControl(_selectedYearNumberControl, false);
            splitContainer1.Enter += this.splitContainer1_Enter;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Key presses on the control and, through button_KeyDown, on each button and the year
            // grid all end here.
            processKeyDown(e);
        }

        private void processKeyDown(KeyEventArgs e)
        {
            // Only Escape gets its own handling; every key, Escape included, is then passed to
            // base.OnKeyDown.
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    onRejectChanges();
                    break;
            }
            // base.OnKeyDown raises this control's KeyDown event, which is how the synthetic
            // Return presses from clicks and the day menu reach subscribers.
            base.OnKeyDown(e);
        }

        #endregion Protected Methods

        #region Private Methods

        private void onRejectChanges()
        {
        }

        private void CalendarWeekBrowserControl_ParentChanged(object sender, EventArgs e)
        {
            // Detaching hides the control; attaching shows it again. Either way the selected year
            // is refocused and the current ID is reassigned to redo highlighting and the panel.
            if (Parent == null)
            {
                Visible = false;
            }
            else
            {
                Visible = true;
                base.OnLoad(e);
            }
            selectYearNumberButtonControl(_selectedYearNumberControl, false);
            KalenderwocheID = KalenderwocheID;
        }

        /// <summary>
        /// Current year when nothing is chosen, else the earlier of the selected week's year and
        /// this year, so a past selection stays in the grid: a week in 2019 chosen during 2024
        /// gives 2019.
        /// </summary>
        private int StartYear
        {
            get
            {
                if (KalenderwocheID == 0)
                {
                    return DateTime.Now.Year;
                }
                else
                {
                    return Math.Min(Kalenderwoche.Year, DateTime.Today.Year);
                }
            }
        }

        /// <summary>
        /// Ten years past today: in 2024 this is 2034.
        /// </summary>
        private int EndYear
        {
            get
            {
                DateTime endDate = DateTime.Today;
                endDate = endDate.AddYears(10);
                return endDate.Year;
            }
        }

        private void createMasterTableLayout()
        {
            // The old year buttons are forgotten before new ones are made, so no stale button
            // stays selected or mapped.
            _selectedYearNumberControl = null;
            _year2Control.Clear();
            tableLayoutPanelMaster = new TableLayoutPanel();
            // Only a start size; Dock = Fill below sets the real size.
            tableLayoutPanelMaster.Size = new Size(64 * 2 + 16, (1 + 13 + 2) * 16 + 12);
            tableLayoutPanelMaster.Padding = new Padding(0, 0, 0, 0);
            tableLayoutPanelMaster.EnabledChanged += this.onTableLayoutPanelMasterEnabledChanged;
            splitContainer1.Panel1.Controls.Clear();
            splitContainer1.Panel1.Controls.Add(tableLayoutPanelMaster);
            tableLayoutPanelMaster.SuspendLayout();
            //
            // tableLayoutPanelMaster
            //
            this.tableLayoutPanelMaster.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelMaster.Name = "tableLayoutPanelMaster";
            tableLayoutPanelMaster.Dock = DockStyle.Fill;
            // Two 64-pixel button columns plus a zero-width trailing column; the rows below end
            // with a zero-height row in the same way.
            this.tableLayoutPanelMaster.ColumnCount = 3;
            tableLayoutPanelMaster.ColumnStyles.Clear();
            tableLayoutPanelMaster.RowStyles.Clear();
            this.tableLayoutPanelMaster.AutoScroll = true;
            for (int col = 0; col < this.tableLayoutPanelMaster.ColumnCount; col++)
            {
                if (col != this.tableLayoutPanelMaster.ColumnCount - 1)
                {
                    this.tableLayoutPanelMaster.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 64f));
                }
                else
                {
                    this.tableLayoutPanelMaster.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 0f));
                }
            }
            // Example: years 2024 to 2034 are 11 years, 11 / 2 = 5.5 rounds to 6 rows, plus the
            // "Kein Termin" row and the zero-height row gives 8.
            tableLayoutPanelMaster.RowCount = (int)Math.Ceiling((1 + EndYear - StartYear) / (tableLayoutPanelMaster.ColumnCount - 1.0));
            tableLayoutPanelMaster.RowCount++; //one more row for button "kein Termin"
            tableLayoutPanelMaster.RowCount++;
            for (int row = 0; row < this.tableLayoutPanelMaster.RowCount; row++)
            {
                if (row != this.tableLayoutPanelMaster.RowCount - 1)
                {
                    this.tableLayoutPanelMaster.RowStyles.Add(new RowStyle(SizeType.Absolute, 36f));
                }
                else
                {
                    this.tableLayoutPanelMaster.RowStyles.Add(new RowStyle(SizeType.Absolute, 0f));
                }
            }

            #region Details

            tableLayoutPanelMaster.Controls.Clear();

            int start = StartYear;
            // The loops leave out the trailing zero-size row and column.
            for (int row = 0; row < tableLayoutPanelMaster.RowCount - 1; row++)
            {
                for (int col = 0; col < tableLayoutPanelMaster.ColumnCount - 1; col++)
                {
                    // The current year gets a bold font and a border of 2.
                    bool isCurrentYear = start == DateTime.Now.Year;
                    Button selectionButton = new Button
                                                 {
                                                     Enabled = !ReadOnly,
                                                     Text = start.ToString(),
                                                     Dock = DockStyle.Fill,
                                                     Font = new Font("Consolas", 12.0f, isCurrentYear ? FontStyle.Bold : FontStyle.Regular),
                                                     BackColor = ControlLostFocusColor,
                                                     Tag = start,
                                                     FlatStyle=FlatStyle.Flat
                                                 };
                    if (isCurrentYear)
                    {
                        selectionButton.FlatAppearance.BorderSize = 2;
                    }
                    // Row 0's button is first stored under StartYear; row 1 then overwrites that
                    // entry with the real StartYear button.
                    _year2Control[start] = selectionButton;
                        
                    selectionButton.MouseEnter += button_MouseHover;
                    selectionButton.Enter      += this.button_Enter;
                    selectionButton.MouseLeave += button_MouseLeave;
                    // Year buttons react on mouse press, while week buttons use MouseClick.
                    selectionButton.MouseDown  += button_MouseClick;
                    selectionButton.KeyDown += button_KeyDown;

                    tableLayoutPanelMaster.Controls.Add(selectionButton, col, row);

                    // The first cell is turned into the "Kein Termin" button. The break leaves row
                    // 0 before start is incremented, so row 1 begins with StartYear; font and
                    // border are reset in case StartYear is the current year.
                    if (row == 0) //first row holds the button "kein Termin"
                    {
                        selectionButton.Tag = 0;
                        selectionButton.Text = "Kein Termin";
                        selectionButton.Font = new Font("Consolas", 12.0f);
                        selectionButton.FlatAppearance.BorderSize = 1;
                        _year2Control[0] = selectionButton;
                        tableLayoutPanelMaster.SetColumnSpan(selectionButton, 2);
                        break;
                    }
                    // After EndYear is placed the row ends; with an odd year count the last cell
                    // stays empty.
                    if (start < EndYear)
                    {
                        start++;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            #endregion

            int verticalScrollBarWidth = SystemInformation.VerticalScrollBarWidth;

            // Right padding the width of a vertical scrollbar keeps the scrollbar from covering
            // the buttons.
            tableLayoutPanelMaster.Padding = new Padding(0, 0, verticalScrollBarWidth, 0);
            tableLayoutPanelMaster.ResumeLayout();
            // Keys pressed while the grid itself has focus go through the same handler.
            tableLayoutPanelMaster.KeyDown += button_KeyDown;
        }

        /// <summary>
        /// Only year buttons subscribe: when focus moves to a year button other than the selected
        /// one, for example by Tab, focus is moved back to the selected year.
        /// </summary>
        private void button_Enter(object sender, EventArgs e)
        {
            if (sender != _selectedYearNumberControl)
            {
                selectYearNumberButtonControl(_selectedYearNumberControl, false);
            }
        }

        /// <summary>
        /// Builds the week grid for the selected year: 10 columns by 6 rows of 42 by 40 pixel
        /// buttons, 60 cells, each tagged with its full week ID.
        /// </summary>
        private void createDetailsTableLayout()
        {
            _selectedWeekNumberControl = null;
            _weekNumber2Control.Clear();
            // The week map is already cleared, so with no year selected it stays empty and the old
            // grid is left in place.
            if (_selectedYearNumberControl == null)
                return;
            // A new panel object replaces the field each time, so the code that follows and the
            // EnabledChanged handler always work on the current grid.
            tableLayoutPanelDetails = new TableLayoutPanel();
            tableLayoutPanelDetails.Size = new System.Drawing.Size(423, 253);
            tableLayoutPanelDetails.EnabledChanged += this.onTableLayoutPanelDetailsEnabledChanged;
            splitContainer1.Panel2.Controls.ClearAndDispose();
            splitContainer1.Panel2.Controls.Add(tableLayoutPanelDetails);
            tableLayoutPanelDetails.SuspendLayout();
            //
            // tableLayoutPanelDetails
            //
            this.tableLayoutPanelDetails.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelDetails.Name = "tableLayoutPanelDetails";
            tableLayoutPanelDetails.Dock = DockStyle.Fill;
            this.tableLayoutPanelDetails.ColumnCount = 11;
            tableLayoutPanelDetails.ColumnStyles.Clear();
            tableLayoutPanelDetails.RowStyles.Clear();
            this.tableLayoutPanelDetails.AutoScroll = true;
            for (int col = 0; col < this.tableLayoutPanelDetails.ColumnCount; col++)
            {
                if (col != this.tableLayoutPanelDetails.ColumnCount - 1)
                {
                    this.tableLayoutPanelDetails.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 42f));
                }
                else
                {
                    this.tableLayoutPanelDetails.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 0f));
                }
            }
            tableLayoutPanelDetails.RowCount = 7;
            for (int row = 0; row < this.tableLayoutPanelDetails.RowCount; row++)
            {
                if (row != this.tableLayoutPanelDetails.RowCount - 1)
                {
                    this.tableLayoutPanelDetails.RowStyles.Add(new RowStyle(SizeType.Absolute, 40f));
                }
                else
                {
                    this.tableLayoutPanelDetails.RowStyles.Add(new RowStyle(SizeType.Absolute, 0f));
                }
            }

            #region Details

            tableLayoutPanelDetails.Controls.Clear();

            int year = (int)_selectedYearNumberControl.Tag;
            int firstWeekOfYear = KalenderWoche.GetFirstWeekOfYear(year).WeekOfYear;
            int lastWeekOfYear = KalenderWoche.GetLastWeekOfYear(year).WeekOfYear;
            int start = firstWeekOfYear;
            // Weeks fill row by row. If the year runs from week 1 to week 52, week 52 lands in row
            // 5, column 1 and the break ends the last real row.
            for (int row = 0; row < tableLayoutPanelDetails.RowCount - 1; row++)
            {
                for (int col = 0; col < tableLayoutPanelDetails.ColumnCount - 1; col++)
                {
                    KalenderWoche kalenderWoche = new KalenderWoche((int)_selectedYearNumberControl.Tag, start);
                    // The week whose ID matches a default-constructed KalenderWoche gets a bold
                    // font and a border of 2.
                    bool isActualWeek = kalenderWoche.ID == new KalenderWoche().ID;

                    Button selectionButton = new Button
                                                 {
                                                     Enabled = !ReadOnly,
                                                     Text = start.ToString(),
                                                     Dock = DockStyle.Fill,
                                                     Font = new Font("Consolas", 11.0f, isActualWeek ? FontStyle.Bold : FontStyle.Regular),
                                                     BackColor = ControlLostFocusColor,
                                                     Tag = kalenderWoche.ID,
                                                     FlatStyle = FlatStyle.Flat
                                                 };
                    selectionButton.FlatAppearance.BorderSize = isActualWeek ? 2 : 1;
                    // Keyed by week-of-year while Tag holds the full ID;
                    // selectWeekNumberButtonControl writes that Tag into KalenderwocheID.
                    _weekNumber2Control[start] = selectionButton;

                    selectionButton.MouseEnter += button_MouseHover;
                    selectionButton.MouseLeave += button_MouseLeave;
                    selectionButton.MouseClick += button_MouseClick;
                    selectionButton.KeyDown += button_KeyDown;

                    tableLayoutPanelDetails.Controls.Add(selectionButton, col, row);
                    if (start < lastWeekOfYear)
                    {
                        start += 1;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            #endregion Details
            tableLayoutPanelDetails.ResumeLayout();
        }

        private void onTableLayoutPanelDetailsEnabledChanged(object sender, EventArgs e)
        {
            Trace.WriteLine(string.Empty);
        }

        private void onTableLayoutPanelMasterEnabledChanged(object sender, EventArgs e)
        {
            // Copies the year grid's enabled state onto whichever week grid is current.
            tableLayoutPanelDetails.Enabled = tableLayoutPanelMaster.Enabled;
        }

        /// <summary>
        /// Focuses the button; if it has the same Tag as the selected year it only scrolls.
        /// Otherwise the highlight moves, and Tag 0 hides the week grid while a year rebuilds it.
        /// </summary>
        private void selectYearNumberButtonControl(Control toSelect, bool doUpdateSelection)
        {
            if (toSelect == null)
                return;

            toSelect.Select();
            if ((_selectedYearNumberControl!=null)&&(toSelect.Tag.Equals(_selectedYearNumberControl.Tag)))
            {
                tableLayoutPanelMaster.ScrollControlIntoView(toSelect);
                return;
            }
            
            if (_selectedYearNumberControl != null)
            {
                unselectButtonControl(_selectedYearNumberControl);
            }
            _selectedYearNumberControl = toSelect;
            tableLayoutPanelMaster.ScrollControlIntoView(toSelect);
            toSelect.BackColor = ControlPressedColor;
            toSelect.ForeColor = ControlSelectedForeColor;

            if (((int)toSelect.Tag == 0)) 
            {
                tableLayoutPanelDetails.Visible = false;
                return;
            }

            // Hides the old grid; the next call swaps the field, so the line after it shows the
            // new grid.
            tableLayoutPanelDetails.Visible = false;
            createDetailsTableLayout();
            tableLayoutPanelDetails.Visible = true;
        }

        /// <summary>
        /// Reselecting the same week only scrolls and may reopen the day menu. Otherwise the
        /// highlight moves and, when doUpdateSelection is true, the button's Tag becomes
        /// KalenderwocheID.
        /// </summary>
        private void selectWeekNumberButtonControl(Control toSelect, bool doUpdateSelection)
        {
            if (toSelect == null)
                return;

            toSelect.Select();
            if ((_selectedWeekNumberControl != null) && toSelect.Tag.Equals(_selectedWeekNumberControl.Tag))
            {
                tableLayoutPanelDetails.ScrollControlIntoView(toSelect);
                if (UseDayOfWeek & doUpdateSelection)
                {
                    contextMenuStripDaySelector.Show(MousePosition);
                }
                return;
            }
            if (_selectedWeekNumberControl != null)
            {
                unselectButtonControl(_selectedWeekNumberControl);
            }
            // Set before KalenderwocheID is written: that setter calls back here with the same
            // button, which then takes the same-Tag branch instead of repeating the work.
            _selectedWeekNumberControl = toSelect;
            if (doUpdateSelection)
            {
                // The "Kein Termin" button also comes here from button_MouseClick, so its Tag 0
                // sets the ID to 0.
                KalenderwocheID = (int)toSelect.Tag;
            }
            tableLayoutPanelDetails.ScrollControlIntoView(toSelect);
            toSelect.BackColor = ControlPressedColor;
            toSelect.ForeColor = ControlSelectedForeColor;
            // The day menu opens only for user clicks, at the mouse position.
            if (UseDayOfWeek & doUpdateSelection)
            {
                contextMenuStripDaySelector.Show(MousePosition);
            }
        }

        private void unselectButtonControl(Control control)
        {
            // Unselected look: the lost-focus background with black text.
            control.BackColor = ControlLostFocusColor;
            control.ForeColor = Color.Black;
        }

        /// <summary>
        /// Left button only. A week click selects it and raises a synthetic Return unless the day
        /// menu will do that later. "Kein Termin" sets ID 0 and raises Return. Any other year
        /// button only rebuilds the week grid.
        /// </summary>
        private void button_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            Control actualControl = sender as Control;
            if (actualControl == null)
            {
                return;
            }
            else
            {
                if (actualControl.Parent== tableLayoutPanelDetails)
                {
                    selectWeekNumberButtonControl(actualControl, true);
                    if (UseDayOfWeek==false)
                    {
                        OnKeyDown(new KeyEventArgs(Keys.Return));
                    }

                }
                else
                {
                    if ((int)actualControl.Tag == 0)                    {
                        selectWeekNumberButtonControl(actualControl, true);
                        OnKeyDown(new KeyEventArgs(Keys.Return));
                    }
                    else
                        selectYearNumberButtonControl(actualControl, true);
                }
            }

        }

        private void button_MouseLeave(object sender, EventArgs e)
        {
            Control actualControl = sender as Control;
            // Restores the unselected look unless the button is the selected one of its own grid.
            if (actualControl?.Parent== tableLayoutPanelDetails)
            {
                if (actualControl != _selectedWeekNumberControl)
                {
                    unselectButtonControl(actualControl);
                }
            }else
            {
                if (actualControl != _selectedYearNumberControl)
                {
                    unselectButtonControl(actualControl);
                }
            }
        }

        private void button_MouseHover(object sender, EventArgs e)
        {
            // Hover look, attached to MouseEnter on every button.
            Control actualControl = sender as Control;
            if (actualControl != null)
            {
                actualControl.BackColor = ControlMouseHoverColor;
                actualControl.ForeColor = ControlSelectedForeColor;
            }
        }

        /// <summary>
        /// Replaces the result panel's contents with one Label showing the week text, plus "/" and
        /// the day when UseDayOfWeek is on, for example "/3". Does nothing while no result panel is
        /// set.
        /// </summary>
        private void fillSelectionPanel(KalenderWoche selectedObject)
        {
            if (SelectionResultPanel == null)
                return;
            this.SuspendLayout();
            FlowLayoutPanel mainPanel = new FlowLayoutPanel();
            mainPanel.Size = SelectionResultPanel.Size;
            mainPanel.Font = this.Font;
            // Any mouse press on the panel or label runs SelectionResultDoubleClickAction, not
            // only a double click.
            mainPanel.MouseDown += onSelectionResultPanelDoubleClick;
            mainPanel.SuspendLayout();
            mainPanel.Dock = DockStyle.Fill;
            string date = selectedObject.ToString();
            if (UseDayOfWeek)
            {
                date += string.Format("/{0}", DayOfWeek);
            }

            Label label = new Label();
            label.Text = date;
            label.Size = mainPanel.Size;
            label.Margin = new Padding(0, 0, 0, 0);
            label.Font = this.Font;
            label.BackColor = Color.White;
            // Keeps the label the same size as its container when the container resizes.
            mainPanel.SizeChanged +=(sender,e) =>
                                        {
                                           label.Size  = new Size(mainPanel.Size.Width,mainPanel.Size.Height);
                                        };

            mainPanel.Controls.Add(label);



            SelectionResultPanel.BorderStyle = BorderStyle.FixedSingle;
            // The panel's previous contents are disposed, so each call shows only the latest
            // selection.
            SelectionResultPanel.Controls.ClearAndDispose();
            SelectionResultPanel.Controls.Add(mainPanel);

            mainPanel.Click += onClick;
            label.Click += onClick;
            label.MouseDown += onSelectionResultPanelDoubleClick;

            mainPanel.ResumeLayout();
            this.ResumeLayout();
        }

        private void onClick(object sender, EventArgs e)
        {
            // Forwards clicks on the result panel or label to this control's Click event.
            OnClick(e);
        }

        private void onSelectionResultPanelDoubleClick(object sender, EventArgs e)
        {
            if (SelectionResultDoubleClickAction != null)
            {
                SelectionResultDoubleClickAction();
            }
        }

        private void button_KeyDown(object sender, KeyEventArgs e)
        {
            processKeyDown(e);
        }

        private void DaySelected(object sender, EventArgs e)
        {
            var item = sender as ToolStripMenuItem;
            if (item == null)
                return;
            // Tags "1" to "7" become the day number; then the panel is redrawn and a synthetic
            // Return is raised.
            DayOfWeek = int.Parse(item.Tag.ToString());
            fillSelectionPanel(Kalenderwoche);
            OnKeyDown(new KeyEventArgs(Keys.Return));
        }
#endregion

        public void RegisterMouseDown(Action a)
        {
            // Replaces any earlier action; presses on the result panel call it.
            SelectionResultDoubleClickAction = a;
        }

        public void UnregisterMouseDown()
        {
            if (SelectionResultPanel != null)
            {
                SelectionResultPanel.MouseDown -= onSelectionResultPanelDoubleClick;
            }
            // With the action cleared, presses on the result panel do nothing.
            SelectionResultDoubleClickAction = null;
        }
    }
}
