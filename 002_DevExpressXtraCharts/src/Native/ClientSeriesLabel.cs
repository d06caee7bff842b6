/*
 * Wraps a series label as a client element that adds no children or properties of its own beyond
 * what the base element provides.
 */
namespace DevExpress.XtraCharts.Native {
	public class ClientSeriesLabel : ClientChartElement {
		readonly DevExpress.XtraCharts.SeriesLabelBase label;
		protected override object InnerObject { get { return label; } }
		public ClientSeriesLabel(DevExpress.XtraCharts.SeriesLabelBase label) {
			this.label = label;
		}
	}
}
