using System;
using System.ComponentModel;

namespace OEEBox.Discover.Business
{
	/// <summary>
	/// One OEE box of the list: shown in the grid (changes reach it through PropertyChanged) and
	/// stored in discover.xml.
	/// </summary>
	public class OEEBoxItem : INotifyPropertyChanged
	{
		private string typ;
		private string hostName;
		private string name;
		private string version;
		private string ip;
		private DateTime lastSeen;
		private bool isAlive;

		public event PropertyChangedEventHandler PropertyChanged;
		//---------------------------------------------------------------------
		public OEEBoxItem()
		{
		}
		//---------------------------------------------------------------------
		public OEEBoxItem(string dns, string version, string name, string typ, string ip, DateTime lastSeen, bool alive)
		{
			this.hostName = dns;
			this.version = version;
			this.name = name;
			this.typ = typ;
			this.ip = ip;
			this.lastSeen = lastSeen;
			this.isAlive = alive;
		}
		//---------------------------------------------------------------------
		public string Typ { get { return typ; } set { set(ref typ, value, "Typ"); } }
		public string HostName { get { return hostName; } set { set(ref hostName, value, "HostName"); } }
		public string Name { get { return name; } set { set(ref name, value, "Name"); } }
		public string Version { get { return version; } set { set(ref version, value, "Version"); } }
		public string IP { get { return ip; } set { set(ref ip, value, "IP"); } }
		public DateTime LastSeen { get { return lastSeen; } set { set(ref lastSeen, value, "LastSeen"); } }
		public bool IsAlive { get { return isAlive; } set { set(ref isAlive, value, "IsAlive"); } }
		//---------------------------------------------------------------------
		/// <summary>
		/// Takes over the values of a newer report on the same box; the time it was last seen only
		/// when that report saw it alive.
		/// </summary>
		public void Update(OEEBoxItem now)
		{
			Typ = now.Typ;
			Name = now.Name;
			Version = now.Version;
			IP = now.IP;
			if (now.IsAlive)
				LastSeen = now.LastSeen;
			IsAlive = now.IsAlive;
		}
		//---------------------------------------------------------------------
		private void set<T>(ref T field, T value, string property)
		{
			if (Equals(field, value))
				return;
			field = value;
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(property));
		}
	}
}
