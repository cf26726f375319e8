/*
 * Checks a section under axial force and bending about both axes by combining the single-axis
 * moment capacities with an exponent a in Eq_5_39CombinedBendingUtilization. The constructor runs
 * one CompressionCalculation up front and reuses it for the compression check and for NRd. It
 * returns early when compression capacity is exceeded or when NEd is tensile. Otherwise it derives
 * a from NEd/NRd, gets MyRd and MzRd from two single-axis section calculators loaded with the
 * design forces, and takes the combined utilization. For compressed sections outside fire design
 * it also builds a minimum-eccentricity check, exposed through MinimumCapacityString and
 * IsMinimumCapacityOK.
 */
using BelveZa.Concrete.BendingMomentCapacity.Library;
using BelveZa.Concrete.BendingMomentCapacity.Library.Models;
using BelveZa.Concrete.Library.EN1992_1_1.AxialForce;
using BelveZa.Concrete.Library.EN1992_1_1.Section3_1_Concrete;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_1_Bending;
using BelveZa.Concrete.Library.EN1992_1_2;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.ConcreteSections.Fire;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Models.Settings;
using BelveZa.Library.Extensions;
using BelveZa.Library.Models;
using GarveZa.Library.Units;


namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_1_BendingAndAxialForce
{
	/// <summary>
	/// Based on Eurocode 2: Design of concrete structures | 5.8.9 Biaxial bending
	/// </summary>
	public class BiaxialBendingAndAxialForce_5_8_9 : IConcreteCalculation, IDesignCalculation
	{
		public double Utilization { get; } = double.NaN;
		public bool Calculated { get; } = false;
		public virtual string Description { get; } = "Bending Moment and Axial Force (EN 1992-1-1 5.8.9)";
		public bool ValidInput { get; } = false;
		public virtual int EquationNo { get; } = 1023;

		internal BiaxialBendingAndAxialForce_5_8_9(BeamSection beamSection, IConcreteDesignFactors designFactors, bool isFire = false)
		{
			BeamSection = beamSection;
			DesignFactors = designFactors;
			GammaC = designFactors.GammaC;
			GammaS = designFactors.GammaS;
			AlphaCC = designFactors.AlphaCC;
			ConcreteSection = BeamSection.ConcreteSection;
			ValidInput = CheckInput();
			// Created before the checks so the compression test and NRd share one calculation.
			CompressionCalculation = new(BeamSection, DesignFactors);
			if (IsCompressionCapacityExceeded())
			{
				(Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters("Compression capacity of the section is exceeded");
				return;
			}

			// Any positive NEd ends here, so everything below runs only with NEd ≤ 0.
			if (IsTensionCapacityExceeded())
			{
				(Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters("Tension capacity of the section is exceeded");
				return;
			}

			NRd = CompressionCalculation.NRd;

			// Must follow the NRd assignment, because NRd is the divisor of the ratio.
			a = CalculateExponentA(BeamSection.SectionalForce.NEd, NRd);

			//Values used in calculation
			ConcreteSectionCalculatorPureMy = ConcreteSection.ConcreteSectionCalculatorService.GetConcreteSectionCalculatorMyBending(GammaC, GammaS, BeamSection.SectionalForce.NEd, BeamSection.SectionalForce.MyEd, BeamSection.SectionalForce.MyEdValueType, AlphaCC);
			ConcreteSectionCalculatorPureMz = ConcreteSection.ConcreteSectionCalculatorService.GetConcreteSectionCalculatorMzBending(GammaC, GammaS, BeamSection.SectionalForce.NEd, BeamSection.SectionalForce.MzEd, BeamSection.SectionalForce.MzEdValueType, AlphaCC);
			// The My calculator's capacity is read from its MX reaction, and the Mz calculator's
			// from its MY reaction.
			MyRd = ConcreteSectionCalculatorPureMy.GetReactions().MX;
			MzRd = ConcreteSectionCalculatorPureMz.GetReactions().MY;

			double myEd = BeamSection.SectionalForce.MyEd;
			double myRd = MyRd;
			double mzEd = BeamSection.SectionalForce.MzEd;
			double mzRd = MzRd;
			Eq_5_39CombinedBendingUtilization = new Eq_5_39CombinedBendingUtilization(myEd, mzEd, myRd, mzRd, a);
			Utilization = Eq_5_39CombinedBendingUtilization.Utilization;

			// Zero axial force or fire design leaves the minimum-capacity check null.
			if (BeamSection.SectionalForce.NEd < 0 && !isFire)
			{
				this.BiaxialBendingAndAxialForceMinimumCapacity = new BiaxialBendingAndAxialForceMinimumCapacity(BeamSection, DesignFactors);
			}

			(Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters(GetErrorMessage());
		}

		public BeamSection BeamSection { get; }
		public IConcreteSection ConcreteSection { get; }
		public IConcreteDesignFactors DesignFactors { get; }
		public double GammaC { get; }
		public double GammaS { get; }
		public double AlphaCC { get; }

		// Values used for calculation
		public double NRd { get; }
		public double MyRd { get; }
		public double MzRd { get; }
		public double a { get; }
		public ConcreteSectionCalculator ConcreteSectionCalculatorPureMy { get; }
		public ConcreteSectionCalculator ConcreteSectionCalculatorPureMz { get; }
		public Reaction Reaction { get; }
		public Eq_5_39CombinedBendingUtilization Eq_5_39CombinedBendingUtilization { get; }
		public CompressionCalculation CompressionCalculation { get; }

		// Values for calculation parameters
		public string ErrorMessage { get; }
		public BiaxialBendingAndAxialForceMinimumCapacity? BiaxialBendingAndAxialForceMinimumCapacity { get; }
		public string MinimumCapacityString => BiaxialBendingAndAxialForceMinimumCapacity?.GetMinimumCapacityString() ?? "";
		/// <summary>
		/// Without a minimum check the section counts as OK and the string above is empty.
		/// </summary>
		public bool IsMinimumCapacityOK => BiaxialBendingAndAxialForceMinimumCapacity?.IsMinimumCapacityOK() ?? true;

		private bool CheckInput()
		{
			if (GammaS <= 0) return false;
			if (GammaC <= 0) return false;
			if (ConcreteSection is null) return false;


			return true;
		}

		protected virtual string GetErrorMessage()
		{
			return "Biaxial Bending and Axial Force is not checked";
		}

		/// <summary>
		/// Zero or tensile NEd passes here; IsTensionCapacityExceeded handles the tensile case
		/// separately.
		/// </summary>
		private bool IsCompressionCapacityExceeded()
		{
			if (BeamSection.SectionalForce.NEd >= 0)
			{
				return false;
			}
			else if (double.IsNaN(CompressionCalculation.Utilization) || CompressionCalculation.Utilization > 1)
			{
				return true;
			}

			return false;
		}

		private bool IsTensionCapacityExceeded()
		{
			if (BeamSection.SectionalForce.NEd <= 0)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// The exponent a is a function of the ratio [NEd / NRd]
		/// Based on Figure 5.37 in EN1992-1-1
		/// </summary>
		/// <param name="NEd">Axial load in the concrete section (kN)</param>
		/// <returns>Exponent a</returns>
		private double CalculateExponentA(double NEd, double NRd)
		{
			// a = 2 for circular and elliptical sections
			// Linear interpolation of a for rectangular sections

			if (BeamSection.ConcreteSection is RectangularConcreteSection)
			{
				// Rectangular section coefficients {NIndex, a-value}
				var aValues = new List<(double value1, double value2)>
				{
					(0.0, 1.0),
					(0.1, 1.0),
					(0.7, 1.5),
					(1.0, 2.0),
					(double.PositiveInfinity, 2.0)
				};

				// Abs is needed because compression is negative; e.g. NEd = -400 with NRd = 1000
				// gives 0.4.
				var NEdDivNRd = double.Abs(NEd) / NRd;

				// A ratio of 0.4 lies between (0.1, 1.0) and (0.7, 1.5), giving 1.0 +
				// (0.3/0.6)·0.5 = 1.25. Ratios of 1 or more give 2, and ratios of 0.1 or less give
				// 1.
				var a = InterpolateA(aValues, NEdDivNRd);

				return a;
			}
			else if (BeamSection.ConcreteSection is CircularConcreteSection)
			{
				// a = 2 for circular and elliptical sections
				return 2;
			}
			else
			{
				// Section types other than rectangular and circular throw, which aborts the
				// constructor.
				throw new System.Exception($"Concrete section type is not supported - {BeamSection.ConcreteSection.GetType()}");
			}
		}

		/// <summary>
		/// Computes the interpolated exponent value "a" based on NEd / NRd.
		/// </summary>
		/// <param name="values">List of coefficient values ((NEd / NRd, a)).</param>
		/// <param name="NRatio">Input value (NEd / NRd).</param>
		/// <returns>Interpolated value "a".</returns>
		private double InterpolateA(List<(double, double)> values, double NRatio)
		{
			// Handle exact match or below the first value
			if (NRatio <= values[0].Item1)
			{
				// Covers a ratio of 0, as produced by zero axial force.
				return values[0].Item2;
			}

			// Iterate through values to find interpolation range
			for (var i = 1; i < values.Count; i++)
			{
				// Points must be sorted by ascending ratio; the first upper bound not below NRatio
				// selects the segment. A NaN ratio fails every comparison and falls through to the
				// last value.
				if (NRatio <= values[i].Item1)
				{
					double x1 = values[i - 1].Item1;
					double y1 = values[i - 1].Item2;
					double x2 = values[i].Item1;
					double y2 = values[i].Item2;

					// The open-ended last segment returns its constant value instead of dividing
					// by an infinite width.
					if (double.IsInfinity(x2)) return y2;

					// Linear interpolation
					return y1 + ((NRatio - x1) / (x2 - x1)) * (y2 - y1);
				}
			}

			// Return the last value if NRatio exceeds all ranges
			return values.Last().Item2;
		}
	}
}
