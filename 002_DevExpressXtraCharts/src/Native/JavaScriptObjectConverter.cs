/*
 * Writes .NET values as JavaScript literal text. Default writes collections as arrays, while Map
 * also turns dictionaries and flat key-value lists into objects. Map applies only at the top
 * level, because nested values are written with asObject false. The output is script rather than
 * strict JSON, since dates become new Date(...) expressions.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace DevExpress.XtraCharts.Native {
	public class JavaScriptObjectConverter : IJavaScriptObjectConverter {
		public static readonly JavaScriptObjectConverter Default = new JavaScriptObjectConverter(false);
		public static readonly JavaScriptObjectConverter Map = new JavaScriptObjectConverter(true);
		readonly bool asObject;
		public JavaScriptObjectConverter(bool asObject) {
			this.asObject = asObject;
		}
		public string ToString(object value) {
			StringBuilder builder = new StringBuilder();
			Write(builder, value);
			return builder.ToString();
		}
		public void Write(StringBuilder builder, object value) {
			Write(builder, value, asObject);
		}
		static void Write(StringBuilder builder, object value, bool asObject) {
			// Order matters: strings come before IEnumerable because a string is a char sequence,
			// and bool comes before the primitive case, which would write "True".
			if (value == null || value is DBNull)
				builder.Append("null");
			else if (value is string || value is char || value is Enum)
				WriteString(builder, value.ToString());
			else if (value is bool)
				builder.Append((bool)value ? "true" : "false");
			else if (value is DateTime) {
				DateTime date = (DateTime)value;
				// JavaScript months start at zero, so March is written as 2; the other fields are
				// passed through with no time zone conversion.
				builder.AppendFormat(CultureInfo.InvariantCulture, "new Date({0},{1},{2},{3},{4},{5},{6})",
					date.Year, date.Month - 1, date.Day, date.Hour, date.Minute, date.Second, date.Millisecond);
			}
			else if (value is double || value is float)
				builder.Append(((IFormattable)value).ToString("R", CultureInfo.InvariantCulture));
			else if (value.GetType().IsPrimitive || value is decimal)
				builder.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
			else if (asObject && value is IDictionary) {
				builder.Append('{');
				foreach (DictionaryEntry entry in (IDictionary)value)
					WriteMember(builder, entry.Key, entry.Value);
				builder.Append('}');
			}
			else if (asObject && value is IList) {
				IList list = (IList)value;
				builder.Append('{');
				// Items pair up as key and value, so [a,1,b,2] gives {"a":1,"b":2}, and an
				// unpaired last item is not written.
				for (int i = 0; i + 1 < list.Count; i += 2)
					WriteMember(builder, list[i], list[i + 1]);
				builder.Append('}');
			}
			else if (value is IEnumerable) {
				builder.Append('[');
				foreach (object item in (IEnumerable)value) {
					// A '[' at the end means nothing has been written yet, so the first item gets
					// no comma.
					if (builder[builder.Length - 1] != '[')
						builder.Append(',');
					Write(builder, item, false);
				}
				builder.Append(']');
			}
			else
				WriteString(builder, Convert.ToString(value, CultureInfo.InvariantCulture));
		}
		static void WriteMember(StringBuilder builder, object name, object value) {
			WriteName(builder, Convert.ToString(name, CultureInfo.InvariantCulture));
			Write(builder, value, false);
		}
		internal static void WriteName(StringBuilder builder, string name) {
			// The builder must not be empty; no comma is added right after an opening brace or
			// bracket.
			char last = builder[builder.Length - 1];
			if (last != '{' && last != '[')
				builder.Append(',');
			WriteString(builder, name);
			builder.Append(':');
		}
		static void WriteString(StringBuilder builder, string value) {
			builder.Append('"');
			for (int i = 0; i < value.Length; i++) {
				char c = value[i];
				switch (c) {
					case '"': builder.Append("\\\""); break;
					case '\\': builder.Append("\\\\"); break;
					case '\n': builder.Append("\\n"); break;
					case '\r': builder.Append("\\r"); break;
					case '\t': builder.Append("\\t"); break;
					// "</" becomes "<\/" so that a string cannot close the script element that
					// WebChartControl writes it into.
					case '/': builder.Append(i > 0 && value[i - 1] == '<' ? "\\/" : "/"); break;
					default:
						if (c < ' ' || c == '\u2028' || c == '\u2029')
							builder.AppendFormat(CultureInfo.InvariantCulture, "\\u{0:x4}", (int)c);
						else
							builder.Append(c);
						break;
				}
			}
			builder.Append('"');
		}
	}
}
