using System;
using System.Runtime.InteropServices;

namespace Library 
{
	// This class is for the Win32 calls that the library makes
	public class WinAPI
	{
		[DllImport("user32.dll")]
		public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
	}
}
