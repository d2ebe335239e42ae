/*
 * Defines keys for a fixed set of images, and a provider that returns an Image for each key and
 * exposes a WinForms ImageList.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace FastReport.Reporting.Shared.Base {
    /// <summary>
    /// Each name implicitly gets an integer value from its position, so inserting or reordering
    /// members shifts the values of those after it.
    /// </summary>
    public enum ImageProviderKey { EmptyImage, BrokenLink, bubble, check_16, CheckBoxHS, Child, delete_12x12, Edit, Edited, edited16x16, edited2, Edit_UndoHS, Empty, Equals, excel_klein, exitklein_dark, exitklein, Feedback, imageeditcopy, imageeditcut, imageeditpaste, imageeditredo, imageeditundo, imagefilenew, imagefileopen, imagefileprint, imagefileprintpreview, imagefilesave, imagefilesaveall, imagefilesaveStar, Info, Info16x16_b
        , InstantFilter, Link, ReadOnly, Refresh, Refresh20x20, Refresh24x24, Refresh64x64_b, Warning, Werk, RemoveInstantFilter };
	public interface IImageProvider {
        Image GetImage(ImageProviderKey image);
        ImageList ImageList {
            get;
        }
    }
}
