// Stand-in for the outside skin engine (DevExpress.Skins). There is no skin engine: every skin answers with one
// default element whose border is one pixel wide and gray, and callers treat no skin as active.
using System.Drawing;

namespace DevExpress.Skins {
	public interface ISkinProvider {
		string SkinName { get; }
	}
	public class SkinBorderThickness {
		public int Left { get { return 1; } }
	}
	public class SkinBorder {
		public SkinBorderThickness Thin { get { return new SkinBorderThickness(); } }
		public Color GetLeft() { return Color.Gray; }
	}
	public class SkinElement {
		public SkinBorder Border { get { return new SkinBorder(); } }
	}
	public class Skin {
		public SkinElement this[string elementName] { get { return new SkinElement(); } }
	}
	public static class GridSkins {
		public const string SkinBorder = "Border";
		public static Skin GetSkin(ISkinProvider provider) {
			return new Skin();
		}
	}
	public static class TreeMapSkins {
		public const string SkinBorder = "Border";
	}
}
