/*
 * Serializes legend entries for the client. ClientLegendItem writes a computed LegendItemInfo: its
 * text, position, font and color when text info exists. It also writes the crosshair hit area,
 * with the series and indicator indexes passed in, when that area is not empty.
 * ClientCustomLegendItem wraps a user-defined custom item and writes only its text.
 */
using System.Drawing;
using System.Text;
using DevExpress.XtraCharts;

namespace DevExpress.XtraCharts.Native {
	public class ClientLegendItem : ClientChartElement {
		readonly LegendItemInfo item;
		/// <summary>
		/// seriesIndex and indicatorIndex are stored as given and written only alongside non-empty
		/// crosshair bounds.
		/// </summary>
		readonly int seriesIndex;
		readonly int indicatorIndex;
		protected override object InnerObject { get { return item; } }
		protected override bool ShouldSerializeProperties { get { return true; } }
		public ClientLegendItem(LegendItemInfo item, int seriesIndex, int indicatorIndex) {
			this.item = item;
			this.seriesIndex = seriesIndex;
			this.indicatorIndex = indicatorIndex;
		}
		protected override void SerializeProperties(StringBuilder builder) {
			base.SerializeProperties(builder);
			LegendItemTextInfo textInfo = item.TextInfo;
			// Items without text info skip all text, position, font and color properties.
			if (textInfo != null) {
				SerializeProperty(builder, "litext", textInfo.Text, false);
				SerializeProperty(builder, "lix", textInfo.Location.X, false);
				SerializeProperty(builder, "liy", textInfo.Location.Y, false);
				SerializeProperty(builder, "lifname", textInfo.Font.FontFamily.Name, false);
				SerializeProperty(builder, "lifbold", textInfo.Font.Bold, false);
				SerializeProperty(builder, "lifitalic", textInfo.Font.Italic, false);
				SerializeProperty(builder, "lifunline", textInfo.Font.Underline, false);
				// Font size is sent through SizeInPoints, so a font defined in another unit is
				// converted to points first.
				SerializeProperty(builder, "lifsize", textInfo.Font.SizeInPoints, false);
				// ColorTranslator.ToHtml gives a known color's name or a #RRGGBB string, dropping
				// alpha; Color.FromArgb(18, 52, 86) becomes #123456.
				SerializeProperty(builder, "liclr", ColorTranslator.ToHtml(textInfo.TextColor), false);
			}
			 RectangleF crosshairItemBounds = item.CrosshairItemBounds;
			 // An empty bounds rectangle means the item has no crosshair area, and the two indexes
			 // are then omitted as well.
			 if (!crosshairItemBounds.IsEmpty) {
				 SerializeProperty(builder, "sid", seriesIndex, false);
				 SerializeProperty(builder, "iid", indicatorIndex, false);
				 SerializeProperty(builder, "crossX", crosshairItemBounds.Left, false);
				 SerializeProperty(builder, "crossY", crosshairItemBounds.Top, false);
				 SerializeProperty(builder, "crossW", crosshairItemBounds.Width, false);
				 SerializeProperty(builder, "crossH", crosshairItemBounds.Height, false);
			 }
		}
	}
	/// <summary>
	/// Named by the custom item's Name; only its Text is added to the base properties.
	/// </summary>
	public class ClientCustomLegendItem : ClientChartElementNamed {
		readonly CustomLegendItem customItem;
		protected override object InnerObject { get { return customItem; } }
		public ClientCustomLegendItem(CustomLegendItem customItem) : 
			base(customItem.Name) {
			this.customItem = customItem;
		}
		protected override void SerializeProperties(StringBuilder builder) {
			base.SerializeProperties(builder);
			SerializeProperty(builder, "t", customItem.Text, false);
		}
	}
}
