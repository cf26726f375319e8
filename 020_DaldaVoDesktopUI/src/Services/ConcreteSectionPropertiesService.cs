/*
 * Builds the data for stiffness diagrams along a concrete member, one set per load combination,
 * from the model's section, design settings and finite element results. The constructor derives
 * the section and a fire-reduced copy of it. It then creates a stiffness service and a cracking
 * moment service for each of ULS, ALS, SLS and fire, each with its own partial factors.
 * GetStiffnessDrawModels chooses which results to draw and sends each through the matching pair of
 * services into GetStiffnessDrawModel. That method walks the interior section force points and
 * collects cracking moment, uncracked, cracked, effective and nominal buckling stiffness curves;
 * all state is fixed at construction and the methods only read it.
 */
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.Enums;
using DaldaVo.Library.Models.Results;
using DaldaVo.Library.Models.Results.LoadCombinationResults.Concrete;
using DaldaVo.Library.Services;
using BelveZa.Concrete.DesktopUI.Library.Drawings.Models;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Settings;
using BelveZa.Concrete.Library.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DaldaVo.DesktopUI.Services
{
    internal class ConcreteSectionPropertiesService
    {
        #region Fields

        /// <summary>
        /// One stiffness service per limit state, created once in the constructor and reused for
        /// every load combination of that state; the fire one works on the reduced fire section.
        /// </summary>
        private readonly ConcreteBeamStiffnessServices _ulsStiffnessServices;
        private readonly ConcreteBeamStiffnessServices _alsStiffnessServices;
        private readonly ConcreteBeamStiffnessServices _slsStiffnessServices;
        private readonly ConcreteBeamStiffnessServices _fireStiffnessServices;
        /// <summary>
        /// Cracking moment services paired one to one with the stiffness services above, built from
        /// the same section and concrete factors.
        /// </summary>
        private readonly CrackingMomentServices _ulsCrackingMomentServices;
        private readonly CrackingMomentServices _alsCrackingMomentServices;
        private readonly CrackingMomentServices _slsCrackingMomentServices;
        private readonly CrackingMomentServices _fireCrackingMomentServices;
        /// <summary>
        /// Field initializers run before the constructor body, so this instance is ready when the
        /// section is fetched from the model.
        /// </summary>
        private readonly ConcreteService _concreteService = ConcreteService.GetInstance();

        #endregion Fields

        #region Constructors

        internal ConcreteSectionPropertiesService(DaldaVoModel model, DaldaVoConcreteResult result)
        {
            // Model must be set before the fire section is built, because GetReducedFireSection
            // reads the design code and fire settings through this property.
            Model = model;
            Result = result;
            Section = _concreteService.GetConcreteSection(model);

            // The fire section is derived from the unreduced section, which is why Section is
            // assigned first; only the fire services below use it.
            var fireSection = GetReducedFireSection(Section);

            // This is true only for the DKNA variant; Eurocode and SSNA both take the second
            // choice in each line below, for example ConcreteGammaCE for ULS.
            bool isEurocode = model.DesignSettings.DesignCode == DaldaVo.Library.Models.Enums.DesignCode.EurocodeDKNA;

            double gammaCULS = isEurocode ? model.DesignSettings.ConcreteGammaC : model.DesignSettings.ConcreteGammaCE;
            double gammaCALS = isEurocode ? model.DesignSettings.ConcreteGammaCALS : model.DesignSettings.ConcreteGammaCEFireALS;
            double gammaCFire = isEurocode ? model.DesignSettings.ConcreteGammaCFire : model.DesignSettings.ConcreteGammaCEFireALS;

            // ULS always passes ConcreteGammaC as the first factor and the code-dependent
            // gammaCULS as the second, so with a non-DKNA code the two differ.
            _ulsStiffnessServices = ConcreteBeamStiffnessServices.CreateForDesign(Section, model.DesignSettings.ConcreteGammaC, gammaCULS, model.DesignSettings.ConcreteGammaS, model.DesignSettings.ConcreteGammaCTension);
            _alsStiffnessServices = ConcreteBeamStiffnessServices.CreateForDesign(Section, model.DesignSettings.ConcreteGammaCALS, gammaCALS, model.DesignSettings.ConcreteGammaSFireALS, model.DesignSettings.ConcreteGammaCALS);
            // SLS uses characteristic values, so neither the stiffness nor the cracking service
            // for it takes any partial factor.
            _slsStiffnessServices = ConcreteBeamStiffnessServices.CreateForCharacteristic(Section);
            // Fire stiffness is built on the reduced fire section, with the steel factor it shares
            // with ALS.
            _fireStiffnessServices = ConcreteBeamStiffnessServices.CreateForDesign(fireSection, model.DesignSettings.ConcreteGammaCFire, gammaCFire, model.DesignSettings.ConcreteGammaSFireALS, model.DesignSettings.ConcreteGammaCFire);
            _ulsCrackingMomentServices = CrackingMomentServices.CreateForDesign(Section, gammaCULS, model.DesignSettings.ConcreteGammaCTension);
            _alsCrackingMomentServices = CrackingMomentServices.CreateForDesign(Section, gammaCALS, model.DesignSettings.ConcreteGammaCALS);
            _slsCrackingMomentServices = CrackingMomentServices.CreateForCharacteristic(Section);
            _fireCrackingMomentServices = CrackingMomentServices.CreateForDesign(fireSection, gammaCFire, model.DesignSettings.ConcreteGammaCFire);
        }

        #endregion Constructors

        #region Properties

        internal DaldaVoModel Model { get; }

        internal DaldaVoConcreteResult Result { get; }
        /// <summary>
        /// Unreduced section used by the ULS, ALS and SLS services and as the source of the fire
        /// section.
        /// </summary>
        private IConcreteSection Section { get; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns one draw model per load combination in the order ULS, ALS, SLS, fire. Only when
        /// all four lists are empty does it fall back to a single model built from the all-loads
        /// result, so with any combination present the all-loads result is not drawn. The list is
        /// returned as a read-only wrapper.
        /// </summary>
        internal IEnumerable<StiffnessDrawModel> GetStiffnessDrawModels()
        {
            var drawModels = new List<StiffnessDrawModel>();

            if (!Result.ULSLoadCombinationResults.Any()
                && !Result.ALSLoadCombinationResults.Any()
                && !Result.SLSLoadCombinationResults.Any()
                && !Result.FireLoadCombinationResults.Any())
            {
                drawModels.Add(GetStiffnessDrawModelsAllLoads());
                return drawModels.AsReadOnly();
            }

            drawModels.AddRange(GetStiffnessDrawModelsULS());
            drawModels.AddRange(GetStiffnessDrawModelsALS());
            drawModels.AddRange(GetStiffnessDrawModelsSLS());
            drawModels.AddRange(GetStiffnessDrawModelsFire());

            return drawModels.AsReadOnly();
        }

        private StiffnessDrawModel GetStiffnessDrawModelsAllLoads()
        {
            // The all-loads long-term ratio is nullable, unlike the per-combination values, and
            // the creep calculations need a number, so a missing value stops the whole call with
            // an exception.
            if (!Result.AllLoadsResult.LongTermRatio.HasValue)
                throw new Exception("long term ratio must have value");

            // The all-loads case is calculated with the ULS services and the normal buckling
            // settings.
            var drawModel = GetStiffnessDrawModel("All loads", Result.AllLoadsResult, _ulsStiffnessServices, _ulsCrackingMomentServices, Result.AllLoadsResult.LongTermRatio.Value, Model.BucklingSettings.ConcreteBucklingMethod, Model.BucklingSettings.LFactor);
            return drawModel;
        }

        private IEnumerable<StiffnessDrawModel> GetStiffnessDrawModelsULS()
        {
            var drawModels = new List<StiffnessDrawModel>();

            foreach (var ulsLoadCombinationResult in Result.ULSLoadCombinationResults)
            {
                var drawModel = GetStiffnessDrawModel(ulsLoadCombinationResult.LoadCombination.Name, ulsLoadCombinationResult, _ulsStiffnessServices, _ulsCrackingMomentServices, ulsLoadCombinationResult.LongTermRatio, Model.BucklingSettings.ConcreteBucklingMethod, Model.BucklingSettings.LFactor);
                drawModels.Add(drawModel);
            }

            return drawModels.AsReadOnly();
        }

        private IEnumerable<StiffnessDrawModel> GetStiffnessDrawModelsALS()
        {
            var drawModels = new List<StiffnessDrawModel>();

            foreach (var alsLoadCombinationResult in Result.ALSLoadCombinationResults)
            {
                var drawModel = GetStiffnessDrawModel(alsLoadCombinationResult.LoadCombination.Name, alsLoadCombinationResult, _alsStiffnessServices, _alsCrackingMomentServices, alsLoadCombinationResult.LongTermRatio, Model.BucklingSettings.ConcreteBucklingMethod, Model.BucklingSettings.LFactor);
                drawModels.Add(drawModel);
            }

            return drawModels.AsReadOnly();
        }

        private IEnumerable<StiffnessDrawModel> GetStiffnessDrawModelsSLS()
        {
            var drawModels = new List<StiffnessDrawModel>();

            foreach (var slsLoadCombinationResult in Result.SLSLoadCombinationResults)
            {
                var drawModel = GetStiffnessDrawModel(slsLoadCombinationResult.LoadCombination.Name, slsLoadCombinationResult, _slsStiffnessServices, _slsCrackingMomentServices, slsLoadCombinationResult.LongTermRatio, Model.BucklingSettings.ConcreteBucklingMethod, Model.BucklingSettings.LFactor);
                drawModels.Add(drawModel);
            }

            return drawModels.AsReadOnly();
        }

        private IEnumerable<StiffnessDrawModel> GetStiffnessDrawModelsFire()
        {
            var drawModels = new List<StiffnessDrawModel>();

            foreach (var fireLoadCombinationResult in Result.FireLoadCombinationResults)
            {
                // Fire combinations pass a long-term ratio of 0 instead of a value from the
                // combination, and use the fire buckling method and fire length factor.
                var drawModel = GetStiffnessDrawModel(fireLoadCombinationResult.LoadCombination.Name, fireLoadCombinationResult, _fireStiffnessServices, _fireCrackingMomentServices, 0, Model.BucklingSettings.ConcreteBucklingMethodFire, Model.BucklingSettings.LFactorFire);
                drawModels.Add(drawModel);
            }

            return drawModels.AsReadOnly();
        }

        /// <summary>
        /// Builds one draw model from the section forces of a single result. Every stored value is
        /// a second moment of area times an effective concrete modulus, so each curve is a bending
        /// stiffness. Cracking moment and uncracked stiffness get a point at every location.
        /// Cracked and effective stiffness get points only where the section counts as cracked, and
        /// the buckling curves only under the nominal stiffness method, so the lists can differ in
        /// length.
        /// </summary>
        private StiffnessDrawModel GetStiffnessDrawModel
        (
            string loadcombinationName, ICalculationResult calculationResult,
            ConcreteBeamStiffnessServices concreteBeamStiffnessServices,
            CrackingMomentServices crackingMomentServices,
            double longTermRatio,
            ConcreteBucklingMethod concreteBucklingMethod,
            double? LFactor
        )
        {
            //Stiffness
            var relativeHumidity = Model.DesignSettings.RelativeHumidity * 100;
            // The humidity setting is scaled by 100 above, e.g. 0.7 becomes 70, and together with
            // this loading age of 28 days it goes into every creep-dependent call.
            const double ageInDays = 28;
            // Curve lists for the y axis, paired with the strong-axis moment, and the z axis,
            // paired with the weak-axis moment; cRW holds the cracking moment at each point.
            var gadI_y = new List<StiffnessCoordinateDrawModel>();
            var gadI_z = new List<StiffnessCoordinateDrawModel>();
            var ieWA_y = new List<StiffnessCoordinateDrawModel>();
            var ieWA_z = new List<StiffnessCoordinateDrawModel>();
            var iE_y = new List<StiffnessCoordinateDrawModel>();
            var iE_z = new List<StiffnessCoordinateDrawModel>();
            var cRW = new List<StiffnessCoordinateDrawModel>();

            //Buckling
            const double LFactor_MethodA = 1d;
            // Nominal buckling stiffness curves, which stay empty unless the nominal stiffness
            // method is chosen; LFactor_MethodA above is the length factor used when none is
            // given.
            var kIy = new List<StiffnessCoordinateDrawModel>();
            var kIz = new List<StiffnessCoordinateDrawModel>();

            // Read once per result from its concrete result type; it selects between the biaxial
            // calls and the separate per-axis calls at every point.
            var biaxialStiffnessIsUsed = GetBiaxialStiffnessIsUsed(calculationResult);

            // Drops the first and last section force points: with 10 points only indices 1 to 8
            // are used. With two points or fewer, Take gets a zero or negative count and no points
            // are processed, so every curve comes back empty.
            var sectionForceResults = calculationResult.GetDefaultFEAResult().SectionalForces.Skip(1).Take(calculationResult.GetDefaultFEAResult().SectionalForces.Count() - 2);

            foreach (var f in sectionForceResults)
            {
                //Stiffness

                var cRW_value = crackingMomentServices.GetMcr_Biaxial_IncludingCreep
                (
                    NEd: f.NormalForce,
                    MyEd: f.StrongAxisBendingMoment,
                    MzEd: f.WeakAxisBendingMoment,
                    RH: relativeHumidity,
                    t0: ageInDays,
                    M0Eqp_M0Ed_Ratio: longTermRatio
                );
                // Every point gets a cracking moment, whether or not the section later counts as
                // cracked.
                cRW.Add(new StiffnessCoordinateDrawModel(f.Location, cRW_value));

                // In the biaxial case one call returns both axes' second moments with one shared
                // modulus; otherwise each axis is computed separately with its own modulus.
                if (biaxialStiffnessIsUsed)
                {
                    var gadI = concreteBeamStiffnessServices.GetIUncracked_IncludingCreep_Biaxial(relativeHumidity, ageInDays, f.NormalForce, longTermRatio);
                    gadI_y.Add(new StiffnessCoordinateDrawModel(f.Location, gadI.Iy * gadI.Ec_eff));
                    gadI_z.Add(new StiffnessCoordinateDrawModel(f.Location, gadI.Iz * gadI.Ec_eff));
                }
                else if (!biaxialStiffnessIsUsed)
                {
                    var (Iy_gadI, Ec_eff_gadI) = concreteBeamStiffnessServices.GetIyUncracked_IncludingCreep(
                        RH: relativeHumidity,
                        t0: ageInDays,
                        NEd: f.NormalForce,
                        M0Eqp_M0Ed_Ratio: longTermRatio
                    );

                    var (Iz_gadI, Ec_eff_gadI2) = concreteBeamStiffnessServices.GetIzUncracked_IncludingCreep(
                        RH: relativeHumidity,
                        t0: ageInDays,
                        NEd: f.NormalForce,
                        M0Eqp_M0Ed_Ratio: longTermRatio);

                    gadI_y.Add(new StiffnessCoordinateDrawModel(f.Location, Iy_gadI * Ec_eff_gadI));
                    gadI_z.Add(new StiffnessCoordinateDrawModel(f.Location, Iz_gadI * Ec_eff_gadI2));
                }

                // Combines both bending moments into one resultant, e.g. 30 and 40 give 50, which
                // is compared with the magnitude of the cracking moment.
                var resultantBendingMoment = Math.Sqrt(Math.Pow(f.StrongAxisBendingMoment, 2) + Math.Pow(f.WeakAxisBendingMoment, 2));
                // Cracked and effective values are added only where the resultant reaches the
                // cracking moment, unless tension stiffening is disallowed, in which case they are
                // added at every point.
                if (resultantBendingMoment >= Math.Abs(cRW_value) || !ConcreteBeamStiffnessServices.TensionStiffeningIsAllowed)
                {
                    if (biaxialStiffnessIsUsed)
                    {
                        var ieWA = concreteBeamStiffnessServices.GetICracked_FullParabola_IncludingCreep_Biaxial(f.NormalForce, f.StrongAxisBendingMoment, f.WeakAxisBendingMoment, relativeHumidity, ageInDays, longTermRatio);
                        var ieE = concreteBeamStiffnessServices.GetIEff_IncludingCreep_IncludingTensionStiffening_Biaxial(f.NormalForce, f.StrongAxisBendingMoment, f.WeakAxisBendingMoment, relativeHumidity, ageInDays, longTermRatio);

                        ieWA_y.Add(new StiffnessCoordinateDrawModel(f.Location, ieWA.Iy * ieWA.Ec_eff));
                        iE_y.Add(new StiffnessCoordinateDrawModel(f.Location, ieE.Iy * ieE.Ec_eff));

                        ieWA_z.Add(new StiffnessCoordinateDrawModel(f.Location, ieWA.Iz * ieWA.Ec_eff));
                        iE_z.Add(new StiffnessCoordinateDrawModel(f.Location, ieE.Iz * ieE.Ec_eff));
                    }
                    else if (!biaxialStiffnessIsUsed)
                    {
                        // Strong-axis calls take only the strong-axis moment and weak-axis calls
                        // only the weak-axis moment, so each axis is treated on its own here.
                        var (Iy_ieWA, Ec_eff_ieWA) = concreteBeamStiffnessServices.GetIyCracked_FullParabola_IncludingCreep(f.NormalForce, f.StrongAxisBendingMoment, relativeHumidity, ageInDays, longTermRatio);
                        var (Iy_ieE, Ec_eff_ieE) = concreteBeamStiffnessServices.GetIyEff_IncludingCreep_IncludingTensionStiffening(f.NormalForce, f.StrongAxisBendingMoment, relativeHumidity, ageInDays, longTermRatio);

                        var (Iz_ieWA, Ec_eff_ieWA2) = concreteBeamStiffnessServices.GetIzCracked_FullParabola_IncludingCreep(f.NormalForce, f.WeakAxisBendingMoment, relativeHumidity, ageInDays, longTermRatio);
                        var (Iz_ieE, Ec_eff_ieE2) = concreteBeamStiffnessServices.GetIzEff_IncludingCreep_IncludingTensionStiffening(f.NormalForce, f.WeakAxisBendingMoment, relativeHumidity, ageInDays, longTermRatio);

                        ieWA_y.Add(new StiffnessCoordinateDrawModel(f.Location, Iy_ieWA * Ec_eff_ieWA));
                        iE_y.Add(new StiffnessCoordinateDrawModel(f.Location, Iy_ieE * Ec_eff_ieE));

                        ieWA_z.Add(new StiffnessCoordinateDrawModel(f.Location, Iz_ieWA * Ec_eff_ieWA2));
                        iE_z.Add(new StiffnessCoordinateDrawModel(f.Location, Iz_ieE * Ec_eff_ieE2));
                    }
                }

                //Buckling
                if (concreteBucklingMethod == ConcreteBucklingMethod.NominalStiffness)
                {
                    // Buckling length is the distance between the model's extreme locations times
                    // the length factor, the same for both axes. With a length of 5 and a factor
                    // of 0.7 both come to 3.5, and a missing factor counts as 1.
                    var length = Model.GetMaxLocation() - Model.GetMinLocation();

                    var l_0y = LFactor == null ? LFactor_MethodA : (double)LFactor;
                    var l_0z = l_0y;

                    var lengthInBucklingCalculationY = l_0y * length;
                    var lengthInBucklingCalculationZ = l_0z * length;

                    var (Iy_buckled, EcEffYBuckled) = concreteBeamStiffnessServices.GetIy_IncludingCreep_NominelStiffness
                    (
                        f.NormalForce,
                        relativeHumidity,
                        ageInDays,
                        longTermRatio,
                        lengthInBucklingCalculationY
                    );

                    var (Iz_buckled, EcEffZBuckled) = concreteBeamStiffnessServices.GetIz_IncludingCreep_NominelStiffness
                    (
                        f.NormalForce,
                        relativeHumidity,
                        ageInDays,
                        longTermRatio,
                        lengthInBucklingCalculationZ
                    );

                    kIy.Add(new StiffnessCoordinateDrawModel(f.Location, Iy_buckled * EcEffYBuckled));
                    kIz.Add(new StiffnessCoordinateDrawModel(f.Location, Iz_buckled * EcEffZBuckled));
                }
            }

            // The z-axis curves go in before the y-axis ones, followed by the cracking moments and
            // the two buckling curves.
            var drawModel = new StiffnessDrawModel(loadcombinationName, gadI_z, ieWA_z, iE_z, gadI_y, ieWA_y, iE_y, cRW, kIy, kIz);

            return drawModel;
        }

        /// <summary>
        /// Called from the constructor while the services are still unset, so it may rely only on
        /// Model, which is already assigned.
        /// </summary>
        private IConcreteSection GetReducedFireSection(IConcreteSection section)
        {
            var fireSection = ReducedConcreteSectionService.GetReducedConcreteSection(section, GetDesignCode(), GetFireSettings());
            return fireSection;
        }

        /// <summary>
        /// Maps the model's design code onto the concrete library's enum; any code other than the
        /// three Eurocode variants throws, which makes the constructor fail.
        /// </summary>
        private BelveZa.Concrete.Library.Enums.DesignCode GetDesignCode()
        {
            if (Model.DesignSettings.DesignCode == DaldaVo.Library.Models.Enums.DesignCode.Eurocode)
                return BelveZa.Concrete.Library.Enums.DesignCode.EuroCode;

            else if (Model.DesignSettings.DesignCode == DaldaVo.Library.Models.Enums.DesignCode.EurocodeDKNA)
                return BelveZa.Concrete.Library.Enums.DesignCode.EuroCodeDKNA;

            else if (Model.DesignSettings.DesignCode == DaldaVo.Library.Models.Enums.DesignCode.EurocodeSSNA)
                return BelveZa.Concrete.Library.Enums.DesignCode.EuroCodeSSNA;

            else
                throw new Exception("Unable to convert designcode");
        }

        /// <summary>
        /// Gathers the fire time, partial factors and exposed sides that the reduced fire section
        /// depends on.
        /// </summary>
        private FireSettings GetFireSettings()
        {
            // The fire section always uses the column method of Annex B (equation B.13), as the
            // solver does, with exposure taken per side from the model's fire settings.
            var fireSettings = new FireSettings
            (
                Model.FireSettings.FireTime,
                AnnexB_azMethod.EqB13_Column,
                Model.DesignSettings.ConcreteGammaCFire,
                Model.DesignSettings.ConcreteGammaCEFireALS,
                Model.DesignSettings.ConcreteGammaSFireALS,
                Model.FireSettings.LeftSideFireExposed,
                Model.FireSettings.BottomFireExposed,
                Model.FireSettings.RightSideFireExposed,
                Model.FireSettings.TopFireExposed
            );

            return fireSettings;
        }

        /// <summary>
        /// Reads the flag from whichever result type is passed, testing the all-loads type first
        /// and then the four limit states; any other ICalculationResult throws and aborts building
        /// the draw model.
        /// </summary>
        private bool GetBiaxialStiffnessIsUsed(ICalculationResult calculationResult)
        {
            if (calculationResult is AllLoadsConcreteResult allLoadsConcreteResult)
                return allLoadsConcreteResult.BiaxialStiffnessIsUsed;

            if (calculationResult is ULSConcreteLoadCombinationResult uLSConcreteLoadCombinationResult)
                return uLSConcreteLoadCombinationResult.BiaxialStiffnessIsUsed;

            if (calculationResult is ALSConcreteLoadCombinationResult aLSConcreteLoadCombinationResult)
                return aLSConcreteLoadCombinationResult.BiaxialStiffnessIsUsed;

            if (calculationResult is SLSConcreteLoadCombinationResult sLSConcreteLoadCombinationResult)
                return sLSConcreteLoadCombinationResult.BiaxialStiffnessIsUsed;

            if (calculationResult is FireConcreteLoadCombinationResult fireConcreteLoadCombinationResult)
                return fireConcreteLoadCombinationResult.BiaxialStiffnessIsUsed;

            throw new Exception("Unable to determine if biaxial stiffness is used");
        }

        #endregion Methods
    }
}
