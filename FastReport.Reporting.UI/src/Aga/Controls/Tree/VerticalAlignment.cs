/*
 * Names three vertical alignments; the order makes Center equal to 2.
 */
namespace Aga.Controls.Tree
{
  public enum VerticalAlignment
  {
    Top,
    Bottom,
    Center,
  }
}
