using System.Collections.Generic;
using System.Drawing;
using System.Text;
using DevExpress.Charts.Native;
using DevExpress.XtraCharts.Web;

namespace DevExpress.XtraCharts.Native {
	public class ClientSeries : ClientChartElementNamed {
		readonly Series series;
		readonly ClientChartElements clientPoints;
		readonly ClientSeriesLabel clientLabel;
		readonly ClientChartElements clientIndicators;
		public Series Series { get { return series; } }
		protected override object InnerObject { get { return series; } }
		public ClientSeries(Series series, WebChartControl chartControl) : base(series.Name) {
			this.series = series;
			Color? crosshairPointColor = CommonUtils.GetActualSeriesColor(series);
			List<RefinedPoint> points = series.GetRefinedPoints();
			clientPoints = new ClientChartElements(points.Count);
			for (int i = 0; i < points.Count; i++)
				clientPoints.Elements[i] = new ClientSeriesPoint(points[i], this, crosshairPointColor, chartControl);
			clientLabel = new ClientSeriesLabel(series.Label);
			List<ClientIndicator> indicators = new List<ClientIndicator>();
			foreach (Indicator indicator in series.Indicators) {
				ClientIndicator clientIndicator = ClientIndicator.CreateInstance(indicator);
				if (clientIndicator != null)
					indicators.Add(clientIndicator);
			}
			clientIndicators = ClientChart.CreateElements(indicators);
		}
		protected override void SerializeProperties(StringBuilder builder) {
			base.SerializeProperties(builder);
			SerializeProperty(builder, "c", GetColorString(CommonUtils.GetActualSeriesColor(series)), false);
		}
		protected override string GetElementName(ClientChartElementBase element) {
			if (element == clientPoints)
				return "p";
			if (element == clientLabel)
				return "l";
			if (element == clientIndicators)
				return "i";
			return base.GetElementName(element);
		}
		protected override void FillChildElements(List<ClientChartElementBase> childElements) {
			base.FillChildElements(childElements);
			childElements.Add(clientPoints);
			childElements.Add(clientLabel);
			childElements.Add(clientIndicators);
		}
	}
	public class ClientTextOptions : ClientChartElement {
		readonly TextOptions options;
		protected override object InnerObject { get { return options; } }
		public ClientTextOptions(TextOptions options) {
			this.options = options;
		}
		protected override void SerializeProperties(StringBuilder builder) {
			base.SerializeProperties(builder);
			if (!options.TextColor.IsEmpty)
				SerializeProperty(builder, "tc", GetColorString(options.TextColor), false);
			if (options.Font != null)
				SerializeProperty(builder, "f", options.Font.SizeInPoints.ToString(System.Globalization.CultureInfo.InvariantCulture) + "pt " + options.Font.FontFamily.Name, false);
		}
	}
	public class ClientCrosshairValueItem : ClientChartElement {
		readonly CrosshairValueItem item;
		protected override object InnerObject { get { return item; } }
		public ClientCrosshairValueItem(CrosshairValueItem item) {
			this.item = item;
		}
		protected override void SerializeProperties(StringBuilder builder) {
			base.SerializeProperties(builder);
			SerializeProperty(builder, "v", item.Value, false);
			SerializeProperty(builder, "pi", item.PointIndex, false);
		}
	}
	public static class ClientObjectModelHelper {
		public static string ValueLevelToString(ValueLevel valueLevel) {
			switch (valueLevel) {
				case ValueLevel.Value:
					return "Value";
				case ValueLevel.Value_1:
					return "Value_1";
				case ValueLevel.Value_2:
					return "Value_2";
				case ValueLevel.Low:
					return "Low";
				case ValueLevel.High:
					return "High";
				case ValueLevel.Open:
					return "Open";
				case ValueLevel.Close:
					return "Close";
				default:
					throw new DefaultSwitchException();
			}
		}
	}
	public class ClientChart : ClientChartElement {
		readonly Chart chart;
		readonly ClientChartElements clientTitles;
		readonly ClientLegend clientLegend;
		readonly ClientChartElements clientSeries;
		readonly ClientChartElements clientPaneTitles;
		protected override object InnerObject { get { return chart; } }
		public ClientChart(WebChartControl chartControl) {
			chart = chartControl.Chart;
			List<ClientChartElementBase> titles = new List<ClientChartElementBase>();
			foreach (DockableTitle title in chart.Titles)
				titles.Add(new ClientTitle(title));
			clientTitles = CreateElements(titles);
			if (chart.Legend.Visible)
				clientLegend = new ClientLegend(chart.Legend, chartControl);
			List<ClientChartElementBase> series = new List<ClientChartElementBase>();
			foreach (Series item in chart.Series)
				series.Add(new ClientSeries(item, chartControl));
			clientSeries = CreateElements(series);
			List<ClientChartElementBase> paneTitles = new List<ClientChartElementBase>();
			foreach (XYDiagramPane pane in chart.Panes)
				paneTitles.Add(new ClientPaneTitle(pane.Title));
			clientPaneTitles = CreateElements(paneTitles);
		}
		internal static ClientChartElements CreateElements<T>(List<T> elements) where T : ClientChartElementBase {
			ClientChartElements result = new ClientChartElements(elements.Count);
			for (int i = 0; i < elements.Count; i++)
				result.Elements[i] = elements[i];
			return result;
		}
		protected override void SerializeProperties(StringBuilder builder) {
			base.SerializeProperties(builder);
			SerializeProperty(builder, "ce", chart.ActualCrosshairEnabled, false);
			SerializeProperty(builder, "pte", chart.ActualPointToolTipEnabled, false);
		}
		protected override string GetElementName(ClientChartElementBase element) {
			if (element == clientTitles)
				return "t";
			if (element == clientLegend)
				return "l";
			if (element == clientSeries)
				return "s";
			if (element == clientPaneTitles)
				return "pt";
			return base.GetElementName(element);
		}
		protected override void FillChildElements(List<ClientChartElementBase> childElements) {
			base.FillChildElements(childElements);
			childElements.Add(clientTitles);
			if (clientLegend != null)
				childElements.Add(clientLegend);
			childElements.Add(clientSeries);
			childElements.Add(clientPaneTitles);
		}
	}
}
