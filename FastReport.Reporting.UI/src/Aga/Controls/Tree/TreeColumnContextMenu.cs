/*
 * Adds a column chooser submenu to a tree's context menu, creating the menu if the tree has none
 * and re-adding the submenu whenever the menu is replaced. Hovering the submenu rebuilds one
 * checkable entry per column, sorted by header, and clicking an entry toggles that column's
 * visibility. State lives in static fields that point at the tree handled last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Aga.Controls.Tree
{
    public static class TreeColumnContextMenu
    {
        /// <summary>
        /// Every entry point sets this and every helper reads it, so it must be assigned before the
        /// helpers run.
        /// </summary>
        private static TreeViewAdv TreeControl;
        private static ContextMenuStrip TreeContextMenu;
        private static ToolStripMenuItem BaseColumnMenu;

        #region Class Extensions

        /// <summary>
        /// Enables the optional context menu for change the columns.
        /// </summary>
        /// <param name="control">The treeview wich should contain the columns</param>
        public static void EnableColumnContextMenu(this TreeViewAdv control)
        {
            TreeControl = control;

            CreateBaseToolStripMenuItem();

            //save the current context menu (if there is one) to a variable var
            TreeContextMenu = control.ContextMenuStrip;
            // When another menu is assigned later, the handler adds the column submenu to it too,
            // creating a fresh menu if it was set to null.
            TreeControl.ContextMenuStripChanged += OnContextMenuStripChanged;
            CreateBaseColumnMenu();
        }
        #endregion

        #region Private Members

        private static void OnContextMenuStripChanged(object sender, EventArgs e)
        {
            // Takes the tree from the sender, so the handler serves whichever tree raised the
            // event, not only the one enabled last.
            TreeControl = (TreeViewAdv)sender;
            CreateBaseToolStripMenuItem();
            CreateBaseColumnMenu();
        }

        /// <summary>
        /// Handles the MouseHover event of the column menu item.
        /// </summary>
        /// <param name="sender">The tree whose column menu item is hovered.</param>
        /// <param name="eventArgs">The <see cref="EventArgs"/> instance containing the event data.</param>
        private static void OnContextMenuOpening(object sender, EventArgs eventArgs)
        {
            ((TreeViewAdv)sender).GetTreeColumnMenu();
        }

        public static void GetTreeColumnMenu(this TreeViewAdv control)
        {
            TreeControl = control;
            _SetContextMenu();
        }

        private static void CreateBaseColumnMenu()
        {
            // The tag check keeps a menu from getting a second column submenu when enabling runs
            // twice or the same menu is assigned again.
            if (!ContainsBaseColumnMenu())
            {
                BaseColumnMenu = new ToolStripMenuItem("Spalten");
                // The local copy lets the hover handler rebuild entries for this tree even after
                // the static field moves to another tree.
                TreeViewAdv tree = TreeControl;
                BaseColumnMenu.MouseHover += (sender, e) => OnContextMenuOpening(tree, e);
                // ContainsBaseColumnMenu and GetBaseColumnMenu find this item again only by this
                // tag string, so the three must match.
                BaseColumnMenu.Tag = "TreeColumnContextMenu";
                TreeControl.ContextMenuStrip.Items.Add(BaseColumnMenu);
            }
        }

        private static void CreateBaseToolStripMenuItem()
        {
            if (TreeControl.ContextMenuStrip == null)
            {
                TreeContextMenu = new ContextMenuStrip();
                TreeControl.ContextMenuStrip = TreeContextMenu;
            }
        }

        private static bool ContainsBaseColumnMenu()
        {
            foreach (var item in TreeControl.ContextMenuStrip.Items)
            {
                ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                if (menuItem != null)
                    if (menuItem.Tag != null
                        && menuItem.Tag.ToString() == "TreeColumnContextMenu")
                    {
                        return true;
                    }
            }
            return false;
        }

        private static ToolStripMenuItem GetBaseColumnMenu()
        {
            foreach (var item in TreeControl.ContextMenuStrip.Items)
            {
                ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                if (menuItem != null)
                    if (menuItem.Tag != null
                        && menuItem.Tag.ToString() == "TreeColumnContextMenu")
                    {
                        return menuItem;
                    }
            }
            return null;
        }

        private static void _SetContextMenu()
        {
            ToolStripMenuItem menuItem = GetBaseColumnMenu();
            if (menuItem == null)
            {
                CreateBaseColumnMenu();
                menuItem = BaseColumnMenu;
            }

            // Clearing first keeps repeated hovers from piling up duplicate entries.
            menuItem.DropDownItems.Clear();
            // Entries are sorted by header text, not by column position, so the menu order stays
            // the same after columns are reordered.
            List<TreeColumn> orderedColumns = (from n in TreeControl.Columns orderby n.Header select n).ToList();
            foreach (TreeColumn col in orderedColumns)
            {
                ToolStripMenuItem columnItem = new ToolStripMenuItem(col.Header);
                columnItem.Checked = col.IsVisible;
                columnItem.Click += OnContextCheckChanged;

                // The column is stored in the tag so the click handler knows which column to
                // toggle.
                columnItem.Tag = col;
                menuItem.DropDownItems.Add(columnItem);
            }
        }

        /// <summary>
        /// Called when [context check changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private static void OnContextCheckChanged(object sender, EventArgs e)
        {
            ToolStripMenuItem columnItem = sender as ToolStripMenuItem;
            if (columnItem != null)
            {
                TreeColumn column = (TreeColumn)columnItem.Tag;
                // This toggles the column instead of reading the item's check mark; the shown
                // check is refreshed on the next hover rebuild.
                column.IsVisible = !column.IsVisible;
            }
        }
        #endregion
    }
}
