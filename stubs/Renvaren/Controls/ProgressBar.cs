// Stand-in for Renvaren.Controls.ProgressBar: an owner-drawn progress bar, continuous or marquee (blocks running
// to and fro on a timer).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.Controls.ProgressBar
{
	public enum ProgressBarBarStyle
	{
		Continuous = 0,
		Marquee = 1
	}

	public enum ProgressBarMarqueeStyle
	{
		InfinitePinpong = 0
	}

	public class ProgressBar : Control
	{
		readonly Timer timer = new Timer();
		int value, maximum = 100;
		int marqueePos, marqueeStep = 1;

		public ProgressBar()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
			BackgroundColor = Color.White;
			BarColor = Color.SteelBlue;
			BarBlockWidth = 8;
			MarqueeBlockCount = 5;
			timer.Interval = 100;
			timer.Tick += Timer_Tick;
		}

		public Color BackgroundColor { get; set; }
		public Color BarColor { get; set; }
		public int BarBlockWidth { get; set; }
		public int MarqueeBlockCount { get; set; }
		public ProgressBarBarStyle BarStyle { get; set; }
		public ProgressBarMarqueeStyle MarqueeStyle { get; set; }

		public int Maximum
		{
			get { return maximum; }
			set { maximum = Math.Max(0, value); if (this.value > maximum) this.value = maximum; Invalidate(); }
		}

		public int Value
		{
			get { return value; }
			set { this.value = Math.Max(0, Math.Min(maximum, value)); Invalidate(); }
		}

		public void StartMarquee()
		{
			marqueePos = 0;
			marqueeStep = 1;
			timer.Enabled = true;
			Invalidate();
		}

		public void StopMarquee()
		{
			timer.Enabled = false;
			Invalidate();
		}

		void Timer_Tick(object sender, EventArgs e)
		{
			int blocks = Math.Max(1, (ClientSize.Width - 2) / Math.Max(1, BarBlockWidth + 1));
			int run = Math.Max(1, blocks - Math.Max(1, MarqueeBlockCount));
			marqueePos += marqueeStep;
			if (marqueePos >= run || marqueePos <= 0) marqueeStep = -marqueeStep;
			marqueePos = Math.Max(0, Math.Min(run, marqueePos));
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle r = ClientRectangle;
			using (SolidBrush b = new SolidBrush(BackgroundColor)) g.FillRectangle(b, r);
			using (SolidBrush bar = new SolidBrush(BarColor))
			{
				if (BarStyle == ProgressBarBarStyle.Marquee)
				{
					if (timer.Enabled)
					{
						int bw = Math.Max(1, BarBlockWidth);
						for (int i = 0; i < Math.Max(1, MarqueeBlockCount); i++)
						{
							int x = 1 + (marqueePos + i) * (bw + 1);
							if (x + bw > r.Width - 1) break;
							g.FillRectangle(bar, x, 1, bw, r.Height - 2);
						}
					}
				}
				else if (maximum > 0)
				{
					int w = (int)((long)(r.Width - 2) * value / maximum);
					g.FillRectangle(bar, 1, 1, w, r.Height - 2);
				}
			}
			using (Pen p = new Pen(SystemColors.ControlDark)) g.DrawRectangle(p, 0, 0, r.Width - 1, r.Height - 1);
			base.OnPaint(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) timer.Dispose();
			base.Dispose(disposing);
		}
	}
}
