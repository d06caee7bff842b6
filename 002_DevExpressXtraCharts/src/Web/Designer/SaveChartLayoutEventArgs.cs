/*
 * Event data that adds nothing to EventArgs.
 */
using System;

namespace DevExpress.XtraCharts.Web.Designer {
    public class SaveChartLayoutEventArgs : EventArgs {
    }
}
