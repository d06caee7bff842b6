using DevExpress.XtraTreeMap.Native;

namespace DevExpress.TreeMap.Native {
	public enum PatternConstants {
	}
	public abstract class PatternDataProvider {
	}
	public interface IPatternHolder {
		PatternDataProvider GetDataProvider(PatternConstants patternConstant);
	}
	public interface ICenterLabelPatternValueHolder {
	}
	public class PatternParser {
		public PatternParser(string pattern, IPatternHolder holder) {
		}
		public void SetContext(object[] values) { throw Pending.Draw(); }
		public string GetText() { throw Pending.Draw(); }
	}
	public class CenterLabelPatternProvider : PatternDataProvider {
		public CenterLabelPatternProvider(PatternConstants patternConstant) { throw Pending.Draw(); }
	}
	public class ToolTipPatternProvider : PatternDataProvider {
		public ToolTipPatternProvider(PatternConstants patternConstant) { throw Pending.Draw(); }
	}
}
