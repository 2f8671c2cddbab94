// Stand-in for Ascend.Windows.Forms.NavigationPanePage, written for this project from its callers (FrmMainForm):
// a plain panel; the colour, font, image and key properties are kept but draw nothing.
using System.Drawing;
using System.Windows.Forms;

namespace Ascend.Windows.Forms
{
	public class NavigationPanePage : Panel
	{
		public Color ActiveGradientHighColor { get; set; }
		public Color ActiveGradientLowColor { get; set; }
		public Color GradientHighColor { get; set; }
		public Color GradientLowColor { get; set; }
		public Color HighlightGradientHighColor { get; set; }
		public Color HighlightGradientLowColor { get; set; }
		public Color ButtonForeColor { get; set; }
		public Font ButtonFont { get; set; }
		public Image Image { get; set; }
		public Image ImageFooter { get; set; }
		public ContentAlignment ImageAlign { get; set; }
		public ContentAlignment TextAlign { get; set; }
		public int ImageIndex { get; set; }
		public int ImageIndexFooter { get; set; }
		public string ImageKey { get; set; }
		public string ImageKeyFooter { get; set; }
		public ImageList ImageList { get; set; }
		public ImageList ImageListFooter { get; set; }
		public string Key { get; set; }
		public string ToolTipText { get; set; }
	}
}
