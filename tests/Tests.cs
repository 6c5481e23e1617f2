/*
 * Exercises the popup library the way a caller combines it: PopupUtility.Location for placement,
 * FormShadow for the shadow's bounds, owner and handle lifetime, the fade and slide animations,
 * and PopupWait.DoPump for the modal wait. Every test works from one 200x100 popup at 100,100, so
 * expected points and rectangles are derived from those numbers. Parallel runs are turned off, so
 * tests that show real windows and pump messages run one at a time.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Library;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests 
{
	// This class is for checking each job of the library as a caller joins its classes
	public class Tests
	{
		/// <summary>
		/// The popup is kept fully transparent and off the taskbar, like the one the example
		/// program builds.
		/// </summary>
		static Form Popup()
		{
			Form popup;

			popup = new Form();
			popup.FormBorderStyle = FormBorderStyle.None;
			popup.StartPosition = FormStartPosition.Manual;
			popup.ShowInTaskbar = false;
			popup.Bounds = new Rectangle(100, 100, 200, 100);
			popup.Opacity = 0;
			return popup;
		}

		[Fact]
		public void LocationCentresOnTheScreenOrTheOwnerOrOpensBelowAPopup()
		{
			Form parent, popup;
			Rectangle area;

			popup = Popup();
			area = Screen.GetWorkingArea(popup.Bounds);
			Assert.Equal(new Point(area.X + (area.Width - 200) / 2, area.Y + (area.Height - 100) / 2), PopupUtility.Location(null, popup, 0, 0));
			// An x offset of 7 is taken as an absolute screen x, while y stays centred in the
			// working area.
			Assert.Equal(new Point(7, area.Y + (area.Height - 100) / 2), PopupUtility.Location(null, popup, 7, 0));

			parent = new Form();
			parent.StartPosition = FormStartPosition.Manual;
			parent.Bounds = new Rectangle(50, 60, 400, 300);
			// Showing the form and pumping once gives it a handle, so ClientSize and PointToScreen
			// describe the real window.
			parent.Show();
			Application.DoEvents();
			Size client = parent.ClientSize;
			Assert.Equal(parent.PointToScreen(new Point((client.Width - 200) / 2, (client.Height - 100) / 2)), PopupUtility.Location(parent, popup, 0, 0));
			Assert.Equal(parent.PointToScreen(new Point(5, 9)), PopupUtility.Location(parent, popup, 5, 9));
			// With this tag the expected point moves below the parent's client area, at the shadow
			// offset plus 4.
			parent.Tag = "pOpUp";
			Assert.Equal(parent.PointToScreen(new Point(5, client.Height + FormShadow.Offset + 4)), PopupUtility.Location(parent, popup, 5, 0));
			parent.Close();
		}

		[Fact]
		public void ShadowSitsBehindThePopupFromStartToStop()
		{
			Form parent, popup;
			FormShadow shadow;

			parent = new Form();
			parent.Show();
			popup = Popup();
			shadow = new FormShadow();
			shadow.ShadowTo(popup);
			// The shadow takes the popup's size, shifted 8 pixels right and down.
			Assert.Equal(new Rectangle(108, 108, 200, 100), shadow.Bounds);
			shadow.Start(parent);
			Assert.Same(parent, shadow.Owner);
			Assert.True(shadow.IsHandleCreated);
			shadow.Stop();
			Assert.False(shadow.IsHandleCreated);
			parent.Close();
		}

		[Fact]
		public void FadeInShowsThePopupThenItsShadowAndFadeOutHidesBoth()
		{
			Form popup;
			FormShadow shadow;

			popup = Popup();
			shadow = new FormShadow();
			popup.Show();
			shadow.FadeIn(popup);
			Assert.Equal(1, popup.Opacity);
			// After a full fade-in, layering is expected to be switched off and the shadow left at
			// 0.25 opacity.
			Assert.False(popup.AllowTransparency);
			Assert.Equal(0.25, shadow.Opacity);
			shadow.FadeOut(popup);
			Assert.Equal(0, popup.Opacity);
			Assert.Equal(0, shadow.Opacity);
			popup.Close();
		}

		/// <summary>
		/// Each row gives the first slide frame; for Left, slide-in starts 4 pixels wide at x 196
		/// and slide-out starts 196 wide.
		/// </summary>
		[Theory]
		[InlineData(PopupSlide.Left, 196, 0, 4, 100, 0, 0, 196, 100)]
		[InlineData(PopupSlide.Up, 0, 96, 200, 4, 0, 0, 200, 96)]
		[InlineData(PopupSlide.Right, 0, 0, 4, 100, 4, 0, 196, 100)]
		[InlineData(PopupSlide.Down, 0, 0, 200, 4, 0, 4, 200, 96)]
		public void SlideStartsFromAnEdgeAndEndsAtFullBounds(PopupSlide Dir, int InX, int InY, int InW, int InH, int OutX, int OutY, int OutW, int OutH)
		{
			Form popup;
			FormShadow shadow;
			Rectangle full, first;

			popup = Popup();
			full = popup.Bounds;
			first = Rectangle.Empty;
			// Only the first size change is kept, which is the first animation frame.
			popup.SizeChanged += delegate { if (first.IsEmpty) first = popup.Bounds; };
			shadow = new FormShadow();
			popup.Show();
			shadow.SlideIn(popup, Dir);
			Assert.Equal(new Rectangle(100 + InX, 100 + InY, InW, InH), first);
			Assert.Equal(full, popup.Bounds);
			Assert.Equal(1, popup.Opacity);

			first = Rectangle.Empty;
			shadow.SlideOut(popup, Dir);
			Assert.Equal(new Rectangle(100 + OutX, 100 + OutY, OutW, OutH), first);
			Assert.Equal(full, popup.Bounds);
			Assert.Equal(0, popup.Opacity);
			popup.Close();
		}

		[Fact]
		public void DoPumpReturnsOnceThePopupIsClosed()
		{
			Form popup;
			Timer timer;

			popup = Popup();
			popup.Show();
			timer = new Timer();
			timer.Interval = 200;
			// A WinForms timer ticks only while messages are pumped, so this close can happen only
			// from inside DoPump.
			timer.Tick += delegate { timer.Stop(); popup.Close(); };
			timer.Start();
			PopupWait.DoPump(popup);
			Assert.True(popup.IsDisposed);
		}
	}
}
