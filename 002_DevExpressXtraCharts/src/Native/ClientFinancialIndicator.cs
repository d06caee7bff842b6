/*
 * Exposes a financial indicator's two anchor points to the client object model.
 * ClientFinancialIndicator wraps Point1 and Point2 in ClientFinancialIndicatorPoint elements when
 * it is constructed. It appends them after the base indicator's children and names them p1 and p2.
 * Each point element writes its argument and its value level converted to a string.
 */
using System.Collections.Generic;
using System.Text;
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts.Native {
	public class ClientFinancialIndicatorPoint : ClientChartElement {
		readonly DevExpress.XtraCharts.FinancialIndicatorPoint point;
		protected override object InnerObject { get { return point; } }
		protected override bool ShouldSerializeProperties { get { return true; } }
		public ClientFinancialIndicatorPoint(DevExpress.XtraCharts.FinancialIndicatorPoint point) {
			this.point = point;
		}
		protected override void SerializeProperties(StringBuilder builder) {
			base.SerializeProperties(builder);
			SerializeProperty(builder, "a", point.Argument, false);
			// The value level enum goes through ClientObjectModelHelper.ValueLevelToString, so the
			// serialized value is a string.
			SerializeProperty(builder, "vl", ClientObjectModelHelper.ValueLevelToString(point.ValueLevel), false);
		}
	}
	public abstract class ClientFinancialIndicator : ClientIndicator {
		readonly ClientFinancialIndicatorPoint clientPoint1;
		readonly ClientFinancialIndicatorPoint clientPoint2;
		public ClientFinancialIndicator(DevExpress.XtraCharts.FinancialIndicator financialIndicator)
			: base(financialIndicator) {
			clientPoint1 = new ClientFinancialIndicatorPoint(financialIndicator.Point1);
			clientPoint2 = new ClientFinancialIndicatorPoint(financialIndicator.Point2);
		}
		protected override void FillChildElements(List<ClientChartElementBase> childElements) {
			base.FillChildElements(childElements);
			childElements.Add(clientPoint1);
			childElements.Add(clientPoint2);
		}
		/// <summary>
		/// Names are matched by reference against the two wrapped points; any other element,
		/// including the base indicator's children, falls through to the base naming.
		/// </summary>
		protected override string GetElementName(ClientChartElementBase element) {
			if (element == clientPoint1)
				return "p1";
			else if (element == clientPoint2)
				return "p2";
			return base.GetElementName(element);
		}
	}
}
