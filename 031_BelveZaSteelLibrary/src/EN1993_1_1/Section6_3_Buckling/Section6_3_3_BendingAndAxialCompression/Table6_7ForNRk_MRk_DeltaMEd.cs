/*
 * Applies the class-dependent choices of a Table 6.7 style lookup: which area and which section
 * modulus multiply fy for characteristic resistances, and when an eccentricity turns into an
 * additional moment. Each group has a BeamSection convenience overload that extracts the fields
 * and forwards to a classification-based switch, which in turn calls a bare multiplication. Every
 * switch throws for a classification outside Class 1 to 4.
 */
using System;
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.Models;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_3_BendingAndAxialCompression
{
	internal static class Table6_7ForNRk_MRk_DeltaMEd
	{
		#region NRk
		internal static double GetNRk(BeamSection beamSection)
		{
			// Uses the gross area from Section and the effective area from the BeamSection itself.
			return GetNRk(beamSection.Classification, beamSection.Fy, beamSection.Section.A, beamSection.Aeff);
		}
		/// <summary>
		/// Class 1, 2 and 3 all use the gross area; only Class 4 uses Aeff.
		/// </summary>
		internal static double GetNRk(CrossSectionClassification classification, double fy, double A, double Aeff)
		{
			switch (classification)
			{
				case CrossSectionClassification.Class1:
				case CrossSectionClassification.Class2:
				case CrossSectionClassification.Class3:
					return GetNRk(fy, A);
				case CrossSectionClassification.Class4:
					return GetNRk(fy, Aeff);
				default:
					// Reached only by enum values other than the four classes.
					throw new Exception("Unknown cross section class");
			}
		}
		/// <summary>
		/// Example: fy = 355, A = 5000 gives 1 775 000.
		/// </summary>
		internal static double GetNRk(double Fy, double Ai)
		{
			var NRk = Fy * Ai;
			return NRk;
		}
		#endregion

		#region MRk
		internal static double GetMyRk(BeamSection beamSection)
		{
			return GetMyRk(beamSection.Classification, beamSection);
		}
		/// <summary>
		/// The classification is passed separately, so a caller can override the section's own
		/// class.
		/// </summary>
		internal static double GetMyRk(CrossSectionClassification classification, BeamSection beamSection)
		{
			return GetMiRk(classification, beamSection.Fy, beamSection.Section.Wpl_Y, beamSection.Section.Welmin_Y, beamSection.Weffmin_Y);
		}
		internal static double GetMzRk(BeamSection beamSection)
		{
			return GetMzRk(beamSection.Classification, beamSection);
		}
		internal static double GetMzRk(CrossSectionClassification classification, BeamSection beamSection)
		{
			return GetMiRk(classification, beamSection.Fy, beamSection.Section.Wpl_Z, beamSection.Section.Welmin_Z, beamSection.Weffmin_Z);
		}
		/// <summary>
		/// Class 1 and 2 use the plastic modulus, Class 3 the elastic one and Class 4 the effective
		/// one. Example: Class 3, fy = 355, Wel = 800 000 gives 284 000 000.
		/// </summary>
		internal static double GetMiRk(CrossSectionClassification classification, double fy, double Wpl, double Wel, double Weff)
		{
			switch (classification)
			{
				case CrossSectionClassification.Class1:
				case CrossSectionClassification.Class2:
					return GetMiRk(fy, Wpl);
				case CrossSectionClassification.Class3:
					return GetMiRk(fy, Wel);
				case CrossSectionClassification.Class4:
					return GetMiRk(fy, Weff);
				default:
					throw new Exception("Unknown cross section class");
			}
		}
		internal static double GetMiRk(double Fy, double Wi)
		{
			var MiRk = Fy * Wi;
			return MiRk;
		}
		#endregion

		#region Wy_eff
		/// <summary>
		/// Returns the modulus only, with no fy, using the same class mapping as GetMiRk for the y
		/// axis.
		/// </summary>
		internal static double GetWy(BeamSection beamSection)
		{
			switch (beamSection.Classification)
			{
				case CrossSectionClassification.Class1:
				case CrossSectionClassification.Class2:
					return beamSection.Section.Wpl_Y;
				case CrossSectionClassification.Class3:
					return beamSection.Section.Welmin_Y;
				case CrossSectionClassification.Class4:
					return beamSection.Weffmin_Y;
				default:
					throw new Exception("Unknown cross section class");
			}
		}
		#endregion

		#region DeltaM_Ed
		/// <summary>
		/// Classes 1 to 3 get no additional moment. Class 4 multiplies the eccentricity by NEd with
		/// its sign, so e_N = 10 and NEd = -500 give -5000.
		/// </summary>
		internal static double GetDeltaMiEd(CrossSectionClassification classification, double e_N, double NEd)
		{
			switch (classification)
			{
				case CrossSectionClassification.Class1:
				case CrossSectionClassification.Class2:
				case CrossSectionClassification.Class3:
					return 0;
				case CrossSectionClassification.Class4:
					return e_N * NEd;
				default:
					throw new Exception("Unknown cross section class");
			}
		}
		#endregion
	}
}
