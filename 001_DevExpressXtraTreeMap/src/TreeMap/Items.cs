using System.Collections.Generic;

namespace DevExpress.TreeMap {
	/// <summary>
	/// A node of the hierarchy: a leaf has a value, a group has children and the total of their values.
	/// </summary>
	public interface IHierarchicalItem {
		double Value { get; }
		object Label { get; }
		object Tag { get; }
		IList<IHierarchicalItem> Children { get; }
	}
	public interface ITreeMapItem : IHierarchicalItem {
	}
	public interface ISunburstItem : IHierarchicalItem {
	}
	public interface ITreeMapItemLayout {
		double Weight { get; }
		TreeMapRect Layout { get; set; }
	}
	public struct TreeMapRect {
		public static readonly TreeMapRect Empty = new TreeMapRect();
		public TreeMapRect(double x, double y, double width, double height) : this() {
			X = x;
			Y = y;
			Width = width;
			Height = height;
		}
		public double X { get; set; }
		public double Y { get; set; }
		public double Width { get; set; }
		public double Height { get; set; }
	}
}
