/*
 * Serializes chart titles and pane titles for the client. ClientTitle writes a dockable title's
 * lines, alignment and dock side, converting the enums to their names. ClientPaneTitle writes a
 * pane title's text and reuses the same alignment conversion.
 */
using System.Drawing;
using System.Text;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraCharts.Web;

namespace DevExpress.XtraCharts.Native {
	public class ClientTitle : ClientChartElement {
		readonly DockableTitle title;
		/// <summary>
		/// Shared with ClientPaneTitle: each StringAlignment value maps to its name, and any value
		/// outside the three throws DefaultSwitchException.
		/// </summary>
		public static string AlignmentToString(StringAlignment alignment) {
			switch (alignment) {
				case StringAlignment.Near:
					return "Near";
				case StringAlignment.Center:
					return "Center";
				case StringAlignment.Far:
					return "Far";
				default:
					throw new DefaultSwitchException();
			}
		}
		/// <summary>
		/// Maps the four dock sides to their names; any other ChartTitleDockStyle value throws
		/// DefaultSwitchException.
		/// </summary>
		static string DockToString(ChartTitleDockStyle dockStyle) {
			switch (dockStyle) {
				case ChartTitleDockStyle.Top:
					return "Top";
				case ChartTitleDockStyle.Bottom:
					return "Bottom";
				case ChartTitleDockStyle.Left:
					return "Left";
				case ChartTitleDockStyle.Right:
					return "Right";
				default:
					throw new DefaultSwitchException();
			}
		}
		protected override object InnerObject { get { return title; } }
		protected override bool ShouldSerializeProperties {
			// Properties are written whenever the base asks for them or the title has at least one
			// line; a title with zero lines relies on the base decision alone.
			get { return base.ShouldSerializeProperties || title.Lines.Length != 0; }
		}
		public ClientTitle(DockableTitle title) {
			this.title = title;
		}
		protected override void SerializeProperties(StringBuilder builder) {
			base.SerializeProperties(builder);
			SerializeProperty(builder, "l", title.Lines, false);
			SerializeProperty(builder, "a", AlignmentToString(title.Alignment), false);
			SerializeProperty(builder, "d", DockToString(title.Dock), false);
		}
	}
	public class ClientPaneTitle : ClientChartElement {
		readonly PaneTitle title;
		protected override object InnerObject { get { return title; } }
		/// <summary>
		/// Pane titles return true here unconditionally, so their text and alignment are offered
		/// for serialization even when the text is empty.
		/// </summary>
		protected override bool ShouldSerializeProperties { get { return true; } }
		public ClientPaneTitle(PaneTitle title) {
			this.title = title;
		}
		protected override void SerializeProperties(StringBuilder builder) {
			base.SerializeProperties(builder);
			SerializeProperty(builder, "tx", title.Text, false);
			SerializeProperty(builder, "a", ClientTitle.AlignmentToString(title.Alignment), false);
		}
	}
}
