/*
 * Maps each chart indicator model type to a client element that differs only in the short code its
 * TypeName returns. ClientChartElement.SerializeIdentity writes a non-empty TypeName as the tn
 * member, so this code is what tells the indicator kinds apart in the output, and every code in
 * this file is distinct. Each constructor takes only its matching model type and hands it to the
 * base class, which holds the rest of the behavior.
 */
namespace DevExpress.XtraCharts.Native {
	/// <summary>
	/// RL through BB, the seven classes down to ClientBollingerBands, derive from
	/// ClientSingleLevelIndicator.
	/// </summary>
	public class ClientRegressionLine : ClientSingleLevelIndicator {
		protected override string TypeName { get { return "RL"; } }
		/// <summary>
		/// The typed parameter turns a wrong pairing of model and client class into a compile
		/// error.
		/// </summary>
		public ClientRegressionLine(RegressionLine indicator) :
			base(indicator) {
		}
	}
	public class ClientSimpleMovingAverage : ClientSingleLevelIndicator {
		/// <summary>
		/// SMA, EMA, WMA and TMA follow the same pattern; only the code and the accepted model type
		/// change.
		/// </summary>
		protected override string TypeName { get { return "SMA"; } }
		public ClientSimpleMovingAverage(SimpleMovingAverage indicator) :
			base(indicator) {
		}
	}
	public class ClientExponentialMovingAverage : ClientSingleLevelIndicator {
		protected override string TypeName { get { return "EMA"; } }
		public ClientExponentialMovingAverage(ExponentialMovingAverage indicator) :
			base(indicator) {
		}
	}
	public class ClientWeightedMovingAverage : ClientSingleLevelIndicator {
		protected override string TypeName { get { return "WMA"; } }
		public ClientWeightedMovingAverage(WeightedMovingAverage indicator) :
			base(indicator) {
		}
	}
	public class ClientTriangularMovingAverage : ClientSingleLevelIndicator {
		protected override string TypeName { get { return "TMA"; } }
		public ClientTriangularMovingAverage(TriangularMovingAverage indicator) :
			base(indicator) {
		}
	}
	/// <summary>
	/// TEMA here and TRIX further down are two triple exponential types kept apart only by their
	/// code.
	/// </summary>
	public class ClientTripleExponentialMovingAverageTema : ClientSingleLevelIndicator {
		protected override string TypeName { get { return "TEMA"; } }
		public ClientTripleExponentialMovingAverageTema(TripleExponentialMovingAverageTema indicator) :
			base(indicator) {
		}
	}
	public class ClientBollingerBands : ClientSingleLevelIndicator {
		protected override string TypeName { get { return "BB"; } }
		public ClientBollingerBands(BollingerBands indicator) :
			base(indicator) {
		}
	}
	/// <summary>
	/// MP through CCI, the six classes down to ClientCommodityChannelIndex, derive from
	/// ClientIndicator rather than ClientSingleLevelIndicator.
	/// </summary>
	public class ClientMedianPrice : ClientIndicator {
		protected override string TypeName { get { return "MP"; } }
		public ClientMedianPrice(MedianPrice indicator) :
			base(indicator) {
		}
	}
	public class ClientTypicalPrice : ClientIndicator {
		protected override string TypeName { get { return "TP"; } }
		public ClientTypicalPrice(TypicalPrice indicator) :
			base(indicator) {
		}
	}
	public class ClientWeightedClose : ClientIndicator {
		protected override string TypeName { get { return "WC"; } }
		public ClientWeightedClose(WeightedClose indicator) :
			base(indicator) {
		}
	}
	public class ClientAverageTrueRange : ClientIndicator {
		protected override string TypeName { get { return "ATR"; } }
		public ClientAverageTrueRange(AverageTrueRange indicator) :
			base(indicator) {
		}
	}
	public class ClientChaikinsVolatility : ClientIndicator {
		protected override string TypeName { get { return "CHV"; } }
		public ClientChaikinsVolatility(ChaikinsVolatility indicator) :
			base(indicator) {
		}
	}
	public class ClientCommodityChannelIndex : ClientIndicator {
		protected override string TypeName { get { return "CCI"; } }
		public ClientCommodityChannelIndex(CommodityChannelIndex indicator) :
			base(indicator) {
		}
	}
	/// <summary>
	/// From here the base alternates: DPO is single-level, MI is not, MACD through TRIX are
	/// single-level, and WR is not.
	/// </summary>
	public class ClientDetrendedPriceOscillator : ClientSingleLevelIndicator {
		protected override string TypeName { get { return "DPO"; } }
		public ClientDetrendedPriceOscillator(DetrendedPriceOscillator indicator) :
			base(indicator) {
		}
	}
	public class ClientMassIndex : ClientIndicator {
		protected override string TypeName { get { return "MI"; } }
		public ClientMassIndex(MassIndex indicator) :
			base(indicator) {
		}
	}
	public class ClientMovingAverageConvergenceDivergence : ClientSingleLevelIndicator {
		protected override string TypeName { get { return "MACD"; } }
		public ClientMovingAverageConvergenceDivergence(MovingAverageConvergenceDivergence indicator) :
			base(indicator) {
		}
	}
	public class ClientRateOfChange : ClientSingleLevelIndicator {
		protected override string TypeName { get { return "ROC"; } }
		public ClientRateOfChange(RateOfChange indicator) :
			base(indicator) {
		}
	}
	public class ClientRelativeStrengthIndex : ClientSingleLevelIndicator {
		protected override string TypeName { get { return "RSI"; } }
		public ClientRelativeStrengthIndex(RelativeStrengthIndex indicator) :
			base(indicator) {
		}
	}
	/// <summary>
	/// SD is distinct from SDEB, the standard deviation error bars below, so the two never collide
	/// in the tn member.
	/// </summary>
	public class ClientStandardDeviation : ClientSingleLevelIndicator {
		protected override string TypeName { get { return "SD"; } }
		public ClientStandardDeviation(StandardDeviation indicator) :
			base(indicator) {
		}
	}
	public class ClientTripleExponentialMovingAverageTrix : ClientSingleLevelIndicator {
		protected override string TypeName { get { return "TRIX"; } }
		public ClientTripleExponentialMovingAverageTrix(TripleExponentialMovingAverageTrix indicator) :
			base(indicator) {
		}
	}
	public class ClientWilliamsR : ClientIndicator {
		protected override string TypeName { get { return "WR"; } }
		public ClientWilliamsR(WilliamsR indicator) :
			base(indicator) {
		}
	}
	/// <summary>
	/// All five error bar classes from here to the end derive from ClientIndicator.
	/// </summary>
	public class ClientFixedValueErrorBars : ClientIndicator {
		protected override string TypeName { get { return "FVEB"; } }
		public ClientFixedValueErrorBars(FixedValueErrorBars indicator) :
			base(indicator) {
		}
	}
	public class ClientPercentageErrorBars : ClientIndicator {
		protected override string TypeName { get { return "PEB"; } }
		public ClientPercentageErrorBars(PercentageErrorBars indicator) :
			base(indicator) {
		}
	}
	public class ClientStandardDeviationErrorBars : ClientIndicator {
		protected override string TypeName { get { return "SDEB"; } }
		public ClientStandardDeviationErrorBars(StandardDeviationErrorBars indicator) :
			base(indicator) {
		}
	}
	public class ClientStandardErrorBars : ClientIndicator {
		protected override string TypeName { get { return "SEB"; } }
		public ClientStandardErrorBars(StandardErrorBars indicator) :
			base(indicator) {
		}
	}
	/// <summary>
	/// A new indicator type needs its own class here and a code not used above.
	/// </summary>
	public class ClientDataSourceBasedErrorBars : ClientIndicator {
		protected override string TypeName { get { return "DSEB"; } }
		public ClientDataSourceBasedErrorBars(DataSourceBasedErrorBars indicator) :
			base(indicator) {
		}
	}
}
