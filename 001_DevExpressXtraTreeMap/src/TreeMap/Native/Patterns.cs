using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace DevExpress.TreeMap.Native {
	/// <summary>
	/// The placeholders of a text pattern: {L} an item's label, {V} its value, {TV} the total value (centre label).
	/// </summary>
	public enum PatternConstants {
		Label,
		Value,
		TotalValue,
	}
	/// <summary>
	/// Gives the value of one placeholder for the context objects a PatternParser was given.
	/// </summary>
	public abstract class PatternDataProvider {
		protected PatternDataProvider(PatternConstants patternConstant) {
			PatternConstant = patternConstant;
		}
		protected PatternConstants PatternConstant { get; private set; }
		public abstract object GetValue(object[] context);
	}
	public interface IPatternHolder {
		PatternDataProvider GetDataProvider(PatternConstants patternConstant);
	}
	public interface ICenterLabelPatternValueHolder {
		double TotalValue { get; }
	}
	/// <summary>
	/// Replaces each "{L}", "{V}", "{TV}" with its value from the holder's data providers;
	/// other text, unknown placeholders included, is kept as written.
	/// </summary>
	public class PatternParser {
		static readonly Dictionary<string, PatternConstants> names = new Dictionary<string, PatternConstants> {
			{ "L", PatternConstants.Label }, { "V", PatternConstants.Value }, { "TV", PatternConstants.TotalValue }
		};
		readonly string pattern;
		readonly IPatternHolder holder;
		object[] context = new object[0];
		public PatternParser(string pattern, IPatternHolder holder) {
			this.pattern = pattern ?? string.Empty;
			this.holder = holder;
		}
		public void SetContext(object[] values) {
			context = values;
		}
		public string GetText() {
			return Regex.Replace(pattern, @"\{(L|V|TV)\}", m => Convert.ToString(holder.GetDataProvider(names[m.Groups[1].Value]).GetValue(context), CultureInfo.CurrentCulture));
		}
	}
	/// <summary>
	/// {TV}: the total value of the sunburst's items, from the ICenterLabelPatternValueHolder in the context.
	/// </summary>
	public class CenterLabelPatternProvider : PatternDataProvider {
		public CenterLabelPatternProvider(PatternConstants patternConstant) : base(patternConstant) {
		}
		public override object GetValue(object[] context) {
			foreach(object obj in context) {
				ICenterLabelPatternValueHolder holder = obj as ICenterLabelPatternValueHolder;
				if(holder != null && PatternConstant == PatternConstants.TotalValue)
					return holder.TotalValue;
			}
			return null;
		}
	}
	/// <summary>
	/// {L} and {V} of the item in the context (used for item labels and tooltips).
	/// </summary>
	public class ToolTipPatternProvider : PatternDataProvider {
		public ToolTipPatternProvider(PatternConstants patternConstant) : base(patternConstant) {
		}
		public override object GetValue(object[] context) {
			foreach(object obj in context) {
				IHierarchicalItem item = obj as IHierarchicalItem;
				if(item != null)
					return PatternConstant == PatternConstants.Label ? item.Label : PatternConstant == PatternConstants.Value ? (object)item.Value : null;
			}
			return null;
		}
	}
}
