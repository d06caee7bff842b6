// Stand-in for the chart engine's indicators (DevExpress.XtraCharts): the 28 indicator kinds the web chart knows.
// The engine's calculations are not rebuilt: a simple moving average averages its series' values over its period,
// every other kind takes the series' values at its value level as they are; financial indicators are straight
// lines through two points of the series.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using DevExpress.Charts.Native;
using DevExpress.Utils.Serializing;
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts {
	public abstract class Indicator : ChartElement, IIndicator {
		[XtraSerializableProperty]
		public string TypeNameSerializable { get { return GetType().Name; } }
		[XtraSerializableProperty]
		public string Name { get; set; }
		[XtraSerializableProperty]
		public bool Visible { get; set; }
		[XtraSerializableProperty]
		public Color Color { get; set; }
		[XtraSerializableProperty]
		public bool CrosshairEnabled { get; set; }
		[XtraSerializableProperty]
		public bool CrosshairLabelVisibility { get; set; }
		[XtraSerializableProperty]
		public bool CrosshairContentShowInLabel { get; set; }
		[XtraSerializableProperty]
		public string CrosshairLabelPattern { get; set; }
		[XtraSerializableProperty]
		public string CrosshairEmptyValueLegendText { get; set; }
		[XtraSerializableProperty(XtraSerializationVisibility.Content)]
		public TextOptions CrosshairTextOptions { get; private set; }
		protected Indicator() {
			Visible = true;
			CrosshairEnabled = true;
			CrosshairLabelVisibility = true;
			CrosshairContentShowInLabel = true;
			CrosshairTextOptions = new TextOptions();
		}
		public virtual string IndicatorName {
			get { return Regex.Replace(GetType().Name, "(?<=[a-z])(?=[A-Z])", " "); }
		}
		protected virtual ValueLevel SourceValueLevel { get { return ValueLevel.Value; } }
		protected internal virtual bool IsStraightLine { get { return false; } }
		internal Series Series { get { return Owner as Series; } }
		protected virtual double[] Calculate(double[] values) {
			return values;
		}
		internal double[] CalculateValues() {
			if (Series == null)
				return new double[0];
			double[] values = new double[Series.Points.Count];
			for (int i = 0; i < values.Length; i++)
				values[i] = Series.Points[i].GetValue(SourceValueLevel);
			return Calculate(values);
		}
		bool IIndicator.IsStraightLine { get { return IsStraightLine; } }
		bool IIndicator.Visible { get { return Visible; } }
		IndicatorPointToStringConverter IIndicator.IndicatorPointToStringConverter {
			get { return new IndicatorPointToStringConverter(IndicatorName); }
		}
		object IIndicator.GetArgumentByIndex(int index, double min, double max) {
			return Series.Points[Series.Points.Count - CalculateValues().Length + index].Argument;
		}
		Dictionary<IndicatorValueLevelCore, double> IIndicator.GetValuesByIndex(int index, double min, double max) {
			return new Dictionary<IndicatorValueLevelCore, double> { { IndicatorValueLevelCore.Value, CalculateValues()[index] } };
		}
	}
	public abstract class SingleLevelIndicator : Indicator {
		[XtraSerializableProperty]
		public ValueLevel ValueLevel { get; set; }
		protected override ValueLevel SourceValueLevel { get { return ValueLevel; } }
	}
	public class FinancialIndicatorPoint {
		[XtraSerializableProperty]
		public object Argument { get; set; }
		[XtraSerializableProperty]
		public ValueLevel ValueLevel { get; set; }
	}
	public abstract class FinancialIndicator : Indicator {
		[XtraSerializableProperty(XtraSerializationVisibility.Content)]
		public FinancialIndicatorPoint Point1 { get; private set; }
		[XtraSerializableProperty(XtraSerializationVisibility.Content)]
		public FinancialIndicatorPoint Point2 { get; private set; }
		protected FinancialIndicator() {
			Point1 = new FinancialIndicatorPoint();
			Point2 = new FinancialIndicatorPoint();
		}
		protected internal override bool IsStraightLine { get { return true; } }
	}
	public class TrendLine : FinancialIndicator {
		/// <summary>
		/// This flag is only stored and serialized in this stub: nothing here extends the line past
		/// its two points, which the engine does when the flag is set.
		/// </summary>
		[XtraSerializableProperty]
		public bool ExtrapolateToInfinity { get; set; }
	}
	public class FibonacciIndicator : FinancialIndicator { }
	public class RegressionLine : SingleLevelIndicator { }
	public class SimpleMovingAverage : SingleLevelIndicator {
		[XtraSerializableProperty]
		public int PointsCount { get; set; }
		public SimpleMovingAverage() {
			PointsCount = 10;
		}
		protected override double[] Calculate(double[] values) {
			int period = Math.Max(1, PointsCount);
			double[] result = new double[Math.Max(0, values.Length - period + 1)];
			for (int i = 0; i < result.Length; i++) {
				double sum = 0;
				for (int j = 0; j < period; j++)
					sum += values[i + j];
				result[i] = sum / period;
			}
			return result;
		}
	}
	public class ExponentialMovingAverage : SingleLevelIndicator { }
	public class WeightedMovingAverage : SingleLevelIndicator { }
	public class TriangularMovingAverage : SingleLevelIndicator { }
	public class TripleExponentialMovingAverageTema : SingleLevelIndicator { }
	public class BollingerBands : SingleLevelIndicator { }
	public class DetrendedPriceOscillator : SingleLevelIndicator { }
	public class MovingAverageConvergenceDivergence : SingleLevelIndicator { }
	public class RateOfChange : SingleLevelIndicator { }
	public class RelativeStrengthIndex : SingleLevelIndicator { }
	public class StandardDeviation : SingleLevelIndicator { }
	public class TripleExponentialMovingAverageTrix : SingleLevelIndicator { }
	public class MedianPrice : Indicator { }
	public class TypicalPrice : Indicator { }
	public class WeightedClose : Indicator { }
	public class AverageTrueRange : Indicator { }
	public class ChaikinsVolatility : Indicator { }
	public class CommodityChannelIndex : Indicator { }
	public class MassIndex : Indicator { }
	public class WilliamsR : Indicator { }
	public class FixedValueErrorBars : Indicator { }
	public class PercentageErrorBars : Indicator { }
	public class StandardDeviationErrorBars : Indicator { }
	public class StandardErrorBars : Indicator { }
	public class DataSourceBasedErrorBars : Indicator { }
}
