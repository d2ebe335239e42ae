namespace OEEBox.Discover.Properties
{
	/// <summary>
	/// The images of Resources.resx, typed (in the form the resource designer generates).
	/// </summary>
	internal class Resources
	{
		private static global::System.Resources.ResourceManager resourceMan;

		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
					resourceMan = new global::System.Resources.ResourceManager("OEEBox.Discover.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		internal static global::System.Drawing.Bitmap browser { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("browser"); } }
		internal static global::System.Drawing.Bitmap report { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("report"); } }
		internal static global::System.Drawing.Bitmap copy { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("copy"); } }
		internal static global::System.Drawing.Bitmap property { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("property"); } }
		internal static global::System.Drawing.Bitmap add { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("add"); } }
		internal static global::System.Drawing.Bitmap delete { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("delete"); } }
	}
}
