using System.Web;
using System.Web.UI;
using DevExpress.XtraCharts.Native;
using DevExpress.Web;
using DevExpress.XtraPrinting.Native.WebClientUIControl;
using DevExpress.XtraPrinting.Native.Extensions;
namespace DevExpress.XtraCharts.Web.Internal {
}
