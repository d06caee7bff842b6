// Stand-in for the outside skin engine (DevExpress.Skins). There is no skin engine: every skin answers with one
// default element whose border is one pixel wide and gray, and callers treat no skin as active.
using System.Drawing;

namespace DevExpress.Skins {
	public interface ISkinProvider {
		string SkinName { get; }
	}
	public class SkinBorderThickness {
		public SkinBorderThickness(int width) { Left = Top = Right = Bottom = width; }
		public int Left { get; private set; }
		public int Top { get; private set; }
		public int Right { get; private set; }
		public int Bottom { get; private set; }
	}
	public class SkinBorder {
		readonly Color color;
		public SkinBorder(Color color, int width) {
			this.color = color;
			Thin = new SkinBorderThickness(width);
		}
		public SkinBorderThickness Thin { get; private set; }
		public Color GetLeft() { return color; }
	}
	public class SkinElement {
		public SkinElement(string name) {
			Name = name;
			Border = new SkinBorder(Color.Gray, 1);
		}
		public string Name { get; private set; }
		public SkinBorder Border { get; private set; }
	}
	public class Skin {
		public Skin(string name) { Name = name; }
		public string Name { get; private set; }
		public SkinElement this[string elementName] { get { return new SkinElement(elementName); } }
	}
	public static class GridSkins {
		public const string SkinBorder = "Border";
		public static Skin GetSkin(ISkinProvider provider) {
			return new Skin(provider == null ? null : provider.SkinName);
		}
	}
	public static class TreeMapSkins {
		public const string SkinBorder = "Border";
	}
}
