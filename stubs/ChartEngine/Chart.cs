// Stand-in for the chart engine's chart (DevExpress.XtraCharts.Native.Chart): it holds the series, titles, legend
// and panes the caller sets, lays the legend's items out in a column at the top right, draws a plain picture of
// the chart (its series as lines) and keeps its layout as XML through the framework's serializer.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using DevExpress.Charts.Native;
using DevExpress.Utils.Serializing;

namespace DevExpress.XtraCharts.Native {
	public class Chart : IOwnedElement {
		const int LegendItemWidth = 120, LegendItemHeight = 18, LegendMarkerSize = 14;
		[XtraSerializableProperty(XtraSerializationVisibility.Collection, true)]
		public ChartElementCollection<Series> Series { get; private set; }
		[XtraSerializableProperty(XtraSerializationVisibility.Collection, true)]
		public ChartElementCollection<DockableTitle> Titles { get; private set; }
		[XtraSerializableProperty(XtraSerializationVisibility.Collection, true)]
		public ChartElementCollection<XYDiagramPane> Panes { get; private set; }
		[XtraSerializableProperty(XtraSerializationVisibility.Content)]
		public Legend Legend { get; private set; }
		[XtraSerializableProperty]
		public bool CrosshairEnabled { get; set; }
		[XtraSerializableProperty]
		public bool ToolTipEnabled { get; set; }
		public Chart() {
			Series = new ChartElementCollection<Series>(this);
			Titles = new ChartElementCollection<DockableTitle>(this);
			Panes = new ChartElementCollection<XYDiagramPane>(this);
			Legend = new Legend { Owner = this };
			CrosshairEnabled = true;
		}
		IOwnedElement IOwnedElement.Owner { get { return null; } }
		public bool ActualCrosshairEnabled {
			get { return CrosshairEnabled && (Series.Count == 0 || Series[0].View is IXYSeriesView); }
		}
		public bool ActualPointToolTipEnabled { get { return ToolTipEnabled; } }
		public List<LegendItemInfo> CalculateLegendItems(Size size) {
			List<LegendItemInfo> items = new List<LegendItemInfo>();
			float x = Math.Max(0, size.Width - LegendItemWidth);
			foreach (Series series in Series) {
				AddLegendItem(items, series, series.Name, x);
				foreach (Indicator indicator in series.Indicators)
					AddLegendItem(items, indicator, string.IsNullOrEmpty(indicator.Name) ? indicator.IndicatorName : indicator.Name, x);
			}
			foreach (CustomLegendItem item in Legend.CustomItems)
				AddLegendItem(items, item, item.Text, x);
			return items;
		}
		static void AddLegendItem(List<LegendItemInfo> items, object element, string text, float x) {
			float y = LegendItemHeight * (items.Count + 0.5f);
			RectangleF bounds = element is CustomLegendItem ? RectangleF.Empty : new RectangleF(x, y, LegendItemWidth, LegendItemHeight);
			items.Add(new LegendItemInfo(element, new LegendItemTextInfo(text, new PointF(x + LegendMarkerSize + 4, y), SystemFonts.DefaultFont, Color.Black), bounds));
		}
		/// <summary>
		/// This stub draws only the series, as lines on a white background, with no axes, titles or
		/// legend. Each series is spread across the full width by point index rather than by
		/// argument, and all series share one value scale; the engine renders the whole chart.
		/// </summary>
		public Bitmap CreateBitmap(Size size) {
			Bitmap bitmap = new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
			using (Graphics graphics = Graphics.FromImage(bitmap)) {
				graphics.Clear(Color.White);
				List<double> values = Series.SelectMany(s => s.Points).Select(p => p.GetValue(ValueLevel.Value)).Where(v => !double.IsNaN(v)).ToList();
				if (values.Count == 0)
					return bitmap;
				double min = values.Min(), range = Math.Max(values.Max() - min, 1e-9);
				foreach (Series series in Series.Where(s => s.Points.Count > 1)) {
					PointF[] points = series.Points.Select((p, i) => new PointF(
						(float)(i * (size.Width - 1.0) / (series.Points.Count - 1)),
						(float)((size.Height - 1) * (1 - (p.GetValue(ValueLevel.Value) - min) / range)))).ToArray();
					using (Pen pen = new Pen(CommonUtils.GetActualSeriesColor(series), 2))
						graphics.DrawLines(pen, points);
				}
			}
			return bitmap;
		}
		public void SaveLayout(Stream stream) {
			new XmlXtraSerializer().SerializeObject(this, stream, "Chart");
		}
		public void LoadLayout(Stream stream) {
			new XmlXtraSerializer().DeserializeObject(this, stream, "Chart");
		}
	}
}
