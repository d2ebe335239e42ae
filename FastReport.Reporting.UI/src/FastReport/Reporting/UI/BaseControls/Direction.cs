/*
 * Names two turning directions: clockwise and anticlockwise.
 */
namespace FastReport.Reporting.UI.BaseControls
{
  public enum Direction
  {
    Clockwise,
    AntiClockwise
  }
}
