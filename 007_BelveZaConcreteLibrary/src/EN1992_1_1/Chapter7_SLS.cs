/*
 * Collects the serviceability checks for the beam sections, each passed its own input flag
 * (CheckSLS_U, CheckSLS_Fn, CheckSLS_SigmaS, CheckSLS_Wk), and returns them sorted by EquationNo.
 * Creep coefficient and shrinkage strain are computed from a single concrete section taken from
 * the beam sections, with RH and, for creep, t0 from SLSSettings.
 */
using BelveZa.Concrete.Library.EN1992_1_1.AnnexB_CreepAndShrinkage;
using BelveZa.Concrete.Library.EN1992_1_1.Checker;
using BelveZa.Concrete.Library.EN1992_1_1.Section3_1_Concrete;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Services;

namespace BelveZa.Concrete.Library.EN1992_1_1
{
    public static class Chapter7_SLS
    {
        public static IReadOnlyList<IConcreteCalculation> GetAllCalculations(BelveZaer input)
        {
            List<IConcreteCalculation> results = new List<IConcreteCalculation>();
            results.AddRange(SLSChecker.GetSE2000Checks(input.BeamSections, input.CheckSLS_U, input.DesignSettings));
            results.AddRange(SLSChecker.GetSE2001Checks(input.BeamSections, input.CheckSLS_U, input.DesignSettings));
            // The natural frequency check works on the single value input.fn against fnLimit, not
            // on the beam sections.
            results.AddRange(SLSChecker.GetNaturalFrequencyChecks(input.CheckSLS_Fn, input.fn, input.DesignSettings.SLSSettings.fnLimit));
            results.AddRange(SLSChecker.GetStressLimitationChecks(input.BeamSections, input.CheckSLS_SigmaS, input.DesignSettings.SLSSettings));
            results.AddRange(SLSChecker.GetCrackWidthChecks(input.BeamSections, input.CheckSLS_Wk, input.DesignSettings));
            return results.OrderBy(item => item.EquationNo).ToList().AsReadOnly();
        }

        public static AnnexB GetFinalCreepCoefficient(BelveZaer input)
        {
            AnnexB results = new AnnexB(GetConcreteSection(input), input.DesignSettings.SLSSettings.RH, input.DesignSettings.SLSSettings.t0);
            return results;
        }

        public static Section3_1_4_ShrinkageStrain GetShrinkageStrain(BelveZaer input)
        {
            return new Section3_1_4_ShrinkageStrain(GetConcreteSection(input), input.DesignSettings.SLSSettings.RH);
        }

        private static IConcreteSection GetConcreteSection(BelveZaer input)
        {
            // The null-conditional chain yields null when input or BeamSections is null; Distinct
            // collapses sections that compare equal, so several beam sections sharing one section
            // object give Count 1.
            var concreteSectionData = input?.BeamSections?.Select(item => item.ConcreteSection).Distinct().ToList();
            // An empty list, a null chain, or two or more distinct sections all end in the
            // exception, so creep and shrinkage are only computed for a beam built from one
            // section.
            if (concreteSectionData == null || concreteSectionData.Count != 1)
            {
                //Unexpected behavior
                throw new Exception("Multiple ConcreteSections is not Implemented");
            }

            return concreteSectionData.First();
        }
    }
}
