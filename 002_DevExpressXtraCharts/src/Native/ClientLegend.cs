/*
 * Builds the client element for a chart legend, holding its item list and its custom-item list as
 * children named i and c. The custom list is built from the legend's CustomItems and is always
 * added, even when it is empty. The item list is added only when it is not null. The only property
 * written directly is chb, and only when the marker mode includes a check box.
 */
using System.Collections.Generic;
using System.Text;
using DevExpress.XtraCharts.Web;
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts.Native {
	public partial class ClientLegend : ClientChartElementNamed {
		readonly Legend legend;
		readonly ClientChartElements clientItems;
		readonly ClientChartElements clientCustomItems;
		protected override object InnerObject { get { return legend; } }
		public ClientLegend(Legend legend, WebChartControl chartControl) : 
			base(legend.Name) {
			this.legend = legend;
			this.clientItems = CreateClientItems(chartControl);
			this.clientCustomItems = CreateClientCustomItems();
		}
		/// <summary>
		/// Creates one ClientCustomLegendItem per custom item, in collection order; with no custom
		/// items it returns an empty, non-null container.
		/// </summary>
		ClientChartElements CreateClientCustomItems() {
			int count = legend.CustomItems.Count;
			ClientChartElements customItems = new ClientChartElements(count);
			for (int i = 0; i < count; i++)
				customItems.Elements[i] = new ClientCustomLegendItem(legend.CustomItems[i]);
			return customItems;
		}
		protected override string GetElementName(ClientChartElementBase element) {
			if (element == clientItems)
				return "i";
			else if (element == clientCustomItems)
				return "c";
			else return base.GetElementName(element);
		}
		protected override void FillChildElements(List<ClientChartElementBase> childElements) {
			base.FillChildElements(childElements);
			if (clientItems != null)
				childElements.Add(clientItems);
			childElements.Add(clientCustomItems);
		}
		protected override void SerializeProperties(StringBuilder builder) {
			base.SerializeProperties(builder);
			// Each of the three modes that show a check box sets chb to true; any other mode omits
			// the key entirely.
			if ((legend.MarkerMode == LegendMarkerMode.CheckBox) || 
				(legend.MarkerMode == LegendMarkerMode.CheckBoxAndMarker) ||
				(legend.MarkerMode == LegendMarkerMode.MarkerAndCheckBox))
				SerializeProperty(builder, "chb", true, false);
		}
	}
}
