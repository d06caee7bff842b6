/*
 * Serializes chart model objects into a JavaScript object literal. WriteTo on an element writes
 * its identity members, then its own properties when it wraps a non-null object, then each child
 * under the name GetElementName returns. ClientChartElements writes a child list as an array. All
 * output goes into one shared StringBuilder, and its last character decides whether a comma is
 * needed before the next member.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;

namespace DevExpress.XtraCharts.Native {
	public abstract class ClientChartElementBase {
		protected internal abstract void WriteTo(StringBuilder builder);
	}
	public abstract class ClientChartElement : ClientChartElementBase {
		protected abstract object InnerObject { get; }
		protected virtual bool ShouldSerializeProperties { get { return InnerObject != null; } }
		protected virtual string TypeName { get { return null; } }
		protected virtual void SerializeProperties(StringBuilder builder) {
		}
		protected void SerializeProperty(StringBuilder builder, string name, object value, bool asObject) {
			JavaScriptObjectConverter.WriteName(builder, name);
			(asObject ? JavaScriptObjectConverter.Map : JavaScriptObjectConverter.Default).Write(builder, value);
		}
		/// <summary>
		/// Opaque colors become hex, e.g. Color.Red gives "#FF0000"; rebuilding the color from
		/// ToArgb drops the known-color name that ToHtml would otherwise return. Translucent colors
		/// scale alpha to 0..1, so A=128 writes about 0.502 in rgba(...). An empty color gives
		/// null.
		/// </summary>
		public string GetColorString(Color color) {
			if (color.IsEmpty)
				return null;
			if (color.A == 255)
				return ColorTranslator.ToHtml(Color.FromArgb(color.ToArgb()));
			return string.Format(CultureInfo.InvariantCulture, "rgba({0},{1},{2},{3})", color.R, color.G, color.B, color.A / 255.0);
		}
		protected virtual string GetElementName(ClientChartElementBase element) {
			return null;
		}
		protected virtual void FillChildElements(List<ClientChartElementBase> childElements) {
		}
		internal virtual void SerializeIdentity(StringBuilder builder) {
			if (!string.IsNullOrEmpty(TypeName))
				SerializeProperty(builder, "tn", TypeName, false);
		}
		/// <summary>
		/// The leading '{' lets the first WriteName skip its comma, so properties and children are
		/// written without tracking position.
		/// </summary>
		protected internal override void WriteTo(StringBuilder builder) {
			builder.Append('{');
			SerializeIdentity(builder);
			if (ShouldSerializeProperties)
				SerializeProperties(builder);
			List<ClientChartElementBase> childElements = new List<ClientChartElementBase>();
			FillChildElements(childElements);
			foreach (ClientChartElementBase element in childElements) {
				// Children are written in the order FillChildElements adds them.
				JavaScriptObjectConverter.WriteName(builder, GetElementName(element));
				element.WriteTo(builder);
			}
			builder.Append('}');
		}
	}
	public abstract class ClientChartElementNamed : ClientChartElement {
		readonly string name;
		protected ClientChartElementNamed(string name) {
			this.name = name;
		}
		/// <summary>
		/// Writes n before the base's tn, so a named element starts with its name.
		/// </summary>
		internal override void SerializeIdentity(StringBuilder builder) {
			SerializeProperty(builder, "n", name, false);
			base.SerializeIdentity(builder);
		}
	}
	public class ClientChartElements : ClientChartElementBase {
		readonly ClientChartElementBase[] elements;
		public ClientChartElementBase[] Elements { get { return elements; } }
		public ClientChartElements(int count) {
			elements = new ClientChartElementBase[count];
		}
		/// <summary>
		/// Every slot must be filled before this runs, since each element is written in place.
		/// </summary>
		protected internal override void WriteTo(StringBuilder builder) {
			builder.Append('[');
			for (int i = 0; i < elements.Length; i++) {
				if (i > 0)
					builder.Append(',');
				elements[i].WriteTo(builder);
			}
			builder.Append(']');
		}
	}
}
