/*
 * Decides how highlight hatches and border colors are drawn for the current output target.
 * StandardRenderStrategy passes the requested highlighting flag through and keeps the foreground
 * color. MetaFileRenderStrategy always reports highlighting and combines both colors with
 * GraphicUtils.ApplyTransparency. TreeMapView asks with false during a full render and with true
 * when it redraws highlighted leaves, so under the metafile strategy hatches are drawn in the full
 * render itself.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.TreeMap;
using DevExpress.Utils;
using DevExpress.Skins;
using DevExpress.Utils.Serializing;

namespace DevExpress.XtraTreeMap.Native {
	public abstract class BaseRenderStrategy {
		public abstract bool GetUseHighlighting(bool useHighlighting);
		public abstract Color GetColorWithTransparency(Color backColor, Color forwardColor);
	}
	public class StandardRenderStrategy : BaseRenderStrategy {
		public override bool GetUseHighlighting(bool useHighlighting) {
			return useHighlighting;
		}
		public override Color GetColorWithTransparency(Color backColor, Color forwardColor) {
			return forwardColor;
		}
	}
	public class MetaFileRenderStrategy : BaseRenderStrategy {
		public override bool GetUseHighlighting(bool useHighlighting) {
			return true;
		}
		public override Color GetColorWithTransparency(Color backColor, Color forwardColor) {
			return GraphicUtils.ApplyTransparency(backColor, forwardColor);
		}
	}
}
