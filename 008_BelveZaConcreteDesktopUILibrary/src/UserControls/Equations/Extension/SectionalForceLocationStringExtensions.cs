/*
 * Builds short, comma-separated captions for Eurocode concrete check results, one extension
 * overload per calculation model type. Each overload collects the design actions that matter for
 * its check as labelled, subscripted strings such as "M_{y,Ed}=…". Each value is formatted by the
 * unit converter passed in for its quantity. Every overload then appends the section position and
 * load combination name from the shared GetLocationString helper and joins the parts with ", ".
 * The overloads keep no state and can be called in any order.
 */
using System.Collections.Generic;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_1_BendingAndAxialForce;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexD_ShearAndTorsion;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithoutStirrups;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexD_ShearAndTorsion.WithoutStirrups;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithStirrups;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexD_ShearAndTorsion.WithStirrups;
using BelveZa.Concrete.Library.EN1992_1_1.AxialForce;
using BelveZa.Concrete.Library.EN1992_1_1.Section7_3_CrackControl;
using BelveZa.Concrete.Library.EN1992_1_1.Section7_2_StressLimitations;
using BelveZa.Concrete.Library.EN1992_1_1.Section7_4_Deflection;
using BelveZa.Concrete.Library.Models;
using BelveZa.Library.Models;
using LoadCombination = BelveZa.Library.Models.LoadCombination;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Extension
{
	/// <summary>
	/// Overload resolution picks the method from the static type of the model the caller holds, so
	/// a call made through a base type gets that base type's caption. Every model passed to
	/// GetLocationString must implement IConcreteCalculation.
	/// </summary>
	public static class SectionalForceLocationStringExtensions
	{
		/// <summary>
		/// Each of the three actions appears only when it is not exactly zero, so a uniaxial case
		/// shows just the moments that act. For example, MyEd = 0, MzEd = 12 and NEd = -300 gives
		/// "M_{z,Ed}=&lt;12 formatted&gt;, N_{Ed}=&lt;-300 formatted&gt;, x = &lt;X&gt;,
		/// &lt;combination name&gt;". When all three are zero, only the location part remains.
		/// </summary>
		public static string GetSectionalForceLocationString(this BiaxialBendingAndAxialForce model, LoadCombination? 
			LoadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter, 
			IUnitConverter<BendingMoment> bendingMomentConverter)
		{
			var faktors = new List<string>();
			// The comparison is exact, so even a very small non-zero moment left over from the
			// analysis still produces an entry.
			if (model.BeamSection.SectionalForce.MyEd != 0) 
				faktors.Add("M_{y,Ed}=" + bendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MyEd, true, null, true, null));
			if (model.BeamSection.SectionalForce.MzEd != 0)
				faktors.Add("M_{z,Ed}=" + bendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MzEd, true, null, true, null));
			if (model.BeamSection.SectionalForce.NEd != 0)
				faktors.Add("N_{Ed}=" + forceConverter.GetDisplayString(model.BeamSection.SectionalForce.NEd, true, null, true, null));
			// The location part is always added last, so it ends every caption, even when no force
			// entries were added.
			faktors.Add(GetLocationString(model, LoadCombination, xAxesConverter));

			// The same join step ends every overload in this class. Keeping the ", " separator the
			// same keeps captions uniform across all check types.
			return faktors.CombineStrings(", ");
		}

		/// <summary>
		/// The minimum capacity caption shows only the axial force. Moments are left out even when
		/// they are non-zero, and a zero NEd is also left out.
		/// </summary>
		public static string GetSectionalForceLocationString(this BiaxialBendingAndAxialForceMinimumCapacity model, LoadCombination? 
			LoadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter)
		{
			var faktors = new List<string>();
			if (model.BeamSection.SectionalForce.NEd != 0)
				faktors.Add("N_{Ed}=" + forceConverter.GetDisplayString(model.BeamSection.SectionalForce.NEd, true, null, true, null));
			faktors.Add(GetLocationString(model, LoadCombination, xAxesConverter));

			return faktors.CombineStrings(", ");
		}

		/// <summary>
		/// This is the same field-by-field logic as the plain biaxial bending overload, applied to
		/// the other model type. A change to one usually needs the same change to the other.
		/// </summary>
		public static string GetSectionalForceLocationString(this BiaxialBendingAndAxialForce_5_8_9 model, LoadCombination? 
			LoadCombination, IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter, 
			IUnitConverter<BendingMoment> bendingMomentConverter)
		{
			var faktors = new List<string>();
			if (model.BeamSection.SectionalForce.MyEd != 0) 
				faktors.Add("M_{y,Ed}=" + bendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MyEd, true, null, true, null));
			if (model.BeamSection.SectionalForce.MzEd != 0)
				faktors.Add("M_{z,Ed}=" + bendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MzEd, true, null, true, null));
			if (model.BeamSection.SectionalForce.NEd != 0)
				faktors.Add("N_{Ed}=" + forceConverter.GetDisplayString(model.BeamSection.SectionalForce.NEd, true, null, true, null));
			faktors.Add(GetLocationString(model, LoadCombination, xAxesConverter));

			return faktors.CombineStrings(", ");
		}

		/// <summary>
		/// The converters come in the order bending moment, then force. That is the reverse of the
		/// bending and axial overloads, so positional arguments at call sites must follow this
		/// order. All three values are always shown, including zeros.
		/// </summary>
		public static string GetSectionalForceLocationString(this Section6_3_CombinedTorsionBending model, LoadCombination? LoadCombination, 
			IUnitConverter<Lenght> xAxesConverter, IUnitConverter<BendingMoment> bendingMomentConverter, 
			IUnitConverter<Force> forceConverter)
		{
			// The torsional moment T_Ed is read from MxEd and formatted with the bending moment
			// converter, because it is displayed in moment units. The shear comes from VzEd only.
			var faktors = new List<string>()
			{
				"M_{Ed}=" + bendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MyEd, true, null, true, null),
				"V_{Ed}=" + forceConverter.GetDisplayString(model.BeamSection.SectionalForce.VzEd, true, null, true, null),
				"T_{Ed}=" + bendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MxEd, true, null, true, null),
				GetLocationString(model, LoadCombination, xAxesConverter)
			};

			return faktors.CombineStrings(", ");
		}

		/// <summary>
		/// The shear value comes from the model's own VEd rather than from the section's sectional
		/// forces, and it is labelled V_{2}. The torsion value still comes from the section's MxEd.
		/// </summary>
		public static string GetSectionalForceLocationString(this Section6_3_CombinedTorsionShearStirrup model, LoadCombination? LoadCombination,
			IUnitConverter<Lenght> xAxesConverter, IUnitConverter<BendingMoment> bendingMomentConverter,
			IUnitConverter<Force> forceConverter)
		{
			var faktors = new List<string>()
			{
				"V_{2}=" + forceConverter.GetDisplayString(model.VEd, true, null, true, null),
				"T_{Ed}=" + bendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MxEd, true, null, true, null),
				GetLocationString(model, LoadCombination, xAxesConverter)
			};

			return faktors.CombineStrings(", ");
		}

		/// <summary>
		/// The value source is the same as in the stirrup overload above, but the shear is labelled
		/// V_{Ed} instead of V_{2}.
		/// </summary>
		public static string GetSectionalForceLocationString(this Section6_3_CombinedTorsionShearStirrupConcrete model, LoadCombination? LoadCombination,
			IUnitConverter<Lenght> xAxesConverter, IUnitConverter<BendingMoment> bendingMomentConverter,
			IUnitConverter<Force> forceConverter)
		{
			var faktors = new List<string>()
			{
				"V_{Ed}=" + forceConverter.GetDisplayString(model.VEd, true, null, true, null),
				"T_{Ed}=" + bendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MxEd, true, null, true, null),
				GetLocationString(model, LoadCombination, xAxesConverter)
			};

			return faktors.CombineStrings(", ");
		}

		/// <summary>
		/// The axial force is always shown, even when it is zero, followed by the location.
		/// </summary>
		public static string GetSectionalForceLocationString(this TensionCalculation model, LoadCombination? LoadCombination, 
			IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter)
		{
			var faktors = new List<string>()
			{
				"N_{Ed}=" + forceConverter.GetDisplayString(model.BeamSection.SectionalForce.NEd, true, null, true, null),
				GetLocationString(model, LoadCombination, xAxesConverter)
			};

			return faktors.CombineStrings(", ");
		}

		/// <summary>
		/// This builds the same two-part caption as the tension overload, for the compression
		/// model.
		/// </summary>
		public static string GetSectionalForceLocationString(this CompressionCalculation model, LoadCombination? LoadCombination, 
			IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter)
		{
			var faktors = new List<string>()
			{
				"N_{Ed}=" + forceConverter.GetDisplayString(model.BeamSection.SectionalForce.NEd, true, null, true, null),
				GetLocationString(model, LoadCombination, xAxesConverter)
			};

			return faktors.CombineStrings(", ");
		}

		/// <summary>
		/// The base shear caption without stirrups shows the model's VEd, always labelled V_{Ed}.
		/// </summary>
		public static string GetSectionalForceLocationString(
			this Section6_2_2_WithoutStirrups_Base model, LoadCombination? LoadCombination,
			IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter)
		{
			var faktors = new List<string>()
			{
				"V_{Ed}=" + forceConverter.GetDisplayString(model.VEd, true, null, true, null),
				GetLocationString(model, LoadCombination, xAxesConverter)
			};

			return faktors.CombineStrings(", ");
		}

		/// <summary>
		/// Biaxial shear reads VEd from the separate Y-axis and Z-axis sub-models, labelled V_{y2}
		/// and V_{z2}. The location is taken from the biaxial model's own section, not from either
		/// sub-model.
		/// </summary>
		public static string GetSectionalForceLocationString(
			this Section6_2_2_WithoutStirrups_BiaxialShear model, LoadCombination? LoadCombination,
			IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter)
		{

			var faktors = new List<string>()
			{
				"V_{y2}=" + forceConverter.GetDisplayString(model.Section6_2_2_WithoutStirrups_YAxis.VEd, true, null, true, null),
				"V_{z2}=" + forceConverter.GetDisplayString(model.Section6_2_2_WithoutStirrups_ZAxis.VEd, true, null, true, null),
				GetLocationString(model, LoadCombination, xAxesConverter)
			};

			return faktors.CombineStrings(", ");
		}

		/// <summary>
		/// The fire variant follows the same pattern but reads the fire-specific axis sub-models.
		/// </summary>
		public static string GetSectionalForceLocationString(
			this Section6_2_2_WithoutStirrups_BiaxialShear_Fire model, LoadCombination? LoadCombination,
			IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter)
		{
			var faktors = new List<string>()
			{
				"V_{y2}=" + forceConverter.GetDisplayString(model.Section6_2_2_WithoutStirrups_YAxis_Fire.VEd, true, null, true, null),
				"V_{z2}=" + forceConverter.GetDisplayString(model.Section6_2_2_WithoutStirrups_ZAxis_Fire.VEd, true, null, true, null),
				GetLocationString(model, LoadCombination, xAxesConverter)
			};

			return faktors.CombineStrings(", ");
		}

		/// <summary>
		/// The biaxial shear caption with stirrups uses the stirrup Y-axis and Z-axis sub-models in
		/// the same two-entry layout.
		/// </summary>
		public static string GetSectionalForceLocationString(
	this Section6_2_3_WithStirrups_BiaxialShear model, LoadCombination? LoadCombination,
	IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter)
		{

			var faktors = new List<string>()
			{
				"V_{y2}=" + forceConverter.GetDisplayString(model.Section6_2_3_WithStirrups_YAxis.VEd, true, null, true, null),
				"V_{z2}=" + forceConverter.GetDisplayString(model.Section6_2_3_WithStirrups_ZAxis.VEd, true, null, true, null),
				GetLocationString(model, LoadCombination, xAxesConverter)
			};

			return faktors.CombineStrings(", ");
		}

		/// <summary>
		/// This is the fire variant of the biaxial shear caption with stirrups, reading the fire
		/// axis sub-models.
		/// </summary>
		public static string GetSectionalForceLocationString(
	this Section6_2_3_WithStirrups_BiaxialShear_Fire model, LoadCombination? LoadCombination,
	IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter)
		{
			var faktors = new List<string>()
			{
				"V_{y2}=" + forceConverter.GetDisplayString(model.Section6_2_3_WithStirrups_YAxis_Fire.VEd, true, null, true, null),
				"V_{z2}=" + forceConverter.GetDisplayString(model.Section6_2_3_WithStirrups_ZAxis_Fire.VEd, true, null, true, null),
				GetLocationString(model, LoadCombination, xAxesConverter)
			};

			return faktors.CombineStrings(", ");
		}

		/// <summary>
		/// This caption reads the concrete-variant axis sub-models. The labels stay V_{y2} and
		/// V_{z2}, as in the other biaxial overloads.
		/// </summary>
		public static string GetSectionalForceLocationString(
	this Section6_2_3_WithStirrupsConcrete_BiaxialShear model, LoadCombination? LoadCombination,
	IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter)
		{

			var faktors = new List<string>()
			{
				"V_{y2}=" + forceConverter.GetDisplayString(model.Section6_2_3_WithStirrupsConcrete_YAxis.VEd, true, null, true, null),
				"V_{z2}=" + forceConverter.GetDisplayString(model.Section6_2_3_WithStirrupsConcrete_ZAxis.VEd, true, null, true, null),
				GetLocationString(model, LoadCombination, xAxesConverter)
			};

			return faktors.CombineStrings(", ");
		}

		/// <summary>
		/// This is the fire variant of the concrete biaxial caption, reading the fire concrete axis
		/// sub-models.
		/// </summary>
		public static string GetSectionalForceLocationString(
			this Section6_2_3_WithStirrupsConcrete_BiaxialShear_Fire model, LoadCombination? LoadCombination,
			IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter)
		{
			var faktors = new List<string>()
			{
				"V_{y2}=" + forceConverter.GetDisplayString(model.Section6_2_3_WithStirrupsConcrete_YAxis_Fire.VEd, true, null, true, null),
				"V_{z2}=" + forceConverter.GetDisplayString(model.Section6_2_3_WithStirrupsConcrete_ZAxis_Fire.VEd, true, null, true, null),
				GetLocationString(model, LoadCombination, xAxesConverter)
			};

			return faktors.CombineStrings(", ");
		}

		/// <summary>
		/// The single-axis stirrup caption labels the model's VEd as V_{2}, matching the torsion
		/// and shear stirrup overload.
		/// </summary>
		public static string GetSectionalForceLocationString(
			this Section6_2_3_WithStirrups_Base model, LoadCombination? LoadCombination,
			IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter)
		{
			var faktors = new List<string>()
			{
				"V_{2}=" + forceConverter.GetDisplayString(model.VEd, true, null, true, null),
				GetLocationString(model, LoadCombination, xAxesConverter)
			};

			return faktors.CombineStrings(", ");
		}

		/// <summary>
		/// The single-axis concrete-stirrup caption labels the same VEd property as V_{Ed}.
		/// </summary>
		public static string GetSectionalForceLocationString(
			this Section6_2_3_WithStirrupsConcrete_Base model, LoadCombination? LoadCombination,
			IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter)
		{
			var faktors = new List<string>()
			{
				"V_{Ed}=" + forceConverter.GetDisplayString(model.VEd, true, null, true, null),
				GetLocationString(model, LoadCombination, xAxesConverter)
			};

			return faktors.CombineStrings(", ");
		}

		/// <summary>
		/// Only the torsional moment MxEd is shown, formatted as a bending moment, so only that
		/// converter is needed.
		/// </summary>
		public static string GetSectionalForceLocationString(this Section6_3_TorsionLongitudinal model, LoadCombination? LoadCombination,
			IUnitConverter<Lenght> xAxesConverter, IUnitConverter<BendingMoment> bendingMomentConverter)
		{
			var faktors = new List<string>()
			{
				"T_{Ed}=" + bendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MxEd, true, null, true, null),
				GetLocationString(model, LoadCombination, xAxesConverter)
			};

			return faktors.CombineStrings(", ");
		}

		/// <summary>
		/// This builds the same single-entry torsion caption for the torsion stirrup model.
		/// </summary>
		public static string GetSectionalForceLocationString(this Section6_3_TorsionStirrups model, LoadCombination? LoadCombination,
			IUnitConverter<Lenght> xAxesConverter, IUnitConverter<BendingMoment> bendingMomentConverter)
		{
			var faktors = new List<string>()
			{
				"T_{Ed}=" + bendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MxEd, true, null, true, null),
				GetLocationString(model, LoadCombination, xAxesConverter)
			};

			return faktors.CombineStrings(", ");
		}

		/// <summary>
		/// This is the fire counterpart of the combined torsion and bending caption. It has the
		/// same three always-present entries and the same converter order.
		/// </summary>
		public static string GetSectionalForceLocationString(this Section6_3_CombinedTorsionBending_Fire model, LoadCombination? LoadCombination,
			IUnitConverter<Lenght> xAxesConverter, IUnitConverter<BendingMoment> bendingMomentConverter,
			IUnitConverter<Force> forceConverter)
		{
			var faktors = new List<string>()
			{
				"M_{Ed}=" + bendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MyEd, true, null, true, null),
				"V_{Ed}=" + forceConverter.GetDisplayString(model.BeamSection.SectionalForce.VzEd, true, null, true, null),
				"T_{Ed}=" + bendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MxEd, true, null, true, null),
				GetLocationString(model, LoadCombination, xAxesConverter)
			};

			return faktors.CombineStrings(", ");
		}

		/// <summary>
		/// This is the fire counterpart of the torsion and shear stirrup caption, again labelling
		/// the model's VEd as V_{2}.
		/// </summary>
		public static string GetSectionalForceLocationString(this Section6_3_CombinedTorsionShearStirrup_Fire model, LoadCombination? LoadCombination,
			IUnitConverter<Lenght> xAxesConverter, IUnitConverter<BendingMoment> bendingMomentConverter,
			IUnitConverter<Force> forceConverter)
		{
			var faktors = new List<string>()
			{
				"V_{2}=" + forceConverter.GetDisplayString(model.VEd, true, null, true, null),
				"T_{Ed}=" + bendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MxEd, true, null, true, null),
				GetLocationString(model, LoadCombination, xAxesConverter)
			};

			return faktors.CombineStrings(", ");
		}

		/// <summary>
		/// This is the fire counterpart of the concrete variant, labelling VEd as V_{Ed}.
		/// </summary>
		public static string GetSectionalForceLocationString(this Section6_3_CombinedTorsionShearStirrupConcrete_Fire model, LoadCombination? LoadCombination,
			IUnitConverter<Lenght> xAxesConverter, IUnitConverter<BendingMoment> bendingMomentConverter,
			IUnitConverter<Force> forceConverter)
		{
			var faktors = new List<string>()
			{
				"V_{Ed}=" + forceConverter.GetDisplayString(model.VEd, true, null, true, null),
				"T_{Ed}=" + bendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MxEd, true, null, true, null),
				GetLocationString(model, LoadCombination, xAxesConverter)
			};

			return faktors.CombineStrings(", ");
		}

		/// <summary>
		/// This is the fire counterpart of the longitudinal torsion caption, with MxEd read from
		/// the model's own section.
		/// </summary>
		public static string GetSectionalForceLocationString(this Section6_3_TorsionLongitudinal_Fire model, LoadCombination? LoadCombination,
			IUnitConverter<Lenght> xAxesConverter, IUnitConverter<BendingMoment> bendingMomentConverter)
		{
			var faktors = new List<string>()
			{
				"T_{Ed}=" + bendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MxEd, true, null, true, null),
				GetLocationString(model, LoadCombination, xAxesConverter)
			};

			return faktors.CombineStrings(", ");
		}

		public static string GetSectionalForceLocationString(this Section6_3_TorsionStirrups_Fire model, LoadCombination? LoadCombination,
			IUnitConverter<Lenght> xAxesConverter, IUnitConverter<BendingMoment> bendingMomentConverter)
		{
			// Here MxEd is read through the nested Section6_3_TorsionStirrups model's section. The
			// location, however, comes from this fire model's own BeamSection through
			// GetLocationString, so the two can differ if the sections differ.
			var faktors = new List<string>()
			{
				"T_{Ed}=" + bendingMomentConverter.GetDisplayString(model.Section6_3_TorsionStirrups.BeamSection.SectionalForce.MxEd, true, null, true, null),
				GetLocationString(model, LoadCombination, xAxesConverter)
			};

			return faktors.CombineStrings(", ");
		}


		/// <summary>
		/// This uses the same zero-skipping logic for moments and axial force as the bending
		/// overloads, with the force converter before the moment converter.
		/// </summary>
		public static string GetSectionalForceLocationString(this Section7_3_4 model, LoadCombination? LoadCombination,
			IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter,
			IUnitConverter<BendingMoment> bendingMomentConverter)
		{
			var faktors = new List<string>();
			if (model.BeamSection.SectionalForce.MyEd != 0)
				faktors.Add("M_{y,Ed}=" + bendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MyEd, true, null, true, null));
			if (model.BeamSection.SectionalForce.MzEd != 0)
				faktors.Add("M_{z,Ed}=" + bendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MzEd, true, null, true, null));
			if (model.BeamSection.SectionalForce.NEd != 0)
				faktors.Add("N_{Ed}=" + forceConverter.GetDisplayString(model.BeamSection.SectionalForce.NEd, true, null, true, null));
			faktors.Add(GetLocationString(model, LoadCombination, xAxesConverter));

			return faktors.CombineStrings(", ");
		}

		/// <summary>
		/// The deflection caption has no force entries, so its whole output comes from
		/// GetLocationString, including the fallback cases. The single-item list is still joined,
		/// which keeps the result in the same form as the other overloads.
		/// </summary>
		public static string GetSectionalForceLocationString(this SE_DeflectionBase model, LoadCombination? LoadCombination,
			IUnitConverter<Lenght> xAxesConverter)
		{
			var faktors = new List<string>() { GetLocationString(model, LoadCombination, xAxesConverter) };
			return faktors.CombineStrings(", ");
		}

		/// <summary>
		/// The stress limitation caption uses the same conditional moment and axial force entries
		/// as the crack control overload.
		/// </summary>
		public static string GetSectionalForceLocationString(this Section7_2 model, LoadCombination? LoadCombination,
			IUnitConverter<Lenght> xAxesConverter, IUnitConverter<Force> forceConverter, 
			IUnitConverter<BendingMoment> bendingMomentConverter)
		{
			var faktors = new List<string>();
			if (model.BeamSection.SectionalForce.MyEd != 0)
				faktors.Add("M_{y,Ed}=" + bendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MyEd, true, null, true, null));
			if (model.BeamSection.SectionalForce.MzEd != 0)
				faktors.Add("M_{z,Ed}=" + bendingMomentConverter.GetDisplayString(model.BeamSection.SectionalForce.MzEd, true, null, true, null));
			if (model.BeamSection.SectionalForce.NEd != 0)
				faktors.Add("N_{Ed}=" + forceConverter.GetDisplayString(model.BeamSection.SectionalForce.NEd, true, null, true, null));
			faktors.Add(GetLocationString(model, LoadCombination, xAxesConverter));

			return faktors.CombineStrings(", ");
		}

		/// <summary>
		/// This produces "x = &lt;position&gt;" from SectionalForce.X, followed by ", &lt;name&gt;"
		/// when a load combination with a non-null name is supplied. If the model, its section or
		/// its sectional force is null, or if formatting throws, it falls back to the combination's
		/// name alone. With no combination at all, it returns an empty string.
		/// </summary>
		internal static string GetLocationString(this IConcreteCalculation model, LoadCombination? LoadCombination,
			IUnitConverter<Lenght> xAxesConverter)
		{
			// The empty catch swallows any exception from the section lookups or from the
			// converter. Execution then drops to the name-only fallback below, so a formatting
			// failure yields a caption without a position instead of an error.
			try
			{
				// The nested ifs have no braces. The else binds to the inner combination check, so
				// a missing or unnamed combination still returns the position alone. Only a null
				// section chain skips both branches.
				if (model?.BeamSection?.SectionalForce != null)
					if (LoadCombination != null && LoadCombination.Name != null)
						return "x = " + xAxesConverter.GetDisplayString(model.BeamSection.SectionalForce.X, true, null, true, null) + ", " + LoadCombination.Name;
					else return "x = " + xAxesConverter.GetDisplayString(model.BeamSection.SectionalForce.X, true, null, true, null);
			}
			catch { }
			// This point is reached only when the position could not be built. The result is then
			// the combination's Name as stored, without the "x = " prefix.
			if (LoadCombination != null) return LoadCombination.Name;
			else return "";
		}
	}
}
