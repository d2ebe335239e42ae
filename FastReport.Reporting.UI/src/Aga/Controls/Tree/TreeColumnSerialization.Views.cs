using System.Collections.Generic;
using System.IO;
using FastReport.Reporting.Base.XML;

namespace Aga.Controls.Tree
{
    /// <summary>
    /// Saved column views: each is the file named by ViewName, "view_tree.ctv" in the working
    /// directory, holding the tree's serialisable columns.
    /// </summary>
    public static partial class TreeColumnSerialization
    {
        /// <summary>
        /// Saves the current columns of the tree as the view.
        /// </summary>
        public static void SaveColumnsView(this TreeViewAdv control, string viewName)
        {
            TreeControl = control;
            ViewName = viewName;
            SerialisationBase<List<SerializableTreeColumn>>.ToFile(control.GenerateSerializableColumns(), ViewName);
        }

        /// <summary>
        /// Sets the columns of the tree from the saved view; without one they stay as they are.
        /// </summary>
        public static void SetColumnsByView(this TreeViewAdv control, string viewName)
        {
            TreeControl = control;
            ViewName = viewName;
            if (File.Exists(ViewName))
                control.SetSerializableColumns2Tree(SerialisationBase<List<SerializableTreeColumn>>.FromFile(ViewName));
        }

        /// <summary>
        /// The columns of the saved view as xml; empty without one.
        /// </summary>
        public static string GetXMLBySavedView(this TreeViewAdv control, string viewName)
        {
            TreeControl = control;
            ViewName = viewName;
            if (!File.Exists(ViewName))
                return string.Empty;
            return SerialisationBase<List<SerializableTreeColumn>>.ToString(SerialisationBase<List<SerializableTreeColumn>>.FromFile(ViewName));
        }
    }
}
