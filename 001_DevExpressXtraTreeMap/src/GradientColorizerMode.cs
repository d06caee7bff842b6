using DevExpress.Internal;
using DevExpress.XtraTreeMap.Native;
using DevExpress.Utils;
#if !SL
using DevExpress.XtraTreeMap.Internal;
namespace DevExpress.XtraTreeMap {
#endif
	public enum GradientColorizerMode {
		ByGroupLevel = 0,
		ByItemIndex = 1
	}
 }
