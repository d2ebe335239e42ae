/*
 * Loads a saved device list from discover.xml, marks every entry inactive and binds it to the
 * grid. It then starts a DiscoverServer and a DiscoverAsyncFetcher, whose OnDiscover events are
 * merged into that list by host name on the UI thread. Context-menu actions work on the single
 * selected row: copying, opening pages or tools, sending network settings, adding and removing
 * devices. On closing, the list is saved and both discovery objects are stopped and disposed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using VelbeNia.OEEBox.Base;
using FastReport.Reporting.Base.XML;
using OEEBox.Discover.UI;
using VelbeNia.OEEBox.Service;
using System.IO;

namespace OEEBox.Discover
{
	public partial class MainForm : Form
	{
		private DiscoverServer server;
		private DiscoverAsyncFetcher fetcher;

		/// <summary>
		/// OnLoad replaces this list before the binding source and fetcher receive it, so the grid,
		/// the fetcher and the menu actions all share one instance. Removing an item from it
		/// removes its grid row.
		/// </summary>
		private BindingList<OEEBox.Discover.Business.OEEBoxItem> discoverList = new BindingList<OEEBox.Discover.Business.OEEBoxItem>();
		//---------------------------------------------------------------------
		public MainForm()
		{
			InitializeComponent();
		}
		//---------------------------------------------------------------------
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// close() also runs from OnClosing. Its null checks turn this second call into a
			// no-op.
			close();
			base.Dispose(disposing);
		}
		//---------------------------------------------------------------------
		private FileInfo configFile
		{
			get
			{
				// The path is built from the current working directory on every access, so
				// starting the program from another directory reads and writes a different file.
				return new FileInfo(Path.Combine(Environment.CurrentDirectory, "discover.xml"));
			}
		}
		//---------------------------------------------------------------------
		private BindingList<OEEBox.Discover.Business.OEEBoxItem> configLoad()
		{
			BindingList<OEEBox.Discover.Business.OEEBoxItem> l = new BindingList<OEEBox.Discover.Business.OEEBoxItem>();

			try
			{
				// A missing file leaves the empty list, so the first start shows no devices.
				if (configFile.Exists)
					l = SerialisationBase<BindingList<OEEBox.Discover.Business.OEEBoxItem>>.FromFile(configFile, (Encoding)null);

				// Loaded entries start inactive. Only a fresh discovery event sets IsAlive again.
				foreach (OEEBox.Discover.Business.OEEBoxItem j in l)
					j.IsAlive = false;
			}
			catch (Exception ex)
			{
				// If deserialisation throws, l is still the empty list, so the program starts with
				// no devices. The unreadable file is deleted so the next save writes a new one; a
				// failed delete is ignored.
				MessageBox.Show("Fehler beim laden der Einstellungen\r\n" + ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
				try
				{
					if (configFile.Exists)
						configFile.Delete();
				}
				catch (Exception) { }
			}

			return l;
		}
		//---------------------------------------------------------------------
		private void configSave(BindingList<OEEBox.Discover.Business.OEEBoxItem> discoverList)
		{
			try
			{
				SerialisationBase<BindingList<OEEBox.Discover.Business.OEEBoxItem>>.ToFile(discoverList, configFile);
			}
			catch (Exception ex)
			{
				// A failed save is only reported. OnClosing carries on and the form still closes.
				MessageBox.Show("Fehler beim speichern der Einstellungen\r\n" + ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		//---------------------------------------------------------------------
		protected override void OnLoad(EventArgs e)
		{
			// This must run before the binding source and fetcher are created so that they get the
			// loaded list, not the initial empty one.
			discoverList = configLoad();

			discoverBox.AllowUserToAddRows = false;
			discoverBox.AllowUserToDeleteRows = false;
			// With full-row selection, a single selected row is what the context-menu actions read
			// their device from.
			discoverBox.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

			discoverBox.Columns.Add("Typ", "Typ");
			discoverBox.Columns.Add("HostName", "Host");
			discoverBox.Columns.Add("Name", "Name");
			discoverBox.Columns.Add("Version", "Version");
			discoverBox.Columns.Add("IP", "IP");
			discoverBox.Columns.Add("LastSeen", "letzte mal gesehen");
			discoverBox.Columns.Add("IsAlive", "Aktiv");

			discoverBox.Columns["Typ"].DataPropertyName = "Typ";
			discoverBox.Columns["HostName"].DataPropertyName = "HostName";
			discoverBox.Columns["Name"].DataPropertyName = "Name";
			discoverBox.Columns["Version"].DataPropertyName = "Version";
			discoverBox.Columns["IP"].DataPropertyName = "IP";
			discoverBox.Columns["LastSeen"].DataPropertyName = "LastSeen";
			discoverBox.Columns["IsAlive"].DataPropertyName = "IsAlive";

			discoverBox.Columns["Typ"].HeaderText = "Typ";
			discoverBox.Columns["Typ"].Width = 150;
			discoverBox.Columns["HostName"].HeaderText = "Hostname";
			discoverBox.Columns["HostName"].Width = 200;
			discoverBox.Columns["Name"].HeaderText = "Name";
			discoverBox.Columns["Name"].Width = 200;
			discoverBox.Columns["Version"].HeaderText = "Version";
			discoverBox.Columns["Version"].Width = 150;
			discoverBox.Columns["IP"].HeaderText = "IP";
			discoverBox.Columns["IP"].Width = 150;
			discoverBox.Columns["LastSeen"].HeaderText = "letzte mal gesehen";
			discoverBox.Columns["LastSeen"].Width = 150;
			discoverBox.Columns["LastSeen"].DefaultCellStyle.Format = "dd.MM.yyyy HH:mm:ss";
			discoverBox.Columns["IsAlive"].HeaderText = "aktiv";
			discoverBox.Columns["IsAlive"].Width = 50;

			// The aktiv column is moved to the far left although it was added last.
			discoverBox.Columns["IsAlive"].DisplayIndex = 0;
			discoverBox.Columns["Typ"].DisplayIndex = 1;
			discoverBox.Columns["HostName"].DisplayIndex = 2;
			discoverBox.Columns["Name"].DisplayIndex = 3;
			discoverBox.Columns["Version"].DisplayIndex = 4;
			discoverBox.Columns["IP"].DisplayIndex = 5;
			discoverBox.Columns["LastSeen"].DisplayIndex = 6;

			discoverBindingSource = new BindingSource { DataSource = discoverList };
			discoverBox.DataSource = discoverBindingSource;
			discoverBox.ReadOnly = true;

			server = new DiscoverServer(false);
			server.OnServiceStopRequest += new EventHandler(OnServiceStopRequest);
			server.OnDiscover += new EventHandler<DiscoverEventArgs>(OnDiscover);

			// OnLoad runs on the UI thread, so SynchronizationContext.Current is the form's
			// context here.
			fetcher = new DiscoverAsyncFetcher(discoverList, SynchronizationContext.Current);
			fetcher.OnDiscover += new EventHandler<DiscoverEventArgs>(OnDiscover);

			// Both handlers are subscribed before Start, so events raised straight after starting
			// reach OnDiscover.
			server.Start(false);
			fetcher.Start();

			base.OnLoad(e);
		}
		//---------------------------------------------------------------------
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			configSave(discoverList);
			// Cancel is forced back to false after saving, so closing cannot be vetoed by base
			// handlers.
			e.Cancel = false;
			close();
		}
		//---------------------------------------------------------------------
		private void close()
		{
			// Each object is stopped before it is disposed, then nulled so a repeated call skips
			// it.
			if (server != null)
			{
				server.Stop();
				server.Dispose();
				server = null;
			}

			if (fetcher != null)
			{
				fetcher.Stop();
				fetcher.Dispose();
				fetcher = null;
			}
		}
		//---------------------------------------------------------------------
		private void OnDiscover(object sender, DiscoverEventArgs e)
		{
			System.Diagnostics.Trace.WriteLine(e.Dns);
			// Events can arrive from background threads. Invoke runs the merge on the UI thread
			// because the list is bound to the grid, and it blocks the caller until the merge
			// finishes.
			Invoke
			(
				new MethodInvoker
				(
					delegate()
					{
						OnDiscover(e.Dns, e.Version, e.Name, e.Typ, e.IP, e.Alive);
					}
				)
			);
		}
		//---------------------------------------------------------------------
		private void OnDiscover(string dns, string version, string name, string typ, string ip, bool alive = true)
		{
			// Matching is on HostName with case-sensitive ordinal equality, so names differing
			// only in case become separate rows.
			OEEBox.Discover.Business.OEEBoxItem found = discoverList.FirstOrDefault(i => i.HostName.Equals(dns));
			OEEBox.Discover.Business.OEEBoxItem now = new OEEBox.Discover.Business.OEEBoxItem(dns, version, name, typ, ip, DateTime.Now, alive);

			// A new host is appended. A known one is passed the fresh item through Update rather
			// than being replaced.
			if (found == null)
				discoverList.Add(now);
			else
				found.Update(now);

			// Staleness is checked only when an event arrives. For example, an entry last seen at
			// 10:00:00 is marked inactive by an event at 10:00:31 (31 > 30), but not by one at
			// exactly 10:00:30.
			List<OEEBox.Discover.Business.OEEBoxItem> silentList = discoverList.Where(x => (DateTime.Now - x.LastSeen).TotalSeconds > 30).ToList();
			silentList.ForEach(x => x.IsAlive = false);
		}
		//---------------------------------------------------------------------
		private void OnServiceStopRequest(object sender, EventArgs e)
		{
		}
		//------------------------------------------------------------------
		private class OeeBoxComparer : System.Collections.IComparer
		{
			public int Compare(object o1, object o2)
			{
				OEEBox.Discover.Business.OEEBoxItem l1 = o1 as OEEBox.Discover.Business.OEEBoxItem;
				OEEBox.Discover.Business.OEEBoxItem l2 = o2 as OEEBox.Discover.Business.OEEBoxItem;
				// The result is the sum of the host-name and IP comparisons.
				return String.Compare(l1.HostName, l2.HostName) + String.Compare(l1.IP, l2.IP);
			}
		}
		//------------------------------------------------------------------
		private static bool isSafeAddress(string address)
		{
			// The address must be non-empty, must not begin with "-" (so putty or the shell cannot
			// read it as an option), and must be recognised by Uri.CheckHostName as a DNS name,
			// IPv4 or IPv6 address.
			return !String.IsNullOrEmpty(address) && !address.StartsWith("-") && Uri.CheckHostName(address) != UriHostNameType.Unknown;
		}
		//------------------------------------------------------------------
		private void onContextMenuStripOpening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Only this item is enabled or disabled by the selection. The other row actions stay
			// enabled and simply do nothing without a selection.
			copyURLForExcelItem.Enabled = discoverBox.SelectedRows.Count > 0;
		}
		//------------------------------------------------------------------
		private void onContextMenuStripItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{

			// l is set only when exactly one row is selected. With none or several selected, every
			// action except add is skipped. This handler is also wired to the Copy and Tools
			// drop-downs, so clicking those parent items matches no branch.
			OEEBox.Discover.Business.OEEBoxItem l = null;
			if (discoverBox.SelectedRows.Count == 1)
			{
				DataGridViewRow row = discoverBox.SelectedRows[0];
				if (row != null)
					l = row.DataBoundItem as OEEBox.Discover.Business.OEEBoxItem;
			}

			if (e.ClickedItem == copyHostNameItem && l != null)
			{
				String name = l.HostName;
				if (String.IsNullOrEmpty(name))
					return;

				Clipboard.SetText(name);
			}
			if (e.ClickedItem == copyAddressItem && l != null)
			{
				Clipboard.SetText(l.IP);
			}
			if (e.ClickedItem == menuItemIPSettings && l != null)
			{
				IPSettingsDialog ip = new IPSettingsDialog(l);
				DialogResult res = ip.ShowDialog(this);
				if (res == DialogResult.OK)
				{
					// The settings go out through the discovery server, which close() sets to
					// null.
					server.SendNetworkSettings(ip.Hostname, ip.isDHCP, ip.IPAddress, ip.GatewayAddress, ip.NameServer);
				}
			}
			if (e.ClickedItem == copyURLForExcelItem && l != null)
			{
				String url = "http://" + l.IP;
				Clipboard.SetText(url + "/fsm/progress.dal");
			}
			if (e.ClickedItem == deleteMenuItem && l != null)
			{
				discoverList.Remove(l);
			}
			if (e.ClickedItem == addMenuItem)
			{
				AddDeviceDialog add = new AddDeviceDialog();
				if (add.ShowDialog(this) == DialogResult.OK)
				{
					// The entered host name is also used as the IP. The entry starts inactive, and
					// if the host is already listed it is updated instead.
					OnDiscover(add.HostName, string.Empty, string.Empty, string.Empty, add.HostName, false);
				}
			}
			if (e.ClickedItem == menuItemBrowser && l != null && isSafeAddress(l.IP))
			{
				String url = "http://" + l.IP;
				// UseShellExecute lets the system open the URL with the default browser.
				System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo() { FileName = url + "/dada/index.php", UseShellExecute = true });
			}
			if (e.ClickedItem == menuItemFirmware && l != null && isSafeAddress(l.IP))
			{
				String url = "http://" + l.IP;
				System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo() { FileName = url + "/setup.html", UseShellExecute = true });
			}
			if (e.ClickedItem == menuItemPutty && l != null && isSafeAddress(l.IP))
			{
				// "putty" has no path, so it is found by the normal executable search.
				System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("putty", l.IP));
			}
			if (e.ClickedItem == menuItemReport && l != null && isSafeAddress(l.IP))
			{
				String url = "http://" + l.IP;
				String report = url + "/reports/index.xml";
				// The viewer path is relative and resolves against the current directory. The
				// report URL is passed as its argument.
				System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(Path.Combine("Report", "FastReport.Reporting.Viewer.exe"), report));
			}
		}
	}
}
