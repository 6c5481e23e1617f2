using System.Windows.Forms;

namespace Library 
{
	// This class is for controlling the execution of the main thread
	public class PopupWait
	{
		/// <summary>
		/// Lets pending window messages run so the interface stays responsive while a popup waits.
		/// </summary>
		public static void DoEvents()
		{
			WinUtility.DoEvents();
		}

		public static void DoPump(Form ThePopup)
		{
			WinUtility.DoPump(ThePopup.Handle);
		}
	}
}
