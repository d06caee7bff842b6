/*
 * Choices for how elements can be selected and how printed output is sized.
 */
namespace DevExpress.XtraTreeMap {
	public enum ElementSelectionMode {
		None = 0,
		Single = 1,
		Multiple = 2,
		Extended = 3,
	}
	public enum PrintSizeMode {
		Normal = 0,
		Zoom = 1,
		Stretch = 2,
	}
}
