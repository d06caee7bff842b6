/*
 * Wraps a GRealPoint2D so that its X and Y coordinates serialize as x and y;
 * ShouldSerializeProperties returns true unconditionally.
 */
using System.Text;
using DevExpress.Charts.Native;

namespace DevExpress.XtraCharts.Native {
	public class ClientGRealPoint : ClientChartElement {
		readonly GRealPoint2D point;
		protected override object InnerObject { get { return point; } }
		protected override bool ShouldSerializeProperties { get { return true; } }
		public ClientGRealPoint(GRealPoint2D point) {
			this.point = point;
		}
		protected override void SerializeProperties(StringBuilder builder) {
			base.SerializeProperties(builder);
			SerializeProperty(builder, "x", point.X, false);
			SerializeProperty(builder, "y", point.Y, false);
		}
	}
}
