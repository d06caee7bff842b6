/*
 * Declares menu-item container kinds and the layout-save delegate.
 */
namespace DevExpress.XtraCharts.Web.Designer {
    internal enum MenuItemContainer {
        Toolbar,
        Menu
    }
    public delegate void SaveChartLayoutEventHandler(object sender, SaveChartLayoutEventArgs e);
}
