// Stand-in for the chart engine's model (DevExpress.XtraCharts): series, points, views, legend, titles and panes.
// It holds what the caller sets; the few values it computes come from the model's own data.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using DevExpress.Charts.Native;
using DevExpress.Utils.Serializing;
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts {
	public enum ScaleType { Qualitative, Numerical, DateTime, Auto }
	public enum ValueLevel { Value, Value_1, Value_2, Low, High, Open, Close }
	public enum LegendMarkerMode { None, Marker, CheckBox, CheckBoxAndMarker, MarkerAndCheckBox }
	public enum ChartTitleDockStyle { Top, Bottom, Left, Right }

	public abstract class ChartElement : IOwnedElement {
		public IOwnedElement Owner { get; internal set; }
	}
	public class ChartElementCollection<T> : Collection<T> where T : ChartElement {
		readonly IOwnedElement owner;
		public ChartElementCollection(IOwnedElement owner) {
			this.owner = owner;
		}
		protected override void InsertItem(int index, T item) {
			item.Owner = owner;
			base.InsertItem(index, item);
		}
	}
	public class TextOptions {
		[XtraSerializableProperty]
		public Color TextColor { get; set; }
	}
	public class SeriesLabelBase : ChartElement {
	}
	public abstract class SeriesViewBase : ChartElement {
		[XtraSerializableProperty]
		public string TypeNameSerializable { get { return GetType().Name; } }
		[XtraSerializableProperty]
		public Color Color { get; set; }
		public bool IsCompatible(SeriesViewBase view) {
			return GetType() == view.GetType() || (this is IXYSeriesView && view is IXYSeriesView);
		}
	}
	public abstract class XYSeriesViewBase : SeriesViewBase, IXYSeriesView {
		[XtraSerializableProperty]
		public string CrosshairLabelPattern { get; set; }
		CrosshairConverter IXYSeriesView.CrosshairConverter { get { return new CrosshairConverter("{S}: {V}"); } }
		IEnumerable<double> IXYSeriesView.GetCrosshairValues(RefinedPoint refinedPoint) {
			return refinedPoint.SeriesPoint.UserValues;
		}
	}
	public class LineSeriesView : XYSeriesViewBase {
	}
	public class SideBySideBarSeriesView : XYSeriesViewBase, IBarSeriesView, ISideBySideBarSeriesView {
		[XtraSerializableProperty]
		public double BarWidth { get; set; }
		public SideBySideBarSeriesView() {
			BarWidth = 0.6;
		}
	}
	public class PieSeriesView : SeriesViewBase {
	}
	public class SeriesPoint : ChartElement, ISeriesPoint {
		[XtraSerializableProperty]
		public object Argument { get; set; }
		public double[] Values { get; set; }
		public DateTime[] DateTimeValues { get; set; }
		public object ToolTipHint { get; set; }
		public object DataContext { get; set; }
		public object Tag { get; set; }
		public SeriesPoint() : this(null, new double[0]) {
		}
		public SeriesPoint(object argument, params double[] values) {
			Argument = argument;
			Values = values;
			DateTimeValues = new DateTime[0];
		}
		[XtraSerializableProperty]
		public string ValuesSerializable {
			get { return string.Join(";", Values.Select(v => v.ToString("R", CultureInfo.InvariantCulture))); }
			set { Values = value.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray(); }
		}
		[XtraSerializableProperty]
		public string DateTimeValuesSerializable {
			get { return string.Join(";", DateTimeValues.Select(v => v.ToString("o", CultureInfo.InvariantCulture))); }
			set { DateTimeValues = value.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(v => DateTime.Parse(v, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind)).ToArray(); }
		}
		ArgumentX ISeriesPoint.ArgumentX {
			get {
				Series series = Owner as Series;
				ScaleType scaleType = series != null ? series.ActualArgumentScaleType : ScaleType.Qualitative;
				return new ArgumentX(Argument, (ArgumentScaleTypeCore)scaleType);
			}
		}
		double[] ISeriesPoint.UserValues { get { return Values; } }
		bool ISeriesPoint.IsEmpty(ArgumentScaleTypeCore scaleType) {
			if (Argument == null || Values.Length + DateTimeValues.Length == 0)
				return true;
			return (scaleType == ArgumentScaleTypeCore.Numerical && !IsNumber(Argument)) ||
				(scaleType == ArgumentScaleTypeCore.DateTime && !(Argument is DateTime));
		}
		public double GetValue(ValueLevel level) {
			int index = level == ValueLevel.Value_2 || level == ValueLevel.High ? 1 : level == ValueLevel.Open ? 2 : level == ValueLevel.Close ? 3 : 0;
			if (index >= Values.Length)
				index = 0;
			return Values.Length == 0 ? double.NaN : Values[index];
		}
		internal static bool IsNumber(object value) {
			return value is IConvertible && !(value is string) && !(value is DateTime) && !(value is bool) && !(value is char);
		}
		internal static double ToNumber(object argument, int index) {
			if (argument is DateTime)
				return ((DateTime)argument).ToOADate();
			return IsNumber(argument) ? Convert.ToDouble(argument, CultureInfo.InvariantCulture) : index;
		}
	}
	public class Series : ChartElement, IXtraSupportCreateContentPropertyValue {
		SeriesViewBase view;
		[XtraSerializableProperty]
		public string Name { get; set; }
		[XtraSerializableProperty]
		public ScaleType ArgumentScaleType { get; set; }
		[XtraSerializableProperty]
		public ScaleType ValueScaleType { get; set; }
		[XtraSerializableProperty]
		public bool ToolTipEnabled { get; set; }
		[XtraSerializableProperty(XtraSerializationVisibility.Collection, true)]
		public ChartElementCollection<SeriesPoint> Points { get; private set; }
		[XtraSerializableProperty(XtraSerializationVisibility.Collection, true)]
		public ChartElementCollection<Indicator> Indicators { get; private set; }
		/// <summary>
		/// This stub's label is a bare SeriesLabelBase with no settings and is not serialized,
		/// while in the engine each view supplies its own label type.
		/// </summary>
		public SeriesLabelBase Label { get; private set; }
		[XtraSerializableProperty(XtraSerializationVisibility.Content, true)]
		public SeriesViewBase View {
			get { return view; }
			set {
				view = value;
				view.Owner = this;
			}
		}
		public Series() : this(null, new LineSeriesView()) {
		}
		public Series(string name, SeriesViewBase view) {
			Name = name;
			View = view;
			ArgumentScaleType = ScaleType.Auto;
			ValueScaleType = ScaleType.Numerical;
			ToolTipEnabled = true;
			Points = new ChartElementCollection<SeriesPoint>(this);
			Indicators = new ChartElementCollection<Indicator>(this);
			Label = new SeriesLabelBase { Owner = this };
		}
		public ScaleType ActualArgumentScaleType {
			get {
				if (ArgumentScaleType != ScaleType.Auto || Points.Count == 0)
					return ArgumentScaleType == ScaleType.Auto ? ScaleType.Qualitative : ArgumentScaleType;
				object argument = Points[0].Argument;
				return argument is DateTime ? ScaleType.DateTime : SeriesPoint.IsNumber(argument) ? ScaleType.Numerical : ScaleType.Qualitative;
			}
		}
		object IXtraSupportCreateContentPropertyValue.Create(XtraItemEventArgs e) {
			return XtraSerializingUtils.GetContentPropertyInstance(e, typeof(SeriesViewBase).Assembly, typeof(SeriesViewBase).Namespace + ".");
		}
		public List<RefinedPoint> GetRefinedPoints() {
			List<RefinedPoint> points = new List<RefinedPoint>();
			foreach (SeriesPoint point in Points)
				points.Add(new RefinedPoint(point, this));
			return points;
		}
	}
	public class CustomLegendItem : ChartElement {
		[XtraSerializableProperty]
		public string Name { get; set; }
		[XtraSerializableProperty]
		public string Text { get; set; }
	}
	public class Legend : ChartElement {
		[XtraSerializableProperty]
		public string Name { get; set; }
		[XtraSerializableProperty]
		public bool Visible { get; set; }
		[XtraSerializableProperty]
		public LegendMarkerMode MarkerMode { get; set; }
		[XtraSerializableProperty(XtraSerializationVisibility.Collection, true)]
		public ChartElementCollection<CustomLegendItem> CustomItems { get; private set; }
		public Legend() {
			Name = "Default Legend";
			Visible = true;
			MarkerMode = LegendMarkerMode.Marker;
			CustomItems = new ChartElementCollection<CustomLegendItem>(this);
		}
	}
	public class DockableTitle : ChartElement {
		[XtraSerializableProperty]
		public string Text { get; set; }
		[XtraSerializableProperty]
		public StringAlignment Alignment { get; set; }
		[XtraSerializableProperty]
		public ChartTitleDockStyle Dock { get; set; }
		public DockableTitle() {
			Alignment = StringAlignment.Center;
		}
		public string[] Lines {
			get { return string.IsNullOrEmpty(Text) ? new string[0] : Text.Replace("\r\n", "\n").Split('\n'); }
		}
	}
	public class PaneTitle : ChartElement {
		[XtraSerializableProperty]
		public string Text { get; set; }
		[XtraSerializableProperty]
		public StringAlignment Alignment { get; set; }
	}
	public class XYDiagramPane : ChartElement {
		[XtraSerializableProperty(XtraSerializationVisibility.Content)]
		public PaneTitle Title { get; private set; }
		public XYDiagramPane() {
			Title = new PaneTitle { Owner = this, Alignment = StringAlignment.Center };
		}
	}
}
