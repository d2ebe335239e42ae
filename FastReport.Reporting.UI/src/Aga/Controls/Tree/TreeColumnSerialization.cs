using System.Collections.Generic;
using System.Xml.Serialization;
using System;
using Aga.Controls.Extensions;
using System.Windows.Forms;
using FastReport.Reporting.Base.XML;
using FastReport.Reporting.Shared.ComponentModel;

namespace Aga.Controls.Tree
{
    public static partial class TreeColumnSerialization
    {
        #region Private Members

        private static string _viewName;

        /// <summary>
        /// The getter needs TreeControl set; the setter keeps the raw name, for example "Orders" on
        /// tree "tvMain" reads back as "Orders_tvMain.ctv".
        /// </summary>
        private static string ViewName
        {
            get { return _viewName + "_" + TreeControl.Name + ".ctv"; }
            set { _viewName = value; }
        }

        /// <summary>
        /// One flag for all trees, since the class is static.
        /// </summary>
        private static bool IsDirty = false;

        /// <summary>
        /// The tree this serialziation is operating on
        /// </summary>
        private static TreeViewAdv TreeControl;

        /// <summary>
        /// Gets or sets simplified serialized tree Columns
        /// </summary>
        /// <value>The serializable tree columns.</value>
        [XmlArray("ColumnsArray")]
        [XmlArrayItem("ColumnObject")]
        static List<SerializableTreeColumn> SerializableTreeColumns
        {
            get; set;
        }
        #endregion
        #region Class Extensions

        /// <summary>
        /// Enables auto saving of the treeview.<BR/>
        /// Column changes mark the view as changed; it is saved when the tree loses the focus.
        /// See overloaded Methods for details.
        /// </summary>
        /// <param name="viewName"></param>
        public static void EnableAutoSaveView(this TreeViewAdv control, ViewNameTreeViewEnum viewName)
        {
            control.EnableAutoSaveView(viewName.GetEnumDescription());
        }

        /// <summary>
        /// Enables auto saving of the treeview.<BR/>
        /// Column changes mark the view as changed; it is saved when the tree loses the focus.
        /// See overloaded Methods for details.
        /// </summary>
        /// <param name="viewName"></param>
        public static void EnableAutoSaveView(this TreeViewAdv control, string viewName)
        {
            // Only the latest tree is tracked; calling this twice on the same tree subscribes each
            // handler twice, which only sets the flag twice.
            TreeControl = control;
            ViewName = viewName;
            // Each of these events only marks the view as changed; nothing is written until the
            // tree loses focus.
            TreeControl.VisibleChanged += OnColViewChanged;
            TreeControl.ColumnReordered += OnColViewChanged;
            TreeControl.ColumnWidthChanged += OnColViewChanged;
            TreeControl.DragLeave += OnColViewChanged;
            TreeControl.ColumnClicked += OnColViewChanged;
            // The handler keeps this tree and its view name, so each tree saves its own view.
            TreeControl.Leave += (sender, e) => OnColViewLeave(control, viewName);
        }

        /// <summary>
        /// Saves the current view of the own Treeview.
        /// </summary>
        public static void SaveColumnsView(this TreeViewAdv control, ViewNameTreeViewEnum viewName)
        {
            control.SaveColumnsView(viewName.GetEnumDescription());
        }

        /// <summary>
        /// Sets the values of the own treeview by the setting saved with the general SaveColumnsView
        /// </summary>
        public static void SetColumnsByView(this TreeViewAdv control, ViewNameTreeViewEnum viewName)
        {
            control.SetColumnsByView(viewName.GetEnumDescription());
        }

        /// <summary>
        /// Sets the values of the own treeview by the setting in the save string (MySettings.View...)
        /// </summary>
        public static void SetColumnsByString(this TreeViewAdv control, string propertySetting)
        {
            TreeControl = control;
            control.SetSerializableColumns2Tree(SerialisationBase<List<SerializableTreeColumn>>.FromString(propertySetting));
        }
        #endregion
        #region Private Members

        /// <summary>
        /// Gets the columns as string xml from current view  .
        /// </summary>
        /// <returns>The xml string</returns>
        public static string GetXMLByCurrentView(this TreeViewAdv control)
        {
            List<SerializableTreeColumn> ser = control.GenerateSerializableColumns();
            return SerialisationBase<List<SerializableTreeColumn>>.ToString(ser);
        }

        /// <summary>
        /// Gets the columns as string xml by a saved view
        /// </summary>
        /// <param name="viewName">Name of the view.</param>
        /// <returns>The xml string</returns>
        public static string GetXMLBySavedView(this TreeViewAdv control, ViewNameTreeViewEnum viewName)
        {
            return control.GetXMLBySavedView(viewName.GetEnumDescription());
        }

        /// <summary>
        /// Generates the serializable columns from the own listview.
        /// </summary>
        /// <returns></returns>
        public static List<SerializableTreeColumn> GenerateSerializableColumns(this TreeViewAdv control)
        {
            // The shared list is replaced on every call, and the new list is also what is
            // returned.
            SerializableTreeColumns = new List<SerializableTreeColumn>();
            for (int i = 0; (i <= (control.Columns.Count - 1)); i++)
            {
                // Columns are read in collection order, so each entry's Rang equals its position
                // at capture time.
                SerializableTreeColumns.Add(new SerializableTreeColumn(control.Columns[i]));
            }
            return SerializableTreeColumns;
        }

        /// <summary>
        /// Sets the serializable columns to the own treeview.
        /// </summary>
        /// <param name="columns">The columns.</param>
        public static void SetSerializableColumns2Tree(this TreeViewAdv control, List<SerializableTreeColumn> columns)
        {
            TreeControl = control;
            SerializableTreeColumns = columns;
            _SetSerializableColumns2Tree();
        }

        private static void OnColViewLeave(TreeViewAdv control, string viewName)
        {
            if (IsDirty)
            {
                // Passes the name without the suffix; the flag is cleared only after the save
                // returns, so a save that throws leaves the view dirty for the next leave.
                SaveColumnsView(control, viewName);
                IsDirty = false;
            }
        }

        /// <summary>
        /// Called when [col view changed] will set IsDirty to true;
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private static void OnColViewChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        private static void _SetSerializableColumns2Tree()
        {
            if (TreeControl != null
                && SerializableTreeColumns != null)
            {
                // Headers are the match key; Add throws if two columns share a header.
                Dictionary<string, TreeColumn> columnsByHeader = new Dictionary<string, TreeColumn>();
                foreach (var column in TreeControl.Columns)
                {
                    columnsByHeader.Add(column.Header, column);
                }
                foreach (SerializableTreeColumn serCol in SerializableTreeColumns)
                {
                    // Saved entries with no matching header are skipped, and columns without a
                    // saved entry keep their place.
                    if (columnsByHeader.ContainsKey(serCol.ColName))
                    {
                        TreeColumn treeCol = columnsByHeader[serCol.ColName];
                        // Entries are applied in list order; with a list saved in index order,
                        // ascending inserts rebuild it, for example A,B,C saved as C0,A1,B2 gives
                        // C,A,B after the first insert.
                        TreeControl.Columns.Remove(treeCol);
                        // A saved place past the current columns puts the column last.
                        TreeControl.Columns.Insert(Math.Min(serCol.Rang, TreeControl.Columns.Count), treeCol);
                        treeCol.IsVisible = serCol.IsVisible;
                        treeCol.Width = serCol.Width;
                        treeCol.SortOrder = serCol.ColSortOrder;
                    }
                }
            }
        }
        #endregion
    }
    /// <summary>
    /// One entry per column; visibility and sort order go to XML as strings through the wrapper
    /// properties below.
    /// </summary>
    public class SerializableTreeColumn
    {
        private SerializableTreeColumn() { }

        public SerializableTreeColumn(TreeColumn singleColumn)
        {
            ColName = singleColumn.Header;
            IsVisible = singleColumn.IsVisible;
            Rang = singleColumn.Index;
            Width = singleColumn.Width;
            ColSortOrder = singleColumn.SortOrder;
        }

        /// <summary>
        /// Gets or sets the name of the col.
        /// </summary>
        /// <value>The name of the col.</value>
        [XmlAttribute("Name", DataType = "string")]
        public string ColName { get; set; }

        /// <summary>
        /// Gets or sets the rang.
        /// </summary>
        /// <value>The rang.</value>
        [XmlAttribute("Index", DataType = "int")]
        public int Rang { get; set; }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        /// <value>The width.</value>
        [XmlAttribute("Width", DataType = "int")]
        public int Width { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is visible.
        /// </summary>
        /// <value><c>true</c> if this instance is visible; otherwise, <c>false</c>.</value>
        [XmlIgnore()]
        public bool IsVisible { get; set; }

        /// <summary>
        /// Gets or sets the visibility serialize.<BR/>
        /// Based on string because of problems in deserialize.
        /// </summary>
        [XmlAttribute("Visible", DataType = "string")]
        public string VisibilitySerialize
        {
            get { return IsVisible ? "1" : "0"; }
            // XmlConvert.ToBoolean accepts "1", "0", "true" and "false"; any other text throws
            // FormatException.
            set { IsVisible = System.Xml.XmlConvert.ToBoolean(value); }
        }

        /// <summary>
        /// Gets or sets the type of the sort.
        /// </summary>
        /// <value>The type of the sort.</value>
        [XmlIgnore()]
        public SortOrder ColSortOrder { get; set; }

        /// <summary>
        /// Gets or sets the type of the sort.
        /// </summary>
        /// <value>The type of the sort.</value>
        [XmlAttribute("SortOrder", DataType = "string")]
        public string SortOrderSerialize
        {
            get
            {
                // Reading back relies on Enums.Parse accepting the text GetEnumDescription writes
                // here.
                return ColSortOrder.GetEnumDescription();
            }
            set
            {
                ColSortOrder = Enums.Parse<SortOrder>(value);
            }
        }
    }
}
