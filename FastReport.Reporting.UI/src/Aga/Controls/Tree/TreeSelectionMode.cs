/*
 * Names three selection modes: single, multiple, and multiple under one parent.
 */
namespace Aga.Controls.Tree
{
  public enum TreeSelectionMode
  {
    Single,
    Multi,
    MultiSameParent,
  }
}
