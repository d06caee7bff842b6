/*
 * Serializes one refined series point for the client. It always writes the argument and values,
 * and adds a tooltip and hint when available. When the chart crosshair is enabled, it also writes
 * the data needed to draw crosshair labels. Values come from user values or date-time values
 * depending on the series' value scale type. Crosshair data covers the point color, crosshair
 * values for XY views, percentage and total values, side-by-side bar geometry, the empty flag, and
 * name/value pairs for extra fields in the crosshair label pattern.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using DevExpress.Charts.Native;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Web;

namespace DevExpress.XtraCharts.Native {
	public class ClientSeriesPoint : ClientChartElement {
		readonly ISeriesPoint point;
		readonly RefinedPoint refinedPoint;
		readonly ClientSeries series;
		object Argument { get { return point.ArgumentX.UserArgument; } }
		/// <summary>
		/// Only numerical and date-time value scales are handled; any other scale type throws
		/// DefaultSwitchException when the point is serialized.
		/// </summary>
		Array Values {
			get {
				switch (valueScaleType) {
					case ScaleType.Numerical:
						return point.UserValues;
					case ScaleType.DateTime:
						return point.DateTimeValues;
					default:
						throw new DefaultSwitchException();
				}
			}
		}
		readonly WebChartControl chartControl;
		readonly DevExpress.XtraCharts.ScaleType argumentScaleType;
		readonly DevExpress.XtraCharts.ScaleType valueScaleType;
		readonly Color? crosshairPointColor;
		protected override object InnerObject { get { return point; } }
		protected override bool ShouldSerializeProperties { get { return true; } }
		public ClientSeriesPoint(RefinedPoint refinedPoint, ClientSeries series, Color? crosshairPointColor,
			WebChartControl chartControl) {
			this.refinedPoint = refinedPoint;
			// The raw series point is taken from the refined point, which is also kept because
			// crosshair values, offsets and totals are read from it.
			this.point = refinedPoint.SeriesPoint;
			this.series = series;
			this.chartControl = chartControl;
			this.crosshairPointColor = crosshairPointColor;
			this.argumentScaleType = series.Series.ActualArgumentScaleType;
			this.valueScaleType = series.Series.ValueScaleType;
		}
		/// <summary>
		/// Tries the full-stacked total first, then the stacked total, then the pie total, moving
		/// on each time the result is NaN. For example, NaN then 30 returns 30 without reading the
		/// pie total; if all three are NaN, the caller writes no tv.
		/// </summary>
		double GetTotalValue() {
			double value = ((IFullStackedPoint)refinedPoint).TotalValue;
			if (!double.IsNaN(value))
				return value;
			value = ((IStackedPoint)refinedPoint).TotalValue;
			return !double.IsNaN(value) ? value : ((IPiePoint)refinedPoint).TotalValue;
		}
		protected override void SerializeProperties(StringBuilder builder) {
			base.SerializeProperties(builder);
			SerializeProperty(builder, "x", Argument, false);
			SerializeProperty(builder, "y", Values, false);
			// A point tooltip is built only when tooltips are enabled both for the series and for
			// points on the chart.
			if (CommonUtils.GetSeriesActualToolTipEnabled(series.Series) && chartControl.Chart.ActualPointToolTipEnabled) {
				string tooltipPattern = SeriesViewHelper.GetTooltipPointPattern(series.Series.View);
				PatternParser parser = new PatternParser(tooltipPattern, series.Series.View);
				// The parser gets the series context first and the refined point second; if the
				// pattern yields empty text, no pt is written.
				parser.SetContext(series.Series);
				parser.SetContext(refinedPoint);
				string toolTipText = parser.GetText();
				if (!string.IsNullOrEmpty(toolTipText))
					SerializeProperty(builder, "pt", toolTipText.Replace("\n", "<br/>"), false);
			}
			// The hint is written as its object, but only when its string form is non-empty.
			object hint = point == null ? null : point.ToolTipHint;
			if (hint != null && !string.IsNullOrEmpty(hint.ToString()))
				SerializeProperty(builder, "h", hint, false);
			if (chartControl.Chart.ActualCrosshairEnabled) {
				// pcc is written only when a crosshair color was supplied to the constructor, and
				// it is formatted by the owning ClientSeries.
				if (crosshairPointColor != null)
					SerializeProperty(builder, "pcc", series.GetColorString(crosshairPointColor.Value), false);
				IXYSeriesView xySeriesView = series.Series.View as IXYSeriesView;
				if (xySeriesView != null) {
					// Crosshair values come only from XY views; other views write no chv.
					IEnumerable<double> chv = xySeriesView.GetCrosshairValues(refinedPoint);
					SerializeProperty(builder, "chv", chv, false);
				}
				double value = ToolTipUtils.GetPointPercentValue(refinedPoint, series.Series);
				if (!double.IsNaN(value))
					SerializeProperty(builder, "pv", value, false);
				// The bar checks reuse the XY view cast, so a non-XY view also skips offsets and
				// bar width.
				ISideBySideBarSeriesView sideBySideBarView = xySeriesView as ISideBySideBarSeriesView;
				if (sideBySideBarView != null) {
					SerializeProperty(builder, "o", ((ISideBySidePoint)refinedPoint).Offset, false);
					SerializeProperty(builder, "fo", ((ISideBySidePoint)refinedPoint).FixedOffset, false);
				}
				IBarSeriesView barSeriesView = xySeriesView as IBarSeriesView;
				if (barSeriesView != null) {
					// A per-point bar width of zero falls back to the view's BarWidth, so bw is
					// always written for bar views; a point width of 0 with a view width of 0.6
					// sends 0.6.
					if (((ISideBySidePoint)refinedPoint).BarWidth != 0d)
						SerializeProperty(builder, "bw", ((ISideBySidePoint)refinedPoint).BarWidth, false);
					else
						SerializeProperty(builder, "bw", barSeriesView.BarWidth, false);
				}
				// The empty check uses the argument scale type stored on the point's own
				// ArgumentX.
				SerializeProperty(builder, "ie", point.IsEmpty(point.ArgumentX.ArgumentScaleType), false);
				double totalValue = GetTotalValue();
				if (!double.IsNaN(totalValue))
					SerializeProperty(builder, "tv", totalValue, false);
				// Non-XY views have no crosshair pattern here, so the extra-field pass below is
				// skipped for them.
				string actualPattern = xySeriesView == null ? null : CrosshairPaneInfo.GetActualPattern(xySeriesView.CrosshairLabelPattern, xySeriesView.CrosshairConverter);
				if (!string.IsNullOrEmpty(actualPattern) && point != null) {
					var additionalValues = new List<object>();
					var names = new HashSet<string>();
					var fragments = PatternUtils.SplitString(actualPattern, '{', '}');
					// Each braced placeholder is checked in turn. Skipped are fragments that fail
					// preparation, placeholders predefined for the web, names already seen, and
					// names that cannot be resolved from the point's DataContext or Tag.
					foreach (string fragment in fragments) {
						string preparedFragment, additionalValueName;
						if (!PatternUtils.PrepareFragment(fragment, out additionalValueName, out preparedFragment))
							continue;
						if (PatternUtils.IsPredefinedPatternPlaceholderInWeb(additionalValueName))
							continue;
						if (names.Contains(additionalValueName))
							continue;
						object additionalValue;
						if (!BindingHelperCore.TryGetValue(point.DataContext, point.Tag, additionalValueName, series.Series, out additionalValue))
							continue;
						// The list is flat, alternating name and value. A pattern that uses a
						// non-predefined field Profit twice, resolving to 12, produces ["Profit",
						// 12] once, because the name set blocks the repeat.
						additionalValues.Add(additionalValueName);
						additionalValues.Add(additionalValue);
						names.Add(additionalValueName);
					}
					// acv is written whenever the pattern is non-empty, as an empty list if no
					// fragment resolved.
					SerializeProperty(builder, "acv", additionalValues, true);
				}
			}
		}
	}
}
