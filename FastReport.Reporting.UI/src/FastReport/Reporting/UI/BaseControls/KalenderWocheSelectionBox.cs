/*
 * A Windows Forms control that picks a calendar week as a year list plus a week list, with a
 * checkbox that switches between "with date" and "without date". KalenderwocheID is the central
 * value: its setter moves both lists to match and raises PropertyChanged, while the selection
 * handlers build an ID from the chosen year and week and pass it back through that setter. While
 * the setter changes selections, supressSelectionChangeEvents makes the handlers return early, so
 * they do not call back into it. When MitTermin is false the ID reads as 0.
 */
using System;
using System.Collections.Generic;


using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


using FastReport.Reporting.Shared.Base;

namespace FastReport.Reporting.UI.BaseControls
{
	/// <summary>
	/// ComboBox zur Auswahl einer KalenderWoche.
	/// Ein Jahr und die KW wird ausgewählt.
	/// Bei Änderung der Auswahl wird der Bindungsable beschrieben.
	/// </summary>
	[Obsolete("deprecated, avoid usage")]
	[DefaultBindingProperty("KalenderwocheID")]
	public partial class KalenderWocheSelectionBox : UserControl, INotifyPropertyChanged
	{
		
		#region public properties
		
		[Bindable(true)]
		[Description("Hat das Control die CheckBox 'MitTermin'?")]
		public bool hasMitTermin
		{
			get {	return _hasMitTermin; }
			set
			{
				if (_hasMitTermin == value) return;
				// Hiding the checkbox forces a date, since there is then no way to choose "without
				// date". This runs while the checkbox is still there, so the year and week show.
				if (!value) MitTermin = true;
				_hasMitTermin = value;
				OhneBox.Visible = hasMitTermin;
				if (PropertyChanged != null)
					PropertyChanged(this, new PropertyChangedEventArgs("hasMitTermin"));
			}
		}

		[Bindable(true)]
		[Description("Wird der Termin benötigt oder kann er ausgeblendet werden?. Ohne Termin gibt eine KalenderWocheID 0")]
		public bool MitTermin
		{
			get { return _mitTermin; }
			set
			{
				if (_mitTermin == value) return;
				_mitTermin = value;
				// The field is updated even when the checkbox is hidden, but then the lists are
				// left visible and no events are raised.
				if (!hasMitTermin) return;
				JahrBox.Visible = MitTermin;
				WocheBox.Visible = MitTermin;
				OhneBox.Checked = MitTermin;
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("MitTermin"));
					PropertyChanged(this, new PropertyChangedEventArgs("KalenderwocheID"));
				}
			}
		}

		[Bindable(true)]
		[Description("Kalenderwoche")]
		public KalenderWoche Kalenderwoche
		{
			get
			{
				return new KalenderWoche(KalenderwocheID);
			}
			set
			{
				if(value == null) return;
				KalenderwocheID = value.ID;
				if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Kalenderwoche"));
			}
		}

		[Bindable(true)]
		[Description("ID der Kalenderwoche. ID=0 ist ohne Verwendung. Basis ist KW1 in 2005")]
		public int KalenderwocheID
		{
			get
			{
				// The stored week is kept while the date is switched off, so switching it back on
				// restores the earlier week.
				if (!MitTermin) return 0;
				return (_kalenderwocheID);
			}
			set
			{
				// This runs before the early return, so setting the current nonzero ID again still
				// turns the date back on, and setting 0 turns it off.
				MitTermin = (value != 0);
				if (_kalenderwocheID == value) return;
				// Changing JahrBox and WocheBox below fires their SelectedIndexChanged events, and
				// this flag makes those handlers ignore them.
				supressSelectionChangeEvents=true;
				_kalenderwocheID = value;
				MitTermin = (value != 0);
				KalenderWoche kw= new KalenderWoche(_kalenderwocheID);
				int jahr=kw.Year;
				// The week list depends on the year, so it is reloaded only when the year changes.
				// Otherwise only the week selection moves.
				if ((int)JahrBox.SelectedItem != jahr)
				{
					JahrBox.SelectedItem = jahr;
					WocheBox.DataSource = KalenderWoche.GetOfWeeksOfYear(jahr);
				}
				WocheBox.SelectedItem = kw.WeekOfYear;
				OhneBox.Checked = MitTermin;
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs("KalenderwocheID"));
					PropertyChanged(this, new PropertyChangedEventArgs("Kalenderwoche"));
				}
				supressSelectionChangeEvents = false;
			}
		}		
		#endregion public properties

		#region internals
		
		int _kalenderwocheID;
		bool _hasMitTermin = true;
		bool _mitTermin = false;
		bool supressSelectionChangeEvents=false;
		private System.ComponentModel.IContainer components = null;
		#endregion internals

		#region Constructor

		public KalenderWocheSelectionBox():base()
		{
			// Jahre von 2005 bis zum Jahr der letzten Woche (KalenderWoche.MaxValue)
			List<int> years = new List<int>();
			// Both ends are included: a range from 2005 to 2007 gives three entries, 2005, 2006
			// and 2007.
			for (int t = KalenderWoche.MinValue.Year; t <= KalenderWoche.MaxValue.Year; t++) years.Add(t);

			InitializeComponent();

			JahrBox.DataSource = years;

			// This initial value is set before the handlers are attached, so filling the lists
			// here does not run them.
			KalenderwocheID = new KalenderWoche().ID;

			JahrBox.SelectedIndexChanged += new EventHandler(SelectedJahrChanged);
			WocheBox.SelectedIndexChanged += new EventHandler(SelectedWocheChanged);
			// The MitTermin setter writes OhneBox.Checked back with the same value, and its
			// equality check stops any loop.
			OhneBox.CheckedChanged += (s,e)=>{
				MitTermin = OhneBox.Checked;
			};
			toolTip1.SetToolTip(OhneBox, "Mit Termin");
			
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();
				this.Controls.Clear();
				this.DataBindings.Clear();
			}
			base.Dispose(disposing);
		}
		
		#endregion Constructor

		#region Events

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			JahrBox.DropDownStyle = ComboBoxStyle.DropDownList;
			JahrBox.DrawMode = DrawMode.OwnerDrawFixed;
			// The handlers are attached in OnLoad rather than the constructor, so drawing uses
			// OnComboBoxDrawItem only once the control has loaded.
			JahrBox.DrawItem += new DrawItemEventHandler(OnComboBoxDrawItem);
			
			WocheBox.DropDownStyle = ComboBoxStyle.DropDownList;
			WocheBox.DrawMode = DrawMode.OwnerDrawFixed;
			WocheBox.DrawItem += new DrawItemEventHandler(OnComboBoxDrawItem);

		}
		
		void OnComboBoxDrawItem(object sender, DrawItemEventArgs e)
		{
			// Index is -1 when there is no item to draw.
			if (e.Index < 0) return;
			ComboBox comboBox = sender as ComboBox;
			string text = comboBox.Items[e.Index].ToString();
			Font font = comboBox.Font;
			if (comboBox.Enabled)
			{
				e.DrawBackground();
				if ((e.State & DrawItemState.Selected) > 0)
					e.Graphics.DrawString(text, font, SystemBrushes.HighlightText, e.Bounds);
				else
					e.Graphics.DrawString(text, font, SystemBrushes.ControlText, e.Bounds);
			} else
			{
				// A disabled list is drawn with the control background and black text instead of
				// the default greyed-out look.
				e.Graphics.FillRectangle(SystemBrushes.Control, e.Bounds);
				e.Graphics.DrawString(text, font, Brushes.Black, e.Bounds);
			}
		}
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		public bool ReadOnly
		{
			get
			{
				// Only WocheBox is checked, because the setter always changes all three controls
				// together.
				return !WocheBox.Enabled;
			}
			set
			{
				WocheBox.Enabled = !value;
				JahrBox.Enabled = !value;
				OhneBox.Enabled = !value;
				if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("ReadOnly"));
			}
		}
		
		void SelectedJahrChanged(object sender, EventArgs e)
		{
			if(supressSelectionChangeEvents)
				return;
			// Remember the week number so the same week can be selected again in the new year's
			// list.
			int week= (int)WocheBox.SelectedItem;
			WocheBox.DataSource = KalenderWoche.GetOfWeeksOfYear((int)JahrBox.SelectedItem);
			WocheBox.SelectedItem = week;
			// Passing through the setter updates OhneBox and raises the property change events.
			KalenderwocheID = (new KalenderWoche((int)JahrBox.SelectedItem, (int)WocheBox.SelectedItem)).ID;
		}
		
		void SelectedWocheChanged(object sender, EventArgs e)
		{
			if(supressSelectionChangeEvents)
				return;
			KalenderwocheID = (new KalenderWoche((int)JahrBox.SelectedItem, (int)WocheBox.SelectedItem)).ID;
		}
		
		#endregion Events
	}
}
