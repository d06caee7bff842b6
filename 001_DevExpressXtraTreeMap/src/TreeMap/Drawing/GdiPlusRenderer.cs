using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using DevExpress.XtraTreeMap.Native;

namespace DevExpress.TreeMap.Drawing {
	public class GdiPlusRenderer : IRenderer {
		public void UpdateContext(Graphics graphics, bool antialias) { throw Pending.Draw(); }
		public void DrawImage(Image image, Rectangle bounds) { throw Pending.Draw(); }
		public void Clear(Color color) { throw Pending.Draw(); }
		public void DrawRectangle(Rectangle bounds, Color color, int thickness) { throw Pending.Draw(); }
		public void FillRectangle(Rectangle bounds, Color color) { throw Pending.Draw(); }
		public void FillRectangle(RectangleF bounds, HatchStyle hatchStyle, Color color) { throw Pending.Draw(); }
		public void DrawBoundedText(string text, NativeFont font, Color color, RectangleF bounds, StringAlignment alignment, StringAlignment lineAlignment, TextRenderingHint hint) { throw Pending.Draw(); }
		public void DrawText(string text, Color color, Color glowColor, NativeFont font, RectangleF bounds, StringAlignment alignment, StringAlignment lineAlignment, float strokeSize) { throw Pending.Draw(); }
	}
}
