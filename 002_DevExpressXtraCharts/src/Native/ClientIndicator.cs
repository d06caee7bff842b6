/*
 * Turns a chart indicator into the client-side element tree used for crosshair display.
 * CreateInstance picks the concrete wrapper from the indicator's runtime type. The constructor
 * then builds crosshair value items, crosshair text options and, for indicators that are not
 * straight lines, one ClientIndicatorPoint per line point. FillChildElements and
 * SerializeProperties both check the owning Chart's ActualCrosshairEnabled, so nothing
 * crosshair-related is emitted while the chart's crosshair is off. The indicator's own crosshair
 * setting further gates the detailed properties written by SerializeIndicatorProperties.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DevExpress.Charts.Native;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraCharts.Web;

namespace DevExpress.XtraCharts.Native {
	/// <summary>
	/// Client element for one computed indicator point; it has no inner object and carries only the
	/// argument and the values keyed by value level that it was constructed with.
	/// </summary>
	public class ClientIndicatorPoint : ClientChartElement {
		public object Argument { get; private set; }
		Dictionary<IndicatorValueLevelCore, double> ValuesByType { get; set; }
		protected override object InnerObject { get { return null; } }
		protected override bool ShouldSerializeProperties { get { return true; } }
		public ClientIndicatorPoint(object argument, Dictionary<IndicatorValueLevelCore, double> valuesByType) {
			Argument = argument;
			ValuesByType = valuesByType;
		}
		protected override void SerializeProperties(StringBuilder builder) {
			base.SerializeProperties(builder);
			SerializeProperty(builder, "a", Argument, false);
			// The dictionary is written under vbt with the true flag, and its Values collection is
			// written again on its own under chv.
			SerializeProperty(builder, "vbt", ValuesByType, true);
			SerializeProperty(builder, "chv", ValuesByType.Values, false);
		}
	}
	public abstract class ClientIndicator : ClientChartElementNamed {
		readonly DevExpress.XtraCharts.Indicator indicator;
		readonly ClientChartElements clientCrosshairValueItems;
		readonly ClientTextOptions crosshairTextOptions;
		readonly ClientChartElements clientPoints;
		/// <summary>
		/// Maps an indicator to its wrapper by testing runtime types in order, and the first match
		/// wins. A type deriving from another listed type must therefore be tested before that type
		/// to get its own wrapper. An unrecognized type triggers ChartDebug.Fail and yields null,
		/// which callers must handle.
		/// </summary>
		public static ClientIndicator CreateInstance(DevExpress.XtraCharts.Indicator indicator) {
			if (indicator is RegressionLine)
				return new ClientRegressionLine((RegressionLine)indicator);
			if (indicator is TrendLine)
				return new ClientTrendLine((TrendLine)indicator);
			if (indicator is FibonacciIndicator)
				return new ClientFibonacciIndicator((FibonacciIndicator)indicator);
			if (indicator is SimpleMovingAverage)
				return new ClientSimpleMovingAverage((SimpleMovingAverage)indicator);
			if (indicator is ExponentialMovingAverage)
				return new ClientExponentialMovingAverage((ExponentialMovingAverage)indicator);
			if (indicator is WeightedMovingAverage)
				return new ClientWeightedMovingAverage((WeightedMovingAverage)indicator);
			if (indicator is TriangularMovingAverage)
				return new ClientTriangularMovingAverage((TriangularMovingAverage)indicator);
			if (indicator is TripleExponentialMovingAverageTema)
				return new ClientTripleExponentialMovingAverageTema((TripleExponentialMovingAverageTema)indicator);
			if (indicator is BollingerBands)
				return new ClientBollingerBands((BollingerBands)indicator);
			if (indicator is MedianPrice)
				return new ClientMedianPrice((MedianPrice)indicator);
			if (indicator is TypicalPrice)
				return new ClientTypicalPrice((TypicalPrice)indicator);
			if (indicator is WeightedClose)
				return new ClientWeightedClose((WeightedClose)indicator);
			if (indicator is AverageTrueRange)
				return new ClientAverageTrueRange((AverageTrueRange)indicator);
			if (indicator is ChaikinsVolatility)
				return new ClientChaikinsVolatility((ChaikinsVolatility)indicator);
			if (indicator is CommodityChannelIndex)
				return new ClientCommodityChannelIndex((CommodityChannelIndex)indicator);
			if (indicator is DetrendedPriceOscillator)
				return new ClientDetrendedPriceOscillator((DetrendedPriceOscillator)indicator);
			if (indicator is MassIndex)
				return new ClientMassIndex((MassIndex)indicator);
			if (indicator is MovingAverageConvergenceDivergence)
				return new ClientMovingAverageConvergenceDivergence((MovingAverageConvergenceDivergence)indicator);
			if (indicator is RateOfChange)
				return new ClientRateOfChange((RateOfChange)indicator);
			if (indicator is RelativeStrengthIndex)
				return new ClientRelativeStrengthIndex((RelativeStrengthIndex)indicator);
			if (indicator is StandardDeviation)
				return new ClientStandardDeviation((StandardDeviation)indicator);
			if (indicator is TripleExponentialMovingAverageTrix)
				return new ClientTripleExponentialMovingAverageTrix((TripleExponentialMovingAverageTrix)indicator);
			if (indicator is WilliamsR)
				return new ClientWilliamsR((WilliamsR)indicator);
			if (indicator is FixedValueErrorBars)
				return new ClientFixedValueErrorBars((FixedValueErrorBars)indicator);
			if (indicator is PercentageErrorBars)
				return new ClientPercentageErrorBars((PercentageErrorBars)indicator);
			if (indicator is StandardDeviationErrorBars)
				return new ClientStandardDeviationErrorBars((StandardDeviationErrorBars)indicator);
			if (indicator is StandardErrorBars)
				return new ClientStandardErrorBars((StandardErrorBars)indicator);
			if (indicator is DataSourceBasedErrorBars)
				return new ClientDataSourceBasedErrorBars((DataSourceBasedErrorBars)indicator);
			ChartDebug.Fail("Unknown indicator type");
			return null;
		}
		/// <summary>
		/// Walks up the Owner chain from the indicator and stops at the first owner that is a
		/// Chart; if the chain ends without one, null is returned. For owners B then Chart, the
		/// loop tests B, moves up to B, then finds the Chart as B's owner and breaks.
		/// </summary>
		protected Chart Chart {
			get {
				IOwnedElement owner = indicator;
				Chart chart = null;
				while (owner.Owner != null) {
					chart = owner.Owner as Chart;
					if (chart != null)
						break;
					owner = owner.Owner;
				}
				return chart;
			}
		}
		protected override object InnerObject { get { return indicator; } }
		protected override bool ShouldSerializeProperties { get { return true; } }
		protected ClientIndicator(DevExpress.XtraCharts.Indicator indicator) : 
			base((string.IsNullOrEmpty(indicator.Name)) ? indicator.IndicatorName :  indicator.Name) {
			// The field is assigned before the two factory calls below because both of them read
			// it.
			this.indicator = indicator;
			this.clientCrosshairValueItems = CreateClientCrosshairValueItems();
			this.crosshairTextOptions = new ClientTextOptions(indicator.CrosshairTextOptions);
			this.clientPoints = CreateClientPoints();
		}
		ClientChartElements CreateClientPoints() {
			IIndicator iindicator = indicator;
			// Straight-line indicators get no point list, so clientPoints stays null and
			// FillChildElements skips it.
			if (iindicator.IsStraightLine)
				return null;
			int pointCount = CommonUtils.GetIndicatorMaxLinePoints(indicator);
			ClientChartElements points = new ClientChartElements(pointCount);
			// Each point is sampled by index with NaN passed for both extra arguments; the
			// argument and the per-level values come from the IIndicator interface.
			for (int i = 0; i < pointCount; i++)
				points.Elements[i] = new ClientIndicatorPoint(iindicator.GetArgumentByIndex(i, double.NaN, double.NaN), iindicator.GetValuesByIndex(i, double.NaN, double.NaN));
			return points;
		}
		ClientChartElements CreateClientCrosshairValueItems() {
			ClientChartElements result = null;
			// Items are built only when the indicator's own crosshair is enabled and sorted
			// crosshair data exists; otherwise the result is null. For three data entries the list
			// holds three ClientCrosshairValueItem elements in the sorted order.
			if (CommonUtils.GetIndicatorActualCrosshairEnabled(indicator)) {
				CrosshairDataList crosshairData = CommonUtils.GetCrosshairSortedData(indicator);
				if (crosshairData != null) {
					result = new ClientChartElements(crosshairData.Count);
					for (int i = 0; i < crosshairData.Count; i++)
						result.Elements[i] = new ClientCrosshairValueItem(crosshairData[i]);
				}
			}
			return result;
		}
		/// <summary>
		/// Child names are resolved by reference, so only the exact instances created in the
		/// constructor map to p, cvi and cto.
		/// </summary>
		protected override string GetElementName(ClientChartElementBase element) {
			if (element == clientPoints)
				return "p";
			if (element == clientCrosshairValueItems)
				return "cvi";
			if (element == crosshairTextOptions)
				return "cto";
			return base.GetElementName(element);
		}
		protected override void FillChildElements(List<ClientChartElementBase> childElements) {
			base.FillChildElements(childElements);
			// The chart-level crosshair switch gates every child added here. Crosshair value items
			// must also exist, and the points list is added only for indicators that built one.
			bool crosshairEnabled = Chart.ActualCrosshairEnabled;
			if (crosshairEnabled && clientCrosshairValueItems != null)
				childElements.Add(clientCrosshairValueItems);
			if (crosshairEnabled) {
				childElements.Add(crosshairTextOptions);
				if (clientPoints != null)
					childElements.Add(clientPoints);
			}
		}
		protected override void SerializeProperties(StringBuilder builder) {
			base.SerializeProperties(builder);
			// ace is written whenever the chart crosshair is on, even when it is false for this
			// indicator; the detailed properties follow only when it is true.
			if (Chart.ActualCrosshairEnabled) {
				bool actualCrosshairEnabled = CommonUtils.GetIndicatorActualCrosshairEnabled(indicator);
				IIndicator iindicator = indicator;
				SerializeProperty(builder, "ace", actualCrosshairEnabled, false);
				if (actualCrosshairEnabled)
					SerializeIndicatorProperties(builder, iindicator);
			}
		}
		/// <summary>
		/// Derived classes override this to append their own properties after calling the base, as
		/// the trend line wrapper does.
		/// </summary>
		protected virtual void SerializeIndicatorProperties(StringBuilder builder, IIndicator iindicator) {
			IndicatorPointToStringConverter converter = iindicator.IndicatorPointToStringConverter;
			string pattern = indicator.CrosshairLabelPattern;
			// Without a custom CrosshairLabelPattern, the converter supplies two defaults: one for
			// a single label and one for a group. With a custom pattern, both properties get the
			// same text.
			string crosshair = string.IsNullOrEmpty(pattern) ? converter.GetDefaultPattern(false) : pattern;
			string crosshairGroup = string.IsNullOrEmpty(pattern) ? converter.GetDefaultPattern(true) : pattern;
			// Line breaks become HTML <br/> tags, so "Open\nClose" is sent as "Open<br/>Close".
			SerializeProperty(builder, "clp", crosshair.Replace("\n", "<br/>"), false);
			SerializeProperty(builder, "gep", crosshairGroup.Replace("\n", "<br/>"), false);
			SerializeProperty(builder, "aclv", CommonUtils.GetSeriesActualCrosshairLabelVisibility(indicator), false);
			SerializeProperty(builder, "ccil", CommonUtils.GetActualCrosshairContentShowInLabel(indicator), false);
			SerializeProperty(builder, "cevlt", indicator.CrosshairEmptyValueLegendText, false);
			// The color is the indicator's actual color as resolved by CommonUtils, formatted
			// through GetColorString.
			SerializeProperty(builder, "c", GetColorString(CommonUtils.GetActualIndicatorColor(indicator)), false);
			SerializeProperty(builder, "isl", iindicator.IsStraightLine, false);
		}
	}
}
