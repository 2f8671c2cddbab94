// Stand-in for Ascend.Windows.Forms.NavigationPane, written for this project from its callers (FrmMainForm):
// a plain panel that holds its pages; the colour, font and footer properties are kept but draw nothing.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Ascend.Windows.Forms
{
	public class NavigationPane : Panel
	{
		public NavigationPane()
		{
			NavigationPages = new List<NavigationPanePage>();
		}

		/// <summary>The pages; they are shown through Controls.</summary>
		public List<NavigationPanePage> NavigationPages { get; private set; }

		public Color ButtonActiveGradientHighColor { get; set; }
		public Color ButtonActiveGradientLowColor { get; set; }
		public Color ButtonBorderColor { get; set; }
		public Color ButtonForeColor { get; set; }
		public Color ButtonGradientHighColor { get; set; }
		public Color ButtonGradientLowColor { get; set; }
		public Color ButtonHighlightGradientHighColor { get; set; }
		public Color ButtonHighlightGradientLowColor { get; set; }
		public Color CaptionBorderColor { get; set; }
		public Color CaptionForeColor { get; set; }
		public Color CaptionGradientHighColor { get; set; }
		public Color CaptionGradientLowColor { get; set; }
		public Color FooterGradientHighColor { get; set; }
		public Color FooterGradientLowColor { get; set; }
		public Color FooterHighlightGradientHighColor { get; set; }
		public Color FooterHighlightGradientLowColor { get; set; }
		public Font ButtonFont { get; set; }
		public Font CaptionFont { get; set; }
		public int FooterHeight { get; set; }
		public int VisibleButtonCount { get; set; }
	}
}
