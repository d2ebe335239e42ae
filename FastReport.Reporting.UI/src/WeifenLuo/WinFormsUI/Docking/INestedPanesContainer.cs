using System.Windows.Forms;
using System.Drawing;

namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>
    /// Implemented by hosts of nested panes, whether docked or floating, as IsFloat reports.
    /// </summary>
    public interface INestedPanesContainer
    {
        DockState DockState { get; }
        bool IsFloat { get; }

        Rectangle DisplayingRectangle { get; }

        /// <summary>
        /// Get all <see cref="NestedPanes"/>.
        /// </summary>
        NestedPaneCollection NestedPanes { get; }

        /// <summary>
        /// Get visibleNestedPanes in the specified <see cref="DockState"/>.
        /// </summary>
        VisibleNestedPaneCollection VisibleNestedPanes { get; }
    }
}
