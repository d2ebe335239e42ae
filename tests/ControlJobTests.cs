/*
 * Drives the FastReport.Reporting.UI controls the way a caller would. Each test builds a control
 * and places it in one shared form through Show. It then works the control through public members,
 * through fields and handlers reached with Field and Call, or through messages, and checks what
 * the control shows and reports. The constructor switches the thread to German culture, and
 * Dispose restores the old culture and disposes the form, so each test starts and ends in the same
 * state. Week7 and the Plant values give the fixed week and tree that the expected dates and keys
 * below are worked from.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Aga.Controls.Extensions;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;
using FastReport.Reporting.Shared.Base;
using FastReport.Reporting.Shared.Collections;
using FastReport.Reporting.UI.BaseControls;
using FastReport.Reporting.UI.BaseControls.Selection;
using FastReport.Reporting.UI.BaseControls.Selection.MultiSelection.AgaSupport;
using FastReport.Reporting.UI.BaseControls.ToggleButton;
using Xunit;
using static Tests.ControlTests;

namespace Tests
{
    /// <summary>The FastReport.Reporting.UI controls as a caller uses them, each shown in a form (under Xvfb).</summary>
    public class ControlJobTests : IDisposable
    {
        /// <summary>
        /// Shared by every control a test shows; disposing the form also disposes the controls
        /// added to it, and closing it is what commits the selection in
        /// TreeMultiSelectorTakesADoubleClickedLeafInSingleSelection.
        /// </summary>
        readonly Form form = new Form { Size = new Size(700, 500) };
        /// <summary>
        /// Field initialisers run before the constructor body, so this holds the runner's culture
        /// before the constructor replaces it, and Dispose can put it back.
        /// </summary>
        readonly CultureInfo culture = Thread.CurrentThread.CurrentCulture;

        public ControlJobTests()
        {
            // xUnit builds a new instance for each test, so each test runs under de-DE and Dispose
            // undoes the change.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        }

        public void Dispose()
        {
            form.Dispose();
            Thread.CurrentThread.CurrentCulture = culture;
        }

        /// <summary>
        /// Adds the control to the shared form, shows the form only on the first call, and forces
        /// the handle with CreateControl. It then pumps the message queue, so Load and layout have
        /// run before the test goes on. It returns the same control, so it can wrap a constructor.
        /// </summary>
        T Show<T>(T control) where T : Control
        {
            form.Controls.Add(control);
            if (!form.Visible) form.Show();
            control.CreateControl();
            Application.DoEvents();
            return control;
        }

        /// <summary>
        /// Week 7 of 2021 starts on Monday, 15 February 2021, and the date assertions below count
        /// from it: day 3, Wednesday, is the 17th, and day 7, Sunday, is the 21st.
        /// </summary>
        static readonly KalenderWoche Week7 = new KalenderWoche("2021/07");

        /// <summary>
        /// Every tree node in these tests carries a KeyValueTreeNode as its Tag; the cast throws
        /// for a node that does not.
        /// </summary>
        static KeyValueTreeNode Tag(TreeNodeAdv node) { return (KeyValueTreeNode)node.Tag; }

        /// <summary>
        /// Finds the first node anywhere in the tree whose DataValue equals the text; First throws
        /// if no node matches.
        /// </summary>
        static TreeNodeAdv Node(TreeViewAdv tree, string text) { return tree.AllNodes.First(n => Tag(n).DataValue == text); }

        [Fact]
        public void KalenderWocheSelectionBoxPicksYearAndWeek()
        {
            // The Load handler and the PropertyChanged list are attached before Show, since
            // showing the box is what raises Load.
            var box = new KalenderWocheSelectionBox();
            bool loaded = false;
            box.Load += (s, e) => loaded = true;
            var changed = new List<string>();
            box.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            Show(box);
            Assert.True(loaded);
            // Freshly shown, the box holds the current week and year.
            Assert.Equal(KalenderWoche.Now.ID, box.KalenderwocheID);
            Assert.Equal(DateTime.Now.Year, Field<ComboBox>(box, "JahrBox").SelectedItem);

            // Setting the week moves both combo boxes. Picking 8 in the week box then gives
            // 2021/08, and picking 2020 in the year box keeps week 8, giving 2020/08.
            box.Kalenderwoche = Week7;
            Assert.Equal(2021, Field<ComboBox>(box, "JahrBox").SelectedItem);
            Assert.Equal(7, Field<ComboBox>(box, "WocheBox").SelectedItem);
            Field<ComboBox>(box, "WocheBox").SelectedItem = 8;
            Assert.Equal("2021/08", box.Kalenderwoche.ToString());
            Field<ComboBox>(box, "JahrBox").SelectedItem = 2020;
            Assert.Equal("2020/08", box.Kalenderwoche.ToString());
            Assert.Contains("KalenderwocheID", changed);

            // Unchecking OhneBox clears the selection to ID 0 and hides the year box; setting
            // hasMitTermin to false shows the year box again.
            Field<CheckBox>(box, "OhneBox").Checked = false;
            Assert.Equal(0, box.KalenderwocheID);
            Assert.False(Field<ComboBox>(box, "JahrBox").Visible);
            box.hasMitTermin = false;
            Assert.True(Field<ComboBox>(box, "JahrBox").Visible);
        }

        [Fact]
        public void CalendarWeekDaySelectionBoxGivesTheDateOfTheDay()
        {
            // A week with no day chosen shows '--', and its SelectedDate is that week's Monday, 15
            // February 2021.
            var box = Show(new CalendarWeekDaySelectionBox());
            box.KalenderWocheID = Week7.ID;
            ComboBox days = Field<ComboBox>(box, "dayComboBox");
            Assert.Equal("--", days.Text);
            Assert.Equal(new DateTime(2021, 2, 15), box.SelectedDate);

            // Days count from Monday as 1, so day 3 is Wednesday the 17th; the expected name comes
            // from the current UI culture's day names.
            box.DayOfWeek = 3;
            Assert.Equal(CultureInfo.CurrentUICulture.DateTimeFormat.GetDayName(DayOfWeek.Wednesday), days.Text);
            Assert.Equal(new DateTime(2021, 2, 17), box.SelectedDate);

            // The combo box carries decimal values, hence 7m rather than 7; day 7 is Sunday the
            // 21st.
            days.SelectedValue = 7m;
            Assert.Equal(7m, box.DayOfWeek);
            Assert.Equal(new DateTime(2021, 2, 21), box.SelectedDate);

            // Unchecking OhneBox in the inner week box empties the week, so the date falls back to
            // DateTime.MinValue and the day box shows '--' again.
            Field<CheckBox>(Field<KalenderWocheSelectionBox>(box, "calendarWocheSelectionBox"), "OhneBox").Checked = false;
            Assert.Equal(DateTime.MinValue, box.SelectedDate);
            Assert.Equal("--", days.Text);
        }

        [Fact]
        public void CalendarWeekBrowserWeekdayMenuGivesTheDay()
        {
            // UseDayOfWeek gives the browser its weekday menu, and the SelectionResultPanel is
            // where the chosen week and day appear.
            var browser = Show(new CalendarWeekBrowserControl { UseDayOfWeek = true, Size = new Size(585, 265), SelectionResultPanel = new Panel() });
            int returns = 0;
            // Each menu choice is expected to raise KeyDown with Return, so the three clicks below
            // count to 3.
            browser.KeyDown += (s, e) => { if (e.KeyCode == Keys.Return) returns++; };
            browser.KalenderwocheID = Week7.ID;
            var menu = Field<ContextMenuStrip>(browser, "contextMenuStripDaySelector").Items.Cast<ToolStripMenuItem>().ToList();

            // Items are found by their German day names: Dienstag gives the 16th, Montag the 15th,
            // and Sonntag day 7, the 21st.
            menu.Single(i => i.Text == "Dienstag").PerformClick();
            Assert.Equal(new DateTime(2021, 2, 16), browser.SelectedDate);
            menu.Single(i => i.Text == "Montag").PerformClick();
            Assert.Equal(new DateTime(2021, 2, 15), browser.SelectedDate);
            menu.Single(i => i.Text == "Sonntag").PerformClick();
            Assert.Equal(7m, browser.DayOfWeek);
            Assert.Equal(new DateTime(2021, 2, 21), browser.SelectedDate);
            Assert.Equal(3, returns);
            // The result panel's grandchildren hold the year/week/day text, here 2021/07/7 after
            // the Sunday click.
            Assert.Contains("2021/07/7", string.Join("|", browser.SelectionResultPanel.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).Select(c => c.Text)));

            // Turning the weekday off falls back to the week's Monday, and week ID 0 means no
            // week, giving DateTime.MinValue.
            browser.UseDayOfWeek = false;
            Assert.Equal(new DateTime(2021, 2, 15), browser.SelectedDate);
            browser.KalenderwocheID = 0;
            Assert.Equal(DateTime.MinValue, browser.SelectedDate);
        }

        [Fact]
        public void CalendarWeekBrowserSelectsAYearWhenFocusWasElsewhere()
        {
            // The text box is shown first and takes the focus, so the year control gets the focus
            // from outside the browser.
            var other = Show(new TextBox());
            var browser = Show(new CalendarWeekBrowserControl { Size = new Size(585, 265), Location = new Point(0, 30) });
            browser.KalenderwocheID = KalenderWoche.Now.ID;
            other.Focus();
            // Next year's control, looked up in the browser's year-to-control map.
            Control year = Field<Dictionary<int, Control>>(browser, "_year2Control")[DateTime.Today.Year + 1];
            year.Focus();
            var weeks = Field<TableLayoutPanel>(browser, "tableLayoutPanelDetails");
            // Calls the click handler directly with a left click. The year becomes the selected
            // one and the week table is rebuilt: the old panel is disposed, while the field now
            // holds a new, visible one.
            Call(browser, "button_MouseClick", year, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
            Assert.Same(year, Field<Control>(browser, "_selectedYearNumberControl"));
            Assert.True(weeks.IsDisposed);
            Assert.True(Field<TableLayoutPanel>(browser, "tableLayoutPanelDetails").Visible);
        }

        [Fact]
        public void DropDownControlExOpensAndClosesByItsArrow()
        {
            var dropDown = Show(new DropDownCalendarWeekBrowserControl());
            // The message carries no coordinates, so the cursor is placed 5 pixels inside the
            // right edge, over the arrow. FilterMessage returns true when a filter takes the
            // message.
            Cursor.Position = dropDown.PointToScreen(new Point(dropDown.Width - 5, 5));
            Func<bool> press = () => { var m = Message.Create(dropDown.Handle, 0x201, IntPtr.Zero, IntPtr.Zero); return Application.FilterMessage(ref m); };
            // A first press opens the drop-down and a second closes it, and the filter takes both.
            Assert.True(press());
            Assert.True(dropDown.IsDroppedDown);
            Assert.True(press());
            Assert.False(dropDown.IsDroppedDown);

            // Opening with true as the second argument makes the inner browser read-only while the
            // drop-down itself stays editable; the arrow still closes it.
            Call(dropDown, "doOpenDropDown", Point.Empty, true);
            Assert.True(dropDown.Browser.ReadOnly);
            Assert.False(dropDown.ReadOnly);
            Assert.True(press());
            Assert.False(dropDown.IsDroppedDown);
        }

        [Fact]
        public void DropDownCalendarWeekBrowserOpensAndTakesTheClickedWeek()
        {
            var dropDown = Show(new DropDownCalendarWeekBrowserControl());
            // The week is set before the handler is attached, so only later property changes are
            // recorded.
            dropDown.Kalenderwoche = Week7;
            var changed = new List<string>();
            dropDown.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            // a press on the face (a child window too) opens it, through the control's message filter
            Cursor.Position = dropDown.PointToScreen(new Point(5, 5));
            Func<bool> press = () => { var m = Message.Create(Field<Panel>(dropDown, "_selectionResultPanel").Handle, 0x201, IntPtr.Zero, IntPtr.Zero); return Application.FilterMessage(ref m); };
            Assert.True(press());
            Assert.True(dropDown.IsDroppedDown);
            // While open, the browser is hosted in the DropContainer form.
            Assert.Same(dropDown.DropContainer, dropDown.Browser.FindForm());

            // Clicking week 8 in the open browser closes the drop-down and takes that week in
            // 2021. DoEvents lets the close finish before the checks.
            Control week8 = Field<Dictionary<int, Control>>(dropDown.Browser, "_weekNumber2Control")[8];
            Call(dropDown.Browser, "button_MouseClick", week8, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
            Application.DoEvents();

            Assert.False(dropDown.IsDroppedDown);
            Assert.Equal("2021/08", dropDown.Kalenderwoche.ToString());
            Assert.Contains("Kalenderwoche", changed);
            // The drop-down can be opened again after a week was taken.
            Assert.True(press());
            Assert.True(dropDown.IsDroppedDown);
        }

        [Fact]
        public void MultiSelectionTreeChecksInThreeStatesAndFiltersInstantly()
        {
            var tree = Show(new MultiSelectionTree { SelectionType = MultiSelectionTreeViewBase.SelectionTypes.MultiSelect, Size = new Size(400, 300), Values = Plant() });
            TreeViewAdv view = Field<TreeViewAdv>(tree, "_treeView");
            view.Root.Children[0].Expand();
            Node(view, "Line 1").Expand();

            // Werk A is not flagged as a root node, although it sits at the top of the view.
            Assert.False(Tag(Node(view, "Werk A")).IsRootNode);
            ClickCheckBox(view, "Press");
            Assert.Equal(CheckState.Indeterminate, Tag(Node(view, "Line 1")).IsSelectedTransient);
            Assert.Equal(CheckState.Indeterminate, Tag(Node(view, "Werk A")).IsSelectedTransient);
            ClickCheckBox(view, "Lathe");
            Assert.Equal(CheckState.Checked, Tag(Node(view, "Werk A")).IsSelectedTransient);
            ClickCheckBox(view, "Werk A");
            Assert.All(view.AllNodes, n => Assert.Equal(CheckState.Unchecked, Tag(n).IsSelectedTransient));

            // Selecting key 112 from outside checks Lathe; a click on Press followed by Escape
            // undoes the pending check on Press.
            tree.SelectedValues = new KeyValueCollection(Plant().Where(i => (string)i.Key == "112"));
            Assert.Equal(CheckState.Checked, Tag(Node(view, "Lathe")).IsSelectedTransient);
            ClickCheckBox(view, "Press");
            Call(view, "OnKeyDown", new KeyEventArgs(Keys.Escape));
            Assert.Equal(CheckState.Unchecked, Tag(Node(view, "Press")).IsSelectedTransient);

            Field<TextBox>(tree, "textBoxInstantFilter").Text = "lath";
            Assert.True(DiscoverTests.WaitFor(() => view.Root.Children.Count == 1, 3));
            Assert.Equal("Werk A", Tag(view.Root.Children[0]).DataValue);
            Assert.True(view.Root.Children[0].IsExpanded);
            Assert.Equal(new[] { "Lathe" }, Node(view, "Line 1").Children.Select(n => Tag(n).DataValue));
            Field<TextBox>(tree, "textBoxInstantFilter").Text = " ";
            Assert.True(DiscoverTests.WaitFor(() => view.Root.Children.Count == 2, 3));
            Assert.False(view.Root.Children[0].IsExpanded);

            // A tree with no Values is given a filter text, and its tick handler is called
            // directly; nothing here may throw.
            var empty = Show(new MultiSelectionTree());
            Field<TextBox>(empty, "textBoxInstantFilter").Text = "x";
            Call(empty, "_filterTimer_Tick", empty, EventArgs.Empty);
        }

        [Fact]
        public void TreeMultiSelectorTakesADoubleClickedLeafInSingleSelection()
        {
            // SingleSelect shows no check boxes. The handlers are attached before Show, so nothing
            // raised while showing is missed.
            var selector = new TreeMultiSelector { SelectionType = MultiSelectionTreeViewBase.SelectionTypes.SingleSelect, Size = new Size(400, 300), SelectionResultPanel = new Panel { Size = new Size(300, 30) }, Values = Plant() };
            var modified = new List<string>();
            var nodes = new List<string>();
            selector.SelectionModified += (s, values, leave) => modified.Add(values.GetKeyString());
            selector.SelectedNodeChanged += (s, node) => nodes.Add(node.Value);
            Show(selector);
            TreeViewAdv view = Field<TreeViewAdv>(selector, "_treeView");
            Assert.DoesNotContain(view.NodeControls, c => c is NodeCheckBox);
            view.Root.Children[0].Expand();
            Node(view, "Line 1").Expand();

            var press = new MouseEventArgs(MouseButtons.Left, 2, 60, 2 * 18 + 9, 0);
            // The click selects and the double click takes the leaf: one SelectedNodeChanged with
            // Press and one SelectionModified with its key 111, which also shows in the result
            // panel.
            Call(view, "OnMouseClick", press);
            Call(view, "OnMouseDoubleClick", press);
            Assert.Equal(new[] { "Press" }, nodes);
            Assert.Equal(new[] { "111" }, modified);
            Assert.Equal("111", selector.SelectionResultPanel.Controls[0].Controls[0].Text);
            Control shown = selector.SelectionResultPanel.Controls[0];

            // the selection is committed once when the form closes, however often the tree was entered
            view.SelectedNode = Node(view, "Lathe");
            // Entering three times adds no commit. Closing the form then commits Lathe, key 112,
            // and the control that showed 111 is disposed.
            for (int i = 0; i < 3; i++) Call(selector, "OnEnter", EventArgs.Empty);
            form.Close();
            Assert.Equal(new[] { "111", "112" }, modified);
            Assert.True(shown.IsDisposed);
        }

        [Fact]
        public void DropDownMultiSelectionTreeClosesWithTheCheckedItems()
        {
            // The Values go to the inner tree, which is also the one that raises
            // SelectionModified.
            var dropDown = new DropDownMultiSelectionTree { SelectionResultPanel = new Panel { Size = new Size(300, 30) } };
            dropDown.MultiSelektorTreeView.Values = Plant();
            string modified = null;
            dropDown.MultiSelektorTreeView.SelectionModified += (s, values, leave) => modified = values.GetKeyString();
            Show(dropDown);
            // Opens the drop-down directly, then pumps messages so the opening has taken effect
            // before the tree is used.
            Call(dropDown, "OnOpenDropDown", Point.Empty, false);
            Application.DoEvents();
            TreeViewAdv view = Field<TreeViewAdv>(dropDown.MultiSelektorTreeView, "_treeView");

            // Checking Werk B and pressing Enter commits its key 2, closes the drop-down, and
            // shows 2 in the result panel.
            ClickCheckBox(view, "Werk B");
            Call(view, "OnKeyDown", new KeyEventArgs(Keys.Enter));
            Application.DoEvents();
            Assert.Equal("2", modified);
            Assert.False(dropDown.IsDroppedDown);
            Assert.Equal("2", dropDown.SelectionResultPanel.Controls[0].Controls[0].Text);
        }

        [Fact]
        public void TreeViewSelectorAndItsDropDownCommitThePath()
        {
            // Text is the selected path joined with '.', while SelectedNodeChanged gives the
            // TreeNode FullPath with the default '\' separator.
            var dropDown = new DropDownSelectorTreeView(new TreeViewSelector()) { Dock = DockStyle.None, SelectionResultPanel = new Panel { Size = new Size(300, 30) } };
            TreeViewSelector tree = dropDown.SelektorTreeView;
            TreeNode werk = tree.Nodes.Add("Werk A");
            TreeNode line = werk.Nodes.Add("Linie 1");
            line.Nodes.Add("Presse");
            var paths = new List<string>();
            tree.SelectedNodeChanged += (s, e) => paths.Add(e.Node.FullPath);
            Show(dropDown);

            // Setting Text selects by path, and the result panel shows each level as its own
            // control, blanks skipped. A path that names no node throws ArgumentException.
            tree.Text = "Werk A.Linie 1";
            Assert.Equal(@"Werk A\Linie 1", paths.Single());
            Assert.Equal(new[] { "Werk A", "Linie 1" }, dropDown.SelectionResultPanel.Controls[0].Controls.Cast<Control>().Select(c => c.Text).Where(t => t != ""));
            Control shown = dropDown.SelectionResultPanel.Controls[0];
            Assert.Throws<ArgumentException>(() => tree.Text = "Werk A.Linie 9");
            // With AbsoluteChildrenSelectableOnly set, selecting Werk A, which has children,
            // leaves the selection at Linie 1.
            tree.AbsoluteChildrenSelectableOnly = true;
            tree.SelectNode(werk);
            Assert.Equal("Werk A.Linie 1", tree.Text);

            // In the open drop-down, Enter on Presse commits the full path and closes it. The
            // earlier result control is disposed when the panel is refilled.
            Call(dropDown, "OnOpenDropDown", Point.Empty, false);
            Assert.True(dropDown.IsDroppedDown);
            tree.SelectedNode = line.Nodes[0];
            Call(Field<TreeView>(tree, "_treeView"), "OnKeyDown", new KeyEventArgs(Keys.Enter));
            Application.DoEvents();
            Assert.Equal("Werk A.Linie 1.Presse", tree.Text);
            Assert.False(dropDown.IsDroppedDown);
            Assert.True(shown.IsDisposed);
        }

        [Fact]
        public void LeadingComboBoxesAreRankedInTheOrderTheyAreChosen()
        {
            // Three boxes with the same choices, where index 0 ('--') means none.
            var boxes = Enumerable.Range(0, 3).Select(i => new LeadingComboBox { DataSource = new[] { "--", "Linie", "Maschine" } }).ToList();
            var controler = new LeadingComboBoxControler();
            boxes.ForEach(b => { Show(b); controler.AddControl(b); });
            Func<string> places = () => string.Join(",", boxes.Select(b => b.LeadingPlace));

            // LeadingPlace counts the order of choosing: box 2 first (1), box 0 second (2), box 1
            // third (3), hence "2,3,1". For box 0, GetLeadingComboBox gives the box ranked just
            // before it and GetLeadedComboBox the box just after.
            boxes[2].SelectedIndex = 1;
            boxes[0].SelectedIndex = 2;
            boxes[1].SelectedIndex = 1;
            Assert.Equal("2,3,1", places());
            Assert.Same(boxes[2], controler.GetLeadingComboBox(boxes[0]));
            Assert.Same(boxes[1], controler.GetLeadedComboBox(boxes[0]));

            // Choosing box 0 again drops the box ranked after it, so box 1 loses its place and is
            // reset to '--'. Clearing box 2, ranked first, clears every place, and all three count
            // as not leading.
            boxes[0].SelectedIndex = 1;
            Assert.Equal("2,0,1", places());
            Assert.Equal(0, boxes[1].SelectedIndex);
            boxes[2].SelectedIndex = 0;
            Assert.Equal("0,0,0", places());
            Assert.Equal(3, controler.GetNotLeadingControls().Count);
        }

        [Fact]
        public void SaveAndToggleButtonsFollowTheirState()
        {
            // Hiding and showing the button once lets it apply its state. Enabled, it shows the
            // imagefilesaveStar image on RGB 67, 76, 83; disabled, it shows imagefilesave on the
            // system control colour.
            var save = Show(new SaveButton { ShowDefaultSaveIcon = true, ToggleIconOnEnabledChanged = true });
            save.Visible = false;
            save.Visible = true;
            Assert.Same(ImageProvider.GetImage(ImageProviderKey.imagefilesaveStar), save.Image);
            Assert.Equal(Color.FromArgb(67, 76, 83).ToArgb(), save.BackColor.ToArgb());
            save.Enabled = false;
            Assert.Same(ImageProvider.GetImage(ImageProviderKey.imagefilesave), save.Image);
            Assert.Equal(SystemColors.Control, save.BackColor);

            // The constructor takes the off text and colour, then the on text and colour. Each
            // change of Checked swaps the text, back colour and tooltip together.
            var toggle = Show(new ToogleButton("Aus", "Ein", Color.Gray, Color.Green) { NormalTooltip = "ist aus", CheckedTooltip = "ist an" });
            ToolTip tip = Field<ToolTip>(toggle, "toolTip1");
            toggle.Checked = true;
            Assert.Equal(new object[] { "Ein", Color.Green, "ist an" }, new object[] { toggle.Text, toggle.BackColor, tip.GetToolTip(toggle) });
            toggle.Checked = false;
            Assert.Equal(new object[] { "Aus", Color.Gray, "ist aus" }, new object[] { toggle.Text, toggle.BackColor, tip.GetToolTip(toggle) });
        }

        /// <summary>
        /// Small entity types for SingleRecordView, where Owner gives the nested path Owner.Name.
        /// </summary>
        public class Owner { public string Name { get; set; } }
        public class Record { public string Name { get; set; } public int Pieces { get; set; } public Owner Owner { get; set; } }

        [Fact]
        public void SingleRecordViewShowsTheConfiguredFields()
        {
            var config = new XmlDocument();
            // EntityType gives the offset and the fields that may be shown. Each PropertyItem with
            // an ID becomes a label and a value, an unknown property shows an error text, and
            // items without an ID add no label.
            config.LoadXml("<V><EntityType TypeID=\"Record\" OffSet=\"2,2\" ShowOnFields=\"Name,Pieces\" /><PropertyItem ID=\"Name\">Name</PropertyItem><PropertyItem ID=\"Owner.Name\">Besitzer</PropertyItem><PropertyItem ID=\"Missing\">Fehlt</PropertyItem><PropertyItem /><PropertyItem>Nur Text</PropertyItem></V>");
            // Built hidden, since SetUp is what makes it visible.
            var view = Show(new SingleRecordView(config) { Visible = false });
            view.SetUp(new Record { Name = "Presse", Pieces = 5, Owner = new Owner { Name = "Werk A" } });

            Assert.True(view.Visible);
            var table = Field<TableLayoutPanel>(view, "baseTableLayoutPanel");
            Assert.Equal(new[] { "Name", "Besitzer", "Fehlt" }, table.Controls.OfType<Label>().Select(l => l.Text));
            Assert.Equal(new[] { "Presse", "Werk A", "Feld 'Missing' ist nicht vorhanden!" }, table.Controls.OfType<Panel>().Select(p => p.Controls[0].Text));
            // A second SetUp rebuilds the table and disposes the old labels.
            Control label = table.Controls[0];
            view.SetUp(new Record { Name = "Drehbank" });
            Assert.True(label.IsDisposed);
            // CanShowOnField follows ShowOnFields: Pieces yes, Owner no.
            Assert.True(view.CanShowOnField("Pieces"));
            Assert.False(view.CanShowOnField("Owner"));
            // With offset 2,2 from the config, x = 100 + 80 + 2 = 182 and y = 40 + 2 = 42.
            Assert.Equal(new Point(182, 42), view.GetControlStartingPoint(new Point(100, 40), 80));
        }

        /// <summary>
        /// Raises PropertyChanged so a binding picks up changes; its Description is the help text
        /// the panel reports.
        /// </summary>
        public class Bound : INotifyPropertyChanged
        {
            string name = "Presse";
            [Description("Name der Maschine")]
            public string Name { get { return name; } set { name = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Name")); } }
            public event PropertyChangedEventHandler PropertyChanged;
        }

        [Fact]
        public void UserControlBaseBindsShowsHelpAndTurnsReadOnly()
        {
            var panel = Show(new UserControlBase());
            var box = new TextBox();
            var button = new Button();
            var kept = new EnabledButton();
            panel.Controls.AddRange(new Control[] { box, button, kept });
            var source = new Bound();
            // Two-way binding of Text to Name: the source's value fills the box, and typing in the
            // box writes back to the source.
            panel.Bind(box, "Text", source, "Name", true);
            string tip = null;
            // onTooltip reports the text for the control under the mouse, and only the box's text
            // is kept.
            panel.onTooltip += (s, e) => tip = e.Control == box ? e.Text : null;

            Assert.Equal("Presse", box.Text);
            box.Text = "Drehbank";
            Assert.Equal("Drehbank", source.Name);
            Call(box, "OnMouseEnter", EventArgs.Empty);
            Assert.Equal("Name der Maschine", tip);

            // ReadOnly makes text boxes read-only and disables plain buttons, but an EnabledButton
            // stays enabled.
            panel.ReadOnly = true;
            Assert.True(box.ReadOnly);
            Assert.False(button.Enabled);
            Assert.True(kept.Enabled);
            panel.Freeze();
            Assert.True(panel.IsFrozen);
            panel.Unfreeze(false);
            Assert.False(panel.IsFrozen);
        }

        /// <summary>
        /// A shown tree named tv with columns B, A, C, each 50 wide; the name is part of the saved
        /// view's file name.
        /// </summary>
        TreeViewAdv ColumnTree()
        {
            var tree = new TreeViewAdv { Name = "tv", UseColumns = true };
            foreach (string header in new[] { "B", "A", "C" }) tree.Columns.Add(new TreeColumn { Header = header, Width = 50 });
            return Show(tree);
        }

        [Fact]
        public void ColumnViewsAreSavedAndSetAgain()
        {
            string old = Environment.CurrentDirectory;
            // Views are written to the current directory, so it points at a fresh temporary folder
            // and is put back in finally.
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "views-" + Guid.NewGuid())).FullName;
            try
            {
                TreeViewAdv tree = ColumnTree();
                // Saving view Test writes Test_tv.ctv, with one entry per column holding its name,
                // index, width and visibility.
                tree.SaveColumnsView("Test");
                Assert.True(File.Exists("Test_tv.ctv"));
                Assert.Contains("Name=\"A\" Index=\"1\" Width=\"50\" Visible=\"1\"", tree.GetXMLBySavedView("Test"));

                // Moving A to the end, widening it and hiding B are all undone by loading the
                // view: order B,A,C, width 50, and B visible again.
                TreeColumn a = tree.Columns[1];
                tree.Columns.Remove(a);
                tree.Columns.Add(a);
                a.Width = 80;
                tree.Columns[0].IsVisible = false;
                tree.SetColumnsByView("Test");
                Assert.Equal("B,A,C", string.Join(",", tree.Columns.Select(c => c.Header)));
                Assert.Equal(50, a.Width);
                Assert.True(tree.Columns[0].IsVisible);

                // An unknown view changes nothing and has empty XML. Loading Test after B is
                // removed gives A,C, so loading a view does not add columns back.
                tree.SetColumnsByView("None");
                Assert.Equal(string.Empty, tree.GetXMLBySavedView("None"));
                tree.Columns.Remove(tree.Columns[0]);
                tree.SetColumnsByView("Test");
                Assert.Equal("A,C", string.Join(",", tree.Columns.Select(c => c.Header)));

                // Auto-save writes the view named after the enum value when the tree loses focus,
                // which the direct OnLeave calls trigger. Enabling auto-save on another tree under
                // another name leaves this tree's saving as it was.
                tree.EnableAutoSaveView(ViewNameTreeViewEnum.Vertaktung);
                a.Width = 70;
                Call(tree, "OnLeave", EventArgs.Empty);
                Assert.Contains("Width=\"70\"", File.ReadAllText("Vertaktung_tv.ctv"));
                TreeViewAdv other = ColumnTree();
                other.Name = "other";
                other.EnableAutoSaveView("Andere");
                a.Width = 60;
                Call(tree, "OnLeave", EventArgs.Empty);
                Assert.Contains("Width=\"60\"", File.ReadAllText("Vertaktung_tv.ctv"));
            }
            finally
            {
                Environment.CurrentDirectory = old;
            }
        }

        [Fact]
        public void ColumnMenuListsAndTogglesTheColumns()
        {
            // The Spalten menu lists the columns by header in sorted order, checked where visible.
            // Clicking A hides the column at index 1, which is A.
            TreeViewAdv tree = ColumnTree();
            tree.EnableColumnContextMenu();
            var columns = (ToolStripMenuItem)tree.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Spalten");
            tree.Columns[2].IsVisible = false;
            tree.GetTreeColumnMenu();

            Assert.Equal(new[] { "A", "B", "C" }, columns.DropDownItems.Cast<ToolStripMenuItem>().Select(i => i.Text));
            Assert.Equal(new[] { true, true, false }, columns.DropDownItems.Cast<ToolStripMenuItem>().Select(i => i.Checked));
            columns.DropDownItems[0].PerformClick();
            Assert.False(tree.Columns[1].IsVisible);

            // A second tree gets its own menu. Clearing the first list and hovering rebuilds it
            // with all three columns, and a hover on the second tree's first item must not throw.
            TreeViewAdv other = ColumnTree();
            other.Columns.Remove(other.Columns[0]);
            other.EnableColumnContextMenu();
            columns.DropDownItems.Clear();
            Call(columns, "OnMouseHover", EventArgs.Empty);
            Assert.Equal(new[] { "A", "B", "C" }, columns.DropDownItems.Cast<ToolStripMenuItem>().Select(i => i.Text));
            Call(other.ContextMenuStrip.Items[0], "OnMouseHover", EventArgs.Empty);

            // Assigning a new ContextMenuStrip gets the Spalten entry added to it again, exactly
            // once.
            tree.ContextMenuStrip = new ContextMenuStrip();
            Assert.Single(tree.ContextMenuStrip.Items.Cast<ToolStripItem>(), i => i.Text == "Spalten");
        }

        [Fact]
        public void ControlUtilitiesSetStylesAndSuspendPainting()
        {
            // SetDoubleBuffered sets the protected DoubleBuffered property and EnableFocus(false)
            // clears the Selectable style; neither is public, so both are read back through
            // reflection. Suspend and Resume leave the panel visible.
            var panel = Show(new Panel());
            panel.SetDoubleBuffered();
            Assert.True((bool)typeof(Control).GetProperty("DoubleBuffered", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(panel));
            var box = Show(new TextBox());
            box.EnableFocus(false);
            Assert.False((bool)typeof(Control).GetMethod("GetStyle", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(box, new object[] { ControlStyles.Selectable }));
            panel.Suspend();
            panel.Resume();
            Assert.True(panel.Visible);
        }
    }
}
