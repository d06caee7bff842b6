/*
 * Renders a chart control to HTML and checks the client object model it embeds, a JSON tree with
 * short keys for titles, series, points, indicators and legend items. CreateChart builds one fixed
 * chart that most tests read back. The tests reach into that tree through Parse, Item, Numbers and
 * Point, which cast the dictionaries and object arrays that JavaScriptSerializer produces. Further
 * tests cover crosshair switches, side-by-side bar offsets, the mapping from indicator class to
 * client class and type tag, the failure path for an unknown indicator, and how single values are
 * written as JavaScript literals.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Script.Serialization;
using System.Web.UI;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraCharts.Web;
using Xunit;

namespace Charts.Tests {
	public class ObjectModelTests {
		/// <summary>
		/// The series has the points (1,10), (2,20), (3,30) and (4,40). A two-point moving average
		/// over them gives 15, 25 and 35 at the arguments 2, 3 and 4. The trend line runs from
		/// argument 1 to argument 4. The title text holds a newline so that its split into lines
		/// can be checked.
		/// </summary>
		static WebChartControl CreateChart() {
			WebChartControl control = new WebChartControl { ID = "chart" };
			Series series = new Series("Sales", new LineSeriesView());
			for (int i = 1; i <= 4; i++)
				series.Points.Add(new SeriesPoint(i, i * 10.0));
			series.Indicators.Add(new SimpleMovingAverage { PointsCount = 2 });
			TrendLine trendLine = new TrendLine { Name = "Trend" };
			trendLine.Point1.Argument = 1;
			trendLine.Point2.Argument = 4;
			series.Indicators.Add(trendLine);
			control.Chart.Series.Add(series);
			control.Chart.Legend.CustomItems.Add(new CustomLegendItem { Name = "Custom", Text = "Target" });
			control.Chart.Titles.Add(new DockableTitle { Text = "Sales\nQ1", Alignment = StringAlignment.Near, Dock = ChartTitleDockStyle.Bottom });
			return control;
		}
		/// <summary>
		/// JavaScriptSerializer turns JSON objects into Dictionary&lt;string, object&gt; and JSON
		/// arrays into object[]. The cast therefore only holds when the top-level value is an
		/// object.
		/// </summary>
		static Dictionary<string, object> Parse(string objectModel) {
			return (Dictionary<string, object>)new JavaScriptSerializer().DeserializeObject(objectModel);
		}
		static Dictionary<string, object> Item(object array, int index) {
			return (Dictionary<string, object>)((object[])array)[index];
		}
		static double[] Numbers(object array) {
			return ((object[])array).Select(Convert.ToDouble).ToArray();
		}
		static Dictionary<string, object> Point(Dictionary<string, object> element, string key) {
			return (Dictionary<string, object>)element[key];
		}
		[Fact]
		public void RenderedControlHoldsImageAndObjectModel() {
			StringWriter html = new StringWriter();
			CreateChart().RenderControl(new HtmlTextWriter(html));
			string page = html.ToString();
			// The offset of 7 is the length of "base64,". The image data then runs up to the
			// closing quote of the attribute.
			string image = page.Substring(page.IndexOf("base64,") + 7);
			using (Bitmap bitmap = new Bitmap(new MemoryStream(Convert.FromBase64String(image.Substring(0, image.IndexOf('"'))))))
				Assert.Equal(new Size(300, 200), bitmap.Size);
			// The offset of 18 is the length of the assignment prefix. The JSON then ends at the
			// closing script tag, with whitespace and the trailing semicolon trimmed away.
			string script = page.Substring(page.IndexOf("window[\"chart\"] = ") + 18);
			Dictionary<string, object> chart = Parse(script.Substring(0, script.IndexOf("</script>")).TrimEnd().TrimEnd(';'));

			Dictionary<string, object> title = Item(chart["t"], 0);
			// The newline in the title text splits it into separate entries of the "l" array.
			Assert.Equal(new object[] { "Sales", "Q1" }, (object[])title["l"]);
			Assert.Equal("Near", title["a"]);
			Assert.Equal("Bottom", title["d"]);

			Dictionary<string, object> series = Item(chart["s"], 0);
			Assert.Equal("Sales", series["n"]);
			Assert.Equal(4, ((object[])series["p"]).Length);
			Assert.Equal(3.0, Convert.ToDouble(Item(series["p"], 2)["x"]));
			Assert.Equal(new[] { 30.0 }, Numbers(Item(series["p"], 2)["y"]));

			Dictionary<string, object> average = Item(series["i"], 0);
			Assert.Equal("SMA", average["tn"]);
			Assert.Equal("Simple Moving Average", average["n"]);
			// The average needs two points, so the first one lands at argument 2. Its points then
			// sit at the arguments 2, 3 and 4.
			Assert.Equal(new[] { 2.0, 3.0, 4.0 }, ((object[])average["p"]).Select(p => Convert.ToDouble(((Dictionary<string, object>)p)["a"])));
			// The first averaged value is (10 + 20) / 2 = 15, and (20 + 30) / 2 = 25 comes next.
			Assert.Equal(new[] { 15.0 }, Numbers(Item(average["p"], 0)["chv"]));
			Assert.Equal(25.0, Convert.ToDouble(Point(Item(average["p"], 1), "vbt")["Value"]));
			Assert.Equal(3, ((object[])average["cvi"]).Length);

			Dictionary<string, object> trend = Item(series["i"], 1);
			Assert.Equal("TL", trend["tn"]);
			Assert.Equal("Trend", trend["n"]);
			Assert.False(trend.ContainsKey("p"));
			// Only the arguments of the control points were set. The y values 10 and 40 are the
			// series values at arguments 1 and 4.
			Assert.Equal(new[] { 1.0, 10.0 }, new[] { Convert.ToDouble(Point(trend, "cp1")["x"]), Convert.ToDouble(Point(trend, "cp1")["y"]) });
			Assert.Equal(new[] { 4.0, 40.0 }, new[] { Convert.ToDouble(Point(trend, "cp2")["x"]), Convert.ToDouble(Point(trend, "cp2")["y"]) });
			Assert.Equal("Value", Point(trend, "p2")["vl"]);

			Dictionary<string, object> legend = (Dictionary<string, object>)chart["l"];
			Assert.Equal("Custom", Item(legend["c"], 0)["n"]);
			Assert.Equal("Target", Item(legend["c"], 0)["t"]);
			// The legend lists the series first, then its two indicators in the order they were
			// added, then the custom item.
			Assert.Equal(new object[] { "Sales", "Simple Moving Average", "Trend", "Target" }, ((object[])legend["i"]).Select(i => ((Dictionary<string, object>)i)["litext"]));
			// The trend line item points back to series 0 and indicator 1 of that series.
			Assert.Equal(new object[] { 0, 1 }, new[] { Item(legend["i"], 2)["sid"], Item(legend["i"], 2)["iid"] });
		}
		[Fact]
		public void WithCrosshairOffIndicatorWritesNoCrosshairProperties() {
			WebChartControl control = CreateChart();
			control.Chart.CrosshairEnabled = false;
			Dictionary<string, object> average = Item(Item(Parse(control.GetClientObjectModel())["s"], 0)["i"], 0);
			// With the crosshair off for the whole chart, only the name, type tag and value level
			// remain. The keys are sorted ordinally, so the check does not depend on their order.
			Assert.Equal(new[] { "n", "tn", "vl" }, average.Keys.OrderBy(k => k, StringComparer.Ordinal));
		}
		[Fact]
		public void IndicatorWithCrosshairOffTellsTheBrowserSo() {
			WebChartControl control = CreateChart();
			control.Chart.Series[0].Indicators[0].CrosshairEnabled = false;
			Dictionary<string, object> average = Item(Item(Parse(control.GetClientObjectModel())["s"], 0)["i"], 0);
			// Here the chart-wide crosshair stays on, but the indicator's own switch is sent to
			// the browser and the "clp" key is left out.
			Assert.Equal(false, average["ace"]);
			Assert.False(average.ContainsKey("clp"));
		}
		[Fact]
		public void SideBySideBarsShareTheBarWidthCentredOnTheirArgument() {
			WebChartControl control = new WebChartControl();
			foreach (Series series in new[] { new Series("A", new SideBySideBarSeriesView { BarWidth = 0.8 }), new Series("Line", new LineSeriesView()), new Series("B", new SideBySideBarSeriesView { BarWidth = 0.8 }) }) {
				series.Points.Add(new SeriesPoint(1, 5.0));
				control.Chart.Series.Add(series);
			}
			object[] series3 = (object[])Parse(control.GetClientObjectModel())["s"];
			Dictionary<string, object>[] points = series3.Select(s => Item(((Dictionary<string, object>)s)["p"], 0)).ToArray();
			// The two bar series share the 0.8 width, so each bar is 0.4 wide and sits 0.2 to the
			// left or right of argument 1. The line series placed between them takes no share.
			Assert.Equal(new[] { -0.2, 0.4, 0.0 }, new[] { "o", "bw", "fo" }.Select(k => Convert.ToDouble(points[0][k])));
			Assert.Equal(new[] { 0.2, 0.4, 0.0 }, new[] { "o", "bw", "fo" }.Select(k => Convert.ToDouble(points[2][k])));
			Assert.False(points[1].ContainsKey("o") || points[1].ContainsKey("bw") || points[1].ContainsKey("fo"));
		}
		[Fact]
		public void EachIndicatorKindGetsItsClientClassAndTypeTag() {
			// Each entry is the class name in DevExpress.XtraCharts followed by the type tag it is
			// expected to get. Some classes carry a suffix, such as
			// TripleExponentialMovingAverageTema, while their tag does not.
			string[] tags = { "RegressionLine RL", "TrendLine TL", "FibonacciIndicator FI", "SimpleMovingAverage SMA", "ExponentialMovingAverage EMA",
				"WeightedMovingAverage WMA", "TriangularMovingAverage TMA", "TripleExponentialMovingAverageTema TEMA", "BollingerBands BB", "MedianPrice MP",
				"TypicalPrice TP", "WeightedClose WC", "AverageTrueRange ATR", "ChaikinsVolatility CHV", "CommodityChannelIndex CCI",
				"DetrendedPriceOscillator DPO", "MassIndex MI", "MovingAverageConvergenceDivergence MACD", "RateOfChange ROC", "RelativeStrengthIndex RSI",
				"StandardDeviation SD", "TripleExponentialMovingAverageTrix TRIX", "WilliamsR WR", "FixedValueErrorBars FVEB", "PercentageErrorBars PEB",
				"StandardDeviationErrorBars SDEB", "StandardErrorBars SEB", "DataSourceBasedErrorBars DSEB" };
			WebChartControl control = new WebChartControl();
			Series series = new Series("S", new LineSeriesView());
			series.Points.Add(new SeriesPoint(1, 5.0));
			control.Chart.Series.Add(series);
			foreach (string tag in tags) {
				// The type is found by name in the indicator assembly and created with its
				// parameterless constructor.
				Indicator indicator = (Indicator)Activator.CreateInstance(typeof(Indicator).Assembly.GetType("DevExpress.XtraCharts." + tag.Split(' ')[0]));
				series.Indicators.Add(indicator);
				Assert.Equal("Client" + tag.Split(' ')[0], ClientIndicator.CreateInstance(indicator).GetType().Name);
			}
			object[] indicators = (object[])Item(Parse(control.GetClientObjectModel())["s"], 0)["i"];
			// The indicators were added in the same order as the tags, so the "tn" values must
			// match the tags one by one.
			Assert.Equal(tags.Select(t => t.Split(' ')[1]), indicators.Select(i => ((Dictionary<string, object>)i)["tn"]));
		}
		/// <summary>
		/// This subclass has no client counterpart, so it exercises the fallback path of
		/// ClientIndicator.CreateInstance.
		/// </summary>
		class UnknownIndicator : Indicator {
		}
		/// <summary>
		/// Collects everything written to the trace listeners, so the test can read the failure
		/// message.
		/// </summary>
		class FailListener : TraceListener {
			public readonly StringBuilder Messages = new StringBuilder();
			public override void Write(string message) { Messages.Append(message); }
			public override void WriteLine(string message) { Messages.AppendLine(message); }
		}
		[Fact]
		public void UnknownIndicatorTypeFailsAndGivesNoClientIndicator() {
			FailListener listener = new FailListener();
			Trace.Listeners.Add(listener);
			try {
				Assert.Null(ClientIndicator.CreateInstance(new UnknownIndicator()));
			} finally {
				// Removing the listener in finally keeps it from collecting output in later tests
				// even when the assertion throws.
				Trace.Listeners.Remove(listener);
			}
			Assert.Contains("Unknown indicator type", listener.Messages.ToString());
		}
		[Fact]
		public void ValuesAreWrittenByTheirRunTimeType() {
			string text = JavaScriptObjectConverter.Default.ToString(new object[] { "a\"b\n</script>", 1.5f, double.NaN, new DateTime(2020, 1, 31, 8, 0, 0), true, null, ValueLevel.High });
			// The expected text shows the escapes: the quote and newline are escaped, and "</"
			// becomes "<\/". The float prints as 1.5, NaN stays bare, and the DateTime becomes a
			// Date constructor with a zero-based month (January is 0) and milliseconds. The enum
			// is written as its name.
			Assert.Equal("[\"a\\\"b\\n<\\/script>\",1.5,NaN,new Date(2020,0,31,8,0,0,0),true,null,\"High\"]", text);
			// Map reads the list as alternating keys and values, and an array value becomes a JSON
			// array.
			Assert.Equal("{\"x\":1,\"y\":[2]}", JavaScriptObjectConverter.Map.ToString(new List<object> { "x", 1, "y", new[] { 2 } }));
		}
	}
}
