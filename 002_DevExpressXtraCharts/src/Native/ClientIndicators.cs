namespace DevExpress.XtraCharts.Native {
	public class ClientRegressionLine : ClientSingleLevelIndicator {
		protected override string TypeName { get { return "RL"; } }
		public ClientRegressionLine(DevExpress.XtraCharts.RegressionLine indicator) :
			base(indicator) {
		}
	}
	public class ClientSimpleMovingAverage : ClientSingleLevelIndicator {
		protected override string TypeName { get { return "SMA"; } }
		public ClientSimpleMovingAverage(DevExpress.XtraCharts.SimpleMovingAverage indicator) :
			base(indicator) {
		}
	}
	public class ClientExponentialMovingAverage : ClientSingleLevelIndicator {
		protected override string TypeName { get { return "EMA"; } }
		public ClientExponentialMovingAverage(DevExpress.XtraCharts.ExponentialMovingAverage indicator) :
			base(indicator) {
		}
	}
	public class ClientWeightedMovingAverage : ClientSingleLevelIndicator {
		protected override string TypeName { get { return "WMA"; } }
		public ClientWeightedMovingAverage(DevExpress.XtraCharts.WeightedMovingAverage indicator) :
			base(indicator) {
		}
	}
	public class ClientTriangularMovingAverage : ClientSingleLevelIndicator {
		protected override string TypeName { get { return "TMA"; } }
		public ClientTriangularMovingAverage(DevExpress.XtraCharts.TriangularMovingAverage indicator) :
			base(indicator) {
		}
	}
	public class ClientTripleExponentialMovingAverageTema : ClientSingleLevelIndicator {
		protected override string TypeName { get { return "TEMA"; } }
		public ClientTripleExponentialMovingAverageTema(DevExpress.XtraCharts.TripleExponentialMovingAverageTema indicator) :
			base(indicator) {
		}
	}
	public class ClientBollingerBands : ClientSingleLevelIndicator {
		protected override string TypeName { get { return "BB"; } }
		public ClientBollingerBands(DevExpress.XtraCharts.BollingerBands indicator) :
			base(indicator) {
		}
	}
	public class ClientMedianPrice : ClientIndicator {
		protected override string TypeName { get { return "MP"; } }
		public ClientMedianPrice(DevExpress.XtraCharts.MedianPrice indicator) :
			base(indicator) {
		}
	}
	public class ClientTypicalPrice : ClientIndicator {
		protected override string TypeName { get { return "TP"; } }
		public ClientTypicalPrice(DevExpress.XtraCharts.TypicalPrice indicator) :
			base(indicator) {
		}
	}
	public class ClientWeightedClose : ClientIndicator {
		protected override string TypeName { get { return "WC"; } }
		public ClientWeightedClose(DevExpress.XtraCharts.WeightedClose indicator) :
			base(indicator) {
		}
	}
	public class ClientAverageTrueRange : ClientIndicator {
		protected override string TypeName { get { return "ATR"; } }
		public ClientAverageTrueRange(DevExpress.XtraCharts.AverageTrueRange indicator) :
			base(indicator) {
		}
	}
	public class ClientChaikinsVolatility : ClientIndicator {
		protected override string TypeName { get { return "CHV"; } }
		public ClientChaikinsVolatility(DevExpress.XtraCharts.ChaikinsVolatility indicator) :
			base(indicator) {
		}
	}
	public class ClientCommodityChannelIndex : ClientIndicator {
		protected override string TypeName { get { return "CCI"; } }
		public ClientCommodityChannelIndex(DevExpress.XtraCharts.CommodityChannelIndex indicator) :
			base(indicator) {
		}
	}
	public class ClientDetrendedPriceOscillator : ClientSingleLevelIndicator {
		protected override string TypeName { get { return "DPO"; } }
		public ClientDetrendedPriceOscillator(DevExpress.XtraCharts.DetrendedPriceOscillator indicator) :
			base(indicator) {
		}
	}
	public class ClientMassIndex : ClientIndicator {
		protected override string TypeName { get { return "MI"; } }
		public ClientMassIndex(DevExpress.XtraCharts.MassIndex indicator) :
			base(indicator) {
		}
	}
	public class ClientMovingAverageConvergenceDivergence : ClientSingleLevelIndicator {
		protected override string TypeName { get { return "MACD"; } }
		public ClientMovingAverageConvergenceDivergence(DevExpress.XtraCharts.MovingAverageConvergenceDivergence indicator) :
			base(indicator) {
		}
	}
	public class ClientRateOfChange : ClientSingleLevelIndicator {
		protected override string TypeName { get { return "ROC"; } }
		public ClientRateOfChange(DevExpress.XtraCharts.RateOfChange indicator) :
			base(indicator) {
		}
	}
	public class ClientRelativeStrengthIndex : ClientSingleLevelIndicator {
		protected override string TypeName { get { return "RSI"; } }
		public ClientRelativeStrengthIndex(DevExpress.XtraCharts.RelativeStrengthIndex indicator) :
			base(indicator) {
		}
	}
	public class ClientStandardDeviation : ClientSingleLevelIndicator {
		protected override string TypeName { get { return "SD"; } }
		public ClientStandardDeviation(DevExpress.XtraCharts.StandardDeviation indicator) :
			base(indicator) {
		}
	}
	public class ClientTripleExponentialMovingAverageTrix : ClientSingleLevelIndicator {
		protected override string TypeName { get { return "TRIX"; } }
		public ClientTripleExponentialMovingAverageTrix(DevExpress.XtraCharts.TripleExponentialMovingAverageTrix indicator) :
			base(indicator) {
		}
	}
	public class ClientWilliamsR : ClientIndicator {
		protected override string TypeName { get { return "WR"; } }
		public ClientWilliamsR(DevExpress.XtraCharts.WilliamsR indicator) :
			base(indicator) {
		}
	}
	public class ClientFixedValueErrorBars : ClientIndicator {
		protected override string TypeName { get { return "FVEB"; } }
		public ClientFixedValueErrorBars(DevExpress.XtraCharts.FixedValueErrorBars indicator) :
			base(indicator) {
		}
	}
	public class ClientPercentageErrorBars : ClientIndicator {
		protected override string TypeName { get { return "PEB"; } }
		public ClientPercentageErrorBars(DevExpress.XtraCharts.PercentageErrorBars indicator) :
			base(indicator) {
		}
	}
	public class ClientStandardDeviationErrorBars : ClientIndicator {
		protected override string TypeName { get { return "SDEB"; } }
		public ClientStandardDeviationErrorBars(DevExpress.XtraCharts.StandardDeviationErrorBars indicator) :
			base(indicator) {
		}
	}
	public class ClientStandardErrorBars : ClientIndicator {
		protected override string TypeName { get { return "SEB"; } }
		public ClientStandardErrorBars(DevExpress.XtraCharts.StandardErrorBars indicator) :
			base(indicator) {
		}
	}
	public class ClientDataSourceBasedErrorBars : ClientIndicator {
		protected override string TypeName { get { return "DSEB"; } }
		public ClientDataSourceBasedErrorBars(DevExpress.XtraCharts.DataSourceBasedErrorBars indicator) :
			base(indicator) {
		}
	}
}
