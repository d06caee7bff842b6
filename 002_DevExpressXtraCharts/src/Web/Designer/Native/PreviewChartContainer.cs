/*
 * Wraps a chart rebuilt from a layout contract so it can be drawn to a bitmap and checked for
 * series whose views clash with the first series. Instances come only from CreateFromContract and
 * own the control, which Dispose releases.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Web.UI.WebControls;

namespace DevExpress.XtraCharts.Web.Designer.Native {
    public class PreviewChartContainer : IDisposable {
        readonly WebChartControl chartControl;
        PreviewChartContainer(WebChartControl chartControl) {
            this.chartControl = chartControl;
        }
        public static PreviewChartContainer CreateFromContract(ChartLayout layout) {
            WebChartControl chartControl = ChartLayoutJsonSerializer.CreateChartFromJson(layout.Chart);
            chartControl.Width = Unit.Pixel((int)layout.Width);
            chartControl.Height = Unit.Pixel((int)layout.Height);
            return new PreviewChartContainer(chartControl);
        }
        public Bitmap CreateBitmap() {
            return chartControl.Chart.CreateBitmap(chartControl.ChartSize);
        }
        public int[] GetIndexesOfIncompatibleViews() {
            IList<Series> series = chartControl.Chart.Series;
            List<int> indexes = new List<int>();
            // Each series from index 1 is compared with series 0, so views [A, A, B] with B
            // incompatible give [2]; zero or one series give an empty array.
            for (int i = 1; i < series.Count; i++)
                if (!series[0].View.IsCompatible(series[i].View))
                    indexes.Add(i);
            return indexes.ToArray();
        }
        public void Dispose() {
            chartControl.Dispose();
        }
    }
    public class RenderedChart {
        public string Image { get; set; }
        public int[] Indexes { get; set; }
    }
}
