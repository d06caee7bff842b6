/*
 * Draws rectangles, ring sectors, images and text through GDI+ onto the Graphics given by the last
 * UpdateContext call. Every draw method uses that stored Graphics, so UpdateContext has to be
 * called first. Each call creates its own pen, brush, path or string format and disposes it before
 * returning, so nothing is kept between calls. Sector fills and outlines share CreateSectorPath,
 * and both text methods share CreateFormat.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using DevExpress.XtraTreeMap.Native;

namespace DevExpress.TreeMap.Drawing {
	/// <summary>
	/// Draws on the System.Drawing.Graphics given by UpdateContext.
	/// </summary>
	public class GdiPlusRenderer : IRenderer {
		/// <summary>
		/// Stays null until UpdateContext is called; any draw call before that throws
		/// NullReferenceException.
		/// </summary>
		Graphics graphics;
		public void UpdateContext(Graphics graphics, bool antialias) {
			this.graphics = graphics;
			// The smoothing mode is set on the Graphics itself, so it stays in force for later
			// drawing on that Graphics by other code too.
			graphics.SmoothingMode = antialias ? SmoothingMode.AntiAlias : SmoothingMode.None;
		}
		public void DrawImage(Image image, Rectangle bounds) {
			graphics.DrawImage(image, bounds);
		}
		public void Clear(Color color) {
			graphics.Clear(color);
		}
		public void DrawRectangle(Rectangle bounds, Color color, int thickness) {
			// Inset alignment keeps a thick border inside the given bounds instead of letting it
			// spread outside them.
			using(Pen pen = new Pen(color, thickness) { Alignment = PenAlignment.Inset })
				graphics.DrawRectangle(pen, bounds);
		}
		public void FillRectangle(Rectangle bounds, Color color) {
			using(Brush brush = new SolidBrush(color))
				graphics.FillRectangle(brush, bounds);
		}
		public void FillRectangle(RectangleF bounds, HatchStyle hatchStyle, Color color) {
			// The hatch background is transparent, so only the pattern lines cover what is already
			// drawn.
			using(Brush brush = new HatchBrush(hatchStyle, color, Color.Transparent))
				graphics.FillRectangle(brush, bounds);
		}
		public void FillSector(PointF center, float innerRadius, float outerRadius, float startAngle, float sweepAngle, Color color) {
			using(Brush brush = new SolidBrush(color))
				FillSector(brush, center, innerRadius, outerRadius, startAngle, sweepAngle);
		}
		public void FillSector(PointF center, float innerRadius, float outerRadius, float startAngle, float sweepAngle, HatchStyle hatchStyle, Color color) {
			using(Brush brush = new HatchBrush(hatchStyle, color, Color.Transparent))
				FillSector(brush, center, innerRadius, outerRadius, startAngle, sweepAngle);
		}
		public void DrawSector(PointF center, float innerRadius, float outerRadius, float startAngle, float sweepAngle, Color color, int thickness) {
			using(Pen pen = new Pen(color, thickness))
			using(GraphicsPath path = CreateSectorPath(center, innerRadius, outerRadius, startAngle, sweepAngle))
				graphics.DrawPath(pen, path);
		}
		public void DrawBoundedText(string text, NativeFont font, Color color, RectangleF bounds, StringAlignment alignment, StringAlignment lineAlignment, TextRenderingHint hint) {
			// The hint stays set on the Graphics after this call, as DrawText also changes it.
			graphics.TextRenderingHint = hint;
			using(Brush brush = new SolidBrush(color))
			using(StringFormat format = CreateFormat(alignment, lineAlignment))
				graphics.DrawString(text, font.Font, brush, bounds, format);
		}
		/// <summary>
		/// A glow colour that is not transparent is drawn around the text, strokeSize / 2 in each direction.
		/// </summary>
		public void DrawText(string text, Color color, Color glowColor, NativeFont font, RectangleF bounds, StringAlignment alignment, StringAlignment lineAlignment, float strokeSize) {
			graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
			using(StringFormat format = CreateFormat(alignment, lineAlignment)) {
				// A glow colour with alpha 0 skips the glow. Otherwise the text is drawn four
				// times, shifted left, right, up and down by d at half the glow alpha, before the
				// main text so that the text sits on top: strokeSize 4 with glow alpha 200 gives
				// shifts of 2 and alpha 100.
				if(glowColor.A > 0) {
					float d = strokeSize / 2;
					using(Brush glow = new SolidBrush(Color.FromArgb(glowColor.A / 2, glowColor)))
						foreach(PointF offset in new[] { new PointF(-d, 0), new PointF(d, 0), new PointF(0, -d), new PointF(0, d) })
							graphics.DrawString(text, font.Font, glow, new RectangleF(bounds.X + offset.X, bounds.Y + offset.Y, bounds.Width, bounds.Height), format);
				}
				using(Brush brush = new SolidBrush(color))
					graphics.DrawString(text, font.Font, brush, bounds, format);
			}
		}
		void FillSector(Brush brush, PointF center, float innerRadius, float outerRadius, float startAngle, float sweepAngle) {
			using(GraphicsPath path = CreateSectorPath(center, innerRadius, outerRadius, startAngle, sweepAngle))
				graphics.FillPath(brush, path);
		}
		static RectangleF Circle(PointF center, float radius) {
			return new RectangleF(center.X - radius, center.Y - radius, radius * 2, radius * 2);
		}
		/// <summary>
		/// The ring part between the two radii from startAngle over sweepAngle degrees (clockwise on screen); a full
		/// turn gives a ring (or a circle when innerRadius is 0).
		/// </summary>
		static GraphicsPath CreateSectorPath(PointF center, float innerRadius, float outerRadius, float startAngle, float sweepAngle) {
			// Alternate fill leaves the area inside both circles unfilled, which makes the inner
			// circle of a full ring a hole.
			GraphicsPath path = new GraphicsPath(FillMode.Alternate);
			// A full turn is built from whole circles, since arcs that start and end at the same
			// angle cannot outline a ring.
			if(sweepAngle >= 360) {
				path.AddEllipse(Circle(center, outerRadius));
				if(innerRadius > 0)
					path.AddEllipse(Circle(center, innerRadius));
			}
			else if(innerRadius <= 0)
				path.AddPie(center.X - outerRadius, center.Y - outerRadius, outerRadius * 2, outerRadius * 2, startAngle, sweepAngle);
			else {
				// The outer arc runs forward and the inner arc runs backward from the end angle,
				// so the path goes around the sector once: start 0 and sweep 90 give an outer arc
				// from 0 to 90 and an inner arc from 90 back to 0. CloseFigure adds the radial
				// edge at the start angle.
				path.AddArc(Circle(center, outerRadius), startAngle, sweepAngle);
				path.AddArc(Circle(center, innerRadius), startAngle + sweepAngle, -sweepAngle);
				path.CloseFigure();
			}
			return path;
		}
		static StringFormat CreateFormat(StringAlignment alignment, StringAlignment lineAlignment) {
			// NoWrap keeps the text on one line, and text too long for the bounds is cut with an
			// ellipsis.
			return new StringFormat(StringFormatFlags.NoWrap) { Alignment = alignment, LineAlignment = lineAlignment, Trimming = StringTrimming.EllipsisCharacter };
		}
	}
}
