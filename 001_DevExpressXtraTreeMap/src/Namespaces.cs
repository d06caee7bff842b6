// Namespaces the files import but take nothing from; declared so that their using directives compile.
namespace DevExpress.Internal { }
namespace DevExpress.Accessibility { }
namespace DevExpress.Utils.Drawing { }
namespace DevExpress.Utils.Serialization { }
namespace DevExpress.XtraTreeMap.Internal { }
namespace DevExpress.XtraTreeMap.Rendering.InternalOldModel { }
namespace DevExpress.XtraTreeMap.ToolboxIcons {
	/// <summary>
	/// Anchor type for the controls' toolbox bitmaps.
	/// </summary>
	public class ToolboxIconsRoot {
	}
}
