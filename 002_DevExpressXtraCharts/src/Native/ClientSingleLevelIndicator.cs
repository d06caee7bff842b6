/*
 * Base wrapper for single-level indicators. After the base indicator properties it writes vl, the
 * ValueLevel as a string, reading it through InnerObject, which holds the SingleLevelIndicator
 * given to the constructor.
 */
using System.Text;
using DevExpress.XtraCharts.Native;
using DevExpress.Charts.Native;

namespace DevExpress.XtraCharts.Native {
	public abstract class ClientSingleLevelIndicator : ClientIndicator {
		public ClientSingleLevelIndicator(DevExpress.XtraCharts.SingleLevelIndicator indicator) :
			base(indicator) {
		}
		protected override void SerializeProperties(StringBuilder builder) {
			base.SerializeProperties(builder);
			SerializeProperty(builder, "vl", ClientObjectModelHelper.ValueLevelToString(((DevExpress.XtraCharts.SingleLevelIndicator)InnerObject).ValueLevel), false);
		}
	}

}
