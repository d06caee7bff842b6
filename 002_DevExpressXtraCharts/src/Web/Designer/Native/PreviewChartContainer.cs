using System;
using System.Drawing;

namespace DevExpress.XtraCharts.Web.Designer.Native {
    public class PreviewChartContainer : IDisposable {
        public static PreviewChartContainer CreateFromContract(ChartLayout layout) {
            throw new NotImplementedException("Part 002: layout JSON, the designer's HTTP handler, and a host example");
        }
        public Bitmap CreateBitmap() {
            throw new NotImplementedException("Part 002: layout JSON, the designer's HTTP handler, and a host example");
        }
        public int[] GetIndexesOfIncompatibleViews() {
            throw new NotImplementedException("Part 002: layout JSON, the designer's HTTP handler, and a host example");
        }
        public void Dispose() {
        }
    }
    public class RenderedChart {
        public string Image { get; set; }
        public int[] Indexes { get; set; }
    }
}
