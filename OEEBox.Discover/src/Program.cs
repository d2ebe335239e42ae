using System;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using OEEBox.Discover.UI;
using System.Runtime.InteropServices;

namespace OEEBox.Discover
{
	static class Program
	{

		[DllImport("User32.dll")]
		private static extern bool SetForegroundWindow(IntPtr hWnd);

		private static void processException(object exceptionObject)
		{
			// we hope it is excecption oject (but should not be able to return anything else)
			new WhoopsDialog(string.Empty, exceptionObject as Exception).ShowDialog();

		}

		/// <summary>
		/// Der Haupteinstiegspunkt für die Anwendung.
		/// </summary>
		[STAThread]
		static void Main()
		{
			if (IsAlreadyRunning())
				return;

			AppDomain currentDomain = AppDomain.CurrentDomain;
			// Unhandled exceptions from any thread are shown in a dialog. The object is passed on
			// as an Exception, or as null when it is some other type.
			currentDomain.UnhandledException += new UnhandledExceptionEventHandler((s, e) => { processException(e.ExceptionObject); });

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new MainForm());
		}

		/// <summary>
		/// Instances are matched by process name only, so any other process with the same
		/// executable name counts as a running copy.
		/// </summary>
		private static bool IsAlreadyRunning()
		{
			string currentProcessName = Process.GetCurrentProcess().ProcessName;

			// get all processes by that name
			Process[] processes = Process.GetProcessesByName(currentProcessName);

			// if there is more than one process...
			if (processes.Count() > 1)
			{

				// get the other process
				Process oldProcess = processes.OrderBy(x => x.StartTime).First();

				// get it's main window pointer
				var window = oldProcess.MainWindowHandle;
				// set it as foreground window
				SetForegroundWindow(window);

				return true;
			}

			return false;
		}

	}
}
