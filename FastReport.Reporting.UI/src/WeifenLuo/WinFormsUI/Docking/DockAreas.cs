using System;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;

namespace WeifenLuo.WinFormsUI.Docking
{
    /// <summary>
    /// Specifies the areas on a docking window where the window may be docked.
    /// </summary>
    [Flags]
    [Serializable]
    [Editor(typeof (DockAreasEditor), typeof (UITypeEditor))]
    public enum DockAreas
    {
        /// <summary>
        /// The window can float outside <see cref="DockPanel"/>.
        /// </summary>
        Float = 1,

        /// <summary>
        /// The window may be docked to the left edge of <see cref="DockPanel"/>.
        /// </summary>
        DockLeft = 2,

        /// <summary>
        /// The window may be docked to the right edge of <see cref="DockPanel"/>.
        /// </summary>
        DockRight = 4,

        /// <summary>
        /// The window may be docked to the top edge of <see cref="DockPanel"/>.
        /// </summary>
        DockTop = 8,

        /// <summary>
        /// The window may be docked to the bottom edge of <see cref="DockPanel"/>.
        /// </summary>
        DockBottom = 16,

        /// <summary>
        /// The window may be docked as a document inside <see cref="DockPanel"/>.
        /// </summary>
        Document = 32
    }
}
