/*
 * Names three positions relative to a node: inside, before or after it.
 */
namespace Aga.Controls.Tree
{
  public enum NodePosition
  {
    Inside,
    Before,
    After,
  }
}
