/*
 * Names three shape or motion modes: circle, arc and rotate.
 */
namespace FastReport.Reporting.UI.BaseControls
{
  public enum Orientation
  {
    Circle,
    Arc,
    Rotate,
  }
}
