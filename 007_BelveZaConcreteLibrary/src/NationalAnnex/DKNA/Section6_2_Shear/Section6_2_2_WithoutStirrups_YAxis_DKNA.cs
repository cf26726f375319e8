/*
 * Computes the non-fire shear utilization about the Y axis for members without stirrups, choosing
 * between a plain check and an arch-effect check. Each GetUtilization call sets
 * IsArchEffectIncluded from the design settings and derives Beta from the tension depth and
 * distance to support. It then builds the utilization from Beta, VEd and VRd_c. The static helpers
 * are internal, and the fire and Z-axis classes call GetShearUtilization from here.
 */
using BelveZa.Concrete.BendingMomentCapacity.Library;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithoutStirrups;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.Settings;

namespace BelveZa.Concrete.Library.NationalAnnex.DKNA.Section6_2_Shear
{
	public class Section6_2_2_WithoutStirrups_YAxis_DKNA : Section6_2_2_WithoutStirrups_YAxis, ISection6_2_2_WithoutStirrups_DKNA
	{
		/// <summary>
		/// Returns true only when the arch effect is enabled and the Y-axis attack point is Top.
		/// </summary>
		internal static bool GetIsArchEffectIncluded(DesignSettings designSettings)
		{
			if (!designSettings.IncludeArchEffect)
				return false;

			if (designSettings.LoadAttackPointYAxis != LoadAttackPoint.Top)
				return false;

            return true;
        }

		/// <summary>
		/// Computes 2 * tension depth / Y-axis distance, bounded by 1 and 5. Depth 600 over
		/// distance 300 gives 4, and over distance 1500 gives 0.8, which is raised to 1.
		/// </summary>
		internal static double GetBeta(BeamSection beamSection, bool isArchEffectIncluded,
			ConcreteSectionCalculator concreteSectionCalculator)
		{
			if (isArchEffectIncluded && !double.IsNaN(beamSection.DistanceToSupportYAxis))
			{
				var depthTension = concreteSectionCalculator.GetForces().DepthTension;
				var ratio = 2 * depthTension / beamSection.DistanceToSupportYAxis;
				
				ratio = Math.Max(ratio, 1);
				ratio = Math.Min(ratio, 5);
				
				return ratio;
			}
			else
			{
				return 1;
			}
		}
		
		internal static IEq_ShearUtilization GetShearUtilization(
			double beta,
			double VEd,
			double VRd_c)
		{
            // A Beta of exactly 1, whether from no arch effect or a ratio raised to 1, gives the
            // plain utilization. Any larger value gives the arch-effect form with Beta.
            if (beta == 1)
                return new Eq_ShearUtilization(VEd, VRd_c);
            else
                return new Eq_ShearWithArchEffectUtilization(VEd, VRd_c, beta);
        }

		internal Section6_2_2_WithoutStirrups_YAxis_DKNA(
			BeamSection beamSection,
			IConcreteDesignFactors designFactors,
			DesignSettings designSettings)
			: base(beamSection, designFactors, designSettings)
		{
			// Captured once at construction for reporting, and not used by GetBeta.
			DistanceToSupport = beamSection.DistanceToSupportYAxis;
		}

		public double Beta { get; private set; }
		
		public bool IsArchEffectIncluded { get; private set; }
		
		public double DistanceToSupport { get; }
		
		
		protected override IEq_ShearUtilization GetUtilization()
		{
            // Both properties are overwritten on every call, so they always reflect the latest
            // settings and section forces.
            IsArchEffectIncluded = GetIsArchEffectIncluded(DesignSettings);
            Beta = GetBeta(BeamSection, IsArchEffectIncluded, ConcreteSectionCalculator);

            return GetShearUtilization(Beta, VEd, VRd_c);
        }
	}
}
