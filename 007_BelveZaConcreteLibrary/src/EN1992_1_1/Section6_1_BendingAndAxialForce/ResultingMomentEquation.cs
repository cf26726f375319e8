/*
 * Computes the resultant design moment MEd = sqrt((MyEd + NEd·ez)^2 + (MzEd + NEd·ey)^2) and
 * renders it as a LaTeX equation. Create takes the eccentricities from a fire-design section and
 * uses zero otherwise, so for ordinary sections MEd is the vector sum of the two moments. MEd is
 * computed once in the constructor from immutable inputs. The LaTeX text is rebuilt on every read
 * and lists only the terms that are nonzero.
 */
using BelveZa.Concrete.Library.EN1992_1_1.Section5_8_7_2_NominelStiffness;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections.Fire;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_1_BendingAndAxialForce
{
	public class ResultingMomentEquation
	{
		public static ResultingMomentEquation Create(BeamSection beamSection)
		{
			// Only sections implementing IConcreteSectionFire carry eccentricities; all others get
			// zero.
			if(beamSection.ConcreteSection is IConcreteSectionFire concreteSectionFire)
			{
				return new ResultingMomentEquation(beamSection.SectionalForce.MyEd, beamSection.SectionalForce.MzEd, beamSection.SectionalForce.NEd, concreteSectionFire.EccentricityY, concreteSectionFire.EccentricityZ);
			}
			else
			{
				return new ResultingMomentEquation(beamSection.SectionalForce.MyEd, beamSection.SectionalForce.MzEd, beamSection.SectionalForce.NEd, 0, 0);
			}
		}

		public ResultingMomentEquation(double MyEd, double MzEd, double NEd, double eccentricityY, double eccentricityZ)
		{
			this.MyEd = MyEd;
			this.MzEd = MzEd;
			this.NEd = NEd;
			EccentricityY = eccentricityY;
			EccentricityZ = eccentricityZ;
			MEd = GetMEd();
		}

		public double MyEd { get; }
		public double MzEd { get; }
		public double NEd { get; }
		public double EccentricityY { get; }
		public double EccentricityZ { get;}

		public double MEd { get; }

		public string EquationLatexString => GetEquationLatexString();

		public string GetEquationLatexStringWithResults(IUnitConverter<BendingMoment> unitConverter = null)
		{
			// Without a converter, the raw value is shown.
			return EquationLatexString + " = " + (unitConverter != null ? unitConverter.GetDisplayString(MEd) : MEd.ToString());
		}

		private string GetEquationLatexString()
		{
			List<string> additionParameters = [];
			// Each axis contributes the full sum, the moment alone or the force term alone,
			// depending on which parts are nonzero. An axis with both parts zero is left out, and
			// if both axes are left out the root is empty.
			if (MyEd != 0 && NEd * EccentricityZ != 0)
			{
				string latex = @"(M_{y,Ed} + N_{Ed} \cdot e_{z})^2";
				additionParameters.Add(latex);
			}
			else if (MyEd != 0)
			{
				string latex = @"M_{y,Ed}^2";
				additionParameters.Add(latex);
			}
			else if (NEd * EccentricityZ != 0)
			{
				string latex = @"(N_{Ed} \cdot e_{z})^2";
				additionParameters.Add(latex);
			}

			if (MzEd != 0 && NEd * EccentricityY != 0)
			{
				string latex = @"(M_{z,Ed} + N_{Ed} \cdot e_{y})^2";
				additionParameters.Add(latex);
			}
			else if (MzEd != 0)
			{
				string latex = @"M_{z,Ed}^2";
				additionParameters.Add(latex);
			}
			else if (NEd * EccentricityY != 0)
			{
				string latex = @"(N_{Ed} \cdot e_{y})^2";
				additionParameters.Add(latex);
			}

			const string prefixString = @"M_{Ed} = \sqrt{";
			string suffixString = string.Join(" + ", additionParameters) + "}";

			return prefixString + suffixString;
		}

		private double GetMEd()
		{
			// The y moment pairs with the z eccentricity and vice versa. E.g. MyEd = 30, NEd =
			// -500 and ez = 0.02 give 30 - 10 = 20, and with no z terms MEd = 20.
			double part1 = Math.Pow((MyEd + (NEd * EccentricityZ)), 2);
			double part2 = Math.Pow((MzEd + (NEd * EccentricityY)), 2);
			double MEd = Math.Sqrt(part1 + part2);
			return MEd;
		}
	}
}
