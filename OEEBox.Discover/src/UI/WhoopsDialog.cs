using System;
using System.Windows.Forms;

namespace OEEBox.Discover.UI
{
	/// <summary>
	/// Shows an error that nothing else handled: the message (or the exception's message) and the
	/// whole exception below it.
	/// </summary>
	public partial class WhoopsDialog : Form
	{
		//---------------------------------------------------------------------
		public WhoopsDialog(string message, Exception exception)
		{
			InitializeComponent();
			messageLabel.Text = !String.IsNullOrEmpty(message) ? message : exception != null ? exception.Message : "Unbekannter Fehler";
			detailsBox.Text = exception != null ? exception.ToString() : string.Empty;
		}
	}
}
