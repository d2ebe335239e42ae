/*
 * Names three incremental search modes, the first being None.
 */
namespace Aga.Controls.Tree
{
  public enum IncrementalSearchMode
  {
    None,
    Standard,
    Continuous,
  }
}
