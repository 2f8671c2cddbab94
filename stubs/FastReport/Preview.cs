// Stand-in for FastReport.Net (the commercial report engine, not served by any package registry),
// written for this project from its callers: the preview control (pages at 100%, no toolbar).
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using FastReport.Utils;

namespace FastReport.Utils
{
	public enum UIStyle
	{
		Office2007Black
	}
}

namespace FastReport.Preview
{
	public class PreviewControl : Panel
	{
		private List<PreparedPage> pages = new List<PreparedPage>();

		public PreviewControl()
		{
			AutoScroll = true;
			DoubleBuffered = true;
			ResizeRedraw = true;
			PageOffset = new Point(10, 10);
		}

		/// <summary>Space in pixels left of the pages and between them.</summary>
		public Point PageOffset { get; set; }

		/// <summary>Kept only; the stand-in draws in one style.</summary>
		public UIStyle UIStyle { get; set; }

		/// <summary>Kept only; the stand-in has no toolbar.</summary>
		public bool ToolbarVisible { get; set; }

		internal void ShowPages(List<PreparedPage> preparedPages)
		{
			pages = preparedPages;
			float scale;
			using (Graphics graphics = CreateGraphics())
			{
				scale = graphics.DpiX / 25.4f;
			}
			float width = 0, height = PageOffset.Y;
			foreach (PreparedPage page in pages)
			{
				width = System.Math.Max(width, page.Width * scale);
				height += page.Height * scale + PageOffset.Y;
			}
			AutoScrollMinSize = new Size((int)width + 2 * PageOffset.X, (int)height);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			float scale = e.Graphics.DpiX / 25.4f;
			float y = PageOffset.Y + AutoScrollPosition.Y;
			foreach (PreparedPage page in pages)
			{
				GraphicsState state = e.Graphics.Save();
				e.Graphics.TranslateTransform(PageOffset.X + AutoScrollPosition.X, y);
				e.Graphics.ScaleTransform(scale, scale);
				e.Graphics.FillRectangle(Brushes.White, 0, 0, page.Width, page.Height);
				page.Draw(e.Graphics);
				e.Graphics.Restore(state);
				y += page.Height * scale + PageOffset.Y;
			}
		}
	}
}
