/*
 * Builds the report input for the PDF from a saved model file and its calculated result.
 * GenerateDocumentationModelAsync loads the model on the thread pool and builds the beam
 * properties and design code settings first. It then derives the section data from those beam
 * properties and fills in the supports, loads, result summaries, reactions, load combination
 * forces and design equations in turn. The material branch is picked by pattern matching, on the
 * model's column properties for the inputs and on the result type for the design equations. Two
 * small helpers map the model's design code and service class enums onto the timber library's
 * enums.
 */
using BelveZa.Concrete.DesktopUI.Library.Adapters;
using BelveZa.Concrete.DesktopUI.Library.Helpers;
using BelveZa.Timber.DesktopUI.Library.Drawings.Settings;
using BelveZa.Timber.DesktopUI.Library.Extensions;
using BelveZa.Timber.Library.Models;
using DaldaVo.Documentation.Library.Documentation.Models;
using DaldaVo.Documentation.Library.Documentation.Models.InputModels;
using DaldaVo.Documentation.Library.Documentation.Models.InputModels.Beam;
using DaldaVo.Documentation.Library.Documentation.Models.InputModels.CharacteristicReaction;
using DaldaVo.Documentation.Library.Documentation.Models.InputModels.Results;
using DaldaVo.Documentation.Library.Documentation.Models.InputModels.SectionProperties;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Models.Results;
using DaldaVo.Library.Models.Results.LoadCombinationResults;
using DaldaVo.Library.Models.Results.Summeries;
using DaldaVo.Library.Services;
using EvmeLia.Migradoc.Library.Models;
using GarveZa.Library;
using GarveZa.Library.Units;
using System.Windows.Controls;
using System.Windows.Media;
using TimberDesignCode = BelveZa.Timber.Library.Enums.DesignCode;
using TimberServiceClass = BelveZa.Timber.Library.Enums.ServiceClass;

namespace DaldaVo.Documentation.Library.Documentation
{
    public partial class DocumentationGenerator
    {
        /// <summary>
        /// Reads the saved model file and its calculated result into the report input. The file
        /// name of the report is the given path context with ".pdf". The licence text, the user
        /// name, the watermark and the load attack point pictures are left for the caller to set.
        /// </summary>
        public static async Task<DocumentationInput> GenerateDocumentationModelAsync(
            string modelFilePath,
            DaldaVoResult result,
            CancellationToken cancellationToken,
            string pdfContext)
        {
            // Task.Run only honours the token if it is cancelled before the load starts, so a
            // cancel that arrives during the load is caught by the check on the next line instead.
            DaldaVoModel model = await Task.Run(() => DataAccessService.LoadModelFromFile(modelFilePath), cancellationToken);
            // This is the only cancellation check; once the model is loaded, the rest of the
            // method runs to the end even if the token is cancelled.
            cancellationToken.ThrowIfCancellationRequested();

            var settings = model.DocumentationSettings;
            // Beam properties and design code settings go into the constructor because later steps
            // read them back from input. IsStableDueToSecondOrderEffects is false only for a ULS
            // utilization of positive infinity; a null utilization is taken as 0, so both 0.85 and
            // null give true.
            var input = new DocumentationInput(
                pdfContext + ".pdf",
                "",
                settings.DataPoints.Select(item => new DataPointModel(item.Location)),
                GetBeamProperties(model),
                GetDesignCodeSettings(model))
            {
                Header = new DocumentHeader("")
                {
                    DocumentTitle = settings.DocumentTitle,
                    Description = settings.Description,
                    HeaderImage = settings.HeaderImage,
                    HeaderTopLeft = settings.HeaderTopLeft,
                    HeaderMiddleLeft = settings.HeaderMiddleLeft,
                    HeaderBottomLeft = settings.HeaderBottomLeft,
                    HeaderTopCenter = settings.HeaderTopCenter,
                    HeaderMiddleCenter = settings.HeaderMiddleCenter,
                    HeaderBottomCenter = settings.HeaderBottomCenter,
                    HeaderTopRight = settings.HeaderTopRight,
                    HeaderMiddleRight = settings.HeaderMiddleRight,
                    HeaderBottomRight = settings.HeaderBottomRight,
                },
                ShowDetailedLoadCombinationInfo = settings.ShowDetailedLoadCombinationInfo,
                ShowCalculationDetailsULS = settings.ShowCalculationDetailsULS,
                ShowCalculationDetailsSLS = settings.ShowCalculationDetailsSLS,
                ShowCalculationDetailsALS = settings.ShowCalculationDetailsALS,
                ShowCalculationDetailsFire = settings.ShowCalculationDetailsFire,
                ServiceClass = GetTimberServiceClass(model.DesignSettings.ServiceClass),
                StrongLAPText = model.BucklingSettings.StrongAxisLoadAttackPoint.ToString(),
                WeakLAPText = model.BucklingSettings.WeakAxisLoadAttackPoint.ToString(),
                IsStableDueToSecondOrderEffects = !double.IsPositiveInfinity(result.GetULSUtilization() ?? 0),
            };

            // Must follow the constructor: the concrete arm of GetSectionProperties casts
            // input.BeamProperties, which is set only there.
            input.SectionProperties = GetSectionProperties(model, input.BeamProperties);
            // Only timber gets a section image drawn here; steel and concrete set none in this
            // method.
            if (input.BeamProperties is TimberBeamPropertiesModel timberBeam)
                input.SectionImage = GetTimberSectionImage(timberBeam, input.PDFUnitService);
            // Concrete columns list their buckling methods as name and text pairs, so the report
            // needs no knowledge of the method enum.
            if (input.BeamProperties is ConcreteBeamPropertiesModel)
            {
                input.ConcreteBucklingSettings.Add(("Buckling method", model.BucklingSettings.ConcreteBucklingMethod.ToString()));
                // The fire buckling method is listed only when the model has fire load
                // combinations; otherwise it would describe a check that was never run.
                if (model.FireLoadCombinations.Any())
                    input.ConcreteBucklingSettings.Add(("Buckling method, fire", model.BucklingSettings.ConcreteBucklingMethodFire.ToString()));
            }
            // Self-weight rows take their value from the result, not the model, so the result must
            // belong to this model.
            SetSupportsAndLoads(input, model, result);
            // GetResults takes its unit converters from input.PDFUnitService, so the result values
            // are shown in the PDF's units.
            input.Results = GetResults(result, input);
            // When the setting is off, CharacteristicReactions is not set here at all.
            if (settings.ShowCaracteristicReactions)
                input.CharacteristicReactions = GetCharacteristicReactions(result);
            input.LoadCombinationResults = GetLoadCombinationResults(result);
            // FireTime is copied only when fire load combinations exist, so models without fire
            // checks carry no fire time.
            if (model.FireLoadCombinations.Any())
                input.FireTime = model.FireSettings.FireTime;
            // Null for a result type that is not steel, timber or concrete.
            input.DesignEquationsResults = GetDesignEquationsResults(result);

            return input;
        }

        /// <summary>
        /// Turns the column properties into the material-specific beam model. A null or unknown
        /// ColumnProperties throws, and the ?. in the message keeps a null value from raising a
        /// NullReferenceException first.
        /// </summary>
        private static BeamPropertiesModel GetBeamProperties(DaldaVoModel model)
        {
            switch (model.ColumnProperties)
            {
                case SteelColumnProperties steel:
                    // The steel section is looked up by name from the steel service. Whatever the
                    // lookup returns is passed on unchecked.
                    return new SteelBeamPropertiesModel(SteelService.GetInstance().GetSteelSection(steel.SectionName)!, steel.SteelGrade.Name);
                case TimberColumnProperties timber:
                    // The timber section is looked up by name together with the model's design
                    // code, mapped by GetTimberDesignCode onto the timber library's enum. The
                    // material is looked up from the grade.
                    var timberService = TimberService.GetInstance();
                    return new TimberBeamPropertiesModel(
                        timberService.GetTimberSection(timber.SectionName, GetTimberDesignCode(model.DesignSettings.DesignCode))!,
                        timberService.GetTimberMaterial(timber.TimberGrade));
                case ConcreteColumnProperties:
                    // The concrete section is built from the whole model; GetSectionProperties
                    // asks ConcreteService for it again rather than reusing this instance.
                    var concreteSection = ConcreteService.GetInstance().GetConcreteSection(model);
                    return new ConcreteBeamPropertiesModel(
                        IConcreteViewModelAdapter.GetIConcreteViewModel(concreteSection),
                        ConcreteSectionSummerieHelper.GetConcreteSectionViewModel(concreteSection));
                default:
                    throw new Exception($"Unknown column type - {model.ColumnProperties?.GetType()}");
            }
        }

        /// <summary>
        /// The timber section drawn on a 300 x 300 canvas, placed at 5.0 cm like the steel section.
        /// </summary>
        private static ImageData GetTimberSectionImage(TimberBeamPropertiesModel timberBeam, Service.PDFUnitService unitService)
        {
            // Axes and measurements are drawn, with lengths in the PDF's geometry unit. The cast
            // throws InvalidCastException if that converter is not a UnitConverter of Lenght.
            var drawSectionSettings = new DrawSectionSettings
            {
                ShowAxis = true,
                ShowMeasurements = true,
                GeometryConverter = (UnitConverter<Lenght>)unitService.GeometryConverter,
            };
            // The PDF brushes are applied after the initializer, so they replace whatever brushes
            // DrawSectionSettings starts with.
            drawSectionSettings.setTimberSectionBrushForPDF();

            // A transparent background lets the image blend with the page behind it.
            var canvas = new Canvas { Width = 300, Height = 300, Background = Brushes.Transparent };
            var size = new System.Windows.Size(canvas.Width, canvas.Height);
            // The canvas is never shown on screen, so WPF would not lay it out; measuring and
            // arranging it here gives it its 300 x 300 size before anything is drawn.
            canvas.Measure(size);
            canvas.Arrange(new System.Windows.Rect(size));

            // The material type is passed along because the drawing depends on the kind of timber,
            // not only on the section's geometry.
            timberBeam.Section.DrawSection(canvas, drawSectionSettings, timberBeam.TimberMaterial.Type);
            return new ImageData(canvas, "5.0cm");
        }

        /// <summary>
        /// One summary row naming the section and its material.
        /// </summary>
        private static List<SectionPropertiesTableRowModel> GetSectionProperties(DaldaVoModel model, BeamPropertiesModel beamProperties)
        {
            // The default arm covers concrete and casts beamProperties; it relies on
            // GetBeamProperties having run on the same model, where any other column type has
            // already thrown.
            return model.ColumnProperties switch
            {
                SteelColumnProperties steel => [new SteelPropertiesTableRowModel(steel.SectionName, steel.SteelGrade.Name)],
                TimberColumnProperties timber => [new TimberPropertiesTableRowModel(timber.SectionName, timber.TimberGrade.Name)],
                _ => [new ConcretePropertiesTableRowModel(ConcreteBeamSummerieHelper.GetConcreteBeamSummerieViewModel(
                    ((ConcreteBeamPropertiesModel)beamProperties).ConcreteBeam, ConcreteService.GetInstance().GetConcreteSection(model)))],
            };
        }

        /// <summary>
        /// The design code text and the partial factors of the column's material; the factor names
        /// use the braces of CustomParagraph for the subscript.
        /// </summary>
        private static DesignCodeSettings GetDesignCodeSettings(DaldaVoModel model)
        {
            // The default arm covers concrete. Steel lists three partial factors, timber four and
            // concrete six, each as a label and value pair.
            var designSettings = model.DesignSettings;
            var designCode = designSettings.DesignCode;
            return model.ColumnProperties switch
            {
                SteelColumnProperties => new DesignCodeSettings(designCode.SteelDesignCodeDescription, null,
                    [("γ_{M0}", designSettings.SteelGammaM0), ("γ_{M1}", designSettings.SteelGammaM1), ("γ_{M,fi}", designSettings.SteelGammaMFireALS)]),
                TimberColumnProperties => new DesignCodeSettings(designCode.TimberDesignCodeDescription, null,
                    [("γ_{M,glulam}", designSettings.TimberGammaMGlulam), ("γ_{M,solid}", designSettings.TimberGammaMSolid),
                     ("γ_{M,LVL}", designSettings.TimberGammaMLVL), ("γ_{M,fi}", designSettings.TimberGammaMFireALS)]),
                _ => new DesignCodeSettings(designCode.ConcreteDesignCodeDescription, null,
                    [("γ_{C}", designSettings.ConcreteGammaC), ("γ_{S}", designSettings.ConcreteGammaS), ("γ_{CE}", designSettings.ConcreteGammaCE),
                     ("γ_{C,ALS}", designSettings.ConcreteGammaCALS), ("γ_{C,fi}", designSettings.ConcreteGammaCFire), ("γ_{S,fi}", designSettings.ConcreteGammaSFireALS)]),
            };
        }

        private static void SetSupportsAndLoads(DocumentationInput input, DaldaVoModel model, DaldaVoResult result)
        {
            // One row per support in model order, each condition written as its ToString text;
            // torsion comes last, after the rotations.
            input.Supports = model.Supports.Select(item => new SupportTableRowModel(item.Location,
                item.ElongationSupport.ToString(), item.WeakAxisDeflectionSupport.ToString(), item.StrongAxisDeflectionSupport.ToString(),
                item.WeakAxisRotationSupport.ToString(), item.StrongAxisRotationSupport.ToString(), "", item.TorsionSupport.ToString())).ToList();

            // All four lists are created before the loop, so a model with no load cases yields
            // empty lists rather than null ones.
            input.PointLoads = new();
            input.NormalPointLoads = new();
            input.DistributedLoads = new();
            input.Loads = new();
            // Every row carries its load case name, so the rows of all load cases share one list
            // per load kind, grouped in load case order.
            foreach (var loadCase in model.LoadCases)
            {
                input.PointLoads.AddRange(loadCase.PointLoads.Select(item => new PointLoadTableRowModel(item.Location,
                    item.StrongAxisLoad, item.WeakAxisLoad, item.StrongAxisMoment, item.WeakAxisMoment, loadCase.Name)));
                input.NormalPointLoads.AddRange(loadCase.NormalPointLoads.Select(item => new NormalPointLoadTableRowModel(item.Location,
                    item.NormalLoad, item.StrongAxisEccentricity, item.WeakAxisEccentricity, loadCase.Name)));
                input.DistributedLoads.AddRange(loadCase.DistributedLoads.Select(item => new DistributedLoadTableRowModel(
                    item.Location.Start, item.Location.End, item.DistributedNormalLoad,
                    item.NormalloadStrongAxisEccentricity, item.NormalloadWeakAxisEccentricity,
                    item.DistributedStrongAxisLoad.Start, item.DistributedStrongAxisLoad.End,
                    item.DistributedWeakAxisLoad.Start, item.DistributedWeakAxisLoad.End, loadCase.Name)));
                // A load case that includes self weight adds one row with the same
                // result.SelfWeight; two such cases give two identical values under different
                // names.
                if (loadCase.IncludeSelfWeight)
                    input.Loads.Add(new LoadTableRowModel(result.SelfWeight, loadCase.Name));
            }
        }

        /// <summary>
        /// One row for each result summary, green when it passes and red when it fails.
        /// </summary>
        private static List<ResultsTableRowModel> GetResults(DaldaVoResult result, DocumentationInput input)
        {
            // Each row's text comes from the converter that matches its quantity: utilization,
            // relative deflection, or geometry for crack width.
            var unitService = input.PDFUnitService;
            return result.ResultSummaries.Select(item =>
            {
                // The colour comes only from IsOkay, whatever the summary type.
                var color = item.IsOkay() ? "Green" : "Red";
                // A summary type not matched below still gets a row, labelled with its type name
                // and with an empty value.
                return item switch
                {
                    ULSSummery uls => new ResultsTableRowModel("ULS", unitService.UtilizationConverter.GetDisplayString(siValue: uls.Utilization), color),
                    ALSSummery als => new ResultsTableRowModel("ALS", unitService.UtilizationConverter.GetDisplayString(siValue: als.Utilization), color),
                    FireSummery fire => new ResultsTableRowModel("Fire", unitService.UtilizationConverter.GetDisplayString(siValue: fire.Utilization), color),
                    SLSDeflectionSummery deflection => new ResultsTableRowModel("SLS deflection", unitService.RelativeDeflectionConverter.GetDisplayString(siValue: deflection.RelativeDeflection), color),
                    SLSCrackWidthSummery crackWidth => new ResultsTableRowModel("SLS crack width", unitService.GeometryConverter.GetDisplayString(siValue: crackWidth.CrackWidth), color),
                    SLSRelativeStressSummery stress => new ResultsTableRowModel("SLS stress", unitService.UtilizationConverter.GetDisplayString(siValue: stress.RelativeStress), color),
                    _ => new ResultsTableRowModel(item.GetType().Name, "", color),
                };
            }).ToList();
        }

        /// <summary>
        /// One row per load case, taken from its first-order reactions only.
        /// </summary>
        private static List<CharacteristicReactionTableRowModel> GetCharacteristicReactions(DaldaVoResult result)
        {
            // A missing reaction component is reported as 0; for example, a support with no
            // weak-axis force shows 0 in that column.
            return result.LoadCaseResults.Select(item => new CharacteristicReactionTableRowModel(item.LoadCase.Name,
                item.FirstOrderResult.Reactions.Select(reaction => new CharacteristicReactionResultModel(reaction.Support.Location,
                    reaction.NormalForce ?? 0, reaction.WeakAxisForce ?? 0, reaction.WeakAxisBendingMoment ?? 0,
                    reaction.StrongAxisForce ?? 0, reaction.StrongAxisBendingMoment ?? 0)).ToList())).ToList();
        }

        /// <summary>
        /// ULS, SLS, ALS and fire combinations in that order; the second-order forces are used where
        /// they exist.
        /// </summary>
        private static List<LoadCombinationModel> GetLoadCombinationResults(DaldaVoResult result)
        {
            // Cast lets the four typed lists be joined into one sequence, which keeps the order
            // ULS, SLS, ALS, fire.
            IEnumerable<LoadCombinationResult> combinationResults = result.ULSLoadCombinationResults.Cast<LoadCombinationResult>()
                .Concat(result.SLSLoadCombinationResults)
                .Concat(result.ALSLoadCombinationResults)
                .Concat(result.FireLoadCombinationResults);

            // Each combination uses its second-order forces when they exist and its first-order
            // forces otherwise; an SLS combination with no second-order result falls back that
            // way. Every sectional force is copied field by field into the report model.
            return combinationResults.Select(item => new LoadCombinationModel(
                item.LoadCombination.Name,
                item.LoadCombination.LoadCasesAndFactors.Select(factor => new LoadCaseAndFactorModel(factor.LoadCaseName, factor.Factor)).ToList(),
                (item.SecondOrderResult ?? item.FirstOrderResult).SectionalForces.Select(force => new SectionalForceResultModel
                {
                    Location = force.Location,
                    NormalForce = force.NormalForce,
                    StrongAxisShearForce = force.StrongAxisShearForce,
                    WeakAxisShearForce = force.WeakAxisShearForce,
                    StrongAxisBendingMoment = force.StrongAxisBendingMoment,
                    WeakAxisBendingMoment = force.WeakAxisBendingMoment,
                    StrongAxisDeflection = force.StrongAxisDeflection,
                    WeakAxisDeflection = force.WeakAxisDeflection,
                }).ToList(),
                item.LoadCombination.Imperfection.ToString())).ToList();
        }

        /// <summary>
        /// Builds the detailed design equation results for the material of the result; any other
        /// result type gives null.
        /// </summary>
        private static IDesignEquationsResults? GetDesignEquationsResults(DaldaVoResult result)
        {
            switch (result)
            {
                case DaldaVoSteelResult steel:
                    // The tuple is unpacked in the order relative deflection, then absolute
                    // deflection, matching the two properties set below.
                    var (relativeFireDeflection, fireDeflection) = steel.GetFireDeflection();
                    // Section fire properties are requested only when fire load combinations exist
                    // and are left null otherwise.
                    return new SteelDesignEquationsResults
                    {
                        ULSDesignEquations = steel.GetULSDesignEquations().Select(item => (item.steelCalculation, item.loadCombination)).ToList(),
                        SLSDesignEquations = steel.GetSLSDesignEquations().Select(item => (item.steelCalculation, item.loadCombination)).ToList(),
                        ALSDesignEquations = steel.GetALSDesignEquations().Select(item => (item.steelCalculation, item.loadCombination)).ToList(),
                        FireDesignEquations = steel.GetFireDesignEquations().Select(item => (item.steelCalculation, item.loadCombination)).ToList(),
                        CriticalSteelTemperatrue = steel.GetCriticalSteelTemperature(),
                        SectionFireProperties = steel.FireLoadCombinationResults.Any() ? steel.GetSectionFireProperties() : null,
                        FireDeflection = fireDeflection,
                        RelativeFireDeflection = relativeFireDeflection,
                    };
                case DaldaVoTimberResult timber:
                    // kModfi is computed from the calculations of the fire design equations, which
                    // are fetched a second time for it.
                    return new TimberDesignEquationsResults
                    {
                        ULSDesignEquations = timber.GetULSDesignEquations().Select(item => (item.Calculation, item.loadCombination)).ToList(),
                        SLSDesignEquations = timber.GetSLSDesignEquations().Select(item => (item.Calculation, item.loadCombination)).ToList(),
                        ALSDesignEquations = timber.GetALSDesignEquations().Select(item => (item.Calculation, item.loadCombination)).ToList(),
                        FireDesignEquations = timber.GetFireDesignEquations().Select(item => (item.Calculation, item.loadCombination)).ToList(),
                        ReducedSectionCalculator = timber.GetSectionFireProperties(),
                        kModfi = timber.GetFireDesignEquations().Select(item => item.Calculation).GetKmodfi(),
                    };
                case DaldaVoConcreteResult concrete:
                    // The report gets the section check messages in one list: OK messages first,
                    // then errors, then critical errors.
                    var sectionChecks = concrete.GetSectionChecks();
                    // DamagedZonesCalculator is null when there are no fire load combinations or
                    // when no reduced section helpers are returned.
                    return new ConcreteDesignEquationsResults
                    {
                        ULSDesignEquations = concrete.GetULSDesignEquations().ToList(),
                        SLSDesignEquations = concrete.GetSLSDesignEquations().ToList(),
                        ALSDesignEquations = concrete.GetALSDesignEquations().ToList(),
                        FireDesignEquations = concrete.GetFireDesignEquations().ToList(),
                        DamagedZonesCalculator = concrete.FireLoadCombinationResults.Any() ? concrete.GetReducedConcreteSectionHelpers()?.DamagedZonesCalculator : null,
                        ConcreteSectionChecksMessages = sectionChecks.OKMessages.Concat(sectionChecks.ErrorMessages).Concat(sectionChecks.CriticalErrorMessages).ToList(),
                        CalculationWarnings = concrete.GetCalculationWarnings().ToList(),
                    };
                default:
                    return null;
            }
        }

        /// <summary>
        /// Maps the model's design code onto the timber library's design code.
        /// </summary>
        private static TimberDesignCode GetTimberDesignCode(DaldaVo.Library.Models.Enums.DesignCode designCode)
        {
            // The Danish and Swedish national annexes map one to one.
            if (designCode == DaldaVo.Library.Models.Enums.DesignCode.EurocodeDKNA) return TimberDesignCode.EuroCodeDKNA;
            if (designCode == DaldaVo.Library.Models.Enums.DesignCode.EurocodeSSNA) return TimberDesignCode.EuroCodeSSNA;
            // Any other design code falls back to the plain Eurocode.
            return TimberDesignCode.EuroCode;
        }

        /// <summary>
        /// Maps the model's service class onto the timber library's service class.
        /// </summary>
        private static TimberServiceClass GetTimberServiceClass(DaldaVo.Library.Models.Enums.ServiceClass serviceClass)
        {
            // Classes 1 and 2 map directly; every other value, not only ServiceClass3, becomes
            // Class3.
            return serviceClass switch
            {
                DaldaVo.Library.Models.Enums.ServiceClass.ServiceClass1 => TimberServiceClass.Class1,
                DaldaVo.Library.Models.Enums.ServiceClass.ServiceClass2 => TimberServiceClass.Class2,
                _ => TimberServiceClass.Class3,
            };
        }
    }
}
