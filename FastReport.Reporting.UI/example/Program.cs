/*
 * Builds one window that shows the library's selection, tree, combo box, button and record
 * controls on tabs, and writes each event they raise into a log. Item, Machine, Row and RowModel
 * are the sample data: Plant returns a fresh three-level Item tree for each tree control, and
 * Machine is the object shown by the record view and the bound text box. The constructor fills the
 * tabs through Page and routes every handler through Print, so all output reaches both the console
 * and the log box under the tabs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;
using FastReport.Reporting.Shared;
using FastReport.Reporting.Shared.Collections;
using FastReport.Reporting.UI.BaseControls;
using FastReport.Reporting.UI.BaseControls.Selection;
using FastReport.Reporting.UI.BaseControls.TableLayout;
using FastReport.Reporting.UI.BaseControls.ToggleButton;

namespace ControlsExample
{
    /// <summary>A nested item: the trees build their levels from the parents.</summary>
    public class Item : IKeyValue, IKeyValueParent
    {
        public Item(object key, string value, IKeyValue parent = null) { Key = key; Value = value; Parent = parent; }
        public object Key { get; private set; }
        public string Value { get; private set; }
        public Image Image { get { return null; } }
        public IKeyValue Parent { get; private set; }
        /// <summary>
        /// Two items are equal when their keys are equal, whatever their text or parent, so items
        /// from separate Plant calls with the same key count as the same. A null Key makes
        /// GetHashCode throw.
        /// </summary>
        public override bool Equals(object obj) { return obj is Item && Equals(((Item)obj).Key, Key); }
        public override int GetHashCode() { return Key.GetHashCode(); }
    }

    /// <summary>The object that the record view and the bound text box show.</summary>
    public class Machine
    {
        [Description("Name der Maschine")]
        public string Name { get; set; }
        public int Pieces { get; set; }
    }

    /// <summary>A row of the column tree.</summary>
    public class Row
    {
        public string Name { get; set; }
        public string Line { get; set; }
    }

    public class RowModel : ITreeModel
    {
        /// <summary>
        /// The rows are fixed, and the model never raises its change events.
        /// </summary>
        public Row[] Rows = { new Row { Name = "Press", Line = "1" }, new Row { Name = "Lathe", Line = "1" }, new Row { Name = "Mill", Line = "2" } };
        /// <summary>
        /// Only the root path has children, so the column tree is a flat list of these three rows.
        /// </summary>
        public System.Collections.IEnumerable GetChildren(TreePath treePath) { return treePath.IsEmpty() ? Rows : null; }
        public bool IsLeaf(TreePath treePath) { return true; }
        public event EventHandler<TreeModelEventArgs> NodesChanged;
        public event EventHandler<TreeModelEventArgs> NodesInserted;
        public event EventHandler<TreeModelEventArgs> NodesRemoved;
        public event EventHandler<TreePathEventArgs> StructureChanged;
    }

    public class ExampleForm : Form
    {
        /// <summary>
        /// Print appends to this box; ReadOnly keeps the user from editing the log.
        /// </summary>
        readonly TextBox log = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
        readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };

        /// <summary>
        /// Each call makes new Item objects. Parents give the levels: Werk A holds Linie 1 and 2,
        /// Linie 1 holds Presse and Drehbank, Linie 2 holds Fräse, and Werk B is a second root
        /// without children.
        /// </summary>
        public static KeyValueCollection Plant()
        {
            var werkA = new Item("1", "Werk A");
            var line1 = new Item("11", "Linie 1", werkA);
            var line2 = new Item("12", "Linie 2", werkA);
            return new KeyValueCollection { werkA, line1, line2, new Item("111", "Presse", line1), new Item("112", "Drehbank", line1), new Item("121", "Fräse", line2), new Item("2", "Werk B") };
        }

        /// <summary>
        /// Every handler reports through here. For example, Print("SaveButton", "Click") writes
        /// "SaveButton: Click" to the console and adds it as a new line in the log.
        /// </summary>
        void Print(string control, string what)
        {
            string line = control + ": " + what;
            Console.WriteLine(line);
            log.AppendText(line + Environment.NewLine);
        }

        /// <summary>Adds a page holding the controls, one below the other.</summary>
        void Page(string name, params Control[] controls)
        {
            // The panel has a single column, so the controls appear one below the other in the
            // order they are passed.
            var panel = new TableLayoutPanelDoubleBuffered { Dock = DockStyle.Fill, ColumnCount = 1, AutoScroll = true };
            foreach (Control c in controls) panel.Controls.Add(c);
            var page = new TabPage(name);
            page.Controls.Add(panel);
            tabs.TabPages.Add(page);
        }

        public ExampleForm()
        {
            Text = "FastReport.Reporting.UI controls";
            Size = new Size(900, 650);
            // With horizontal orientation the tabs sit above the log, and the split starts 450
            // pixels down the 650-pixel window.
            var split = new ReportSplitContainer { Dock = DockStyle.Fill, Orientation = System.Windows.Forms.Orientation.Horizontal, SplitterDistance = 450 };
            split.Panel1.Controls.Add(tabs);
            split.Panel2.Controls.Add(log);
            Controls.Add(split);

            // calendar weeks
            var weekBox = new KalenderWocheSelectionBox();
            weekBox.PropertyChanged += (s, e) => Print("KalenderWocheSelectionBox", e.PropertyName + " -> " + weekBox.Kalenderwoche + " (ID " + weekBox.KalenderwocheID + ")");
            var browser = new CalendarWeekBrowserControl { UseDayOfWeek = true, Size = new Size(585, 265), SelectionResultPanel = new Panel { Size = new Size(300, 24) } };
            browser.PropertyChanged += (s, e) => Print("CalendarWeekBrowserControl", e.PropertyName + " -> " + browser.Kalenderwoche + ", day " + browser.DayOfWeek + ", date " + browser.SelectedDate.ToShortDateString());
            var dropDownWeek = new DropDownCalendarWeekBrowserControl { Size = new Size(140, 21) };
            dropDownWeek.PropertyChanged += (s, e) => Print("DropDownCalendarWeekBrowserControl", e.PropertyName + " -> " + dropDownWeek.Kalenderwoche);
            var weekDay = new CalendarWeekDaySelectionBox { Size = new Size(400, 50) };
            weekDay.PropertyChanged += (s, e) => Print("CalendarWeekDaySelectionBox", e.PropertyName + " -> week " + weekDay.KalenderWocheID + ", day " + weekDay.DayOfWeek + ", date " + weekDay.SelectedDate.ToShortDateString());
            // Each SelectionResultPanel is passed before its control, so the result panel appears
            // directly above the control it describes.
            Page("Kalenderwochen", weekBox, browser.SelectionResultPanel, browser, dropDownWeek, weekDay);

            // trees
            var multiTree = new MultiSelectionTree { SelectionType = MultiSelectionTreeViewBase.SelectionTypes.MultiSelect, Size = new Size(400, 200), Values = Plant() };
            multiTree.SelectionModified += (s, values, leave) => Print("MultiSelectionTree", "SelectionModified " + values.GetKeyString());
            var selector = new TreeMultiSelector { SelectionType = MultiSelectionTreeViewBase.SelectionTypes.SingleSelect, Size = new Size(400, 200), SelectionResultPanel = new Panel { Size = new Size(400, 24) }, Values = Plant() };
            selector.SelectionModified += (s, values, leave) => Print("TreeMultiSelector", "SelectionModified " + values.GetKeyString());
            selector.SelectedNodeChanged += (s, node) => Print("TreeMultiSelector", "SelectedNodeChanged " + node.Value);
            var dropDownTree = new DropDownMultiSelectionTree { Size = new Size(200, 21), SelectionResultPanel = new Panel { Size = new Size(400, 24) } };
            // Values and the handler are set on the inner tree view, since the selection logic
            // lives there.
            dropDownTree.MultiSelektorTreeView.Values = Plant();
            dropDownTree.MultiSelektorTreeView.SelectionModified += (s, values, leave) => Print("DropDownMultiSelectionTree", "SelectionModified " + values.GetKeyString());
            // TreeMultiSelector copies its font onto its result panel when the panel is assigned.
            // On Load and on every SelectionModified it replaces the panel's contents with a
            // single label holding the key string.
            Page("Mehrfachauswahl", multiTree, selector.SelectionResultPanel, selector, dropDownTree.SelectionResultPanel, dropDownTree);

            var treeSelector = new TreeViewSelector { Size = new Size(400, 150), SelectionResultPanel = new Panel { Size = new Size(400, 24) } };
            // Dock is set to None so the control keeps its 200x21 size inside the page's layout.
            var dropDownSelector = new DropDownSelectorTreeView(new TreeViewSelector()) { Dock = DockStyle.None, Size = new Size(200, 21), SelectionResultPanel = new Panel { Size = new Size(400, 24) } };
            // Both trees receive the same four nodes: Werk A with Linie 1 (holding Presse) and
            // Linie 2, then Werk B.
            foreach (TreeViewSelector tree in new[] { treeSelector, dropDownSelector.SelektorTreeView })
            {
                TreeNode werk = tree.Nodes.Add("Werk A");
                werk.Nodes.Add("Linie 1").Nodes.Add("Presse");
                werk.Nodes.Add("Linie 2");
                tree.Nodes.Add("Werk B");
                // Each lambda keeps its own tree here, so it can name the right control. On the
                // second pass current is the drop-down's tree, and the log says
                // "DropDownSelectorTreeView".
                TreeViewSelector current = tree;
                tree.SelectedNodeChanged += (s, e) => Print(current == treeSelector ? "TreeViewSelector" : "DropDownSelectorTreeView", "SelectedNodeChanged " + e.Node.FullPath);
            }
            Page("Baumauswahl", treeSelector.SelectionResultPanel, treeSelector, dropDownSelector.SelectionResultPanel, dropDownSelector);

            // combo boxes and buttons
            var controler = new LeadingComboBoxControler();
            var leading = Enumerable.Range(1, 3).Select(i => new LeadingComboBox { DataSource = new[] { "--", "Linie", "Maschine", "Schicht" }, Width = 150 }).ToArray();
            foreach (LeadingComboBox combo in leading) controler.AddControl(combo);
            // Logs the LeadingPlace of all three combos in their order, separated by commas.
            controler.OnComboLeadingPlaceChanged += (s, e) => Print("LeadingComboBoxControler", "places " + string.Join(",", leading.Select(c => c.LeadingPlace)));
            var copyCombo = new CopyComboBox { DataSource = new[] { "eins", "zwei", "drei" }, Width = 150 };
            copyCombo.SelectedIndexChanged += (s, e) => Print("CopyComboBox", "SelectedItem " + copyCombo.SelectedItem);
            var readOnly = new CheckBox { Text = "CopyComboBox.ReadOnly", AutoSize = true };
            // The check box drives CopyComboBox.ReadOnly, and the log shows the value the combo
            // reports back.
            readOnly.CheckedChanged += (s, e) => { copyCombo.ReadOnly = readOnly.Checked; Print("CopyComboBox", "ReadOnly " + copyCombo.ReadOnly); };
            var save = new SaveButton { Text = "Speichern", ShowDefaultSaveIcon = true, ToggleIconOnEnabledChanged = true, Width = 120 };
            save.Click += (s, e) => Print("SaveButton", "Click");
            var toggleSave = new Button { Text = "SaveButton.Enabled", Width = 150 };
            // Each click flips Enabled and logs the resulting BackColor, which shows how the
            // button's look follows its enabled state.
            toggleSave.Click += (s, e) => { save.Enabled = !save.Enabled; Print("SaveButton", "Enabled " + save.Enabled + ", BackColor " + save.BackColor.Name); };
            var toggle = new ToogleButton("Aus", "Ein", Color.LightGray, Color.LightGreen) { NormalTooltip = "ist aus", CheckedTooltip = "ist an", Text = "Aus", Width = 100 };
            toggle.CheckedChanged += (s, e) => Print("ToogleButton", "Checked " + toggle.Checked + ", Text " + toggle.Text + ", BackColor " + toggle.BackColor.Name);
            Page("Auswahl und Knöpfe", leading[0], leading[1], leading[2], copyCombo, readOnly, save, toggleSave, toggle);

            // record view, bound panel, column tree
            var machine = new Machine { Name = "Presse 11", Pieces = 410 };
            var config = new XmlDocument();
            // The PropertyItem IDs match the property names of Machine, and TypeID names that
            // class.
            config.LoadXml("<SingleRecordView><EntityType TypeID=\"Machine\" ShowDuration=\"5000\" BackgroundColor=\"LightYellow\" ShowOnFields=\"*\" /><PropertyItem ID=\"Name\">Name</PropertyItem><PropertyItem ID=\"Pieces\">Stück</PropertyItem></SingleRecordView>");
            var record = new SingleRecordView(config) { Visible = false };
            var showRecord = new Button { Text = "SingleRecordView zeigen", Width = 180 };
            // The location is computed from the button before SetUp receives the machine. The log
            // then reports whether the view became visible and whether it can show on the Name
            // field.
            showRecord.Click += (s, e) => { record.Location = record.GetControlStartingPoint(showRecord); record.SetUp(machine); Print("SingleRecordView", "shown " + record.Visible + ", on field Name " + record.CanShowOnField("Name")); };
            var bound = new UserControlBase { Size = new Size(400, 60) };
            var nameBox = new TextBox { Width = 200 };
            bound.Controls.Add(nameBox);
            bound.Bind(nameBox, "Text", machine, "Name", true);
            nameBox.TextChanged += (s, e) => Print("UserControlBase", "bound Name -> " + machine.Name);
            // The text arrives empty when the mouse has left the control.
            bound.onTooltip += (s, e) => Print("UserControlBase", "tooltip '" + e.Text + "'");
            var boundReadOnly = new CheckBox { Text = "UserControlBase.ReadOnly", AutoSize = true };
            boundReadOnly.CheckedChanged += (s, e) => { bound.ReadOnly = boundReadOnly.Checked; Print("UserControlBase", "TextBox ReadOnly " + nameBox.ReadOnly); };
            var columns = new TreeViewAdv { Name = "columnTree", UseColumns = true, Size = new Size(400, 100), AllowColumnReorder = true };
            columns.Columns.Add(new TreeColumn { Header = "Name", Width = 150 });
            columns.Columns.Add(new TreeColumn { Header = "Linie", Width = 100 });
            columns.NodeControls.Add(new NodeTextBox { DataPropertyName = "Name", ParentColumn = columns.Columns[0] });
            columns.NodeControls.Add(new NodeTextBox { DataPropertyName = "Line", ParentColumn = columns.Columns[1] });
            // The model is set after the columns and node controls exist, so each row's Name and
            // Line fill their two columns.
            columns.Model = new RowModel();
            columns.EnableColumnContextMenu();
            // A saved view with this name replaces the column layout. Without a saved file, the
            // layout above stays unchanged.
            columns.SetColumnsByView("Beispiel");
            columns.EnableAutoSaveView("Beispiel");
            var saveView = new Button { Text = "Spaltenansicht speichern", Width = 180 };
            // Saves the current columns under "Beispiel", then logs the headers and marks hidden
            // ones. With Linie hidden, the log reads "saved Name,Linie (aus)".
            saveView.Click += (s, e) => { columns.SaveColumnsView("Beispiel"); Print("TreeColumnSerialization", "saved " + string.Join(",", columns.Columns.Select(c => c.Header + (c.IsVisible ? "" : " (aus)")))); };
            var labelEx = new LabelEx { Text = "LabelEx / TreeViewEx", AutoSize = true };
            var treeEx = new TreeViewEx { Size = new Size(200, 60) };
            treeEx.Nodes.Add("TreeViewEx-Knoten");
            Page("Ansicht", showRecord, bound, boundReadOnly, columns, saveView, labelEx, treeEx);
            // TabPages.Count - 1 is the "Ansicht" page added just above. BringToFront draws the
            // record view over that page's layout panel.
            tabs.TabPages[tabs.TabPages.Count - 1].Controls.Add(record);
            record.BringToFront();
            foreach (Control c in new Control[] { tabs, log }) c.SetDoubleBuffered();
        }

        /// <summary>
        /// Windows Forms must run on a single-threaded apartment thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Must run before any control is created, so the controls pick up visual styles.
            Application.EnableVisualStyles();
            Application.Run(new ExampleForm());
        }
    }
}
