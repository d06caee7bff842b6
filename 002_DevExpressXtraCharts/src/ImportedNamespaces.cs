// Namespaces that the files import but take nothing from; declared so that their imports resolve.
namespace DevExpress.XtraCharts.Native.Model { }
namespace DevExpress.XtraPrinting.Native.LayoutAdjustment { }
namespace DevExpress.XtraPrinting.Native.Extensions { }
