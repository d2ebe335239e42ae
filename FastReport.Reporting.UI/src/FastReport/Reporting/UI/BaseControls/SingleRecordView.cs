/*
 * A user control that shows the properties of one object as a read-only grid of labels and text
 * boxes, set up from an XML document, and hides itself on a timer after the mouse leaves. The
 * constructor wires mouse and focus events to the hide timer. SetupConfiguration, reached from the
 * XML constructor or DoBaseSetup, reads the EntityType settings in GetConfigBase and the
 * PropertyItem rows in InitializeCollection. SetUp then stores the object, rebuilds the grid
 * through reflection in GetPropValue and shows the control. The GetControlStartingPoint overloads
 * work out where a caller should place the control next to another control, keeping it within the
 * parent's height.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace FastReport.Reporting.UI.BaseControls
{
    using Control = System.Windows.Forms.Control;

    public partial class SingleRecordView : UserControl
    {
        #region "Fields"

        /// <summary>
        /// Also reserved as right and bottom padding of the table in InitializeComponent, and
        /// subtracted when clamping the position in GetControlStartingPoint.
        /// </summary>
        private const int _ScrollBarSize = 21; // width of the scrollbar

        // _ShowDuration defines how long to show the control after mouseover
        private int _ShowDuration = 2000; // looks like 2 seconds time it will hide after

        // _BackGroundColor defines the background color on the SRV
        private Color _BackGroundColor = Color.Aqua;

        #endregion

        #region "Contructors"

        /// <summary>
        /// HideTimer is declared in the designer part but created here, after InitializeComponent.
        /// It must exist before SetUp or any mouse event uses it.
        /// </summary>
        public SingleRecordView()
        {
            InitializeComponent();

            MouseHover += SingleRecordViewControl_MouseHover;
            MouseLeave += SingleRecordViewControl_MouseLeave;
            LostFocus += SingleRecordViewControl_LostFocus;

            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            BringToFront();
            // Starts empty, so SetUp before any configuration builds an empty table. In practice
            // SetUp skips the build anyway, because HasSingleRecordViewConfiguration is still
            // false.
            ConfigurationDataCollection = new SingleRecordFieldCollection();
            AutoScroll = true;

            HideEnabled = true;

            HideTimer = new Timer();
            ShowOnFields = new List<string>();

            HideTimer.Tick += HideTimer_Tick;
        }

        public SingleRecordView(XmlDocument configReader) : this()
        {
            SetupConfiguration(configReader);
        }

        #endregion

        #region "Properties"

        /// <summary>
        /// Becomes true only once GetConfigBase finds an EntityType element. SetUp does nothing
        /// visible while it is false.
        /// </summary>
        public bool HasSingleRecordViewConfiguration { get; private set; }

        #endregion

        #region "Public Methods"

        /// <summary>
        /// A "*" entry matches every field name. Matching is exact and case-sensitive, and the
        /// entries come untrimmed from the comma split in GetConfigBase, so "a, b" stores " b".
        /// </summary>
        public bool CanShowOnField(string fieldName)
        {
            if (ShowOnFields.Contains("*"))
                return true;
            else return ShowOnFields.Contains(fieldName);
        }

        /// <summary>
        /// The object is stored even without configuration. The timer is stopped and given the
        /// configured duration but not started; hiding begins only on MouseLeave, LostFocus or
        /// StartHideTimer.
        /// </summary>
        public void SetUp(object businesItem)
        {
            BusinessObject = businesItem;
            if (HasSingleRecordViewConfiguration)
            {
                InitializeTable();
                Visible = true;
                HideTimer.Stop();
                HideTimer.Interval = _ShowDuration;
            }
        }

        public void DoBaseSetup(XmlDocument configReader)
        {
            SetupConfiguration(configReader);
        }

        #endregion

        #region "Private"

        /// <summary>
        /// Compares by reference. Passing the same XmlDocument instance again is skipped even if
        /// its content has changed, so a caller must pass a new instance to force a reload.
        /// </summary>
        private void SetupConfiguration(XmlDocument configReader)
        {
            if (configReader != XMLDoc) // different config - reinitialize required
            {
                XMLDoc = configReader;
                GetConfigBase();
                InitializeCollection();
            }
        }

        /// <summary>
        /// Picks black or white text for contrast with the background. The default Aqua has
        /// brightness exactly 0.5, which is not above 0.5, so its labels are white.
        /// </summary>
        private Color LabelTextColor
        {
            get { return _BackGroundColor.GetBrightness() > 0.5 ? Color.Black : Color.White; }
        }

        private object BusinessObject { get; set; }

        public List<string> ShowOnFields { get; set; }

        private string ConfigBaseType { get; set; }

        private Point AnchorPoint { get; set; }

        private bool AnchorPointIsOffset { get; set; }

        private bool HideEnabled { get; set; }

        private XmlDocument XMLDoc { get; set; }

        private SingleRecordFieldCollection ConfigurationDataCollection { get; set; }

        #endregion

        #region "Hide Timer Functions"

        /// <summary>
        /// Hands the hide decision to the same path as MouseLeave. The timer only hides the control
        /// once ContainsFocus is false.
        /// </summary>
        private void SingleRecordViewControl_LostFocus(object sender, EventArgs e)
        {
            SingleRecordViewControl_MouseLeave(sender, e);
            StartHideTimer();
        }

        private void SingleRecordViewControl_MouseLeave(object sender, EventArgs e)
        {
            HideEnabled = true;
            HideTimer.Start();
        }

        /// <summary>
        /// The text boxes built in InitializeTable share these handlers, so hovering over one of
        /// them also stops the timer.
        /// </summary>
        private void SingleRecordViewControl_MouseHover(object sender, EventArgs e)
        {
            HideEnabled = false;
            HideTimer.Stop();
        }

        /// <summary>
        /// While focus is still inside the control, the timer keeps running and the check repeats
        /// on each tick until focus leaves.
        /// </summary>
        private void HideTimer_Tick(object sender, EventArgs e)
        {
            if (HideEnabled && !ContainsFocus)
            {
                HideTimer.Stop();
                Visible = false;
            }
        }

        public Point GetControlStartingPoint(Control sender)
        {
            return GetControlStartingPoint(sender, AnchorPoint);
        }

        public Point GetControlStartingPoint(Control sender, Point offset)
        {
            return GetControlStartingPoint(sender.Location, sender.Width, offset);
        }

        public Point GetControlStartingPoint(Point senderLocation)
        {
            return GetControlStartingPoint(senderLocation, 0, AnchorPoint);
        }

        public Point GetControlStartingPoint(Point senderLocation, int width)
        {
            return GetControlStartingPoint(senderLocation, width, AnchorPoint);
        }

        /// <summary>
        /// With an absolute anchor the offset is returned unchanged. Otherwise the point sits to
        /// the right of the source at its top plus the offset, pulled up to fit the parent.
        /// Example: a parent 400 high, this control 200 high, source Y 300 and offset Y 2 give y
        /// 302; 302 + 200 − 21 &gt; 400, so y becomes 400 − 200 − 21 − 10 = 169. Parent must be set
        /// on this path.
        /// </summary>
        public Point GetControlStartingPoint(Point senderLocation, int width, Point offset)
        {
            Point retVal = offset;
            if (AnchorPointIsOffset)
            {
                int x = senderLocation.X + width + offset.X;
                int y = senderLocation.Y + offset.Y;

                if (y + Height - _ScrollBarSize > Parent.Height)
                {
                    y = Parent.Height - Height - _ScrollBarSize - 10;
                }

                // Applies when the control is taller than the parent allows, so the clamp above
                // produced a negative Y.
                if (y < 0)
                {
                    y = 5;
                }

                return new Point(x, y);
            }

            return retVal;
        }

        public void StartHideTimer()
        {
            HideTimer.Start();
        }

        private void InitializeLayout()
        {
            if (!CheckReader())
            {
            }
            else
            {
                InitializeTable();
            }
        }

        /// <summary>
        /// Rebuilds the grid from scratch, one row per configured item, and sizes the control to
        /// the sum of the row heights.
        /// </summary>
        private void InitializeTable()
        {
            int labelWidth = 100;

            // clear any previous/existing controls and initialize the table
            baseTableLayoutPanel.Controls.ClearAndDispose();
            baseTableLayoutPanel.RowStyles.Clear();
            baseTableLayoutPanel.ColumnStyles.Clear();

            // The label column starts at 100 + 30 and is widened at the end if a label's preferred
            // width exceeded 100.
            ColumnStyle labelColumn = new ColumnStyle(SizeType.Absolute, labelWidth + 30);
            ColumnStyle textColumn = new ColumnStyle(SizeType.Absolute, 250);
            baseTableLayoutPanel.ColumnStyles.Add(labelColumn);
            baseTableLayoutPanel.ColumnStyles.Add(textColumn);

            //initialize height
            baseTableLayoutPanel.Height = 20;

            double rowHeight = 0; // accumulates the row height being used

            // Each item goes to the row given by its Index, which InitializeCollection assigns as
            // 0, 1, 2… across the kept items.
            foreach (SingleRecordFieldItem item in ConfigurationDataCollection)
            {
                // add the label and textbox
                Label fieldLbl = new Label
                {
                    AutoSize = true,
                    ForeColor = LabelTextColor,
                    Padding = new Padding(3, 8, 0, 0)
                };
                fieldLbl.Text = item.LabelText;

                //want to use 100 for the width, but if it is too long try using the value
                if (fieldLbl.PreferredWidth > labelWidth)
                {
                    labelWidth = fieldLbl.PreferredWidth;
                }

                TextBox fieldTxt = new TextBox
                {
                    Text = GetPropValue(BusinessObject, item.ItemPropertyName),
                    ReadOnly = true,
                    Multiline = true,
                    Dock = DockStyle.Fill,
                    ScrollBars = ScrollBars.Both,
                    WordWrap = true,
                    AutoSize = true,
                    Width = 200
                };

                Panel fieldTxtContainer = new Panel {AutoScroll = true, Dock = DockStyle.Fill};
                fieldTxt.MouseHover += SingleRecordViewControl_MouseHover;
                fieldTxt.MouseLeave += SingleRecordViewControl_MouseLeave;


                fieldTxtContainer.Controls.Add(fieldTxt);

                // now calculate the TEXT height needed so we can size the txt control height
                using Graphics graphics = fieldTxt.CreateGraphics();
                Size s = TextRenderer.MeasureText(graphics, fieldTxt.Text, fieldTxt.Font);

                int txtHeight = GetTextBoxHeight(fieldTxt);

                // Each row is at least 25 pixels high.
                RowStyle rowStyle = new RowStyle(SizeType.Absolute, txtHeight > 25 ? txtHeight : 25);
                baseTableLayoutPanel.RowStyles.Add(rowStyle);

                // Adds 3 per row on top of the row height. Example: rows of 25 and 40 give a
                // control height of 28 + 43 = 71.
                rowHeight = rowHeight + rowStyle.Height + 3;

                baseTableLayoutPanel.Controls.Add(fieldLbl, 0, item.Index);
                baseTableLayoutPanel.Controls.Add(fieldTxtContainer, 1, item.Index);
            }

            if (rowHeight > 0)
            {
                Height = (int) rowHeight;
            }

            baseTableLayoutPanel.BackColor = _BackGroundColor;

            // control width is the table width
            Width = baseTableLayoutPanel.Width;

            // The table is docked to fill only after its width has been copied to the control;
            // docking first would let the table take the control's old width instead.
            baseTableLayoutPanel.Dock = DockStyle.Fill;

            baseTableLayoutPanel.BorderStyle = BorderStyle.Fixed3D;

            // set the first column back to it's original width
            baseTableLayoutPanel.ColumnStyles[0].Width = labelWidth + 30;
        }

        /// <summary>
        /// Estimates the height of the text in lines of one character's height. CRLF is normalised
        /// to CR, then the text is split on CR; a bare LF is not treated as a line break. An empty
        /// line adds one character height. A line wider than the box adds ceiling(width / box
        /// width) lines: 450 over a 200-wide box gives 2 remainder 50, so 3 × charHeight. A line
        /// that fits adds its measured height plus one character height. Empty or null text, or a
        /// total of 0, returns 25.
        /// </summary>
        private int GetTextBoxHeight(Control textBox)
        {
            int retVal = 25;

            if (textBox == null || string.IsNullOrEmpty(textBox.Text))
            {
                return retVal;
            }

            char[] splitter = {'\r'};

            string txt = textBox.Text.Replace("\r\n", "\r");
            string[] txtArray = txt.Split(splitter);

            using Graphics graphics = textBox.CreateGraphics();
            int charHeight = TextRenderer
                .MeasureText(graphics, "A", textBox.Font, textBox.Size, TextFormatFlags.WordBreak)
                .Height;

            int height = 0;

            // each line
            foreach (string t in txtArray)
            {
                if (string.IsNullOrEmpty(t))
                {
                    height += charHeight;
                }
                else
                {
                    Size s = TextRenderer.MeasureText(graphics, t, textBox.Font, textBox.Size, TextFormatFlags.WordBreak);
                    if (s.Width > textBox.Width)
                    {
                        int linesNeeded = s.Width / textBox.Width;

                        if (s.Width % textBox.Width > 0)
                        {
                            linesNeeded++;
                        }

                        height += linesNeeded * charHeight;
                    }
                    else
                    {
                        height += s.Height + charHeight;
                    }
                }
            }

            if (height > 0)
            {
                retVal = height;
            }

            return retVal;
        }

        #endregion

        #region "XML Reader Unloading"

        /// <summary>
        /// Returns true for every call, so the callers always take their else branch.
        /// </summary>
        private bool CheckReader()
        {
           return true;
        }

        private void InitializeCollection()
        {
            if (!CheckReader())
            {
            }
            else
            {
                int index = 0;

                // Finds PropertyItem elements at any depth in the document, in document order. The
                // collection is cleared first, so a reload replaces rather than appends.
                XmlNodeList propItems = XMLDoc.GetElementsByTagName("PropertyItem");
                ConfigurationDataCollection.Clear();
                foreach (XmlNode tag in propItems)
                {
                    string itemProperty = GetItemField(tag);
                    string itemLabel = GetItemLabel(tag);
                    
                    // Every item that has an ID is kept; one without has no property to show. Index
                    // counts only the kept items and sets the table row of each one.
                    if (!string.IsNullOrEmpty(itemProperty))
                    {
                        ConfigurationDataCollection.Add(
                            new SingleRecordFieldItem {
                                Index=index++,
                                ItemPropertyName = itemProperty, 
                                LabelText = itemLabel
                            });
                    }
                }
            }
        }

        /// <summary>
        /// Only the first EntityType element is read. Attributes that are absent keep their earlier
        /// values (duration, colour, ShowOnFields), so settings from a previous document carry over
        /// into a reload.
        /// </summary>
        private void GetConfigBase()
        {
            XmlNode tag =  XMLDoc.GetElementsByTagName("EntityType")[0];
            if (tag == null) {
                HasSingleRecordViewConfiguration = false;
            }
            else {
                // Read without a null check, so TypeID must be present on the element.
                ConfigBaseType = tag.Attributes["TypeID"].Value;
                
                //use offset x,y or a 'tight' fit i.e. +5 over the base control
                if (tag.Attributes["OffSet"] != null) {
                    // Expected as "x,y" integers; only the first two parts are used.
                    List<string> offset = tag.Attributes["OffSet"].Value.Split(',').ToList();
                    AnchorPoint = new Point(int.Parse(offset[0]), int.Parse(offset[1]));
                }
                else {
                    AnchorPoint = new Point(2, 2);
                }

                if (tag.Attributes["OffSetIsAbsolute"] != null) {
                    // Only the exact lower-case string "true" makes the offset absolute. "True" or
                    // any other value, like a missing attribute, keeps it relative to the source
                    // control.
                    string strAbsolute = tag.Attributes["OffSetIsAbsolute"].Value;

                    // offsetAbsolute = false means offset relative to control top left, else absolute offset
                    AnchorPointIsOffset = !(strAbsolute == "true");
                }
                else {
                    AnchorPointIsOffset = true;
                }

                if (tag.Attributes["ShowDuration"] != null) {
                    // Milliseconds, used as the hide timer interval on the next SetUp.
                    _ShowDuration = int.Parse(tag.Attributes["ShowDuration"].Value);
                }

                if (tag.Attributes["BackgroundColor"] != null) {
                    _BackGroundColor = Color.FromName(tag.Attributes["BackgroundColor"].Value);
                }

                if (tag.Attributes["ShowOnFields"] != null) {
                    ShowOnFields = tag.Attributes["ShowOnFields"].Value.Split(',').ToList();
                }

                HasSingleRecordViewConfiguration = true;
            }
        }

        /// <summary>
        /// Returns the ID attribute, or an empty string when the node has no attributes or no ID.
        /// An empty result makes InitializeCollection skip the item.
        /// </summary>
        private static string GetItemField(XmlNode node)
        {
            return node.Attributes != null 
                ? (node.Attributes["ID"] != null 
                    ? node.Attributes["ID"].Value 
                    : string.Empty) 
                : string.Empty;
        }

        /// <summary>
        /// InnerText joins all descendant text, so nested markup in a PropertyItem is flattened
        /// into the label.
        /// </summary>
        private static string GetItemLabel(XmlNode xmlElement)
        {
            return xmlElement.InnerText;
        }

        /// <summary>
        /// Resolves a dotted path by splitting at the first dot and recursing on the rest, so
        /// "Customer.Address.City" walks three levels. A null object at any level gives an empty
        /// string. A missing property gives a message naming that part rather than throwing. Lookup
        /// uses public instance properties by exact name.
        /// </summary>
        private static string GetPropValue(object src, string propName)
        {
            if (src == null)
            {
                return string.Empty;
            }

            // support 1 more level to the object to resolve the property name
            if (propName.Contains("."))
            {
                string firstPartName = propName.Substring(0, propName.IndexOf("."));
                string subPropName = propName.Substring(propName.IndexOf(".") + 1);

                if (src.GetType().GetProperty(firstPartName) != null)
                {
                    object objPart = src.GetType().GetProperty(firstPartName).GetValue(src, null);
                    return GetPropValue(objPart, subPropName);
                }
                else
                {
                    return string.Format("Feld '{0}' ist nicht vorhanden!", firstPartName);
                }
            }
            
            // single level property

            return src.GetType().GetProperty(propName) != null 
                ? Convert.ToString(src.GetType().GetProperty(propName).GetValue(src, null)) 
                : string.Format("Feld '{0}' ist nicht vorhanden!", propName);
        }
        #endregion
    }

    /// <summary>
    /// One grid row: Index is the table row, LabelText the label shown, and ItemPropertyName the
    /// path that GetPropValue resolves on the business object.
    /// </summary>
    public class SingleRecordFieldItem
    {
        public int Index { get; set; }
        public string LabelText { get; set; }

        public string ItemPropertyName { get; set; }
    }

    public class SingleRecordFieldCollection : List<SingleRecordFieldItem>
    {
        public SingleRecordFieldCollection()
        { }

        public SingleRecordFieldCollection(int capacity) : base(capacity)
        {
        }

        public SingleRecordFieldCollection(IEnumerable<SingleRecordFieldItem> collection) : base(collection)
        {}
    }
}
