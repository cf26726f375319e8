/*
 * Computes the non-fire shear utilization about the Z axis for members without stirrups. It
 * follows the Y-axis class but reads the Z-axis attack point and distance to support. Each
 * GetUtilization call decides whether the arch effect applies and derives Beta clamped to the
 * range 1 to 5. It stores both, then uses the Y-axis class's shared builder to choose the plain or
 * arch-effect utilization.
 */
using BelveZa.Concrete.BendingMomentCapacity.Library;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithoutStirrups;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.Settings;

namespace BelveZa.Concrete.Library.NationalAnnex.DKNA.Section6_2_Shear
{
	public class Section6_2_2_WithoutStirrups_ZAxis_DKNA : Section6_2_2_WithoutStirrups_ZAxis, ISection6_2_2_WithoutStirrups_DKNA
	{
		/// <summary>
		/// Returns true only when the arch effect is enabled and the Z-axis attack point is Top.
		/// </summary>
		internal static bool GetIsArchEffectIncluded(DesignSettings designSettings)
		{
			if (!designSettings.IncludeArchEffect)
				return false;

			if (designSettings.LoadAttackPointZAxis != LoadAttackPoint.Top)
				return false;

            return true;
        }

		/// <summary>
		/// Computes 2 * tension depth / Z-axis distance, clamped to the range 1 to 5. For example,
		/// 250 over 250 gives 2. A NaN distance returns 1 without reading forces.
		/// </summary>
		internal static double GetBeta(BeamSection beamSection, bool isArchEffectIncluded,
			ConcreteSectionCalculator concreteSectionCalculator)
		{
            if (isArchEffectIncluded && !double.IsNaN(beamSection.DistanceToSupportZAxis))
			{
				var depthTension = concreteSectionCalculator.GetForces().DepthTension;
				var ratio = 2 * depthTension / beamSection.DistanceToSupportZAxis;
				
				ratio = Math.Max(ratio, 1);
				ratio = Math.Min(ratio, 5);
				
				return ratio;
			}
			else
			{
				return 1;
			}
		}
		
		internal Section6_2_2_WithoutStirrups_ZAxis_DKNA(
			BeamSection beamSection, 
			IConcreteDesignFactors designFactors, 
			DesignSettings designSettings)
			: base(beamSection, designFactors, designSettings)
		{
			// Read once at construction. Beta reads the section again when GetUtilization runs.
			DistanceToSupport = beamSection.DistanceToSupportZAxis;
		}

		public double Beta { get; private set; }
		
		public bool IsArchEffectIncluded { get; private set; }
		
		public double DistanceToSupport { get; }
		
		
		protected override IEq_ShearUtilization GetUtilization()
		{
            IsArchEffectIncluded = GetIsArchEffectIncluded(DesignSettings);
            Beta = GetBeta(BeamSection, IsArchEffectIncluded, ConcreteSectionCalculator);

            // The builder depends only on Beta and the two shear values, so the Y-axis method
            // applies unchanged.
            return Section6_2_2_WithoutStirrups_YAxis_DKNA.GetShearUtilization(Beta, VEd, VRd_c);
        }

    }
}
