using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using VelbeNia.OEEBox.Base;

namespace VelbeNia.OEEBox.Service
{
	/// <summary>
	/// Discovery of OEE boxes over UDP. Datagrams are "key=value" text lines: a box announces itself
	/// with its dns=, name=, device=, version= lines; "request=stop" asks the server to stop; network
	/// settings go out as hostname=, dhcp=, ip=, gateway=, nameserver= lines. The socket binds
	/// 0.0.0.0 on the port of the appSetting DiscoverPort (address reuse and broadcast on), and
	/// datagrams are sent to the appSetting DiscoverAddress (a broadcast address) on that port.
	/// </summary>
	public class DiscoverServer : IDisposable
	{
		private readonly bool stopOnRequest;
		private readonly IPEndPoint target;
		private UdpClient client;

		/// <summary>A box announced itself: its lines, with the address it sent from.</summary>
		public event EventHandler<DiscoverEventArgs> OnDiscover;

		/// <summary>A stop request was received.</summary>
		public event EventHandler OnServiceStopRequest;
		//---------------------------------------------------------------------
		/// <param name="stopOnRequest">true: the server also stops receiving when a stop request arrives.</param>
		public DiscoverServer(bool stopOnRequest)
		{
			this.stopOnRequest = stopOnRequest;
			target = new IPEndPoint(IPAddress.Parse(ConfigurationManager.AppSettings["DiscoverAddress"]), int.Parse(ConfigurationManager.AppSettings["DiscoverPort"]));
		}
		//---------------------------------------------------------------------
		/// <param name="wait">true: receives on the calling thread until Stop; false: on a background thread.</param>
		public void Start(bool wait)
		{
			if (client != null)
				return;
			client = new UdpClient();
			client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
			client.EnableBroadcast = true;
			client.Client.Bind(new IPEndPoint(IPAddress.Any, target.Port));
			UdpClient receiving = client;
			if (wait)
				receive(receiving);
			else
				new Thread(() => receive(receiving)) { IsBackground = true, Name = "DiscoverServer" }.Start();
		}
		//---------------------------------------------------------------------
		public void Stop()
		{
			UdpClient closing = client;
			client = null;
			if (closing != null)
				closing.Close();
		}
		//---------------------------------------------------------------------
		public void SendNetworkSettings(string hostname, bool isDHCP, string ip, string gateway, string nameServer)
		{
			send(string.Format("hostname={0}\ndhcp={1}\nip={2}\ngateway={3}\nnameserver={4}\n", hostname, isDHCP, ip, gateway, nameServer));
		}
		//---------------------------------------------------------------------
		private void send(string text)
		{
			byte[] data = Encoding.UTF8.GetBytes(text);
			using (UdpClient sender = new UdpClient { EnableBroadcast = true })
				sender.Send(data, data.Length, target);
		}
		//---------------------------------------------------------------------
		private void receive(UdpClient receiving)
		{
			while (true)
			{
				IPEndPoint from = null;
				Dictionary<string, string> values;
				try
				{
					values = Encoding.UTF8.GetString(receiving.Receive(ref from))
						.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries)
						.Where(l => l.Contains('='))
						.GroupBy(l => l.Substring(0, l.IndexOf('=')).ToLower())
						.ToDictionary(g => g.Key, g => g.First().Substring(g.First().IndexOf('=') + 1));
				}
				catch (Exception) when (client != receiving)
				{
					// Stop closed the socket.
					return;
				}

				string value;
				if (values.TryGetValue("request", out value) && value == "stop")
				{
					if (OnServiceStopRequest != null)
						OnServiceStopRequest(this, EventArgs.Empty);
					if (stopOnRequest)
						Stop();
				}
				else if (values.ContainsKey("dns") && values.ContainsKey("device") && OnDiscover != null)
				{
					values.TryGetValue("version", out value);
					string name;
					if (!values.TryGetValue("name", out name))
						name = values["dns"];
					OnDiscover(this, new DiscoverEventArgs(values["dns"], value ?? string.Empty, name, values["device"], from.Address.ToString(), true));
				}
			}
		}
		//---------------------------------------------------------------------
		public void Dispose()
		{
			Stop();
		}
	}
}
