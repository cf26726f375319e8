/*
 * Gives one shared access point to timber sections and materials. It looks up sections and
 * standard section lists by design code, lists the library timber material names, and converts the
 * model's timber grades into BelveZa timber materials. Standard grades are resolved by name
 * through the material service. Custom grades are assembled from their stored properties, and LVL
 * grades use a constructor that takes separate edge and flat values. TimberMaterialOptions has no
 * "Custom" entry appended.
 */
using DaldaVo.Library.Adapters;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.Enums;
using DaldaVo.Library.Models.Materials.Timber;

using BelveZa.Timber.Library.Models.Material;
using BelveZa.Timber.Library.Models.TimberSection;
using BelveZa.Timber.Library.Services;
using BelveZa.Timber.Library.Enums;

namespace DaldaVo.Library.Services;

public class TimberService
{
    private static TimberService _instance = new TimberService();

    private readonly TimberMaterialServices _timberMaterialServices = new TimberMaterialServices();
    private readonly TimberSectionServices _sectionService = new TimberSectionServices();

    public IEnumerable<string> TimberMaterialOptions { get; }

    /// <summary>
    /// Runs for the static instance and fills TimberMaterialOptions from every library material.
    /// </summary>
    private TimberService()
    {
        List<string> timberMaterialOptions = [];
        _timberMaterialServices.All.ForEach(item => timberMaterialOptions.Add(item.Name));

        TimberMaterialOptions = timberMaterialOptions;
    }

    public static TimberService GetInstance()
    {
        if (_instance == null)
        {
            _instance = new TimberService();
        }

        return _instance;
    }

    /// <summary>
    /// The name and design code are passed straight to the section service. IsValidTimberSection
    /// treats a null result as "not valid".
    /// </summary>
    public ITimberSection? GetTimberSection(string timberSectionName, BelveZa.Timber.Library.Enums.DesignCode designCode)
    {
        return _sectionService.GetTimberSection(timberSectionName, designCode);
    }

    public List<ITimberSection> GetStandardSections(BelveZa.Timber.Library.Enums.DesignCode designCode)
    {
        return _sectionService.GetAllSections(designCode);
    }

    public bool IsValidTimberSection(string timberSectionName, BelveZa.Timber.Library.Enums.DesignCode designCode)
    {
        if (GetTimberSection(timberSectionName, designCode) is not null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public TimberMaterial GetTimberMaterial(TimberGrade timberGrade)
    {
        // Standard and custom grades take separate paths, and any other subclass throws. A null
        // grade also reaches the else branch, where timberGrade.GetType() raises a
        // NullReferenceException while the message is being built.
        if (timberGrade is StandardTimberGrade standardTimberGrade)
        {
            return GetTimberMaterialFromStandardSteelGrade(standardTimberGrade);
        }
        else if (timberGrade is CustomTimberGrade customTimberGrade)
        {
            return GetTimberMaterialFromCustomSteelGrade(customTimberGrade);
        }
        else
        {
            throw new Exception($"The type '{timberGrade.GetType()}' is not supported for convertiong to BelveZa");
        }
    }

    private TimberMaterial GetTimberMaterialFromStandardSteelGrade(StandardTimberGrade standardTimberGrade)
    {
        TimberMaterial timberMaterial = _timberMaterialServices.GetTimberMaterial(standardTimberGrade.Name);
        return timberMaterial;
    }

    private TimberMaterial GetTimberMaterialFromCustomSteelGrade(CustomTimberGrade customTimberGrade)
    {
        TimberMaterial timberMaterial;

        // TimberType values other than SolidTimber, Glulam and LVL map to Unknown and so take the
        // non-LVL branch.
        MaterialType materialType = GetMaterialType(customTimberGrade.Type);

        if (materialType == MaterialType.LVL)
        {
            string canvasName = "Custom";
            MaterialType type = materialType;
            double edgeBendingStrength = customTimberGrade.CharacteristicEdgeBendingStrengthLVL;
            double flatBendingStrength = customTimberGrade.CharacteristicFlatBendingStrengthLVL;
            double edgeShearStrength = customTimberGrade.CharacteristicEdgeShearStrengthLVL;
            double flatShearStrength = customTimberGrade.CharacteristicFlatShearStrengthLVL;
            // In the LVL branch, YoungsModulus and ShearModulus are used as the edge values, and
            // CharacteristicYoungsModulus and CharacteristicShearModulus as the flat values.
            double meanEdgeModulusOfElasticity = customTimberGrade.YoungsModulus;
            double meanFlatModulusOfElasticity = customTimberGrade.CharacteristicYoungsModulus;
            double shearModulusForBendingAboutEdge = customTimberGrade.ShearModulus;
            double shearModulusForBendingAboutFlat = customTimberGrade.CharacteristicShearModulus;
            double meanDensity = customTimberGrade.MeanDensity;
            double characteristicDensity = customTimberGrade.CharacteristicDensity;
            // The flat shear modulus is passed after the two densities, which this call keeps
            // unchanged, and the last two arguments are NaN. Tensile and compression strengths
            // come from the same properties in both branches.
            timberMaterial = new TimberMaterial(canvasName, type, edgeBendingStrength, flatBendingStrength, customTimberGrade.CharacteristicTensileStrength, customTimberGrade.CharacteristicCompressionStrength, edgeShearStrength, flatShearStrength, meanEdgeModulusOfElasticity, meanFlatModulusOfElasticity, shearModulusForBendingAboutEdge, meanDensity, characteristicDensity, shearModulusForBendingAboutFlat, double.NaN, double.NaN);
        }
        else
        {
            string canvasName = "Custom";
            MaterialType type = materialType;
            double bendingStrength = customTimberGrade.CharacteristicBendingStrength;
            double shearStrength = customTimberGrade.CharacteristicShearStrength;
            double meanModulusOfElasticity = customTimberGrade.YoungsModulus;
            double characteristicYoungsModulus = customTimberGrade.CharacteristicYoungsModulus;
            double shearModulus = customTimberGrade.ShearModulus;
            double characteristicShearModulus = customTimberGrade.CharacteristicShearModulus;
            double meanDensity = customTimberGrade.MeanDensity;
            double characteristicDensity = customTimberGrade.CharacteristicDensity;
            // Uses a shorter constructor with a single bending and shear strength.
            // characteristicShearModulus follows the densities, and the last two arguments are
            // NaN.
            timberMaterial = new TimberMaterial(canvasName, type, bendingStrength, customTimberGrade.CharacteristicTensileStrength, customTimberGrade.CharacteristicCompressionStrength, shearStrength, meanModulusOfElasticity, characteristicYoungsModulus, shearModulus, meanDensity, characteristicDensity, characteristicShearModulus, double.NaN, double.NaN);
        }



        return timberMaterial;
    }

    /// <summary>
    /// Unrecognised values map to Unknown instead of throwing, so a custom grade of any type still
    /// produces a material.
    /// </summary>
    private MaterialType GetMaterialType(TimberType timberType)
    {
        switch (timberType)
        {
            case TimberType.SolidTimber:
                return MaterialType.SolidTimber;

            case TimberType.Glulam:
                return MaterialType.GluedLaminatedTimber;

            case TimberType.LVL:
                return MaterialType.LVL;

            default:
                return MaterialType.Unknown;

        }
    }

}
