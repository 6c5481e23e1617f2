/*
 * Draws a borderless black form that trails a popup as its shadow, offset 8 pixels down and right,
 * and runs the popup's fade and slide animations. Start gives it an owner and shows it without
 * activation, and ShadowTo places it under the popup. Each animation method stores a state object
 * in the timer's Tag, enables the 50 ms timer and pumps messages until the tick handler disables
 * the timer. The handler picks fading or sliding by the Tag's type.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Library {
	public class FormShadow : Form {
#region ComponentModel
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Timer TimerMain;

		protected override void Dispose(bool disposing) {
			if ( disposing && ( components != null) ) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
			TimerMain = new System.Windows.Forms.Timer(components);
			this.SuspendLayout();
			// 
			// TimerMain
			// 
			TimerMain.Interval = 50;
			TimerMain.Tick += new System.EventHandler(TimerMain_Tick);
			// 
			// FormShadow
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(160, 120);
			this.ControlBox = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormShadow";
			this.Opacity = 0;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.ResumeLayout(false);
		}
#endregion		
		public FormShadow() {
			InitializeComponent();
		}

		public void Start(Form TheParent) {
			this.Owner = TheParent;
			// The handle has to exist before its value is passed to ShowWindow.
			this.CreateHandle();
			WinAPI.ShowWindow(this.Handle, 0x04); // SW_SHOWNOACTIVATE
		}

		public void ShadowTo(Form ThePopup) {
			Point P = ThePopup.Location;
			Size S = ThePopup.Size;
			// Example: a popup at (100,50) sized 200x80 gives shadow bounds (108,58,200,80).
			P.Offset(Offset, Offset);
			this.SetBounds(P.X, P.Y, S.Width, S.Height);
		}

		/// <summary>
		/// Timer state for a fade: Fade is +1 to show the popup or -1 to hide it.
		/// </summary>
		private class TagFade {
			public Form ThePopup;
			public int Fade;
			public TagFade(Form ThePopup, int Fade) {
				this.ThePopup = ThePopup;
				this.Fade = Fade;
			}
		}

		public void FadeIn(Form ThePopup) {
			// Opacity changes by 0.25 per tick, so a fade from 0 reaches 1 after four ticks.
			TimerMain.Tag = new TagFade(ThePopup, 1);
			TimerMain.Enabled = true;
			// Blocks the caller until the tick handler disables the timer.
			while ( TimerMain.Enabled ) {
				PopupWait.DoEvents();
			}
			TimerMain.Tag = null;
			this.Opacity = 0.25;
			Application.DoEvents();
		}

		public void FadeOut(Form ThePopup) {
			// The shadow is hidden before the popup starts to vanish.
			this.Opacity = 0;
			Application.DoEvents();
			TimerMain.Tag = new TagFade(ThePopup, -1);
			TimerMain.Enabled = true;
			while ( TimerMain.Enabled ) {
				PopupWait.DoEvents();
			}
			TimerMain.Tag = null;
		}

		/// <summary>
		/// Timer state for a slide: Mode 1 reveals the popup and 0 hides it.
		/// </summary>
		private class TagSlide {
			public static int 
				StepMin = 4,
				StepMax = 64;
			public Form ThePopup;
			public Rectangle Area;
			public int Mode;
			public PopupSlide Dir;
			public int Step, State;
			public TagSlide(Form ThePopup, int Mode, PopupSlide Dir) {
				this.ThePopup = ThePopup;
				// Every tick works from this snapshot of the popup's full bounds, not from its
				// current bounds.
				this.Area = new Rectangle(ThePopup.Location, ThePopup.Size);
				this.Mode = Mode;
				this.Dir = Dir;
				this.Step = 0;
				this.State = 0;
			}
		}

		public void SlideIn(Form ThePopup, PopupSlide Dir) {
			TimerMain.Tag = new TagSlide(ThePopup, 1, Dir);
			TimerMain.Enabled = true;
			while ( TimerMain.Enabled ) {
				PopupWait.DoEvents();
			}
			TimerMain.Tag = null;
			this.Opacity = 0.25;
			Application.DoEvents();
		}

		public void SlideOut(Form ThePopup, PopupSlide Dir) {
			this.Opacity = 0;
			Application.DoEvents();
			TimerMain.Tag = new TagSlide(ThePopup, 0, Dir);
			TimerMain.Enabled = true;
			while ( TimerMain.Enabled ) {
				PopupWait.DoEvents();
			}
			TimerMain.Tag = null;
		}

		public void Stop() {
			this.DestroyHandle();
		}

		public static int Offset { get { return 8; } }

		private void TimerMain_Tick(object sender, EventArgs e) {
			if ( sender is Timer ) {
				Timer X = (Timer)sender;
				if ( X.Tag is TagFade ) {
					TagFade Mode = (TagFade)X.Tag;
					double 
						d = System.Math.Max(0, System.Math.Min(1, Mode.ThePopup.Opacity + 0.25*Mode.Fade));
					Mode.ThePopup.Opacity = d;
					Application.DoEvents();
					// d is clamped to 0..1, so fading out from 1 runs 0.75, 0.5, 0.25, 0 and then
					// stops.
					if ( d == 0 ) {
						X.Enabled = false;
					} 
					if ( d == 1 ) {
						X.Enabled = false;
						// Once fully shown, the popup no longer needs transparency.
						Mode.ThePopup.AllowTransparency = false;
						Application.DoEvents();
					}
				}
				if ( X.Tag is TagSlide ) {
					TagSlide Mode = (TagSlide)X.Tag;
					bool	
						FirstPart = false, /*Основная часть движения от положения 0 + 1-й шаг*/
						FinalState= false; /*Основная часть закончена*/
					if ( Mode.Step == 0 ) {
						FirstPart = true;
						Mode.Step = TagSlide.StepMin;
					} else {
						// Steps run 4, 8, 16, 32, 64, 64..., so State totals 4, 12, 28, 60, 124,
						// 188...
						Mode.Step = Math.Min(TagSlide.StepMax, Mode.Step*2);
					}
					Mode.State += Mode.Step;
					int
						NewX = Mode.Area.X,
						NewY = Mode.Area.Y,
						NewW = Mode.Area.Width,
						NewH = Mode.Area.Height;
					switch ( Mode.Dir ) { 
						case PopupSlide.Left: 
							if ( NewW > Mode.State ) {
								if ( Mode.Mode == 1 ) {
									// Revealing leftward keeps the right edge fixed: width 200 and
									// State 60 give X+140, width 60.
									NewX += NewW - Mode.State;
									NewW  = Mode.State;
								} else {
									NewW -= Mode.State;
								}
							} else {
								// Once State reaches the full size, the bounds stay at the whole
								// Area.
								FinalState = true;
							}
							break;
						case PopupSlide.Up: 
							if ( NewH > Mode.State ) {
								if ( Mode.Mode == 1 ) {
									NewY += NewH - Mode.State;
									NewH  = Mode.State;
								} else {
									NewH -= Mode.State;
								}
							} else {
								FinalState = true;
							}
							break;
						case PopupSlide.Right:
							if ( NewW > Mode.State ) {
								if ( Mode.Mode == 1 ) {
//									NewX unchanged
									NewW  = Mode.State;
								} else {
//									NewY unchanged
									NewX += Mode.State;
									NewW -= Mode.State;
								}
							} else {
								FinalState = true;
							}
							break;
						case PopupSlide.Down:
							if ( NewH > Mode.State ) {
								if ( Mode.Mode == 1 ) {
									NewH  = Mode.State;
								} else {
//									NewX unchanged
									NewY += Mode.State;
									NewH -= Mode.State;
								}
							} else {
								FinalState = true;
							}
							break;
					}
					// When hiding ends, the popup turns transparent before full bounds are
					// restored, so it is not seen full-size.
					if ( FinalState && Mode.Mode == 0 ) {
						Mode.ThePopup.Opacity = 0;
						Application.DoEvents();
					}
					Mode.ThePopup.SetBounds(NewX, NewY, NewW, NewH);
					Mode.ThePopup.Invalidate();
					Application.DoEvents();
					// After the first reveal tick has cut the popup to a sliver, it is made
					// opaque.
					if ( FirstPart && Mode.Mode == 1 ) {
						Mode.ThePopup.Opacity = 1;
						Mode.ThePopup.AllowTransparency = false;
						Application.DoEvents();
					}
					if ( FinalState ) {
						X.Enabled = false;
					}
				}
			}
		}

		/// <summary>
		/// Adds flag 0x08000000 to both the style and the extended style when the window is
		/// created.
		/// </summary>
		protected override CreateParams CreateParams { 
			get { 
				CreateParams CParams = base.CreateParams;
				CParams.Style   |= 0x08000000;
				CParams.ExStyle |= 0x08000000;
				return CParams;
			}
		}
	}
}
