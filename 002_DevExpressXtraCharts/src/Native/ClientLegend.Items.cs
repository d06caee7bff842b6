/*
 * Builds the legend items of the client model, each tagged with the indexes of its series and
 * indicator in the chart.
 */
using System.Collections.Generic;
using DevExpress.XtraCharts.Web;

namespace DevExpress.XtraCharts.Native {
	public partial class ClientLegend {
		ClientChartElements CreateClientItems(WebChartControl chartControl) {
			Chart chart = chartControl.Chart;
			List<LegendItemInfo> items = chart.CalculateLegendItems(chartControl.ChartSize);
			if (items.Count == 0)
				return null;
			ClientChartElements clientItems = new ClientChartElements(items.Count);
			for (int i = 0; i < items.Count; i++) {
				Indicator indicator = items[i].RepresentedElement as Indicator;
				// An indicator's item is traced to its owning series, so the second indicator of
				// the first series gives 0 and 1; other items get -1 for both.
				Series series = indicator != null ? indicator.Owner as Series : items[i].RepresentedElement as Series;
				int seriesIndex = series != null ? chart.Series.IndexOf(series) : -1;
				int indicatorIndex = indicator != null && series != null ? series.Indicators.IndexOf(indicator) : -1;
				clientItems.Elements[i] = new ClientLegendItem(items[i], seriesIndex, indicatorIndex);
			}
			return clientItems;
		}
	}
}
