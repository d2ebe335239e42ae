/*
 * Builds a small plant hierarchy, puts it into a MultiSelectionTree on a shown form and drives the
 * inner TreeViewAdv the way mouse and keyboard input would. Field and Call reach non-public
 * members by reflection. ClickCheckBox turns a node's text into a mouse-down at a computed point.
 * The test checks what the tree shows and what it reports after a check followed by Enter.
 * DiscoverTests imports these helpers through a static using.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Aga.Controls.Tree;
using ControlsExample;
using FastReport.Reporting.Shared;
using FastReport.Reporting.Shared.Collections;
using FastReport.Reporting.UI.BaseControls;
using FastReport.Reporting.UI.BaseControls.Selection;
using FastReport.Reporting.UI.BaseControls.Selection.MultiSelection.AgaSupport;
using Xunit;

namespace Tests
{
    public class ControlTests
    {
        public static KeyValueCollection Plant()
        {
            var werkA = new Item("1", "Werk A");
            var line = new Item("11", "Line 1", werkA);
            return new KeyValueCollection { werkA, line, new Item("111", "Press", line), new Item("112", "Lathe", line), new Item("2", "Werk B") };
        }

        /// <summary>
        /// Searches the runtime type first and then each base type, so a derived class's field
        /// hides a base field of the same name; the cast throws if the field holds another type.
        /// </summary>
        public static T Field<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (f != null) return (T)f.GetValue(o);
            }
            throw new MissingFieldException(name);
        }

        public static void Call(object o, string method, params object[] args)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                // The overload is picked by the runtime types of the arguments, so a null argument
                // throws before any lookup; the return value of the invoked method is dropped.
                MethodInfo m = t.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, args.Select(a => a.GetType()).ToArray(), null);
                if (m != null) { m.Invoke(o, args); return; }
            }
            throw new MissingMethodException(method);
        }

        /// <summary>Presses the left button on the row's check box, as a user's click does.</summary>
        public static void ClickCheckBox(TreeViewAdv tree, string text)
        {
            // A node counts as a visible row when its parent is the root, or when its parent is
            // expanded and that parent's parent is the root or expanded; its index in this list is
            // used as the row number.
            var rows = tree.AllNodes.Where(n => n.Parent == tree.Root || n.Parent.IsExpanded && (n.Parent.Parent == tree.Root || n.Parent.Parent.IsExpanded)).ToList();
            int row = rows.FindIndex(n => ((KeyValueTreeNode)n.Tag).DataValue == text);
            int level = 0;
            for (TreeNodeAdv n = rows[row].Parent; n != tree.Root; n = n.Parent) level++;
            var at = new MouseEventArgs(MouseButtons.Left, 1, level * 16 + 16 + 6, (tree.UseColumns ? 20 : 0) + row * 18 + 9, 0);
            Call(tree, "OnMouseDown", at);
        }

        [Fact]
        public void MultiSelectionTreeShowsItsItemsAndReportsTheCheckedOnes()
        {
            using (var form = new Form { Size = new Size(450, 300) })
            {
                // MultiSelect mode is what lets a check box tick cover several nodes at once.
                var tree = new MultiSelectionTree { SelectionType = MultiSelectionTreeViewBase.SelectionTypes.MultiSelect, Dock = DockStyle.Fill, Values = Plant() };
                form.Controls.Add(tree);
                IKeyValueCollection reported = null;
                // Keeps the last reported collection; it stays null until the event fires.
                tree.SelectionModified += (s, values, leave) => reported = values;
                form.Show();
                Application.DoEvents();

                // The TreeViewAdv is a private field of the control, so its nodes are read through
                // reflection.
                TreeViewAdv view = Field<TreeViewAdv>(tree, "_treeView");
                Assert.Equal(new[] { "Werk A", "Werk B" }, view.Root.Children.Select(n => ((KeyValueTreeNode)n.Tag).DataValue));
                Assert.Equal(5, view.AllNodes.Count());
                view.Root.Children[0].Expand();
                Assert.True(view.AllNodes.Single(n => ((KeyValueTreeNode)n.Tag).DataValue == "Line 1").IsExpanded);

                ClickCheckBox(view, "Line 1");
                // Ticking a box alone raises no SelectionModified; the selection is reported only
                // once Enter is handled.
                Assert.Null(reported);
                Call(view, "OnKeyDown", new KeyEventArgs(Keys.Enter));

                Assert.Equal("1,11,111,112", tree.SelectedValues.GetKeyString());
                Assert.Equal("1,11,111,112", reported.GetKeyString());
                Assert.Equal("1,11,111,112", tree.Text);
            }
        }
    }
}
