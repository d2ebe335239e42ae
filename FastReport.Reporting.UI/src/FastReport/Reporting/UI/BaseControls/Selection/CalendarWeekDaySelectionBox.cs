/*
 * Combines a calendar-week picker with a weekday combo box and turns the pair into one
 * SelectedDate plus a text in the date label. Changes arrive from the week box's PropertyChanged
 * event and the combo's SelectedIndexChanged event, both wired only in Load and only outside
 * design mode. Each path ends in CalcDate, and the change is re-raised through this control's own
 * PropertyChanged. The shared _suppressEvents flag keeps a value written into one child from being
 * handled again as if the user had made it. MitTermin false, or a week ID of 0 or less, yields no
 * date.
 */
using FastReport.Reporting.Shared.Base;
using System;
using System.ComponentModel;
using System.Windows.Forms;


namespace FastReport.Reporting.UI.BaseControls.Selection
{
    [Obsolete("deprecated, avoid usage")]
    public class CalendarWeekDaySelectionBox : UserControl, INotifyPropertyChanged
    {
        private decimal _DayOfWeek = 0;
        private KalenderWocheSelectionBox calendarWocheSelectionBox;
        private ComboBox dayComboBox;
        private Label dateLabel;
        private int _typ = 1000;
        private bool _suppressEvents = false;
        private bool _mitTermin = true;
        private IContainer components = null;

        public CalendarWeekDaySelectionBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handles changes from the week box. A cleared MitTermin there is copied here and also
        /// resets the week ID and the day to 0. The event is forwarded even while suppressed, so
        /// listeners still see changes this control wrote into the week box itself.
        /// </summary>
        private void OnCalendarWocheSelectionBoxPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (!_suppressEvents)
            {
                if (propertyChangedEventArgs.PropertyName == "MitTermin")
                {
                    MitTermin = calendarWocheSelectionBox.MitTermin;
                    if (!MitTermin)
                    {
                        calendarWocheSelectionBox.KalenderwocheID = 0;
                        dayComboBox.SelectedValue = 0M;
                    }
                }

                CalcDate();
            }

            PropertyChanged?.Invoke(this, propertyChangedEventArgs);
        }

        /// <summary>
        /// The day combo and the date label only make sense once a week is chosen, so both are
        /// hidden for IDs of 0 or less.
        /// </summary>
        private void SetVisibility()
        {
            dateLabel.Visible = calendarWocheSelectionBox.KalenderwocheID > 0;
            dayComboBox.Visible = calendarWocheSelectionBox.KalenderwocheID > 0;
        }

        [Bindable(true), Description("Hat das Control die CheckBox 'MitTermin'?")]
        public bool hasMitTermin
        {
            get
            {
                return calendarWocheSelectionBox.hasMitTermin;
            }
            set
            {
                calendarWocheSelectionBox.hasMitTermin = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("hasMitTermin"));
            }
        }

        [Bindable(true), Description("Wird der Termin benötigt oder kann er ausgeblendet werden?. Ohne Termin gibt eine KalenderWocheID 0")]
        public bool MitTermin
        {
            get
            {
                return _mitTermin;
            }
            set
            {
                // Equal values return early, so writing the value back into the child below cannot
                // loop through here. When hasMitTermin is false only the field changes, and the
                // week box, visibility and date stay as they are.
                if (_mitTermin == value)
                    return;
                _mitTermin = value;
                if (!hasMitTermin)
                    return;

                // The flag is set so the week box's echo does not run the reset and CalcDate in
                // the handler; CalcDate runs once below instead.
                _suppressEvents = true;
                calendarWocheSelectionBox.MitTermin = MitTermin;
                _suppressEvents = false;

                dayComboBox.Visible = MitTermin;
                dateLabel.Visible = MitTermin;
                CalcDate();
            }
        }

        public DateTime SelectedDate { get; private set; }

        public decimal DayOfWeek
        {
            get
            {
                return _DayOfWeek;
            }
            set
            {
                _DayOfWeek = value;
                // When the combo itself sets this value the flag is on, so the value is not
                // written back into the combo.
                if (!_suppressEvents)
                {
                    InitializeCombo();
                }

                CalcDate();
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("DayOfWeek"));
            }
        }

        public int KalenderWocheID
        {
            get
            {
                return calendarWocheSelectionBox.KalenderwocheID;
            }
            set
            {
                calendarWocheSelectionBox.KalenderwocheID = value;
                CalcDate();
                SetVisibility();
            }
        }

        private void InitializeCombo()
        {
            // The combo has items only after Load has bound its data source. Until then the stored
            // DayOfWeek waits and is applied by the InitializeCombo call at the end of Load.
            if (dayComboBox.Items.Count == 0)
                return;

            _suppressEvents = true;
            // The items are selected by their day number (value 0 stands for "whole week"); their
            // order differs, Sunday comes first.
            dayComboBox.SelectedValue = DayOfWeek;
            _suppressEvents = false;
        }

        private void OnDayComboBoxSelectedIndexChanged(object sender, EventArgs eventArgs)
        {
            _suppressEvents = true;
            // Any SelectedValue that is not a decimal, such as null, counts as 0.
            DayOfWeek = dayComboBox.SelectedValue is decimal ? (decimal)dayComboBox.SelectedValue : 0M;
            _suppressEvents = false;
        }

        private void CalcDate()
        {
            if (MitTermin && calendarWocheSelectionBox.KalenderwocheID > 0)
            {
                if (DayOfWeek > 0)
                {
                    var week = new KalenderWoche(calendarWocheSelectionBox.KalenderwocheID);
                    // Days are counted from 1 on the week's first day, so DayOfWeek 3 gives
                    // FirstDayOfWeek plus 2 days.
                    SelectedDate = week.FirstDayOfWeek.AddDays((double)DayOfWeek - 1);
                    dateLabel.Text = SelectedDate.ToLongDateString();
                }
                else
                {
                    // Day 0 stands for the whole week: the date is the first day and the label
                    // shows the range from first to last day.
                    var week = new KalenderWoche(calendarWocheSelectionBox.KalenderwocheID);
                    SelectedDate = week.FirstDayOfWeek;
                    dateLabel.Text = string.Format("Woche vom {0} bis {1}", week.FirstDayOfWeek.ToShortDateString(), week.LastDayOfWeek.ToShortDateString());
                }
            }
            else
            {
                // DateTime.MinValue marks that no date is selected.
                SelectedDate = DateTime.MinValue;
                dateLabel.Text = "Kein Datum ausgewählt";
            }
        }

        public int Rest { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        private void CalendarWeekDaySelectionBox_Load(object sender, EventArgs e)
        {
            // In the designer no data source is bound and no handlers are wired.
            if (DesignMode)
                return;
            dayComboBox.DataSource = DateTimeExtension.GetWeekDays().ToDataTable();
            dayComboBox.DisplayMember = "Value";
            dayComboBox.ValueMember = "Key";
            // Handlers are attached only here, after InitializeComponent, so the values the
            // designer code sets on the children do not reach them.
            dayComboBox.SelectedIndexChanged += OnDayComboBoxSelectedIndexChanged;
            calendarWocheSelectionBox.PropertyChanged += OnCalendarWocheSelectionBoxPropertyChanged;
            InitializeCombo();
        }
        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.dayComboBox = new System.Windows.Forms.ComboBox();
            this.dateLabel = new System.Windows.Forms.Label();
            this.calendarWocheSelectionBox = new FastReport.Reporting.UI.BaseControls.KalenderWocheSelectionBox();
            this.SuspendLayout();
            // 
            // dayComboBox
            // 
            this.dayComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dayComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dayComboBox.FormattingEnabled = true;
            this.dayComboBox.Location = new System.Drawing.Point(119, 0);
            this.dayComboBox.Name = "dayComboBox";
            this.dayComboBox.Size = new System.Drawing.Size(117, 24);
            this.dayComboBox.TabIndex = 1;
            // 
            // dateLabel
            // 
            this.dateLabel.AutoSize = true;
            this.dateLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dateLabel.Location = new System.Drawing.Point(3, 24);
            this.dateLabel.Name = "dateLabel";
            this.dateLabel.Size = new System.Drawing.Size(138, 15);
            this.dateLabel.TabIndex = 2;
            this.dateLabel.Text = "Kein Datum ausgewählt";
            // 
            // calendarWocheSelectionBox
            // 
            this.calendarWocheSelectionBox.hasMitTermin = true;
            this.calendarWocheSelectionBox.KalenderwocheID = 433;
            this.calendarWocheSelectionBox.Location = new System.Drawing.Point(0, 0);
            this.calendarWocheSelectionBox.Margin = new System.Windows.Forms.Padding(0);
            this.calendarWocheSelectionBox.MitTermin = true;
            this.calendarWocheSelectionBox.Name = "calendarWocheSelectionBox";
            this.calendarWocheSelectionBox.Size = new System.Drawing.Size(116, 24);
            this.calendarWocheSelectionBox.TabIndex = 0;
            // 
            // CalendarWeekDaySelectionBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dateLabel);
            this.Controls.Add(this.dayComboBox);
            this.Controls.Add(this.calendarWocheSelectionBox);
            this.Name = "CalendarWeekDaySelectionBox";
            this.Size = new System.Drawing.Size(243, 44);
            this.Load += new System.EventHandler(this.CalendarWeekDaySelectionBox_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
