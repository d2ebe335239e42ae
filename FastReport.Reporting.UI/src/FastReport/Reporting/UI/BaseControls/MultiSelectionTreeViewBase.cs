/*
 * Shows a key/value collection as a tree, with an optional instant filter bar above it, in single-
 * or multi-select mode. Setting Values builds a BrowserModel in updateTree, and that model becomes
 * the tree's model. Ticking check boxes only changes the model's IsSelectedTransient flags. Enter,
 * a double click or closing the form copies the model's selection into SelectedValues, while
 * Escape or entering the control resets the model from SelectedValues. Assigning SelectedValues
 * updates Text and the model and raises SelectionModified, except while BeginInit/EndInit is open.
 * SelectionType is read in Load, so it must be set before the control loads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;
using FastReport.Reporting.Shared;
using FastReport.Reporting.Shared.Base;
using FastReport.Reporting.Shared.Collections;
using FastReport.Reporting.UI.BaseControls.Selection.MultiSelection.AgaSupport;

namespace FastReport.Reporting.UI.BaseControls {
	/// <summary>
	/// basis für Singleselect und Multiselect Control
	/// </summary>
	public class MultiSelectionTreeViewBase : System.Windows.Forms.UserControl, INotifyPropertyChanged, ISupportInitialize {
		/// <summary>
		/// isTriggeredByFocusLeave is true when the control is no longer on a form (FindForm
		/// returns null).
		/// </summary>
		public delegate void SelectionModifiedDelegate(object sender, IKeyValueCollection selectedValues, bool isTriggeredByFocusLeave);

		public delegate void SelectedNodeChangedDelegate(object sender, IKeyValue selectedNode);

		public enum SelectionTypes {
			SingleSelect,
			MultiSelect
		}

		private bool _showInstantFilter;
		
		private NodeIcon _icon;
		private NodeTextBox _name;
		private IKeyValueCollection _selectedValues;
		private TreeViewAdv _treeView;
		private NodeCheckBox nodeCheckBox1;
		private TreeColumn treeColumn1;
		private TextBox textBoxInstantFilter;
		private Panel panel1;
		private PictureBox pictureBox1;
		private BrowserModel _browserModel;

		/// <summary>
		/// The node last reported through SelectedNodeChanged, so that clicking the same data again
		/// raises no second event.
		/// </summary>
		private KeyValueTreeNode _lastSelectedObject;
		/// <summary>
		/// A one-shot debounce timer that is recreated on every filter keystroke.
		/// </summary>
		private Timer _filterTimer;

		private static Color ControlPressedColor {
			get { return Color.Blue; }
		}

		private static Color ControlLostFocusColor {
			get { return Color.White; }
		}

		private static Color ControlMouseHoverColor {
			get { return Color.DodgerBlue; }
		}

		private System.Drawing.Font _font = System.Windows.Forms.Control.DefaultFont;
		private bool _isReadOnly = false;

		public MultiSelectionTreeViewBase() {
			InitializeComponent();

			textBoxInstantFilter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

			pictureBox1.MouseHover += control_MouseHover;
			pictureBox1.MouseLeave += control_LostFocus;
			pictureBox1.MouseDown += pictureBox1_MouseDown;
			pictureBox1.MouseUp += pictureBox1_MouseUp;
			pictureBox1.Click += pictureBox1_Click;

			resetInstantSearchImage();

			ShowInstantFilter = true;

			SelectedValues = new KeyValueCollection();

			_treeView.BorderStyle = BorderStyle.None;

			_treeView.Size = new Size(Width * 2, TreeHeight);
			_treeView.ShowLines = false;
			_treeView.KeyDown += treeView_KeyDown;
			_treeView.Expanded += _treeView_Expanded;


			// The check boxes toggle only between checked and unchecked, which matches the bool
			// read in onCheckBoxCheckChanged.
			nodeCheckBox1.ThreeState = false;
			nodeCheckBox1.CheckStateChanged += onCheckBoxCheckChanged;

			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			Load += MultiSelectionTreeViewBase_Load;
			this.Enter += MultiSelectionTreeViewBase_Enter;
		}

		/// <summary>
		/// Finds the tree node for the event path by a linear scan that compares full paths. It
		/// then copies that box's new value to the IsSelectedTransient of every selected node, so
		/// one tick in a multi selection checks or unchecks them all. OnStructureChanged makes the
		/// tree repaint the new states.
		/// </summary>
		private void onCheckBoxCheckChanged(object sender, TreePathEventArgs e) {
			TreeNodeAdv checkedNode = null;
			foreach (TreeNodeAdv node in _treeView.AllNodes) {
				var path = _treeView.GetPath(node);
				var seq = path.FullPath;
				if (seq.SequenceEqual(e.Path.FullPath)) {
					checkedNode = node;
					break;
				}
			}

			if (checkedNode != null) {
				var checkedBool = Convert.ToBoolean(nodeCheckBox1.GetValue(checkedNode));
				var selectedNodes = _treeView.SelectedNodes.Select(x => x.Tag).OfType<KeyValueTreeNode>().ToList();
				selectedNodes.ForEach(x => x.IsSelectedTransient = checkedBool? CheckState.Checked : CheckState.Unchecked);
				_browserModel.OnStructureChanged();
			}
		}

		/// <summary>
		/// Read-only both disables the control and hides the filter bar, which also moves the tree
		/// to the top.
		/// </summary>
		public new bool ReadOnly {
			get { return _isReadOnly; }
			set {
				_isReadOnly = value;

				Enabled = !value;
				ShowInstantFilter = !value;
			}
		}

		/// <summary>
		/// If the filter icon is showing, the filter is applied at once. Otherwise the remove icon
		/// is showing: clearing the text raises TextChanged, which starts a timer, and the direct
		/// tick call then stops that timer and reapplies an empty filter immediately.
		/// </summary>
		private void pictureBox1_Click(object sender, EventArgs e) {
			var filterImage = ImageProvider.GetImage(ImageProviderKey.InstantFilter);
			if (pictureBox1.Image == filterImage) {
				_filterTimer_Tick(sender, EventArgs.Empty);
			}
			else {
				textBoxInstantFilter.Text = string.Empty;
				pictureBox1.Image           = filterImage;
				_filterTimer_Tick(sender, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Releasing the mouse inside the picture box returns it to the hover colour; releasing it
		/// outside restores white.
		/// </summary>
		private void pictureBox1_MouseUp(object sender, MouseEventArgs e) {
			if (pictureBox1.ClientRectangle.Contains(e.Location)) {
				control_MouseHover(sender, e);
			}
			else {
				control_LostFocus(sender, e);
			}
		}

		private void pictureBox1_MouseDown(object sender, EventArgs e) {
			var control = sender as System.Windows.Forms.Control;
			if (control != null) {
				control.BackColor = ControlPressedColor;
			}
		}

		private void control_LostFocus(object sender, EventArgs e) {
			var control = sender as System.Windows.Forms.Control;
			if (control != null) {
				control.BackColor = ControlLostFocusColor;
			}
		}

		private void control_MouseHover(object sender, EventArgs e) {
			var control = sender as System.Windows.Forms.Control;
			if (control != null) {
				control.BackColor = ControlMouseHoverColor;
			}
		}

		/// <summary>
		/// Every assignment discards the old model and builds the tree again.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IKeyValueCollection Values {
			get { return _values; }
			set {
				_values = value;
				updateTree();
			}
		}

		/// <summary>
		/// When visible, the filter panel is 21 px high and the tree sits just below it; when
		/// hidden, the tree docks to fill the control.
		/// </summary>
		public bool ShowInstantFilter {
			get { return _showInstantFilter; }
			set {
				_showInstantFilter = value;
				panel1.Visible = value;

				if (panel1.Visible) {
					_treeView.Location = new Point(0, 22);
					_treeView.Dock = DockStyle.None;
				}
				else {
					_treeView.Location = new Point(0, 0);
					_treeView.Dock = DockStyle.Fill;
				}
			}
		}

		public SelectionTypes SelectionType { get; set; }

		public int TreeHeight { get; set; }

		/// <summary>
		/// Assigning the same reference is ignored, so changing the current collection in place and
		/// assigning it again updates nothing. Null is stored but does not update Text or raise
		/// events.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IKeyValueCollection SelectedValues {
			get { return _selectedValues; }
			set {
				if (ReferenceEquals(_selectedValues, value)) {
					return;
				}

				_selectedValues = value;

				if (_selectedValues == null) {
					return;
				}

				_selectedValues_PropertyChanged(this, new PropertyChangedEventArgs(string.Empty));
			}
		}

		public event SelectionModifiedDelegate SelectionModified;

		public event SelectedNodeChangedDelegate SelectedNodeChanged;

		/// <summary>
		/// PropertyChanged("Text") is raised only when the value actually changes.
		/// </summary>
		public override string Text {
			get { return base.Text; }
			set {
				if (value == Text) {
					return;
				}

				base.Text = value;
				firePropertyChanged("Text");
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// In single-select mode the check box column is removed and click handlers are wired. The
		/// Contains guard keeps those handlers from being added twice if Load runs again.
		/// </summary>
		private void MultiSelectionTreeViewBase_Load(object sender, EventArgs e) {
			textBoxInstantFilter.Font = new Font(textBoxInstantFilter.Font, FontStyle.Bold);

			if (SelectionType == SelectionTypes.SingleSelect) {
				if (_treeView.NodeControls.Contains(nodeCheckBox1)) {
					_treeView.NodeControls.Remove(nodeCheckBox1);
					_treeView.NodeMouseDoubleClick += _treeView_NodeMouseDoubleClick;
					_treeView.NodeMouseClick += _treeView_NodeMouseClick;
					_treeView.KeyDown += _treeView_KeyDown;
				}
			}
			else {
				_treeView.SelectionMode = TreeSelectionMode.Multi;
			}
			updateTree();
		}

		/// <summary>
		/// Opens chains of only-children: expanding a child raises Expanded again, so for A→B→C,
		/// each with one child, expanding A opens B and C.
		/// </summary>
		private void _treeView_Expanded(object sender, TreeViewAdvEventArgs e) {
			if (e.Node.Children.Count == 1) {
				e.Node.Children[0].Expand();
			}
		}

		/// <summary>
		/// Any key, such as an arrow key, reports the node that is now selected. treeView_KeyDown
		/// handles the same event separately.
		/// </summary>
		private void _treeView_KeyDown(object sender, KeyEventArgs e) {
			if (_treeView.SelectedNode != null) {
				processNodeClick(_treeView.SelectedNode.Tag as KeyValueTreeNode);
			}
		}

		private void _treeView_NodeMouseClick(object sender, TreeNodeAdvMouseEventArgs e) {
			var node = e.Node.Tag as KeyValueTreeNode;
			processNodeClick(node);
		}

		/// <summary>
		/// Repeats are detected by comparing Data with Equals. A null node clears the memory, so
		/// the next click is reported again.
		/// </summary>
		private void processNodeClick(KeyValueTreeNode node) {
			if (node == null) {
				_lastSelectedObject = null;
			}
			else {
				if (_lastSelectedObject != null) {
					// kann der Node sein oder Datenobjekt
					if (node.Data.Equals(_lastSelectedObject.Data)) {
						return;
					}
				}

				_lastSelectedObject = node;
				if (SelectedNodeChanged != null) {
					SelectedNodeChanged(this, node.Data);
				}
			}
		}

		/// <summary>
		/// Runs only when SelectionModified has subscribers, and only for leaf nodes (Children ==
		/// null). After the selection is set, a synthetic Enter is raised through OnKeyDown so the
		/// owner can treat a double click like a confirm.
		/// </summary>
		private void _treeView_NodeMouseDoubleClick(object sender, TreeNodeAdvMouseEventArgs e) {
			if (SelectionModified != null) {
				var node = e.Node.Tag as KeyValueTreeNode;
				if (node == null) {
					return;
				}

				if (node.Children != null) {
					return;
				}

				if (SelectionType == SelectionTypes.SingleSelect) {
					//alle nodes vorher abwählen
					_treeView.AllNodes.ForEach(x => {
						var child = x.Tag as KeyValueTreeNode;
						if (child != null) {
							child.IsSelectedTransient = CheckState.Unchecked;
						}
					});
					node.IsSelectedTransient = CheckState.Checked;
				}

				// A new collection never matches the old reference, so the setter always raises
				// SelectionModified here.
				SelectedValues = new KeyValueCollection {node.Data};
				
				onAcceptChanges();
				this.OnKeyDown(new KeyEventArgs(Keys.Enter));
			}
		}

		/// <summary>
		/// Removing the handler before adding it keeps one FormClosed subscription across repeated
		/// Enter events. Resetting the model drops checks that were never committed.
		/// </summary>
		private void MultiSelectionTreeViewBase_Enter(object sender, EventArgs e) {
			if (_browserModel == null) {
				return;
			}
			
			var form = this.FindForm();
			if (form != null) {
				form.FormClosed -= MultiSelectionTreeViewBase_FormClosed;
				form.FormClosed += MultiSelectionTreeViewBase_FormClosed;
			}
			_browserModel.UpdateCheckedState(SelectedValues);
		}

		/// <summary>
		/// On close, multi-select commits the model's checks; single-select takes the highlighted
		/// node as the only value.
		/// </summary>
		private void MultiSelectionTreeViewBase_FormClosed(object sender, FormClosedEventArgs e) {
			if (SelectionType == SelectionTypes.MultiSelect) {
				onAcceptChanges();
			}
			else {
				if (_treeView.SelectedNode == null) {
					return;
				}

				var node = _treeView.SelectedNode.Tag as KeyValueTreeNode;
				SelectedValues = new KeyValueCollection {node.Data};
			}
		}

		/// <summary>
		/// With no Values there is no model, and handlers that need one do nothing. Owner is set on
		/// the root after the model exists, so the nodes can reach it.
		/// </summary>
		private void updateTree() {
			if (Values == null) {
				return;
			}

			var rootNode = KeyValueTreeNode.Create(Values, SelectedValues);


			_browserModel = new BrowserModel(rootNode);
			_treeView.Model = _browserModel;

			rootNode.Owner = _browserModel;
		}

		/// <summary>
		/// The tree fills the rest of the height; for example, 216 - 21 = 195 px when the filter
		/// bar is visible.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e) {
			base.OnSizeChanged(e);

			var heightFilterView = panel1.Height;
			if (!panel1.Visible) {
				heightFilterView = 0;
			}
			_treeView.Height = Height - heightFilterView;
			_treeView.Width = Width;
		}

		private void InitializeComponent() {
			_treeView = new Aga.Controls.Tree.TreeViewAdv();
			treeColumn1 = new Aga.Controls.Tree.TreeColumn();
			nodeCheckBox1 = new Aga.Controls.Tree.NodeControls.NodeCheckBox();
			_icon = new Aga.Controls.Tree.NodeControls.NodeIcon();
			_name = new Aga.Controls.Tree.NodeControls.NodeTextBox();
			textBoxInstantFilter = new System.Windows.Forms.TextBox();
			panel1 = new System.Windows.Forms.Panel();
			pictureBox1 = new System.Windows.Forms.PictureBox();
			panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
			SuspendLayout();
			// 
			// _treeView
			// 
			_treeView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			_treeView.BackColor = System.Drawing.SystemColors.Window;
			_treeView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			_treeView.Columns.Add(treeColumn1);
			_treeView.DefaultToolTipProvider = null;
			_treeView.DragDropMarkColor = System.Drawing.Color.Black;
			_treeView.LineColor = System.Drawing.SystemColors.ControlDark;
			_treeView.Location = new System.Drawing.Point(0, 21);
			_treeView.Model = null;
			_treeView.Name = "_treeView";
			_treeView.NodeControls.Add(nodeCheckBox1);
			_treeView.NodeControls.Add(_icon);
			_treeView.NodeControls.Add(_name);
			_treeView.SelectedNode = null;
			_treeView.Size = new System.Drawing.Size(410, 193);
			_treeView.TabIndex = 0;
			// 
			// nodeCheckBox1
			// 
			nodeCheckBox1.DataPropertyName = "IsSelectedTransient";
			nodeCheckBox1.EditEnabled = true;
			nodeCheckBox1.LeftMargin = 0;
			nodeCheckBox1.ParentColumn = treeColumn1;
			// 
			// _icon
			// 
			_icon.DataPropertyName = "DataImage";
			_icon.LeftMargin = 1;
			_icon.ParentColumn = treeColumn1;
			_icon.ScaleMode = Aga.Controls.Tree.ImageScaleMode.Clip;
			// 
			// _name
			// 
			_name.DataPropertyName = "DataValue";
			_name.IncrementalSearchEnabled = true;
			_name.LeftMargin = 3;
			_name.ParentColumn = treeColumn1;
			// 
			// treeColumn1
			// 
			treeColumn1.Header = "Name";
			treeColumn1.SortOrder = System.Windows.Forms.SortOrder.Ascending;
			treeColumn1.TooltipText = null;
			treeColumn1.Width = 400;
			// 
			// textBoxInstantFilter
			// 
			textBoxInstantFilter.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			textBoxInstantFilter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			textBoxInstantFilter.Location = new System.Drawing.Point(-1, -1);
			textBoxInstantFilter.Margin = new System.Windows.Forms.Padding(0);
			textBoxInstantFilter.Name = "textBoxInstantFilter";
			textBoxInstantFilter.Size = new System.Drawing.Size(391, 20);
			textBoxInstantFilter.TabIndex = 1;
			textBoxInstantFilter.TextChanged += textBoxInstantFilter_TextChanged;
			// 
			// panel1
			// 
			panel1.Controls.Add(textBoxInstantFilter);
			panel1.Controls.Add(pictureBox1);
			panel1.Dock = System.Windows.Forms.DockStyle.Top;
			panel1.Location = new System.Drawing.Point(0, 0);
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size(410, 21);
			panel1.TabIndex = 2;
			// 
			// pictureBox1
			// 
			pictureBox1.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			pictureBox1.BackColor = System.Drawing.SystemColors.Window;
			pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			pictureBox1.Location = new System.Drawing.Point(390, -1);
			pictureBox1.Margin = new System.Windows.Forms.Padding(0);
			pictureBox1.Name = "pictureBox1";
			pictureBox1.Size = new System.Drawing.Size(20, 20);
			pictureBox1.TabIndex = 2;
			pictureBox1.TabStop = false;
			// 
			// MultiSelectionTreeViewBase
			// 
			Controls.Add(panel1);
			Controls.Add(_treeView);
			Name = "MultiSelectionTreeViewBase";
			Size = new System.Drawing.Size(410, 216);
			panel1.ResumeLayout(false);
			panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
			ResumeLayout(false);
		}

		private void treeView_KeyDown(object sender, KeyEventArgs e) {
			processKeyDown(e);
		}

		/// <summary>
		/// Enter commits and Escape reverts; every key is then passed on to the control's own
		/// KeyDown so owners see it.
		/// </summary>
		private void processKeyDown(KeyEventArgs e) {
			switch (e.KeyCode) {
				case Keys.Enter:
					onAcceptChanges();
					break;
				case Keys.Escape:
					onRejectChanges();
					break;
			}

			OnKeyDown(e);
		}

		private void onRejectChanges() {
			if (_browserModel != null) {
				_browserModel.UpdateCheckedState(SelectedValues);
			}
		}

		/// <summary>
		/// Changes are detected by comparing key strings, so an equal selection raises no
		/// SelectionModified.
		/// </summary>
		private void onAcceptChanges() {
			if (_browserModel == null) {
				return;
			}

			var changesExist = !SelectedValues.GetKeyString().Equals(_browserModel.SelectedValues.GetKeyString());
			if (changesExist) {
				SelectedValues = _browserModel.SelectedValues;
			}
		}

		/// <summary>
		/// Suppressed while a BeginInit has no matching EndInit.
		/// </summary>
		private void firePropertyChanged(string propertyName) {
			if (_isInitializing > 0) {
				return;
			}

			if (PropertyChanged != null) {
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Text and the model are updated even during initialisation; only SelectionModified is
		/// suppressed.
		/// </summary>
		private void _selectedValues_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			Text = SelectedValues.GetKeyString();

			if (_browserModel != null) {
				_browserModel.UpdateCheckedState(SelectedValues);
			}
			
			if (_isInitializing > 0) {
				return;
			}

			if (SelectionModified != null) {
				// UI fragen ob wir Fokus haben (das Control oder sein Form)
				bool hasLeaveFocus = FindForm() == null;
				SelectionModified(this, SelectedValues, hasLeaveFocus);
			}
		}

		/// <summary>
		/// Debounce: each keystroke throws away the pending timer and starts a new 200 ms one, so
		/// only a pause in typing applies the filter.
		/// </summary>
		private void textBoxInstantFilter_TextChanged(object sender, EventArgs e) {
			if (_filterTimer != null) {
				_filterTimer.Stop();
				_filterTimer.Dispose();
			}

			_filterTimer      = new Timer {Interval = 200};
			if (!string.IsNullOrEmpty(textBoxInstantFilter.Text)) {
				pictureBox1.Image = ImageProvider.GetImage(ImageProviderKey.RemoveInstantFilter);
			}
			_filterTimer.Tick += _filterTimer_Tick;
			_filterTimer.Start();
		}

		/// <summary>
		/// Stopping and disposing the timer makes each timer fire only once.
		/// </summary>
		private void _filterTimer_Tick(object sender, EventArgs e) {
			if (_filterTimer != null) {
				_filterTimer.Stop();
				_filterTimer.Dispose();
			}

			var textFilter = textBoxInstantFilter.Text.Trim();

			onUpdateFilter(textFilter);
		}

		/// <summary>
		/// The selected data is captured before filtering and then found again among the filtered
		/// nodes. A non-empty filter expands the top level so matches can be seen; an empty filter
		/// collapses everything and restores the filter icon.
		/// </summary>
		private void onUpdateFilter(string textFilter) {
			
			_name.HighlightText = textFilter;
			
			var list = new KeyValueCollection();
			if (_treeView.SelectedNodes != null && _treeView.SelectedNodes.Count > 0) {
				_treeView.SelectedNodes.ForEach(x => {
					var keyValueNode = x.Tag as KeyValueTreeNode;
					if (keyValueNode != null) {
						list.Add(keyValueNode.Data);
					}
				});
			}

			_browserModel?.UpdateFilter(textFilter);
			if (!string.IsNullOrWhiteSpace(textFilter)) {
				expandRootNodes();
			}
			else {
				collapseAllNodes();
				resetInstantSearchImage();
			}

			updateSelectedNodes(list);
		}

		private void resetInstantSearchImage() {
			var image = ImageProvider.GetImage(ImageProviderKey.InstantFilter);
			pictureBox1.Image = image;

		}

		private void expandRootNodes() {
			
			var rootNodes = _treeView.Root.Children;
			rootNodes.ForEach(x => x.Expand());
		}

		private void collapseAllNodes() {
			_treeView.AllNodes.ForEach(x => x.Collapse());
		}

		/// <summary>
		/// Only the first match becomes SelectedNode, so after filtering a multi selection shrinks
		/// to one node.
		/// </summary>
		private void updateSelectedNodes(KeyValueCollection list) {
			var selectedNodes = _treeView.AllNodes.Where(x => {
				var tag = x.Tag as KeyValueTreeNode;
				if (tag == null) {
					return false;
				}

				return list.Contains(tag.Data);
			});

			_treeView.SelectedNode = selectedNodes.FirstOrDefault();
		}

		/// <summary>
		/// Also passed to the tree, which does not inherit it here.
		/// </summary>
		public override System.Drawing.Font Font {
			get {
				return _font;
			}
			set {
				_font = value;
				base.Font = value;
				_treeView.Font = value;
			}
		}

		/// <summary>
		/// A counter, so nested BeginInit/EndInit pairs only end initialisation at the outermost
		/// EndInit.
		/// </summary>
		private int _isInitializing = 0;
		private IKeyValueCollection _values;

		public void BeginInit() {
			_isInitializing++;
		}
		public void EndInit() {
			_isInitializing--;
		}

		/// <summary>
		/// Also unsubscribes from the form's FormClosed, so a form that closes later does not call
		/// back into the disposed control.
		/// </summary>
		protected override void Dispose(bool disposing) {
			textBoxInstantFilter.TextChanged -= textBoxInstantFilter_TextChanged;
			_treeView.NodeMouseDoubleClick -= _treeView_NodeMouseDoubleClick;
			_treeView.NodeMouseClick -= _treeView_NodeMouseClick;
			_treeView.KeyDown -= _treeView_KeyDown;
			_treeView.Expanded -= _treeView_Expanded;
			
			pictureBox1.MouseHover -= control_MouseHover;
			pictureBox1.MouseLeave -= control_LostFocus;
			pictureBox1.MouseDown -= pictureBox1_MouseDown;
			pictureBox1.MouseUp -= pictureBox1_MouseUp;
			pictureBox1.Click -= pictureBox1_Click;

			var form = this.FindForm();
			if (form != null) {
				form.FormClosed -= MultiSelectionTreeViewBase_FormClosed;
			}

			base.Dispose(disposing);
		}
	}
}
