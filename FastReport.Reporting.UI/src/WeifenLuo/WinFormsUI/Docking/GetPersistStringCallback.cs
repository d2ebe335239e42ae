/*
 * Supplies a persist string on demand, the kind DeserializeDockContent takes as input.
 */
namespace WeifenLuo.WinFormsUI.Docking
{
    public delegate string GetPersistStringCallback();
}
