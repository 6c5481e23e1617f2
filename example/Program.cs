using System;
using System.Drawing;
using System.Windows.Forms;
using Library;

namespace Example 
{
	// This class is for opening a popup with its shadow from a parent window, faded in or slid in the direction named on the command line
	public class Program
	{
		[STAThread]
		public static void Main(string[] args)
		{
			Form parent;
			Button button;

			parent = new Form();
			parent.Text = "Example";
			button = new Button();
			button.Text = "Popup";
			button.Click += delegate { Open(parent, args); };
			parent.Controls.Add(button);
			Application.Run(parent);
		}

		static void Open(Form TheParent, string[] args)
		{
			Form popup;
			FormShadow shadow;
			bool slide = args.Length > 0;
			PopupSlide dir = slide ? (PopupSlide)Enum.Parse(typeof(PopupSlide), args[0]) : PopupSlide.Left;

			popup = new Form();
			popup.FormBorderStyle = FormBorderStyle.None;
			popup.StartPosition = FormStartPosition.Manual;
			popup.ShowInTaskbar = false;
			popup.BackColor = Color.LightYellow;
			popup.Size = new Size(160, 80);
			popup.Location = PopupUtility.Location(TheParent, popup, 0, 0);
			popup.Opacity = 0;
			shadow = new FormShadow();
			shadow.ShadowTo(popup);
			shadow.Start(TheParent);
			// A click takes the popup out and closes it, which ends the wait below.
			popup.Click += delegate {
				if (slide)
					shadow.SlideOut(popup, dir);
				else
					shadow.FadeOut(popup);
				popup.Close();
			};
			popup.Show(TheParent);
			if (slide)
				shadow.SlideIn(popup, dir);
			else
				shadow.FadeIn(popup);
			PopupWait.DoPump(popup);
			shadow.Stop();
		}
	}
}
