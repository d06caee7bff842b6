/*
 * Builds the client-side model of a whole chart. ClientChart creates one ClientSeries per series,
 * plus elements for the titles, the pane titles and, when it is visible, the legend; each series
 * gathers its points, label and indicators. Every class overrides the same hooks:
 * SerializeProperties adds short members such as c, tc or ce, and FillChildElements with
 * GetElementName places children under fixed keys matched by reference. The whole tree is built in
 * constructors and written once by ClientChartElement.WriteTo.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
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
			// The series color is resolved once and handed to every point instead of being looked
			// up per point.
			clientPoints = ClientChart.CreateElements(series.GetRefinedPoints().Select(p => new ClientSeriesPoint(p, this, crosshairPointColor, chartControl)));
			clientLabel = new ClientSeriesLabel(series.Label);
			// Indicators that CreateInstance maps to null are left out of the i array.
			clientIndicators = ClientChart.CreateElements(series.Indicators.Select(i => ClientIndicator.CreateInstance(i)).Where(i => i != null));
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
			// The guard leaves tc out altogether for an empty color rather than writing "tc":null.
			if (!options.TextColor.IsEmpty)
				SerializeProperty(builder, "tc", GetColorString(options.TextColor), false);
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
			// Gives the enum member's name, or the number for a value no member defines.
			return valueLevel.ToString();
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
			clientTitles = CreateElements(chart.Titles.Select(t => new ClientTitle(t)));
			// A hidden legend gets no element, and FillChildElements then leaves out the l member
			// entirely.
			if (chart.Legend.Visible)
				clientLegend = new ClientLegend(chart.Legend, chartControl);
			clientSeries = CreateElements(chart.Series.Select(s => new ClientSeries(s, chartControl)));
			clientPaneTitles = CreateElements(chart.Panes.Select(p => new ClientPaneTitle(p.Title)));
		}
		/// <summary>
		/// ToArray runs the lazy Select once to learn the count, and the array is then copied into
		/// a ClientChartElements of that size.
		/// </summary>
		internal static ClientChartElements CreateElements(IEnumerable<ClientChartElementBase> elements) {
			ClientChartElementBase[] array = elements.ToArray();
			ClientChartElements result = new ClientChartElements(array.Length);
			array.CopyTo(result.Elements, 0);
			return result;
		}
		/// <summary>
		/// With a visible legend the chart writes
		/// {"ce":...,"pte":...,"t":[...],"l":{...},"s":[...],"pt":[...]}; there is no tn because
		/// TypeName stays null.
		/// </summary>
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
