// Stand-in for the chart engine's shared core (DevExpress.Charts.Native): owned elements, indicators' and
// points' interfaces, and the refined point the engine builds from a series point (with its side-by-side bar's
// width and offset: the chart's bar series share the view's bar width, beside each other, centred on the argument).
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;

namespace DevExpress.Charts.Native {
	public struct GRealPoint2D {
		public double X { get; private set; }
		public double Y { get; private set; }
		public GRealPoint2D(double x, double y) : this() {
			X = x;
			Y = y;
		}
	}
	public enum IndicatorValueLevelCore { Value }
	public enum ArgumentScaleTypeCore { Qualitative, Numerical, DateTime }
	public interface IOwnedElement {
		IOwnedElement Owner { get; }
	}
	public interface IIndicator {
		bool IsStraightLine { get; }
		bool Visible { get; }
		IndicatorPointToStringConverter IndicatorPointToStringConverter { get; }
		object GetArgumentByIndex(int index, double min, double max);
		Dictionary<IndicatorValueLevelCore, double> GetValuesByIndex(int index, double min, double max);
	}
	public interface ISeriesPoint {
		ArgumentX ArgumentX { get; }
		double[] UserValues { get; }
		DateTime[] DateTimeValues { get; }
		object ToolTipHint { get; }
		object DataContext { get; }
		object Tag { get; }
		bool IsEmpty(ArgumentScaleTypeCore scaleType);
	}
	public class ArgumentX {
		public object UserArgument { get; private set; }
		public ArgumentScaleTypeCore ArgumentScaleType { get; private set; }
		public ArgumentX(object userArgument, ArgumentScaleTypeCore scaleType) {
			UserArgument = userArgument;
			ArgumentScaleType = scaleType;
		}
	}
	public interface IFullStackedPoint { double TotalValue { get; } }
	public interface IStackedPoint { double TotalValue { get; } }
	public interface IPiePoint { double TotalValue { get; } }
	public interface ISideBySidePoint {
		double Offset { get; }
		double FixedOffset { get; }
		double BarWidth { get; }
	}
	public interface IXYSeriesView {
		IEnumerable<double> GetCrosshairValues(RefinedPoint refinedPoint);
		string CrosshairLabelPattern { get; }
		CrosshairConverter CrosshairConverter { get; }
	}
	public interface ISideBySideBarSeriesView { }
	public interface IBarSeriesView {
		double BarWidth { get; }
	}
	public class RefinedPoint : IFullStackedPoint, IStackedPoint, IPiePoint, ISideBySidePoint {
		readonly SeriesPoint point;
		public ISeriesPoint SeriesPoint { get { return point; } }
		public Series Series { get; private set; }
		public RefinedPoint(SeriesPoint point, Series series) {
			this.point = point;
			Series = series;
		}
		double ISideBySidePoint.Offset { get { double width; return GetSideBySideOffset(out width); } }
		double ISideBySidePoint.FixedOffset { get { return 0; } }
		double ISideBySidePoint.BarWidth { get { double width; GetSideBySideOffset(out width); return width; } }
		double GetSideBySideOffset(out double width) {
			Chart chart = Series.Owner as Chart;
			List<Series> bars = chart == null ? new List<Series> { Series } : chart.Series.Where(s => s.View is ISideBySideBarSeriesView).ToList();
			int index = bars.IndexOf(Series);
			width = index < 0 ? 0 : ((IBarSeriesView)Series.View).BarWidth / bars.Count;
			return width * (index - (bars.Count - 1) / 2.0);
		}
		/// <summary>
		/// Stacked and full-stacked totals are always NaN in this stub, while the engine fills them
		/// in for stacked views.
		/// </summary>
		double IFullStackedPoint.TotalValue { get { return double.NaN; } }
		double IStackedPoint.TotalValue { get { return double.NaN; } }
		double IPiePoint.TotalValue {
			get {
				if (!(Series.View is PieSeriesView))
					return double.NaN;
				double total = 0;
				foreach (SeriesPoint p in Series.Points)
					total += p.GetValue(ValueLevel.Value);
				return total;
			}
		}
	}
}
