using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.Reporting.UI.BaseControls
{
    using Control = System.Windows.Forms.Control;

    /// <summary>
    /// A combo-box-like control: its face shows the current selection in a panel, and its arrow
    /// opens a pop-up that holds the control given to InitializeDropDown. Enter or Escape in that
    /// control, or leaving the pop-up, closes it.
    /// </summary>
    public class DropDownControl : UserControl, INotifyPropertyChanged
    {
        protected const int ArrowWidth = 18;

        /// <summary>
        /// The face of the control, left of the arrow, where subclasses show the selection.
        /// </summary>
        protected Panel _selectionResultPanel;

        private Size _anchorSize = new Size(121, 21);

        public DropDownControl()
        {
            _selectionResultPanel = new Panel
            {
                Location = new Point(0, 0),
                Size = new Size(Width - ArrowWidth, Height),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
            };
            Controls.Add(_selectionResultPanel);
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #region Properties

        public virtual Panel SelectionResultPanel
        {
            get { return _selectionResultPanel; }
            set { _selectionResultPanel = value; }
        }

        /// <summary>
        /// The control shown in the pop-up.
        /// </summary>
        [Browsable(false)]
        public Control DropDownContent { get; private set; }

        /// <summary>
        /// The pop-up (hidden while closed).
        /// </summary>
        [Browsable(false)]
        public Form DropContainer { get; private set; }

        /// <summary>
        /// Size of the pop-up.
        /// </summary>
        public Size DropDownContentSize { get; set; } = new Size(300, 200);

        /// <summary>
        /// Size of the closed control; setting it resizes the control.
        /// </summary>
        public Size AnchorSize
        {
            get { return _anchorSize; }
            set
            {
                _anchorSize = value;
                Size = value;
            }
        }

        /// <summary>
        /// true: the pop-up opens over the control's face; false: below it.
        /// </summary>
        public bool UseOverlay { get; set; }

        /// <summary>
        /// true: the user can resize the pop-up.
        /// </summary>
        public bool AllowResize { get; set; } = true;

        [Browsable(false)]
        public bool IsDroppedDown
        {
            get { return DropContainer != null && !DropContainer.IsDisposed && DropContainer.Visible; }
        }

        #endregion

        protected void InitializeDropDown(Control dropDownContent)
        {
            if (DropDownContent != null)
                DropDownContent.KeyDown -= dropDownContent_KeyDown;
            DropDownContent = dropDownContent;
            DropDownContent.KeyDown += dropDownContent_KeyDown;
        }

        protected void dropDownContent_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
                CloseDropDown();
        }

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Opens the pop-up below the control (over it with UseOverlay); a second call while it is
        /// open does nothing. The pop-up is made once and keeps the content; closing hides it.
        /// </summary>
        protected virtual void OnOpenDropDown(Point mousePosition, bool openAsToolTip = false)
        {
            if (DropDownContent == null || IsDroppedDown)
                return;
            if (DropContainer == null || DropContainer.IsDisposed)
            {
                DropContainer = new Form
                {
                    FormBorderStyle = AllowResize ? FormBorderStyle.SizableToolWindow : FormBorderStyle.None,
                    ControlBox = false,
                    ShowInTaskbar = false,
                    StartPosition = FormStartPosition.Manual,
                    KeyPreview = true,
                };
                DropContainer.Deactivate += (s, e) => CloseDropDown();
                DropContainer.VisibleChanged += (s, e) => { if (!((Form)s).Visible) OnDropContainerClosed(); };
                DropContainer.FormClosing += (s, e) => { e.Cancel = e.CloseReason == CloseReason.UserClosing; CloseDropDown(); };
            }
            if (DropDownContent.Parent != DropContainer)
            {
                DropDownContent.Dock = DockStyle.Fill;
                DropContainer.Controls.Add(DropDownContent);
            }
            DropContainer.Location = PointToScreen(new Point(0, UseOverlay ? 0 : Height));
            DropContainer.Size = DropDownContentSize;
            DropContainer.Show(FindForm());
            DropDownContent.Focus();
        }

        protected virtual void CloseDropDown()
        {
            if (IsDroppedDown)
                DropContainer.Hide();
        }

        /// <summary>
        /// The pop-up has closed.
        /// </summary>
        protected virtual void OnDropContainerClosed()
        {
            Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && DropContainer != null)
                DropContainer.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// A press on the arrow opens the pop-up, or closes it while it is open. The arrow is
        /// tested at the cursor, since DropDownControlEx hands on the press in screen coordinates.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left || !arrowBounds.Contains(PointToClient(Cursor.Position)))
                return;
            if (IsDroppedDown)
                CloseDropDown();
            else
                OnOpenDropDown(Cursor.Position);
        }

        private Rectangle arrowBounds
        {
            get { return new Rectangle(Width - ArrowWidth, 0, ArrowWidth, Height); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ControlPaint.DrawComboButton(e.Graphics, arrowBounds, Enabled ? ButtonState.Normal : ButtonState.Inactive);
        }
    }
}
