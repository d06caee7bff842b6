// Stand-in for the chart engine's helpers (DevExpress.XtraCharts.Native): crosshair data, patterns, tooltips and
// the legend's item layout, each giving the simplest value computed from the model's own data.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using DevExpress.Charts.Native;

namespace DevExpress.XtraCharts.Native {
	public interface IChartContainer {
		Chart Chart { get; }
	}
	public static class ChartDebug {
		public static void Fail(string message) {
			Trace.TraceError(message);
		}
	}
	public class DefaultSwitchException : Exception {
		public DefaultSwitchException() : base("Unexpected value in a switch") {
		}
	}
	public class CrosshairValueItem {
		public double Value { get; private set; }
		public int PointIndex { get; private set; }
		public CrosshairValueItem(double value, int pointIndex) {
			Value = value;
			PointIndex = pointIndex;
		}
	}
	public class CrosshairDataList : List<CrosshairValueItem> {
	}
	public class CrosshairConverter {
		public string DefaultPattern { get; private set; }
		public CrosshairConverter(string defaultPattern) {
			DefaultPattern = defaultPattern;
		}
	}
	public class CrosshairPaneInfo {
		public static string GetActualPattern(string pattern, CrosshairConverter converter) {
			return string.IsNullOrEmpty(pattern) ? converter.DefaultPattern : pattern;
		}
	}
	public class IndicatorPointToStringConverter {
		readonly string indicatorName;
		public IndicatorPointToStringConverter(string indicatorName) {
			this.indicatorName = indicatorName;
		}
		public string GetDefaultPattern(bool isGroup) {
			return isGroup ? "{A}" : indicatorName + ": {V}";
		}
	}
	public class LegendItemTextInfo {
		public string Text { get; private set; }
		public PointF Location { get; private set; }
		public Font Font { get; private set; }
		public Color TextColor { get; private set; }
		public LegendItemTextInfo(string text, PointF location, Font font, Color textColor) {
			Text = text;
			Location = location;
			Font = font;
			TextColor = textColor;
		}
	}
	public class LegendItemInfo {
		public object RepresentedElement { get; private set; }
		public LegendItemTextInfo TextInfo { get; private set; }
		public RectangleF CrosshairItemBounds { get; private set; }
		public LegendItemInfo(object element, LegendItemTextInfo textInfo, RectangleF crosshairItemBounds) {
			RepresentedElement = element;
			TextInfo = textInfo;
			CrosshairItemBounds = crosshairItemBounds;
		}
	}
	public static class CommonUtils {
		static readonly Color[] palette = { Color.FromArgb(0x4F, 0x81, 0xBD), Color.FromArgb(0xC0, 0x50, 0x4D), Color.FromArgb(0x9B, 0xBB, 0x59), Color.FromArgb(0x80, 0x64, 0xA2) };
		static Chart GetChart(IOwnedElement element) {
			while (element != null && !(element is Chart))
				element = element.Owner;
			return (Chart)element;
		}
		public static Color GetActualSeriesColor(Series series) {
			Chart chart = GetChart(series);
			int index = chart == null ? 0 : chart.Series.IndexOf(series);
			return series.View.Color.IsEmpty ? palette[Math.Max(0, index) % palette.Length] : series.View.Color;
		}
		public static Color GetActualIndicatorColor(Indicator indicator) {
			return indicator.Color.IsEmpty && indicator.Series != null ? GetActualSeriesColor(indicator.Series) : indicator.Color;
		}
		public static int GetIndicatorMaxLinePoints(Indicator indicator) {
			return indicator.CalculateValues().Length;
		}
		public static bool GetIndicatorActualCrosshairEnabled(Indicator indicator) {
			Chart chart = GetChart(indicator);
			return indicator.Visible && indicator.CrosshairEnabled && chart != null && chart.ActualCrosshairEnabled;
		}
		public static CrosshairDataList GetCrosshairSortedData(Indicator indicator) {
			double[] values = indicator.CalculateValues();
			CrosshairDataList list = new CrosshairDataList();
			for (int i = 0; i < values.Length; i++)
				list.Add(new CrosshairValueItem(values[i], i));
			list.Sort((a, b) => a.Value.CompareTo(b.Value));
			return list;
		}
		public static bool GetSeriesActualCrosshairLabelVisibility(Indicator indicator) {
			return indicator.CrosshairLabelVisibility;
		}
		public static bool GetActualCrosshairContentShowInLabel(Indicator indicator) {
			return indicator.CrosshairContentShowInLabel;
		}
		public static bool GetSeriesActualToolTipEnabled(Series series) {
			return series.ToolTipEnabled;
		}
		public static Tuple<GRealPoint2D, GRealPoint2D> GetTrendLinePoints(TrendLine trendLine) {
			return Tuple.Create(GetPoint(trendLine.Series, trendLine.Point1), GetPoint(trendLine.Series, trendLine.Point2));
		}
		static GRealPoint2D GetPoint(Series series, FinancialIndicatorPoint point) {
			string argument = Convert.ToString(point.Argument, CultureInfo.InvariantCulture);
			for (int i = 0; series != null && i < series.Points.Count; i++)
				if (Convert.ToString(series.Points[i].Argument, CultureInfo.InvariantCulture) == argument)
					return new GRealPoint2D(SeriesPoint.ToNumber(point.Argument, i), series.Points[i].GetValue(point.ValueLevel));
			return new GRealPoint2D(double.NaN, double.NaN);
		}
	}
	public static class ToolTipUtils {
		public static double GetPointPercentValue(RefinedPoint refinedPoint, Series series) {
			double total = ((IPiePoint)refinedPoint).TotalValue;
			return double.IsNaN(total) || total == 0 ? double.NaN : ((SeriesPoint)refinedPoint.SeriesPoint).GetValue(ValueLevel.Value) / total;
		}
	}
	public static class SeriesViewHelper {
		public static string GetTooltipPointPattern(SeriesViewBase view) {
			// This stub ignores the view, so every view gets the same pattern, while the engine's
			// pattern depends on the view type.
			return "{A}: {V}";
		}
	}
	public static class PatternUtils {
		static readonly string[] predefined = { "A", "S", "V", "V1", "V2", "VP", "LV", "HV", "OV", "CV", "W", "G" };
		public static List<string> SplitString(string pattern, char open, char close) {
			List<string> fragments = new List<string>();
			int start = 0;
			for (int i = 0; i < pattern.Length; i++) {
				if (pattern[i] == open && i > start) {
					fragments.Add(pattern.Substring(start, i - start));
					start = i;
				} else if (pattern[i] == close) {
					fragments.Add(pattern.Substring(start, i - start + 1));
					start = i + 1;
				}
			}
			if (start < pattern.Length)
				fragments.Add(pattern.Substring(start));
			return fragments;
		}
		public static bool PrepareFragment(string fragment, out string valueName, out string preparedFragment) {
			valueName = preparedFragment = null;
			if (fragment.Length < 3 || fragment[0] != '{' || fragment[fragment.Length - 1] != '}')
				return false;
			string inner = fragment.Substring(1, fragment.Length - 2);
			int colon = inner.IndexOf(':');
			valueName = colon < 0 ? inner : inner.Substring(0, colon);
			preparedFragment = "{0" + (colon < 0 ? string.Empty : inner.Substring(colon)) + "}";
			return valueName.Length > 0;
		}
		public static bool IsPredefinedPatternPlaceholderInWeb(string name) {
			return predefined.Contains(name);
		}
	}
	public class PatternParser {
		static readonly string[] levels = { "V", "V1", "V2", "LV", "HV", "OV", "CV" };
		readonly string pattern;
		Series series;
		SeriesPoint point;
		public PatternParser(string pattern, SeriesViewBase view) {
			// The view argument is ignored in this stub.
			this.pattern = pattern ?? string.Empty;
		}
		public void SetContext(Series series) {
			this.series = series;
		}
		public void SetContext(RefinedPoint refinedPoint) {
			point = (SeriesPoint)refinedPoint.SeriesPoint;
		}
		object GetValue(string name) {
			if (name == "S")
				return series != null ? series.Name : null;
			if (point == null)
				return null;
			int level = Array.IndexOf(levels, name);
			// In this stub only S, A and the value levels listed above resolve to values. Any
			// other placeholder, such as VP or W, is left in the text as written, while the engine
			// fills them in.
			return name == "A" ? point.Argument : level < 0 ? null : (object)point.GetValue((ValueLevel)level);
		}
		public string GetText() {
			StringBuilder text = new StringBuilder();
			foreach (string fragment in PatternUtils.SplitString(pattern, '{', '}')) {
				string name, prepared;
				object value = PatternUtils.PrepareFragment(fragment, out name, out prepared) ? GetValue(name) : null;
				text.Append(value != null ? string.Format(CultureInfo.InvariantCulture, prepared, value) : fragment);
			}
			return text.ToString();
		}
	}
	public static class BindingHelperCore {
		public static bool TryGetValue(object dataContext, object tag, string name, Series series, out object value) {
			foreach (object source in new[] { dataContext, tag }) {
				PropertyDescriptor property = source == null ? null : TypeDescriptor.GetProperties(source).Find(name, true);
				if (property != null) {
					value = property.GetValue(source);
					return true;
				}
			}
			value = null;
			return false;
		}
	}
}
