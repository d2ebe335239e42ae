using System.Windows.Forms;

namespace OEEBox.Discover.UI
{
	/// <summary>
	/// Asks for the host name (or address) of a box to add to the list by hand.
	/// </summary>
	public partial class AddDeviceDialog : Form
	{
		//---------------------------------------------------------------------
		public AddDeviceDialog()
		{
			InitializeComponent();
		}
		//---------------------------------------------------------------------
		public string HostName
		{
			get { return hostNameBox.Text.Trim(); }
			set { hostNameBox.Text = value; }
		}
	}
}
