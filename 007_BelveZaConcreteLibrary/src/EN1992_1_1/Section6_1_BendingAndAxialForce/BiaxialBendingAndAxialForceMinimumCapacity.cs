/*
 * Checks that a compressed section can resist the minimum design moment from an accidental
 * eccentricity in both bending directions. The constructor does all the work: it validates input
 * and stops early if pure compression capacity is exceeded. It then takes an eccentricity of
 * max(h/30, 0.02) per axis from the section height, width or diameter and turns it into minimum
 * moments about y and z. Four section calculators check positive and negative moments about each
 * axis, and the largest bending utilization becomes the result. GetMinimumCapacityString and
 * IsMinimumCapacityOK report that result.
 */
using BelveZa.Concrete.BendingMomentCapacity.Library;
using BelveZa.Concrete.BendingMomentCapacity.Library.Models;
using BelveZa.Concrete.Library.EN1992_1_1.AxialForce;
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
	public class BiaxialBendingAndAxialForceMinimumCapacity : IConcreteCalculation, IDesignCalculation
	{
		/// <summary>
		/// Starts as NaN so the first calculator's utilization in the loop always replaces it.
		/// </summary>
		public double Utilization { get; } = double.NaN;
		public bool Calculated { get; } = false;
		public virtual string Description { get; } = "Minimum Bending Moment and Axial Force (EN 1992-1-1 6.1(4))";
		public bool ValidInput { get; } = false;
		public virtual int EquationNo { get; } = 1024;

		internal BiaxialBendingAndAxialForceMinimumCapacity(BeamSection beamSection, IConcreteDesignFactors designFactors)
		{
			BeamSection = beamSection;
			DesignFactors = designFactors;
			GammaC = designFactors.GammaC;
			GammaS = designFactors.GammaS;
			AlphaCC = designFactors.AlphaCC;
			ConcreteSection = BeamSection.ConcreteSection;
			// The result is only stored; an invalid input does not stop the constructor here.
			ValidInput = CheckInput();
			// Returning here leaves the calculators, minimum moments and Eq_BendingUtilization
			// unset.
			if (IsCompressionCapacityExceeded())
			{
				(Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters("Compression capacity of the section is exceeded");
				return;
			}

			double HForMySection = GetHForMySection();
			double HForMzSection = GetHForMzSection();

			// Calculate expected accidental eccentricity
			double hForMySectionCalc = double.Max(HForMySection / 30, 0.02d);
			double hForMzSectionCalc = double.Max(HForMzSection / 30, 0.02d);

			// NEd is negative in compression, so negating it gives a positive minimum moment: NEd
			// = -1000 with e = 0.02 gives 20.
			MyEdMin = hForMySectionCalc * -BeamSection.SectionalForce.NEd;
			MzEdMin = hForMzSectionCalc * -BeamSection.SectionalForce.NEd;

			// Calculate all the necessary concrete sections
			ConcreteSectionCalculatorMyPos = ConcreteSection.ConcreteSectionCalculatorService.GetConcreteSectionCalculatorMyBending(GammaC, GammaS, BeamSection.SectionalForce.NEd, MyEdMin, MomentValueType.Positive, AlphaCC);
			// The negative-side calculators get the same magnitude with the opposite sign, so both
			// faces about each axis are checked.
			ConcreteSectionCalculatorMyNeg = ConcreteSection.ConcreteSectionCalculatorService.GetConcreteSectionCalculatorMyBending(GammaC, GammaS, BeamSection.SectionalForce.NEd, -MyEdMin, MomentValueType.Negative, AlphaCC);
			ConcreteSectionCalculatorMzPos = ConcreteSection.ConcreteSectionCalculatorService.GetConcreteSectionCalculatorMzBending(GammaC, GammaS, BeamSection.SectionalForce.NEd, MzEdMin, MomentValueType.Positive, AlphaCC);
			ConcreteSectionCalculatorMzNeg = ConcreteSection.ConcreteSectionCalculatorService.GetConcreteSectionCalculatorMzBending(GammaC, GammaS, BeamSection.SectionalForce.NEd, -MzEdMin, MomentValueType.Negative, AlphaCC);

			// Keep the highest utilization of all calculators
			var concreteSectionCalculators = new List<ConcreteSectionCalculator>() { ConcreteSectionCalculatorMyPos, ConcreteSectionCalculatorMyNeg, ConcreteSectionCalculatorMzPos, ConcreteSectionCalculatorMzNeg };
			foreach (var concreteSectionCalculator in concreteSectionCalculators)
			{
				double MTotalDemand = concreteSectionCalculator.Loads.MTotal;

				Reaction reaction = concreteSectionCalculator.GetReactions();

				double MTotalCapacity = reaction.MTotal;

				var eq_BendingUtilization = new Eq_BendingUtilization(MTotalDemand, MTotalCapacity);

				// The NaN test makes the first pass always win. After that, only a strictly higher
				// utilization replaces the stored value and its equation object.
				if (double.IsNaN(Utilization) || eq_BendingUtilization.Utilization > Utilization)
				{
					Eq_BendingUtilization = eq_BendingUtilization;
					Utilization = Eq_BendingUtilization.Utilization;
				}
			}

			(Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters(GetErrorMessage());
		}

		public BeamSection BeamSection { get; }
		public IConcreteSection ConcreteSection { get; }
		public IConcreteDesignFactors DesignFactors { get; }
		public double GammaC { get; }
		public double GammaS { get; }
		public double AlphaCC { get; }

		// Values for calculation of bending capacity
		public ResultingMomentEquation ResultingMomentEquation { get; }
		public ConcreteSectionCalculator ConcreteSectionCalculatorMyPos { get; }
		public ConcreteSectionCalculator ConcreteSectionCalculatorMyNeg { get; }
		public ConcreteSectionCalculator ConcreteSectionCalculatorMzPos { get; }
		public ConcreteSectionCalculator ConcreteSectionCalculatorMzNeg { get; }
		public double MyEdMin { get; }
		public double MzEdMin { get; }
		public Eq_BendingUtilization Eq_BendingUtilization { get; }


		// Values for calculation parameters
		public string ErrorMessage { get; }

		/// <summary>
		/// Height for rectangular sections and diameter for circular ones feed the y-axis
		/// eccentricity. Any other section type throws, which aborts the constructor.
		/// </summary>
		private double GetHForMySection()
		{
			if (ConcreteSection is RectangularConcreteSection rectangularConcreteSection)
			{
				return rectangularConcreteSection.Height;
			}
			else if (ConcreteSection is CircularConcreteSection circularConcreteSection)
			{
				return circularConcreteSection.Diameter;
			}
			else
			{
				throw new Exception("Unknown section type - " + ConcreteSection.GetType().ToString()); ;
			}
		}

		/// <summary>
		/// Same as for the y axis, but a rectangle contributes its width.
		/// </summary>
		private double GetHForMzSection()
		{
			if (ConcreteSection is RectangularConcreteSection rectangularConcreteSection)
			{
				return rectangularConcreteSection.Width;
			}
			else if (ConcreteSection is CircularConcreteSection circularConcreteSection)
			{
				return circularConcreteSection.Diameter;
			}
			else
			{
				throw new Exception("Unknown section type - " + ConcreteSection.GetType().ToString()); ;
			}
		}

		/// <summary>
		/// Only the two partial factors and the presence of a section are checked.
		/// </summary>
		private bool CheckInput()
		{
			if (GammaS <= 0) return false;
			if (GammaC <= 0) return false;
			if (ConcreteSection is null) return false;

			return true;
		}

		/// <summary>
		/// Subclasses override this to pass their own message text to GetCalculationParameters.
		/// </summary>
		protected virtual string GetErrorMessage()
		{
			return "Minimum Bending Moment and Axial Force is not checked";
		}

		/// <summary>
		/// Zero or tensile NEd skips the check. Under compression a new CompressionCalculation is
		/// run, and a NaN utilization counts as exceeded, just like one above 1.
		/// </summary>
		private bool IsCompressionCapacityExceeded()
		{
			if (BeamSection.SectionalForce.NEd >= 0)
			{
				return false;
			}

			var compressionCalculation = new CompressionCalculation(BeamSection, DesignFactors);
			if (double.IsNaN(compressionCalculation.Utilization) || compressionCalculation.Utilization > 1)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Returns "OK" if Utilization is not above 1
		/// </summary>
		/// <returns>Returns "OK" or "Not OK"</returns>
		internal string GetMinimumCapacityString()
		{
			if (IsMinimumCapacityOK())
			{
				return "OK" + " - " + "Moment capacity exceeds minimum moment acc. EN 1992-1-1 6.1(4)";
			}
			else
			{
				return "Not OK" + " - " + "Moment capacity does not exceed minimum moment acc. EN 1992-1-1 6.1(4)";
			}
		}

		/// <summary>
		/// Returns true if Utilization is not above 1
		/// </summary>
		/// <returns>Returns true or false</returns>
		internal bool IsMinimumCapacityOK()
		{
			// A NaN utilization fails this comparison and so reports not OK.
			if (Utilization <= 1)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	}
}
