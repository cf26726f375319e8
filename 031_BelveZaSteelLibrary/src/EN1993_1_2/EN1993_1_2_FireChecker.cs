/*
 * Gathers the fire design results for a beam. Each resistance checker in turn receives the beam
 * sections, the fire partial factor and the precomputed section fire properties, and their results
 * are joined into one list. Deflection checks, section fire properties and the buckling helpers
 * read the same input. The buckling load factor and the imperfection scale factor are built only
 * from beam sections under compression, and each returns null when there are none. The returned
 * lists are wrapped read-only, so callers cannot add to them.
 */
using MathNet.Numerics.LinearAlgebra;
using BelveZa.Steel.Library.EN1993_1_1.Section7_2_SLS;
using BelveZa.Steel.Library.EN1993_1_2.Imerfections;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Buckling;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.LateralTorsionalBuckling;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Interfaces;
using MiviZo.Steel.Library.Enums;
using System.Collections.Generic;
using System.Linq;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingMoment;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Compression;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Shear;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Tension;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Torsion;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingAndShear;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.ElasticStress;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.BendingAndCompression;

namespace BelveZa.Steel.Library.EN1993_1_2
{
    /// <summary>
    /// Entry points for the fire design checks; each method reads its settings from the BelveZaer
    /// input, and the results are read-only lists.
    /// </summary>
    public static class EN1993_1_2_FireChecker
    {

        /// <summary>
        /// The Eurocode calculation
        /// </summary>
        /// <param name="input">input data for calculations</param>
        /// <returns>a list with all calculations</returns>
        public static IReadOnlyList<ISteelCalculation> GetAllCalculations(BelveZaer input, IEnumerable<SectionFireProperties> sectionFireProperties)
        {
            // The checkers run in a fixed order, and that order is the order of the returned list.
            // Tension, bending, shear, torsion, bending with shear and elastic stress also receive
            // the ULS GammaM0. Compression, lateral torsional buckling, buckling and bending with
            // compression receive only GammaMFi.
            List<ISteelCalculation> compareCalculation = [];
            compareCalculation.AddRange(TensionChecker.GetAllCalculations(input.BeamSections, input.DesignSettings.ULSSettings.GammaM0, input.DesignSettings.FireSettings.GammaMFi, sectionFireProperties));
            compareCalculation.AddRange(CompressionChecker.GetAllCalculations(input.BeamSections, input.DesignSettings.FireSettings.GammaMFi, sectionFireProperties));
            compareCalculation.AddRange(BendingMomentChecker.GetAllCalculations(input.BeamSections, input.DesignSettings.ULSSettings.GammaM0,
            input.DesignSettings.FireSettings.GammaMFi, sectionFireProperties));
          
            compareCalculation.AddRange(ShearChecker.GetAllCalculations(input.BeamSections, input.DesignSettings.ULSSettings.GammaM0,
            input.DesignSettings.FireSettings.GammaMFi, sectionFireProperties)); 

            compareCalculation.AddRange(TorsionChecker.GetAllCalculations(input.BeamSections, input.DesignSettings.ULSSettings.GammaM0,
            input.DesignSettings.FireSettings.GammaMFi, sectionFireProperties));
            compareCalculation.AddRange(BendingAndShearChecker.GetAllCalculations(input.BeamSections, input.DesignSettings.ULSSettings.GammaM0,
            input.DesignSettings.FireSettings.GammaMFi, sectionFireProperties)); 
            compareCalculation.AddRange(ElasticStressChecker.GetAllCalculations(input.BeamSections, input.DesignSettings.ULSSettings.GammaM0,
            input.DesignSettings.FireSettings.GammaMFi, sectionFireProperties));
            // Lateral torsional buckling also takes the beam parameters and the flags that switch
            // its standard and general method checks.
            compareCalculation.AddRange(LateralTorsionalBucklingChecker.GetAllCalculations(input.BeamSections,
                input.DesignSettings.FireSettings.GammaMFi,
                input.BeamParameters, sectionFireProperties,
                input.DesignSettings.DoLTBCheck,
                input.DesignSettings.GeneralMethodCheckType,
                input.DesignSettings.DoGeneralMethodLTBCheck));
            compareCalculation.AddRange(BucklingChecker.GetAllCalculations(input.BeamSections,
                input.BeamParameters,
                input.DesignSettings.FireSettings.GammaMFi, sectionFireProperties));
            compareCalculation.AddRange(BendingAndCompressionChecker.GetAllCalculations(input.BeamSections,
                input.BeamParameters,
                input.DesignSettings.FireSettings.GammaMFi, sectionFireProperties));

           

            // If no checker produced a result but beam sections exist, one EmptyCheck per beam
            // section is returned so the list is not empty. With no beam sections, the result is
            // an empty list.
            if (!compareCalculation.Any() && input.BeamSections.Any())
                compareCalculation.AddRange(input.BeamSections.Select(item => new EmptyCheck(item)));

            return compareCalculation.AsReadOnly();
        }

        public static IReadOnlyList<SE_DeflectionBase> GetDeflectionChecks(BelveZaer input)
        {
            List<SE_DeflectionBase> deflectionChecks = [];
            // Both deflection checks use the fixed arguments true and 400 and ignore the fire
            // settings.
            deflectionChecks.AddRange( SLSChecker.GetSE2000Checks(input.BeamSections, true, 400));
            deflectionChecks.AddRange(SLSChecker.GetSE2001Checks(input.BeamSections, true, 400));

            return deflectionChecks.AsReadOnly();
        }

        public static IReadOnlyList<SectionFireProperties> GetSectionFireProperties(BelveZaer input)
        {
            // Builds the fire properties afresh from the input on each call.
            List<SectionFireProperties> results =
                SectionFireProperties.GetSectionFireProperties(input);

            return results.AsReadOnly();
        }


        public static ImperfectionScaleFactor_fi? GetImperfectionScaleFactor(BelveZaer input, double bucklingLoadFactor, double gammaMFi, SectionFireProperties sectionFireProperties)
        {
            // Only beam sections with negative NEd, which means compression, are passed on; if
            // there are none, no factor is built and null is returned.
            List<BeamSection> beamSections = input.BeamSections.FindAll(item => item.SectionalForce.IsRelevantCompressionSectionalForce());

            if (!beamSections.Any())
                return null;

            // bucklingLoadFactor comes from the caller and is combined with AlphaCrOp from the
            // beam parameters.
            return new ImperfectionScaleFactor_fi(beamSections,
                                              bucklingLoadFactor,
                                              input.BeamParameters.AlphaCrOp, gammaMFi, sectionFireProperties);
        }


        public static BucklingLoadFactor_ab_fi? GetBucklingLoadFactor(BelveZaer input, double gammaMFi, SectionFireProperties sectionFireProperties)
        {
            // Uses the same compression filter as GetImperfectionScaleFactor, so both return null
            // for the same input.
            List<BeamSection> beamSections = input.BeamSections.FindAll(item => item.SectionalForce.IsRelevantCompressionSectionalForce());

            if (!beamSections.Any())
                return null;

            return new BucklingLoadFactor_ab_fi(beamSections,
                         input.BeamParameters.AlphaCrOp, gammaMFi, sectionFireProperties);
        }
        private static bool IsRelevantCompressionSectionalForce(this SectionalForce sectionalForce)
        {
            // Compression is negative here; zero axial force and tension give false, so a beam
            // without compression gets no buckling factors.
            return sectionalForce.NEd < 0;
        }

    }
}
