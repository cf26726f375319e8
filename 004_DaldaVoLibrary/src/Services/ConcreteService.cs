/*
 * Supplies concrete and reinforcement data through one shared instance. It provides material name
 * lists for selection, converts the model's reinforcement types into BelveZa reinforcement
 * materials, and returns the concrete section produced by the column solver adapter. Every name
 * list ends with a "Custom" entry after the library names. The lists built in the constructor
 * contain every library material, while the two Get...Options methods filter by the design code in
 * DesignSettings.
 */
using DaldaVo.Library.Adapters.SolverAdapters;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Models.Enums;
using DaldaVo.Library.Models.Materials.Concrete;
using DaldaVo.Library.Models.Settings;

using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Material;
using BelveZa.Concrete.Library.Services;


namespace DaldaVo.Library.Services;

public class ConcreteService
{
    private readonly ConcreteMaterialServices _concreteMaterialServices = new ConcreteMaterialServices();
    private readonly ReinforcementMaterialServices _reinforcementMaterialServices = new ReinforcementMaterialServices();

    public List<string> ReinforcementMaterialOptions { get; } = [];
    public List<string> ConcreteMaterialOptions { get; } = [];

    /// <summary>
    /// Private, so the only instance is the one held in _instance. It fills both option lists once
    /// from the unfiltered library collections.
    /// </summary>
    private ConcreteService()
    {
        foreach (ConcreteMaterial concreteMaterial in _concreteMaterialServices.All)
        {
            ConcreteMaterialOptions.Add(concreteMaterial.Name);
        }

        ConcreteMaterialOptions.Add("Custom");

        foreach (ReinforcementMaterial reinforcementMaterial in _reinforcementMaterialServices.All)
        {
            ReinforcementMaterialOptions.Add(reinforcementMaterial.Name);
        }

        ReinforcementMaterialOptions.Add("Custom");
    }

    /// <summary>
    /// Created when the class is initialised, so GetInstance returns this object without entering
    /// its null branch unless the field has been cleared.
    /// </summary>
    private static ConcreteService _instance = new ConcreteService();

    public static ConcreteService GetInstance()
    {
        if (_instance == null)
        {
            _instance = new ConcreteService();
        }

        return _instance;
    }

    public IConcreteSection GetConcreteSection(DaldaVoModel model)
    {
        // The whole model goes through the solver adapter to build a calculation model, and only
        // its section is returned. Any change in how the adapter builds sections changes this
        // result.
        ConcreteColumnSolverAdapter columnSolverAdapter = new ConcreteColumnSolverAdapter(model);
        DaldaVo.Solver.Models.ConcreteColumn concreteColum = columnSolverAdapter.GetCalculationModel();

        return concreteColum.Section;
    }

    public List<string> GetConcreteMaterialOptions(DesignSettings designSettings)
    {
        List<string> concreteMaterialOptions = new List<string>();

        // GetDesignCode throws for design codes it does not map, so this method throws instead of
        // returning an unfiltered list.
        foreach (ConcreteMaterial concreteMaterial in _concreteMaterialServices.GetAll(GetDesignCode(designSettings)))
        {
            concreteMaterialOptions.Add(concreteMaterial.Name);
        }

        concreteMaterialOptions.Add("Custom");

        return concreteMaterialOptions;
    }

    public List<string> GetReinforcementMaterialOptions(DesignSettings designSettings)
    {
        List<string> reinforcementMaterialOptions = new List<string>();

        foreach (ReinforcementMaterial reinforcementMaterial in _reinforcementMaterialServices.GetAll(GetDesignCode(designSettings)))
        {
            reinforcementMaterialOptions.Add(reinforcementMaterial.Name);
        }

        reinforcementMaterialOptions.Add("Custom");

        return reinforcementMaterialOptions;
    }

    public string GetStirrupsMaterialCanvasName(ConcreteColumnProperties concreteBeam)
    {
        // Stirrups set to null gives "Missing" instead of an exception. A stirrup material of an
        // unsupported type still throws from GetReinforcementMaterial.
        ReinforcementMaterial? stirrupsMaterial = GetStirrupsMaterial(concreteBeam);

        if (stirrupsMaterial is null)
            return "Missing";

        return stirrupsMaterial.CanvasName;
    }

    private ReinforcementMaterial? GetStirrupsMaterial(ConcreteColumnProperties concreteBeam)
    {
        if (concreteBeam.Stirrups is null)
            return null;

        return GetReinforcementMaterial(concreteBeam.Stirrups.Material);
    }

    public ReinforcementMaterial GetReinforcementMaterial(Reinforcement reinforcement)
    {
        ReinforcementMaterial reinforcementMaterial;

        // Standard materials are looked up by name. A custom material becomes a new one named
        // "Custom", with steel class ClassB and its converted type. Any other type, null included,
        // reaches the exception.
        if (reinforcement is StandardReinforcement concreteRebarStandardMaterial)
        {
            reinforcementMaterial = _reinforcementMaterialServices.GetReinforcementMaterial(concreteRebarStandardMaterial.Name);
        }
        else if (reinforcement is CustomReinforcement concreteRebarCustomMaterial)
        {
            reinforcementMaterial = new ReinforcementMaterial("Custom", concreteRebarCustomMaterial.YieldStrength, concreteRebarCustomMaterial.YoungsModulus, ReinforcingSteelClass.ClassB, ConvertReinforcementType(concreteRebarCustomMaterial.Type), "ϕ");
        }
        else
        {
            throw new System.Exception("Unable to convert reinforcement");
        }

        return reinforcementMaterial;


    }

    /// <summary>
    /// Unrecognised values map to Unknown instead of throwing.
    /// </summary>
    private ReinforceingSteelType ConvertReinforcementType(ReinforcementType reinforcementType)
    {
        switch (reinforcementType)
        {
            case ReinforcementType.HotRolled:
                return ReinforceingSteelType.HotRolled;
            case ReinforcementType.ColdWorked:
                return ReinforceingSteelType.ColdWorked;
            case ReinforcementType.Quenched:
                return ReinforceingSteelType.Quenched;
            default:
                return ReinforceingSteelType.Unknown;
        }
    }

    private BelveZa.Concrete.Library.Enums.DesignCode GetDesignCode(DesignSettings designSettings)
    {
        // Only Eurocode, EurocodeDKNA and EurocodeSSNA are mapped. Any other value falls through
        // to the exception.
        if (designSettings.DesignCode == Models.Enums.DesignCode.Eurocode)
            return BelveZa.Concrete.Library.Enums.DesignCode.EuroCode;
        else if (designSettings.DesignCode == Models.Enums.DesignCode.EurocodeDKNA)
            return BelveZa.Concrete.Library.Enums.DesignCode.EuroCodeDKNA;
        else if (designSettings.DesignCode == Models.Enums.DesignCode.EurocodeSSNA)
            return BelveZa.Concrete.Library.Enums.DesignCode.EuroCodeSSNA;

        throw new System.Exception("Unable to convert designcode");
    }


}
