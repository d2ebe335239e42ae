namespace FastReport.Reporting.UI.BaseControls
{
  /// <summary>
  /// Uses the sender-plus-args event pattern, with CommandEnteredEventArgs as the argument type.
  /// </summary>
  public delegate void EventCommandEntered(object sender, CommandEnteredEventArgs e);

  /// <summary>
  /// A command was entered.
  /// </summary>
  public class CommandEnteredEventArgs : System.EventArgs
  {
  }
}
