/*
 * Computes where a popup form appears on screen, centring it on its screen's working area or on an
 * owner form, with a zero coordinate meaning centre on that axis.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Library 
{
	public enum PopupSlide 
	{
		Left,
		Up,
		Right,
		Down
	}

	// This class is for controlling the display location of the popup
	public class PopupUtility
	{
		/// <summary>
		/// Without a parent, non-zero x_pos and y_pos are screen coordinates; with a parent they
		/// are client coordinates of that parent, converted to screen coordinates at the end.
		/// </summary>
		public static Point Location(Form TheParent, Form ThePopup, int x_pos, int y_pos)
		{
			Point screen;

			screen = Point.Empty;
			if (TheParent == null)
			{
				Rectangle area;
				
				// Without an owner, the popup centres on the working area of its screen.
				area = Screen.GetWorkingArea(ThePopup.Bounds);
				
				if (x_pos == 0)
					screen.X = area.X + (area.Width - ThePopup.Size.Width) / 2;
				else
					screen.X = x_pos;
				
				if (y_pos == 0)
					screen.Y = area.Y + (area.Height - ThePopup.Size.Height) / 2;
				else
					screen.Y = y_pos;
			}
			else
			{
				// For example, a 400-wide parent client area and a 100-wide popup give x_pos 150.
				if (x_pos == 0)
					x_pos = (TheParent.ClientSize.Width - ThePopup.Size.Width)/2;
				
				if (y_pos == 0)
				{
					bool is_popup;

					is_popup = false;
					// A parent tagged "Popup" (compared ignoring case) places this popup below the
					// parent's client area instead of centring it vertically.
					if (TheParent.Tag is string && String.Compare((string)TheParent.Tag, "Popup", true) == 0)
						is_popup = true;
					
					if (is_popup)
						y_pos = TheParent.ClientSize.Height + FormShadow.Offset + 4;
					else
						y_pos = (TheParent.ClientSize.Height - ThePopup.Size.Height) / 2;
				}
				
				screen = TheParent.PointToScreen(new Point(x_pos,y_pos));
			}
			
			return screen;
		}
	}
}
