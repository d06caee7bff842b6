/*
 * Client wrappers for the two financial indicators defined by two anchor points. Besides the
 * inherited p1 and p2 anchor elements, ClientTrendLine adds the two coordinate points computed by
 * CommonUtils.GetTrendLinePoints as children cp1 and cp2, and writes epi from
 * ExtrapolateToInfinity. ClientFibonacciIndicator only sets its type name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DevExpress.Charts.Native;

namespace DevExpress.XtraCharts.Native {
	public class ClientTrendLine : ClientFinancialIndicator {
		readonly ClientGRealPoint clientPoint1;
		readonly ClientGRealPoint clientPoint2;
		protected override string TypeName { get { return "TL"; } }
		public ClientTrendLine(DevExpress.XtraCharts.TrendLine trendLine) :
			base(trendLine) {
			// The computed points are separate from the anchors held by the base class, so the
			// child list ends up holding both pairs, anchors first.
			Tuple<GRealPoint2D, GRealPoint2D> points = CommonUtils.GetTrendLinePoints(trendLine);
			this.clientPoint1 = new ClientGRealPoint(points.Item1);
			this.clientPoint2 = new ClientGRealPoint(points.Item2);
		}
		protected override void FillChildElements(List<ClientChartElementBase> childElements) {
			base.FillChildElements(childElements);
			childElements.Add(clientPoint1);
			childElements.Add(clientPoint2);
		}
		protected override string GetElementName(ClientChartElementBase element) {
			if (element == clientPoint1)
				return "cp1";
			else if (element == clientPoint2)
				return "cp2";
			return base.GetElementName(element);
		}
		protected override void SerializeIndicatorProperties(System.Text.StringBuilder builder, IIndicator iindicator) {
			base.SerializeIndicatorProperties(builder, iindicator);
			// epi follows the base indicator properties and, like them, is written only when the
			// indicator's crosshair is enabled; the cast holds because the base passes the wrapped
			// trend line.
			SerializeProperty(builder, "epi", ((DevExpress.XtraCharts.TrendLine)iindicator).ExtrapolateToInfinity, false);
		}
	}
	public class ClientFibonacciIndicator : ClientFinancialIndicator {
		protected override string TypeName { get { return "FI"; } }
		public ClientFibonacciIndicator(DevExpress.XtraCharts.FibonacciIndicator fibonacciIndicator) :
			base(fibonacciIndicator) {
		}
	}
}
