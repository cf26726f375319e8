/*
 * Checks one beam section for combined bending and axial force using the z-axis buckling factor,
 * mirroring Section6_3_3YAxis. The constructor extracts and validates the section's actions and
 * properties, then calls Calculate immediately. Calculate gets resistances and Class 4 moment
 * shifts from the Table 6.7 helper, χz (via CreateForWeakAxis with Ncr_z), χLT, and kzy and kzz
 * from InteractionFactors_kij_Factory. It feeds them to Eq6_62CombinedUtilization, which clamps
 * negative factors and sums absolute-valued terms. Calculated marks whether the resulting
 * utilization is a number.
 */
using System;
using System.Collections.Generic;
using BelveZa.Steel.Library.EN1993_1_1.AnnexA;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_2_LateralTorsionalBuckling;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_3_BendingAndAxialCompression
{
	public class Section6_3_3ZAxis : ISectionCalculator
	{
		public bool Calculated { get; private set; } = false;
		public string Description { get; } = "Bending and Compression Resistance (EN 1993-1-1 6.3.3)";
		public string SectionNo { get; } = "6.3.3";

		#region Constructors

		public Section6_3_3ZAxis(BeamSection beamSection, BeamParameters beamParameters, List<SectionalForce> sectionalForces, double gammaM0, double gammaM1)
		{
			// Null references fail fast here. The γ factors are not range-checked here;
			// Eq6_62CombinedUtilization rejects a non-positive γM1 later.
			this.BeamSection = beamSection ?? throw new ArgumentNullException(nameof(beamSection));
			this.BeamParameters = beamParameters ?? throw new ArgumentNullException(nameof(beamParameters));
			SectionalForces = sectionalForces ?? throw new ArgumentNullException(nameof(sectionalForces));
			GammaM0 = gammaM0;
			GammaM1 = gammaM1;

			#region Values from beamSection

			//Force
			NEd = BeamSection.SectionalForce.NEd;
			//Moment
			MyEd = BeamSection.SectionalForce.MyEd;
			// Both moments are read even though this check is about the z axis, because the
			// combined equation has a y-moment and a z-moment term.
			MzEd = BeamSection.SectionalForce.MzEd;

			//Section properties
			A = BeamSection.Section.A;
			Aeff = BeamSection.Aeff;

			Wpl_Y = BeamSection.Section.Wpl_Y;
			Wel_Y = BeamSection.Section.Welmin_Y;
			// Minimum elastic and minimum effective moduli are used, so the smaller face governs
			// the resistance.
			Weff_Y = BeamSection.Weffmin_Y;

			Wpl_Z = BeamSection.Section.Wpl_Z;
			Wel_Z = BeamSection.Section.Welmin_Z;
			Weff_Z = BeamSection.Weffmin_Z;

			e_Ny = BeamSection.e_Ny;
			// Eccentricities give the additional Class 4 moments; for other classes their values
			// are ignored.
			e_Nz = beamSection.e_Nz;
			///// Check up:
			if (NEd >= 0 || double.IsNaN(NEd)) throw new ArgumentException($"NEd value out of range - {NEd}");
			// NEd has already been required to be strictly negative, while moments may take any
			// non-NaN value, including zero.
			if (double.IsNaN(MyEd)) throw new ArgumentException($"MyEd value out of range - {MyEd}");
			if (double.IsNaN(MzEd)) throw new ArgumentException($"MzEd value out of range - {MzEd}");
			if (A <= 0 || double.IsNaN(A)) throw new ArgumentException($"A value out of range - {A}");
			// Effective properties are validated only for Class 4, matching the only case in which
			// the Table 6.7 helper reads them.
			if (BeamSection.Classification == Enums.CrossSectionClassification.Class4 && (Aeff <= 0 || double.IsNaN(Aeff))) throw new ArgumentException($"Aeff value out of range - {Aeff}");

			// Gross moduli are validated for every class.
			if (Wpl_Y <= 0 || double.IsNaN(Wpl_Y)) throw new ArgumentException($"Wpl_Y value out of range - {Wpl_Y}");
			if (Wel_Y <= 0 || double.IsNaN(Wel_Y)) throw new ArgumentException($"Wel_Y value out of range - {Wel_Y}");
			if (BeamSection.Classification == Enums.CrossSectionClassification.Class4 && (Weff_Y <= 0 || double.IsNaN(Weff_Y))) throw new ArgumentException($"Weff_Y value out of range - {Weff_Y}");

			if (Wpl_Z <= 0 || double.IsNaN(Wpl_Z)) throw new ArgumentException($"Wpl_Z value out of range - {Wpl_Z}");
			if (Wel_Z <= 0 || double.IsNaN(Wel_Z)) throw new ArgumentException($"Wel_Z value out of range - {Wel_Z}");
			if (BeamSection.Classification == Enums.CrossSectionClassification.Class4 && (Weff_Z <= 0 || double.IsNaN(Weff_Z))) throw new ArgumentException($"Weff_Z value out of range - {Weff_Z}");

			// Only NaN is rejected, so a zero or negative eccentricity is allowed.
			if (BeamSection.Classification == Enums.CrossSectionClassification.Class4 && double.IsNaN(e_Ny)) throw new ArgumentException($"e_Ny value out of range - {e_Ny}");
			if (BeamSection.Classification == Enums.CrossSectionClassification.Class4 && double.IsNaN(e_Nz)) throw new ArgumentException($"e_Nz value out of range - {e_Nz}");

			#endregion

			//Perform calc:
			Calculate();
		}

		#endregion

		#region Properties

		BeamSection BeamSection { get; }
		BeamParameters BeamParameters { get; }
		List<SectionalForce> SectionalForces { get; }

		double GammaM0 { get; }
		double GammaM1 { get; }

		double NEd { get; }
		double MyEd { get; }
		double MzEd { get; }
		double A { get; }
		double Aeff { get; }
		double Wpl_Y { get; }
		double Wel_Y { get; }
		double Weff_Y { get; }
		double Wpl_Z { get; }
		double Wel_Z { get; }
		double Weff_Z { get; }
		double e_Ny { get; }
		double e_Nz { get; }

		/// <summary>
		/// Public outputs set exactly once by Calculate.
		/// </summary>
		public double NRk { get; private set; }
		public double MyRk { get; private set; }
		public double MzRk { get; private set; }
		public double kzy { get; private set; }
		public double kzz { get; private set; }

		public double DeltaMyEd { get; private set; }
		public double DeltaMzEd { get; private set; }

		public double ChiZ { get; private set; }
		public double ChiLT { get; private set; }

		public double Utilization { get; private set; }

		/// <summary>
		/// Exposes the equation object, which holds the rounded UtilizationString and the LaTeX
		/// output.
		/// </summary>
		public Eq6_62CombinedUtilization Eq6_62CombinedUtilization { get; private set; }
		#endregion

		#region Calculations methods
		/// <summary>
		/// Intermediate results are assigned before the combined check, which reads them all.
		/// </summary>
		void Calculate()
		{
			// Example: Class 2, fy = 355, A = 5000 gives 1 775 000.
			NRk = Table6_7ForNRk_MRk_DeltaMEd.GetNRk(BeamSection.Classification, BeamSection.Fy, A, Aeff);

			MyRk = Table6_7ForNRk_MRk_DeltaMEd.GetMiRk(BeamSection.Classification, BeamSection.Fy, Wpl_Y, Wel_Y, Weff_Y);
			MzRk = Table6_7ForNRk_MRk_DeltaMEd.GetMiRk(BeamSection.Classification, BeamSection.Fy, Wpl_Z, Wel_Z, Weff_Z);

			// A negative NEd gives a negative shift, but Eq6_62CombinedUtilization uses its
			// absolute value.
			DeltaMyEd = Table6_7ForNRk_MRk_DeltaMEd.GetDeltaMiEd(BeamSection.Classification, e_Ny, NEd);
			DeltaMzEd = Table6_7ForNRk_MRk_DeltaMEd.GetDeltaMiEd(BeamSection.Classification, e_Nz, NEd);


			// Uses the z-axis critical force; the χLT factor is computed the same way as in the
			// y-axis calculator.
			var chiZ = Section6_3_1.CreateForWeakAxis(BeamSection, BeamParameters.Ncr_z, BeamSection.Fy, GammaM1);
			var chiLT = new Section6_3_2(BeamSection, GammaM1, BeamParameters.Mcr);

			ChiZ = chiZ.Eq6_49_Chi.Chi;
			ChiLT = chiLT.ChiLT;

			// Interaction factors depend on the whole list of sectional forces and both γ values.
			this.kzy = InteractionFactors_kij_Factory.GetKzy(BeamSection, SectionalForces, BeamParameters, GammaM0, GammaM1);
			this.kzz = InteractionFactors_kij_Factory.GetKzz(BeamSection, SectionalForces, BeamParameters, GammaM0, GammaM1);


			// May throw ArgumentException if any reduction factor or resistance computed above is
			// not positive.
			this.Eq6_62CombinedUtilization = new Eq6_62CombinedUtilization(NEd, ChiZ, NRk, kzy, MyEd, DeltaMyEd, MyRk, ChiLT, kzz, MzEd, DeltaMzEd, MzRk, GammaM1);
			this.Utilization = this.Eq6_62CombinedUtilization.Utilization;

			// Utilization is kept even when it is NaN; only Calculated signals it.
			if (!double.IsNaN(Utilization))
			{
				Calculated = true;
			}
		}
		#endregion
	}
}
