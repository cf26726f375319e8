using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Section6_2_1_ElasticStress;
using BelveZa.Steel.Library.Models;
using MiviZo.Steel.Library.Models;

namespace BelveZa.Steel.Library.EN1993_1_1.Section6_2_CrossSection.Checker.ElasticStress
{
    /// <summary>
    /// Represents the cross-section check according to EN 1993-1-1 Section 6.2.1 Elastic Stress
    /// </summary>
    public class CS1100_ElasticStress : CS_ElasticStress_Base
    {
        /// <summary>
        /// Determines if this check is relevant for the given beam section
        /// </summary>
        /// <param name="beamSection">The beam section to check</param>
        /// <param name="gammaM0">Partial factor for resistance of cross-sections</param>
        /// <returns>True if elastic stress check is needed, false otherwise</returns>
        internal static bool IsCheckRelevant(BeamSection beamSection, double gammaM0)
        {
            // Not valid for class 4
            if (beamSection.Classification == CrossSectionClassification.Class4) return false;

            // Class 4 is excluded here and handled by CS1101, which evaluates the effective
            // section instead of the gross section.
            return CS_ElasticStress_Base.IsCheckRelevant(beamSection, gammaM0);
        }

        /// <summary>
        /// Gets the equation identifier
        /// </summary>
        public override int EquationNo { get; protected set; } = 1100;

        /// <summary>
        /// Gets the description of the check
        /// </summary>
        public override string Description { get; protected set; } = "Elastic Stress (EN 1993-1-1 6.2.1)";

        /// <summary>
        /// Initializes a new instance of the <see cref="CS1100_ElasticStress"/> class
        /// </summary>
        /// <param name="beamSection">The beam section to check</param>
        /// <param name="gammaM0">Partial factor for resistance of cross-sections</param>
        internal CS1100_ElasticStress(BeamSection beamSection, double gammaM0) : base(beamSection, gammaM0)
        {
        }

        /// <summary>
        /// Gets the elastic stress calculations
        /// </summary>
        protected override List<Section6_2_1> GetElasticStressCalculations()
        {
            // There is one Section6_2_1 result per gross section stress point, in stress point
            // order.
            List<Section6_2_1> section6_2_1s = [];
            // This loop relies on CheckInput having already rejected a null or empty StressPoints
            // list.
            foreach (StressPoint stressPoint in BeamSection.Section.StressPoints)
            {
                var stress = GetStresses(stressPoint);
                // The three stress components from GetStresses are passed to Section6_2_1 in this
                // order, together with Fy and GammaM0.
                var (s1, s2, s3) = stress;
                section6_2_1s.Add(new Section6_2_1(s1, s2, s3, Fy, GammaM0));
            }
            return section6_2_1s;
        }

        /// <summary>
        /// Checks if all input parameters are valid
        /// </summary>
        /// <returns>True if inputs are valid, otherwise false</returns>
        protected override bool CheckInput()
        {
            // Check if stress points are null
            if (BeamSection.Section.StressPoints == null) return false;

            // Check if there are no stress points
            if (!(BeamSection.Section.StressPoints.Count > 0)) return false;

            // The stress point checks run before the base checks, so Section must already be
            // non-null when this override is reached.
            return base.CheckInput();
        }
    }

    /// <summary>
    /// Represents the cross-section check according to EN 1993-1-1 Section 6.2.1 Elastic Stress for Class 4
    /// </summary>
    public class CS1101_ElasticStress : CS_ElasticStress_Base
    {
        /// <summary>
        /// Determines if this check is relevant for the given beam section
        /// </summary>
        /// <param name="beamSection">The beam section to check</param>
        /// <param name="gammaM0">Partial factor for resistance of cross-sections</param>
        /// <returns>True if elastic stress check is needed, false otherwise</returns>
        internal static bool IsCheckRelevant(BeamSection beamSection, double gammaM0)
        {
            // Not valid for class lower than 4
            if (beamSection.Classification != CrossSectionClassification.Class4) return false;

            // Only class 4 sections reach the shared base relevance test.
            return CS_ElasticStress_Base.IsCheckRelevant(beamSection, gammaM0);
        }

        /// <summary>
        /// Gets the equation identifier
        /// </summary>
        public override int EquationNo { get; protected set; } = 1101;

        /// <summary>
        /// Gets the description of the check
        /// </summary>
        public override string Description { get; protected set; } = "Elastic Stress (EN 1993-1-1 6.2.1) - Class 4";

        /// <summary>
        /// Initializes a new instance of the <see cref="CS1101_ElasticStress"/> class
        /// </summary>
        /// <param name="beamSection">The beam section to check</param>
        /// <param name="gammaM0">Partial factor for resistance of cross-sections</param>
        internal CS1101_ElasticStress(BeamSection beamSection, double gammaM0) : base(beamSection, gammaM0)
        {
        }

        /// <summary>
        /// Gets the elastic stress calculations
        /// </summary>
        protected override List<Section6_2_1> GetElasticStressCalculations()
        {
            // Stresses are taken at the effective section's stress points, not the gross
            // section's, because class 4 is verified on effective properties.
            List<Section6_2_1> section6_2_1s = [];
            // This loop relies on CheckInput having rejected a null or empty effective stress
            // point list.
            foreach (StressPoint stressPoint in BeamSection.EffectiveSection.StressPoints)
            {
                var stress = GetStresses(stressPoint);
                var (s1, s2, s3) = stress;
                // The component order matches CS1100, so both classes report results in the same
                // way.
                section6_2_1s.Add(new Section6_2_1(s1, s2, s3, Fy, GammaM0));
            }
            return section6_2_1s;
        }

        /// <summary>
        /// Checks if all input parameters are valid
        /// </summary>
        /// <returns>True if inputs are valid, otherwise false</returns>
        protected override bool CheckInput()
        {
            // Check if effective section stress points are null
            if (BeamSection.EffectiveSection.StressPoints == null) return false;
            
            // Check if there are no stress points
            if (!(BeamSection.EffectiveSection.StressPoints.Count > 0)) return false;

            // EffectiveSection is dereferenced before the base checks, so it must be non-null
            // whenever this check is constructed.
            return base.CheckInput();
        }
    }
}
