/*
 * Enumerates four sides (left, top, right, bottom) for chart image placement.
 */
namespace DevExpress.XtraCharts.Web {
    public enum ChartImagePosition { Left, Top, Right, Bottom }
}
