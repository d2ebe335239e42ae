using System;

namespace VelbeNia.OEEBox.Base
{
	/// <summary>
	/// What an OEE box reported of itself, by a discovery announcement or an answer to /discover.
	/// </summary>
	public class DiscoverEventArgs : EventArgs
	{
		public DiscoverEventArgs(string dns, string version, string name, string typ, string ip, bool alive)
		{
			Dns = dns;
			Version = version;
			Name = name;
			Typ = typ;
			IP = ip;
			Alive = alive;
		}

		public string Dns { get; private set; }
		public string Version { get; private set; }
		public string Name { get; private set; }
		public string Typ { get; private set; }
		public string IP { get; private set; }
		public bool Alive { get; private set; }
	}
}
