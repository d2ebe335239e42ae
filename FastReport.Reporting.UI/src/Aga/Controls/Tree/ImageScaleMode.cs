/*
 * Names five ways to scale an image: clip, fit, shrink, enlarge, always.
 */
namespace Aga.Controls.Tree
{
  public enum ImageScaleMode
  {
    Clip,
    Fit,
    ScaleDown,
    ScaleUp,
    AlwaysScale,
  }
}
