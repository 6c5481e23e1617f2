using System;
using System.Threading;
using System.Windows.Forms;

namespace Library 
{
	// This class is for running window messages while the main thread waits
	public class WinUtility
	{
		/// <summary>
		/// Runs the pending window messages, then sleeps 1 ms so a wait loop does not hold a core.
		/// </summary>
		public static void DoEvents()
		{
			Application.DoEvents();
			Thread.Sleep(1);
		}

		/// <summary>
		/// Runs window messages for as long as the window with this handle is open and visible.
		/// </summary>
		public static void DoPump(IntPtr Handle)
		{
			Control window;

			while ((window = Control.FromHandle(Handle)) != null && window.Visible)
				DoEvents();
		}
	}
}
