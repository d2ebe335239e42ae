/*
 * Turns a persist string back into an IDockContent object.
 */
namespace WeifenLuo.WinFormsUI.Docking
{
    public delegate IDockContent DeserializeDockContent(string persistString);
}
