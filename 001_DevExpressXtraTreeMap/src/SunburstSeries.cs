using DevExpress.Utils;
using DevExpress.TreeMap;
using DevExpress.XtraTreeMap.Native;
#if SL
using DevExpress.Xpf.Utils;
#else
#endif
namespace DevExpress.XtraTreeMap {
	public enum SunburstHighlightMode {
		None = 0,
		Single = 1,
		PathFromRoot = 2,
		WholeGroup = 3,
	}
	public enum SunburstSweepDirection {
		Clockwise = 0,
		Counterclockwise = 1,
	}
}
