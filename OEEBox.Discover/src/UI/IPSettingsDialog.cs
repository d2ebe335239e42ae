using System;
using System.Windows.Forms;
using OEEBox.Discover.Business;

namespace OEEBox.Discover.UI
{
	/// <summary>
	/// Network settings for one box, starting from its host name and address. The host name names
	/// the box that the settings are for, so it is shown, not edited.
	/// </summary>
	public partial class IPSettingsDialog : Form
	{
		//---------------------------------------------------------------------
		public IPSettingsDialog(OEEBoxItem box)
		{
			InitializeComponent();
			hostnameBox.Text = box.HostName;
			ipAddressBox.Text = box.IP;
		}
		//---------------------------------------------------------------------
		public string Hostname { get { return hostnameBox.Text; } }
		public bool isDHCP { get { return dhcpBox.Checked; } set { dhcpBox.Checked = value; } }
		public string IPAddress { get { return ipAddressBox.Text.Trim(); } set { ipAddressBox.Text = value; } }
		public string GatewayAddress { get { return gatewayBox.Text.Trim(); } set { gatewayBox.Text = value; } }
		public string NameServer { get { return nameServerBox.Text.Trim(); } set { nameServerBox.Text = value; } }
		//---------------------------------------------------------------------
		private void onDhcpChanged(object sender, EventArgs e)
		{
			// With DHCP the box gets its addresses from the network.
			ipAddressBox.Enabled = gatewayBox.Enabled = nameServerBox.Enabled = !dhcpBox.Checked;
		}
	}
}
