/*
 * Computes the fire-case shear utilization about the Z axis for members without stirrups,
 * mirroring the Y-axis fire class but reading the Z-axis attack point and distance. Each
 * GetUtilization call decides whether the arch effect applies and computes Beta from the tension
 * depth and distance. It stores both in public properties, then builds the utilization through the
 * shared DKNA method. The two properties keep their default values until that call.
 */
using BelveZa.Concrete.BendingMomentCapacity.Library;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexD_ShearAndTorsion.WithoutStirrups;
using BelveZa.Concrete.Library.EN1992_1_2.Helpers;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.Settings;
using BelveZa.Concrete.Library.NationalAnnex.DKNA.Section6_2_Shear;

namespace BelveZa.Concrete.Library.NationalAnnex.DKNA.EN1992_1_2
{
	public class Section6_2_2_WithoutStirrups_ZAxis_Fire_DKNA : 
		Section6_2_2_WithoutStirrups_ZAxis_Fire,
		ISection6_2_2_WithoutStirrups_DKNA
	{
		/// <summary>
		/// The arch effect applies only if it is enabled and the Z-axis load attack point is Top.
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
		/// Clamps 2 * tension depth / Z-axis distance to the range 1 to 5. Depth 300 over distance
		/// 400 gives 1.5, and a ratio below 1 becomes 1. A NaN distance or no arch effect returns
		/// 1.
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
		
		internal Section6_2_2_WithoutStirrups_ZAxis_Fire_DKNA(
			BeamSection beamSection, 
			FireSettings fireSettings, 
			DesignSettings designSettings,
			ReducedConcreteSectionHelpers reducedConcreteSectionHelpers) 
			: base(beamSection, fireSettings, designSettings, reducedConcreteSectionHelpers)
		{
			// Holds the Z-axis distance as it was at construction, shown for reporting. Beta reads
			// the section directly.
			DistanceToSupport = beamSection.DistanceToSupportZAxis;
		}

		public double Beta { get; private set; }
		
		public bool IsArchEffectIncluded { get; private set; }
		
		public double DistanceToSupport { get; }
		
		protected override IEq_ShearUtilization GetUtilization()
		{
			IsArchEffectIncluded = GetIsArchEffectIncluded(DesignSettings);
			Beta = GetBeta(BeamSection, IsArchEffectIncluded, ConcreteSectionCalculator);

			// The Y-axis builder takes no axis-specific input, so it serves the Z axis too.
			return Section6_2_2_WithoutStirrups_YAxis_DKNA.GetShearUtilization(Beta, VEd, VRd_c);
		}
	}
}
