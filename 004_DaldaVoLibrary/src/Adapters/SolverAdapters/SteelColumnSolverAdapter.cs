/*
 * Converts a DaldaVo steel column model into the solver's SteelColumn and turns the solver's
 * SteelColumnResult back into a DaldaVoSteelResult. The constructor accepts only
 * SteelColumnProperties. GetCalculationModel builds the solver input from load cases and
 * combinations, supports, settings, a section looked up by name and a steel material.
 * ConvertResult must store the solver result in CalculationResult before it calls
 * base.ConvertResult, because every Get...Result override throws while that property is null. Each
 * of those overrides uses the base LoadCombinationDictionary to match a library combination to its
 * solver counterpart.
 */
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.Enums;
using DaldaVo.Library.Models.Loads;
using DaldaVo.Library.Models.Results;
using DaldaVo.Library.Models.Results.LoadCombinationResults;
using DaldaVo.Library.Models.Results.LoadCombinationResults.Steel;
using DaldaVo.Library.Services;
using DaldaVo.Solver.Models.Settings;
using BelveZa.Steel.Material.Library.Models;
using BelveZa.Steel.Material.Library.Services;
using MiviZo.Steel.Library.Models.Sections;
using SteelColumn = DaldaVo.Solver.Models.SteelColumn;
using FireType = DaldaVo.Solver.Enums.FireType;
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Models.Materials;
using DaldaVo.Library.Models.Materials.Steel;
using DaldaVo.Library.Models.LoadCombinations;
using DaldaVo.Solver.Models.Results.Steel;

namespace DaldaVo.Library.Adapters.SolverAdapters;

internal class SteelColumnSolverAdapter : ColumnSolverAdapter
{
    /// <summary>
    /// Shared service instance from GetInstance; in this class it is only used to look up the
    /// section by name in GetCalculationModel.
    /// </summary>
    private readonly SteelService _steelService = SteelService.GetInstance();
    /// <summary>
    /// Resolves standard steel grades by name into a SteelMaterial.
    /// </summary>
    private readonly SteelMaterialServices _steelMaterialServices = new();
    /// <summary>
    /// Throws unless the model's column properties are steel, so every other member can rely on
    /// SteelBeamProperties being set.
    /// </summary>
    internal SteelColumnSolverAdapter(DaldaVoModel model) : base(model)
    {
        if (Model.ColumnProperties is SteelColumnProperties steelColumnProperties)
        {
            SteelBeamProperties = steelColumnProperties;
        }
        else
        {
            throw new Exception("Column properties is not set to steel beam");
        }
    }
    /// <summary>
    /// Stays null until ConvertResult assigns it; each Get...Result override reads it and throws
    /// while it is null.
    /// </summary>
    protected SteelColumnResult? CalculationResult { get; set; }
    /// <summary>
    /// Holds the steel column properties cast once in the constructor; the section name and steel
    /// grade come from here.
    /// </summary>
    private SteelColumnProperties SteelBeamProperties { get; }


    /// <summary>
    /// Collects each piece of solver input through base-class and local helpers.
    /// GetSteelFireSettings is evaluated inline, so the fire settings sit between designSettings
    /// and bucklingSettings in the SteelColumn argument list.
    /// </summary>
    internal override SteelColumn GetCalculationModel()
    {
        var loadCases = GetLoadCases();
        var ulsLoadCombinations = GetULSLoadCombinations();
        var slsLoadCombinations = GetSLSLoadCombinations();
        var alsLoadCombinations = GetALSLoadCombinations();
        var fireLoadCombinations = GetFireLoadCombinations();

        var supports = GetSupports();
        var designSettings = GetSteelDesignSettings();
        var bucklingSettings = GetBucklingSettings();
        var section = _steelService.GetSteelSection(SteelBeamProperties.SectionName); 
        var material = GetSteelMaterial();


        var solverColumn = new SteelColumn(loadCases, ulsLoadCombinations, slsLoadCombinations, alsLoadCombinations, fireLoadCombinations, supports, material, section, designSettings, GetSteelFireSettings(), bucklingSettings);
        return solverColumn;
    }
    /// <summary>
    /// The `as` cast turns a null or non-steel solver result into null, which makes the method
    /// throw before any conversion starts.
    /// </summary>
    internal override DaldaVoSteelResult ConvertResult(Solver.Models.Results.ColumnResult calculationResult)
    {
        CalculationResult = calculationResult as SteelColumnResult;
        if (CalculationResult == null) throw new Exception();

        // This call runs only after CalculationResult is set, because the overrides below depend
        // on it.
        DaldaVoResult daldaVoResult = base.ConvertResult(calculationResult);
        // Null when the base produced an AllLoadsResult that is not the steel type; that case is
        // checked after the lists are built.
        AllLoadsSteelResult? allLoadsSteelResult = daldaVoResult.AllLoadsResult as AllLoadsSteelResult;
        // Starts as an empty list, so a model with no ULS combinations still passes an empty
        // collection to the result constructor.
        IEnumerable<ULSSteelLoadCombinationResult> ulsSteelLoadCombinationResults = new List<ULSSteelLoadCombinationResult>();

        if (daldaVoResult.ULSLoadCombinationResults.Any())
        {
            // ConvertAll with an explicit cast throws InvalidCastException if any item is not a
            // ULSSteelLoadCombinationResult.
            ulsSteelLoadCombinationResults = daldaVoResult.ULSLoadCombinationResults
                .ToList()
                .ConvertAll(item => (ULSSteelLoadCombinationResult)item);
        }

        // The SLS list follows the same pattern: it stays empty when there are no SLS results, and
        // any non-steel item makes the cast throw.
        IEnumerable<SLSSteelLoadCombinationResult> serviceabilitySteelLoadCombinationResults = new List<SLSSteelLoadCombinationResult>();
        if (daldaVoResult.SLSLoadCombinationResults.Any())
        {
            serviceabilitySteelLoadCombinationResults = daldaVoResult.SLSLoadCombinationResults
                .ToList()
                .ConvertAll(item => (SLSSteelLoadCombinationResult)item);
        }

        // The accidental list follows the same pattern and is passed on as is.
        IEnumerable<ALSSteelLoadCombinationResult> accidentalSteelLoadCombinationResults = new List<ALSSteelLoadCombinationResult>();
        if (daldaVoResult.ALSLoadCombinationResults.Any())
        {
            accidentalSteelLoadCombinationResults = daldaVoResult.ALSLoadCombinationResults
                .ToList()
                .ConvertAll(item => (ALSSteelLoadCombinationResult)item);
        }

        // The fire list follows the same pattern: empty by default, cast per item.
        IEnumerable<FireSteelLoadCombinationResult> fireSteelLoadCombinationResults = new List<FireSteelLoadCombinationResult>();
        if (daldaVoResult.FireLoadCombinationResults.Any())
        {
            fireSteelLoadCombinationResults = daldaVoResult.FireLoadCombinationResults
                .ToList()
                .ConvertAll(item => (FireSteelLoadCombinationResult)item);
        }

        // A null allLoadsSteelResult means the base all-loads result was not the steel type.
        if (allLoadsSteelResult == null) throw new Exception();
        if (ulsSteelLoadCombinationResults == null) throw new Exception();
        if (serviceabilitySteelLoadCombinationResults == null) throw new Exception();
        if (fireSteelLoadCombinationResults == null) throw new Exception();

        // BelveZaer and SectionChecker are taken straight from the solver result; everything else
        // comes from the converted base result.
        DaldaVoSteelResult beamResult = new(daldaVoResult.SelfWeight, allLoadsSteelResult, daldaVoResult.LoadCaseResults, ulsSteelLoadCombinationResults, serviceabilitySteelLoadCombinationResults, accidentalSteelLoadCombinationResults, fireSteelLoadCombinationResults, CalculationResult.BelveZaer, CalculationResult.SectionChecker);
        return beamResult;
    }

    /// <summary>
    /// Pairs the solver's all-loads Designer with the first- and second-order results that the base
    /// conversion produced.
    /// </summary>
    protected override AllLoadsSteelResult GetAllLoadsResult()
    {
        if (CalculationResult == null) throw new Exception("CalculationResult is not set");
        
        // The base result supplies the FEA results; this override adds only the steel Designer.
        AllLoadsResult baseAllLoadsResult = base.GetAllLoadsResult();
        AllLoadsSteelResult allLoadsSteelResult = new(CalculationResult.AllLoadsResults.Designer, baseAllLoadsResult.FirstOrderResult, baseAllLoadsResult.SecondOrderResult);

        return allLoadsSteelResult;
    }

    /// <summary>
    /// Maps the library combination to its solver counterpart through LoadCombinationDictionary,
    /// then takes the first ULS result whose LoadCombination equals it. A combination missing from
    /// the dictionary throws, and First throws InvalidOperationException when no result matches.
    /// </summary>
    protected override ULSSteelLoadCombinationResult GetULSLoadCombinationResult(LoadCombination loadCombination)
    {
        if (CalculationResult == null) throw new Exception($"Calculation must be done before the results can be converted");

        if (LoadCombinationDictionary.TryGetValue(loadCombination, out DaldaVo.Solver.Models.LoadCombinations.LoadCombination? calculationLoadCombination))
        {
            SteelLoadCombinationResult calculationSteelLoadCombinationResult = CalculationResult.ULSLoadCombinationResults.First(item => item.LoadCombination == calculationLoadCombination);

            FEAResult firstOrderFeaResult = GetFEAResult(calculationSteelLoadCombinationResult.FirstOrderSectionalForces);
            // Stays null when the solver produced no second-order sectional forces, so the
            // resulting object carries first-order results only.
            FEAResult? secondOrderFeaResult = null;
            if (calculationSteelLoadCombinationResult.SecondOrderSectionalForces != null)
            {
                secondOrderFeaResult = GetFEAResult(calculationSteelLoadCombinationResult.SecondOrderSectionalForces);
            }

            ULSSteelLoadCombinationResult steelFeaModelResult = new(calculationSteelLoadCombinationResult.Designer, loadCombination, firstOrderFeaResult, secondOrderFeaResult);
            return steelFeaModelResult;
        }
        else
        {
            throw new Exception();
        }
    }

    /// <summary>
    /// Same lookup as the ULS case, but it searches ALSLoadCombinationResults.
    /// </summary>
    protected override ALSSteelLoadCombinationResult GetALSLoadCombinationResult(LoadCombination loadCombination)
    {
        if (CalculationResult == null) throw new Exception($"Calculation must be done before the results can be converted");

        if (LoadCombinationDictionary.TryGetValue(loadCombination, out DaldaVo.Solver.Models.LoadCombinations.LoadCombination? calculationLoadCombination))
        {
            SteelLoadCombinationResult calculationSteelLoadCombinationResult = CalculationResult.ALSLoadCombinationResults.First(item => item.LoadCombination == calculationLoadCombination);

            FEAResult firstOrderFeaResult = GetFEAResult(calculationSteelLoadCombinationResult.FirstOrderSectionalForces);
            FEAResult? secondOrderFeaResult = null;
            if (calculationSteelLoadCombinationResult.SecondOrderSectionalForces != null)
            {
                secondOrderFeaResult = GetFEAResult(calculationSteelLoadCombinationResult.SecondOrderSectionalForces);
            }

            ALSSteelLoadCombinationResult steelFeaModelResult = new(calculationSteelLoadCombinationResult.Designer, loadCombination, firstOrderFeaResult, secondOrderFeaResult);
            return steelFeaModelResult;
        }
        else
        {
            throw new Exception();
        }
    }

    /// <summary>
    /// Takes an SLSLoadCombination, yet uses the same dictionary and searches
    /// SLSLoadCombinationResults.
    /// </summary>
    protected override SLSSteelLoadCombinationResult GetSLSLoadCombinationResult(SLSLoadCombination loadCombination)
    {
        if (CalculationResult == null) throw new Exception($"Calculation must be done before the results can be converted");

        if (LoadCombinationDictionary.TryGetValue(loadCombination, out DaldaVo.Solver.Models.LoadCombinations.LoadCombination? calculationLoadCombination))
        {
            SteelLoadCombinationResult calculationSteelLoadCombinationResult = CalculationResult.SLSLoadCombinationResults.First(item => item.LoadCombination == calculationLoadCombination);

            FEAResult firstOrderFeaResult = GetFEAResult(calculationSteelLoadCombinationResult.FirstOrderSectionalForces);
            FEAResult? secondOrderFeaResult = null;
            if (calculationSteelLoadCombinationResult.SecondOrderSectionalForces != null)
            {
                secondOrderFeaResult = GetFEAResult(calculationSteelLoadCombinationResult.SecondOrderSectionalForces);
            }
            SLSSteelLoadCombinationResult steelFeaModelResult = new(calculationSteelLoadCombinationResult.Designer, loadCombination, firstOrderFeaResult, secondOrderFeaResult);
            return steelFeaModelResult;
        }
        else
        {
            throw new Exception();
        }
    }


    /// <summary>
    /// Same lookup as the other combination kinds, but it searches FireLoadCombinationResults.
    /// </summary>
    protected override FireSteelLoadCombinationResult GetFireLoadCombinationResult(LoadCombination loadCombination)
    {
        if (CalculationResult == null) throw new Exception($"Calculation must be done before the results can be converted");

        if (LoadCombinationDictionary.TryGetValue(loadCombination, out DaldaVo.Solver.Models.LoadCombinations.LoadCombination? calculationLoadCombination))
        {
            SteelLoadCombinationResult calculationSteelLoadCombinationResult = CalculationResult.FireLoadCombinationResults.First(item => item.LoadCombination == calculationLoadCombination);

            FEAResult firstOrderFeaResult = GetFEAResult(calculationSteelLoadCombinationResult.FirstOrderSectionalForces);
            FEAResult? secondOrderFeaResult = null;
            if (calculationSteelLoadCombinationResult.SecondOrderSectionalForces != null)
            {
                secondOrderFeaResult = GetFEAResult(calculationSteelLoadCombinationResult.SecondOrderSectionalForces);
            }

            FireSteelLoadCombinationResult steelFeaModelResult = new(calculationSteelLoadCombinationResult.Designer, loadCombination, firstOrderFeaResult, secondOrderFeaResult);
            return steelFeaModelResult;
        }
        else
        {
            throw new Exception();
        }
    }

    /// <summary>
    /// Converts the design code and passes on the three partial factors γM0, γM1 and γM,fi/ALS
    /// unchanged, plus the solver fire type.
    /// </summary>
    private SteelDesignSettings GetSteelDesignSettings()
    {
        var steelDesignSettings = new SteelDesignSettings(
            GetDesignCode(Model.DesignSettings.DesignCode),
            Model.DesignSettings.SteelGammaM0,
            Model.DesignSettings.SteelGammaM1,
            Model.DesignSettings.SteelGammaMFireALS,
            GetSolverFireType());

        return steelDesignSettings;
    }

    /// <summary>
    /// Standard grades are resolved by name and custom grades are built from their own values; any
    /// other grade type throws.
    /// </summary>
    private SteelMaterial GetSteelMaterial()
    {
        if (SteelBeamProperties.SteelGrade is StandardSteelGrade standardSteelGrade)
        {
            return GetSteelMaterialFromStandardSteelGrade(standardSteelGrade);
        }
        else
        {
            if (SteelBeamProperties.SteelGrade is CustomSteelGrade customSteelGrade)
            {
                return GetSteelMaterialFromCustomSteelGrade(customSteelGrade);
            }
            else
            {
                throw new Exception($"The type '{SteelBeamProperties.SteelGrade.GetType()}' is not supported for convertiong to BelveZa");
            }
        }
    }

    private SteelMaterial GetSteelMaterialFromStandardSteelGrade(StandardSteelGrade standardSteelGrade)
    {
        // The lookup uses the grade's Name only.
        SteelMaterial steelMaterial = _steelMaterialServices.GetSteelMaterial(standardSteelGrade.Name);
        return steelMaterial;
    }

    private SteelMaterial GetSteelMaterialFromCustomSteelGrade(CustomSteelGrade customSteelGrade)
    {
        // A custom grade becomes a material named "Custom" with the grade's yield stress and
        // Young's modulus.
        SteelMaterial steelMaterial = new("Custom", customSteelGrade.YieldStress, customSteelGrade.YoungsModulus);
        return steelMaterial;
    }

    /// <summary>
    /// Under EurocodeDKNA the result is always StandardFire, whatever the fire settings say. For
    /// example, EurocodeDKNA with ExternalFire gives StandardFire. Under other codes the fire type
    /// is mapped value by value, and any unmapped value throws.
    /// </summary>
    private FireType GetSolverFireType()
    {
        return Model.DesignSettings.DesignCode == DesignCode.EurocodeDKNA ? FireType.StandardFire : Model.FireSettings.FireType switch
        {
            Models.Enums.FireType.StandardFire => FireType.StandardFire,
            Models.Enums.FireType.ExternalFire => FireType.ExternalFire,
            _ => throw new Exception("Unable to conver fire type"),
        };
    }


    /// <summary>
    /// GetFireTimeSettings is called first because its four exposure flags are reused when the
    /// fire-temperature method is chosen; for any other method the time settings are returned
    /// unchanged.
    /// </summary>
    private FireSettings GetSteelFireSettings()
    {
        var fireTimeSettings = GetFireTimeSettings();
        
        if (Model.FireSettings.SteelFireCalculationMethod == SteelFireCalculationMethod.FireTemperature)
        {
            // Uses the model's steel fire temperature and passes the exposure flags in the order
            // top, bottom, right side, left side.
            return new FireTemperatureSettings(Model.FireSettings.SteelFireTemperature, fireTimeSettings.TopIsFireExposed, fireTimeSettings.BottomIsFireExposed, fireTimeSettings.RightSideIsFireExposed, fireTimeSettings.LeftSideIsFireExposed);
        }
        else
        {
            return fireTimeSettings;
        }
    }
}
