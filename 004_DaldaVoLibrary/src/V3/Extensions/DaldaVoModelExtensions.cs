/*
 * Converts a V3 DaldaVo model into a newly built V4 model by walking it from the top down through
 * a set of private ToV4 extension overloads, one per V3 type, picked by the static type of each
 * member. Settings, column properties, supports and loads are rebuilt field by field. Enums are
 * mapped member by member, and abstract material and property types are sent to the right
 * converter by their runtime subtype. Load cases are converted first, and that V4 list is passed
 * to every load-combination converter, which links each factor to the V4 case with the same name.
 * Any enum value, subtype or standard grade without a mapping raises an Exception, so one
 * unrecognised item stops the whole conversion.
 */
using DaldaVo.Library.V3.Models;
using DaldaVo.Library.V3.Models.ColumnProperties;
using DaldaVo.Library.V3.Models.Loads;
using DaldaVo.Library.V3.Models.Materials.Concrete;
using DaldaVo.Library.V3.Models.Materials.Steel;
using DaldaVo.Library.V3.Models.Materials.Timber;
using DaldaVo.Library.V3.Models.Settings;
using DaldaVo.Library.V3.Models.Supports;

namespace DaldaVo.Library.V3.Extensions;

/// <summary>
/// Only the model-level ToV4 is internal. Every other overload is a private helper reached from it,
/// so code outside this class cannot convert a single V3 part on its own.
/// </summary>
internal static class DaldaVoModelExtensions
{
    /// <summary>
    /// Returns a new V4 model built from the V3 one. The converters shown here only read V3
    /// properties and write to the new V4 objects they create.
    /// </summary>
    internal static V4.Models.DaldaVoModel ToV4(this DaldaVoModel model)
    {
        // Load cases are converted before the initializer and kept in a local. This lets the ULS,
        // fire and SLS combinations refer to these exact V4 LoadCase objects. Converting the cases
        // again inside each combination would leave combinations pointing at objects that are not
        // in the model's LoadCases.
        var loadCases = model.LoadCases.ToV4();
        return new V4.Models.DaldaVoModel
               {
                   DesignSettings = model.DesignSettings.ToV4(),
                   DocumentationSettings = model.DocumentationSettings.ToV4(),
                   BucklingSettings = model.BucklingSettings.ToV4(),
                   FireSettings = model.FireSettings.ToV4(),
                   ColumnProperties = model.ColumnProperties.ToV4(),
                   Supports = model.Supports.ToV4(),
                   LoadCases = loadCases,
                   ULSLoadCombinations = model.ULSLoadCombinations.ToV4(loadCases),
                   FireLoadCombinations = model.FireLoadCombinations.ToV4(loadCases),
                   SLSLoadCombinations = model.SLSLoadCombinations.ToV4(loadCases),
               };
    }

    /// <summary>
    /// The design code goes into the V4 constructor. The partial factors, CotTheta and relative
    /// humidity are set as properties and keep their numeric values, with no range checks here.
    /// Only the service class needs an enum mapping.
    /// </summary>
    private static V4.Models.Settings.DesignSettings ToV4(this DesignSettings designSettings)
    {
        return new V4.Models.Settings.DesignSettings(designSettings.DesignCode.ToV4())
               {
                   SteelGammaM0 = designSettings.SteelGammaM0,
                   SteelGammaM1 = designSettings.SteelGammaM1,
                   SteelGammaMFi = designSettings.SteelGammaMFi,
                   TimberGammaMFi = designSettings.TimberGammaMFi,
                   TimberGammaMGlulam = designSettings.TimberGammaMGlulam,
                   TimberGammaMSolid = designSettings.TimberGammaMSolid,
                   ServiceClass = designSettings.ServiceClass.ToV4(),
                   ConcreteGammaC = designSettings.ConcreteGammaC,
                   ConcreteGammaCE = designSettings.ConcreteGammaCE,
                   ConcreteGammaCEFi = designSettings.ConcreteGammaCEFi,
                   ConcreteGammaCFi = designSettings.ConcreteGammaCFi,
                   ConcreteGammaS = designSettings.ConcreteGammaS,
                   ConcreteGammaSFi = designSettings.ConcreteGammaSFi,
                   CotTheta = designSettings.CotTheta,
                   RelativeHumidity = designSettings.RelativeHumidity,
               };
    }

    /// <summary>
    /// Uses an if chain instead of a switch but behaves the same way. The two known codes map by
    /// name, and any other value, such as an integer cast to the enum, reaches the throw.
    /// </summary>
    private static V4.Enums.DesignCode ToV4(this Enums.DesignCode designCode)
    {
        if (designCode == Enums.DesignCode.Eurocode)
            return V4.Enums.DesignCode.Eurocode;
        if (designCode == Enums.DesignCode.EurocodeDKNA)
            return V4.Enums.DesignCode.EurocodeDKNA;

        throw new Exception("Unable to convert design");
    }

    /// <summary>
    /// Maps by member name, not by numeric value, so the two enums may use different underlying
    /// numbers. A value outside the three classes falls to the discard arm and throws.
    /// </summary>
    private static V4.Enums.ServiceClass ToV4(this Enums.ServiceClass serviceClass)
    {
        return serviceClass switch
               {
                   Enums.ServiceClass.ServiceClass1 => V4.Enums.ServiceClass.ServiceClass1,
                   Enums.ServiceClass.ServiceClass2 => V4.Enums.ServiceClass.ServiceClass2,
                   Enums.ServiceClass.ServiceClass3 => V4.Enums.ServiceClass.ServiceClass3,
                   _ => throw new Exception("Unable to convert service class"),
               };
    }

    /// <summary>
    /// Only DataPoints needs converting. The title, description, nine header slots, header image
    /// and the two flags are assigned straight from the V3 properties.
    /// </summary>
    private static V4.Models.Settings.DocumentationSettings ToV4(this DocumentationSettings documentationSettings)
    {
        return new V4.Models.Settings.DocumentationSettings
               {
                   Description = documentationSettings.Description,
                   DocumentTitle = documentationSettings.DocumentTitle,
                   ShowDetailedLoadCombinationInfo = documentationSettings.ShowDetailedLoadCombinationInfo,
                   HeaderBottomCenter = documentationSettings.HeaderBottomCenter,
                   HeaderBottomLeft = documentationSettings.HeaderBottomLeft,
                   HeaderBottomRight = documentationSettings.HeaderBottomRight,
                   HeaderImage = documentationSettings.HeaderImage,
                   HeaderMiddleCenter = documentationSettings.HeaderMiddleCenter,
                   HeaderMiddleLeft = documentationSettings.HeaderMiddleLeft,
                   HeaderMiddleRight = documentationSettings.HeaderMiddleRight,
                   HeaderTopCenter = documentationSettings.HeaderTopCenter,
                   HeaderTopLeft = documentationSettings.HeaderTopLeft,
                   HeaderTopRight = documentationSettings.HeaderTopRight,
                   ShowCaracteristicReactions = documentationSettings.ShowCaracteristicReactions,
                   DataPoints = documentationSettings.DataPoints.ToV4(),
               };
    }

    /// <summary>
    /// Creates a new V4 collection and adds each converted point in enumeration order, so an empty
    /// source gives an empty collection. The supports, load cases, loads and combinations below use
    /// the same loop.
    /// </summary>
    private static V4.Models.PropertyChangedCollection<V4.Models.Settings.DataPoint> ToV4(this PropertyChangedCollection<Models.Settings.DataPoint> dataPoints)
    {
        var collection = new V4.Models.PropertyChangedCollection<V4.Models.Settings.DataPoint>();
        foreach (var item in dataPoints)
        {
            collection.Add(item.ToV4());
        }

        return collection;
    }

    /// <summary>
    /// Only Location is passed to the V4 constructor, so a data point carries nothing else across.
    /// </summary>
    private static V4.Models.Settings.DataPoint ToV4(this Models.Settings.DataPoint dataPoint)
    {
        return new V4.Models.Settings.DataPoint(dataPoint.Location);
    }

    /// <summary>
    /// The strong-axis and twist restraint values are assigned directly. The weak-axis restraint
    /// and both load attack points are enums and go through their own mappings.
    /// </summary>
    private static V4.Models.Settings.BucklingSettings ToV4(this BucklingSettings bucklingSettings)
    {
        return new V4.Models.Settings.BucklingSettings
               {
                   StrongAxisRestrained = bucklingSettings.StrongAxisRestrained,
                   TwistRestrained = bucklingSettings.TwistRestrained,
                   StrongAxisLoadAttackPoint = bucklingSettings.StrongAxisLoadAttackPoint.ToV4(),
                   WeakAxisRestrained = bucklingSettings.WeakAxisRestrained.ToV4(),
                   WeakAxisLoadAttackPoint = bucklingSettings.WeakAxisLoadAttackPoint.ToV4(),
               };
    }

    /// <summary>
    /// The four restraint states map one to one by name. Any other value, for example one cast from
    /// an unlisted integer, throws.
    /// </summary>
    private static V4.Enums.WeakAxisRestraint ToV4(this Enums.WeakAxisRestraint weakAxisRestraint)
    {
        return weakAxisRestraint switch
               {
                   Enums.WeakAxisRestraint.Free => V4.Enums.WeakAxisRestraint.Free,
                   Enums.WeakAxisRestraint.Restraint => V4.Enums.WeakAxisRestraint.Restraint,
                   Enums.WeakAxisRestraint.TopRestraint => V4.Enums.WeakAxisRestraint.TopRestraint,
                   Enums.WeakAxisRestraint.BottomRestraint => V4.Enums.WeakAxisRestraint.BottomRestraint,
                   _ => throw new Exception("Unable to convert weak axis restrant"),
               };
    }

    /// <summary>
    /// Serves both the strong-axis and the weak-axis attack point in BucklingSettings. Top, Middle
    /// and Bottom map by name, and anything else throws.
    /// </summary>
    private static V4.Enums.LoadAttackPoint ToV4(this Enums.LoadAttackPoint loadAttackPoint)
    {
        return loadAttackPoint switch
               {
                   Enums.LoadAttackPoint.Top => V4.Enums.LoadAttackPoint.Top,
                   Enums.LoadAttackPoint.Middle => V4.Enums.LoadAttackPoint.Middle,
                   Enums.LoadAttackPoint.Bottom => V4.Enums.LoadAttackPoint.Bottom,
                   _ => throw new Exception("Unable to convert load attack point"),
               };
    }

    /// <summary>
    /// Fire time, steel temperature and the four side-exposure flags are assigned as they are. Only
    /// the steel calculation method needs an enum mapping.
    /// </summary>
    private static V4.Models.Settings.FireSettings ToV4(this FireSettings fireSettings)
    {
        return new V4.Models.Settings.FireSettings
               {
                   BottomFireExposed = fireSettings.BottomFireExposed,
                   FireTime = fireSettings.FireTime,
                   LeftSideFireExposed = fireSettings.LeftSideFireExposed,
                   RightSideFireExposed = fireSettings.RightSideFireExposed,
                   SteelFireCalculationMethod = fireSettings.SteelFireCalculationMethod.ToV4(),
                   SteelFireTemperature = fireSettings.SteelFireTemperature,
                   TopFireExposed = fireSettings.TopFireExposed,
               };
    }

    /// <summary>
    /// The two calculation methods map by name. A value that matches neither reaches the discard
    /// arm and throws.
    /// </summary>
    private static V4.Enums.SteelFireCalculationMethod ToV4(this Enums.SteelFireCalculationMethod steelFireCalculationMethod)
    {
        return steelFireCalculationMethod switch
               {
                   Enums.SteelFireCalculationMethod.FireTime => V4.Enums.SteelFireCalculationMethod.FireTime,
                   Enums.SteelFireCalculationMethod.FireTemperature => V4.Enums.SteelFireCalculationMethod.FireTemperature,
                   _ => throw new Exception("Unable to convert steel fire calculation")
               };
    }

    /// <summary>
    /// Chooses the converter from the runtime subtype of the abstract properties object, so a steel
    /// column goes to the steel overload and so on. In a switch expression a type pattern never
    /// matches null, so a null value, or a subtype not listed here, falls to the discard arm and
    /// throws.
    /// </summary>
    private static V4.Models.ColumnProperties.ColumnProperties ToV4(this Models.ColumnProperties.ColumnProperties columnProperties)
    {
        return columnProperties switch
               {
                   SteelColumnProperties steelColumnProperties => steelColumnProperties.ToV4(),
                   TimberColumnProperties timberColumnProperties => timberColumnProperties.ToV4(),
                   ConcreteColumnProperties concreteColumnProperties => concreteColumnProperties.ToV4(),
                   _ => throw new Exception("Unable to convert beam properties"),
               };
    }

    /// <summary>
    /// The section name is assigned directly. The grade goes through another dispatch on its own
    /// subtype.
    /// </summary>
    private static V4.Models.ColumnProperties.SteelColumnProperties ToV4(this SteelColumnProperties steelColumnProperties)
    {
        return new V4.Models.ColumnProperties.SteelColumnProperties
               {
                   SectionName = steelColumnProperties.SectionName,
                   SteelGrade = steelColumnProperties.SteelGrade.ToV4()
               };
    }

    /// <summary>
    /// Custom grades are rebuilt from their numeric properties, and standard grades are looked up
    /// among the known named grades. Null or any other subtype reaches the discard arm and throws.
    /// </summary>
    private static V4.Models.Materials.Steel.SteelGrade ToV4(this SteelGrade steelGrade)
    {
        return steelGrade switch
               {
                   CustomSteelGrade customSteelGrade => customSteelGrade.ToV4(),
                   StandardSteelGrade standardSteelGrade => standardSteelGrade.ToV4(),
                   _ => throw new Exception("Unable to convert steel grade"),
               };
    }

    /// <summary>
    /// Only the yield stress and Young's modulus are moved across, and their values are not
    /// changed.
    /// </summary>
    private static V4.Models.Materials.Steel.CustomSteelGrade ToV4(this CustomSteelGrade customSteelGrade)
    {
        return new V4.Models.Materials.Steel.CustomSteelGrade
               {
                   YieldStress = customSteelGrade.YieldStress,
                   YoungsModulus = customSteelGrade.YoungsModulus
               };
    }

    /// <summary>
    /// Compares the input with each known standard grade using the type's == operator and returns
    /// the V4 grade of the same name. For example, S355 in gives V4 S355 out. An instance that
    /// matches none of the six reaches the throw.
    /// </summary>
    private static V4.Models.Materials.Steel.StandardSteelGrade ToV4(this StandardSteelGrade standardSteelGrade)
    {
        if (standardSteelGrade == StandardSteelGrade.S235)
            return V4.Models.Materials.Steel.StandardSteelGrade.S235;

        if (standardSteelGrade == StandardSteelGrade.S275)
            return V4.Models.Materials.Steel.StandardSteelGrade.S275;

        if (standardSteelGrade == StandardSteelGrade.S355)
            return V4.Models.Materials.Steel.StandardSteelGrade.S355;

        if (standardSteelGrade == StandardSteelGrade.S420)
            return V4.Models.Materials.Steel.StandardSteelGrade.S420;

        if (standardSteelGrade == StandardSteelGrade.S450)
            return V4.Models.Materials.Steel.StandardSteelGrade.S450;

        if (standardSteelGrade == StandardSteelGrade.S460)
            return V4.Models.Materials.Steel.StandardSteelGrade.S460;


        throw new Exception("Unable to convert standard steel grade");
    }

    /// <summary>
    /// The section name is assigned directly, and the timber grade is resolved through its own
    /// subtype dispatch.
    /// </summary>
    private static V4.Models.ColumnProperties.TimberColumnProperties ToV4(this TimberColumnProperties timberColumnProperties)
    {
        return new V4.Models.ColumnProperties.TimberColumnProperties
               {
                   SectionName = timberColumnProperties.SectionName,
                   TimberGrade = timberColumnProperties.TimberGrade.ToV4()
               };
    }

    /// <summary>
    /// Uses the same dispatch pattern as the steel grades. Custom timber grades are rebuilt field
    /// by field, standard ones are mapped to named V4 grades, and null or another subtype throws.
    /// </summary>
    private static V4.Models.Materials.Timber.TimberGrade ToV4(this TimberGrade timberGrade)
    {
        return timberGrade switch
               {
                   CustomTimberGrade customSteelGrade => customSteelGrade.ToV4(),
                   StandardTimberGrade standardSteelGrade => standardSteelGrade.ToV4(),
                   _ => throw new Exception("Unable to convert timber grade"),
               };
    }

    /// <summary>
    /// Characteristic and mean strength, stiffness and density values are assigned unchanged. Only
    /// Type needs a mapping, because each version has its own timber type enum.
    /// </summary>
    private static V4.Models.Materials.Timber.CustomTimberGrade ToV4(this CustomTimberGrade customTimberGrade)
    {
        return new V4.Models.Materials.Timber.CustomTimberGrade
               {
                   CharacteristicDensity = customTimberGrade.CharacteristicDensity,
                   MeanDensity = customTimberGrade.MeanDensity,
                   CharacteristicBendingStrength = customTimberGrade.CharacteristicBendingStrength,
                   CharacteristicCompressionStrength = customTimberGrade.CharacteristicCompressionStrength,
                   CharacteristicShearModulus = customTimberGrade.CharacteristicShearModulus,
                   CharacteristicShearStrength = customTimberGrade.CharacteristicShearStrength,
                   CharacteristicTensileStrength = customTimberGrade.CharacteristicTensileStrength,
                   CharacteristicYoungsModulus = customTimberGrade.CharacteristicYoungsModulus,
                   ShearModulus = customTimberGrade.ShearModulus,
                   Type = customTimberGrade.Type.ToV4(),
                   YoungsModulus = customTimberGrade.YoungsModulus
               };
    }

    /// <summary>
    /// Solid timber and glulam map by name, and any other value throws.
    /// </summary>
    private static V4.Enums.TimberType ToV4(this Enums.TimberType timberType)
    {
        return timberType switch
               {
                   Enums.TimberType.SolidTimber => V4.Enums.TimberType.SolidTimber,
                   Enums.TimberType.Glulam => V4.Enums.TimberType.Glulam,
                   _ => throw new Exception("Unable to convert timber type"),
               };
    }

    /// <summary>
    /// Covers four solid grades, C14 to C30, and six glulam grades. For example, GL24c in gives V4
    /// GL24c. Any instance that is not one of these ten throws.
    /// </summary>
    private static V4.Models.Materials.Timber.StandardTimberGrade ToV4(this StandardTimberGrade standardTimberGrade)
    {
        if (standardTimberGrade == StandardTimberGrade.C14)
            return V4.Models.Materials.Timber.StandardTimberGrade.C14;

        if (standardTimberGrade == StandardTimberGrade.C18)
            return V4.Models.Materials.Timber.StandardTimberGrade.C18;

        if (standardTimberGrade == StandardTimberGrade.C24)
            return V4.Models.Materials.Timber.StandardTimberGrade.C24;

        if (standardTimberGrade == StandardTimberGrade.C30)
            return V4.Models.Materials.Timber.StandardTimberGrade.C30;

        if (standardTimberGrade == StandardTimberGrade.GL24c)
            return V4.Models.Materials.Timber.StandardTimberGrade.GL24c;

        if (standardTimberGrade == StandardTimberGrade.GL24h)
            return V4.Models.Materials.Timber.StandardTimberGrade.GL24h;

        if (standardTimberGrade == StandardTimberGrade.GL28c)
            return V4.Models.Materials.Timber.StandardTimberGrade.GL28c;

        if (standardTimberGrade == StandardTimberGrade.GL28h)
            return V4.Models.Materials.Timber.StandardTimberGrade.GL28h;

        if (standardTimberGrade == StandardTimberGrade.GL30c)
            return V4.Models.Materials.Timber.StandardTimberGrade.GL30c;

        if (standardTimberGrade == StandardTimberGrade.GL30h)
            return V4.Models.Materials.Timber.StandardTimberGrade.GL30h;

        throw new Exception("Unable to convert standard timber grade");
    }

    /// <summary>
    /// Width, depth, cover, bar diameters and bar counts are assigned directly. The strength class,
    /// the longitudinal reinforcement and the stirrups each go through their own converter, and the
    /// stirrups may be null.
    /// </summary>
    private static V4.Models.ColumnProperties.ConcreteColumnProperties ToV4(this ConcreteColumnProperties concreteColumnProperties)
    {
        return
            new V4.Models.ColumnProperties.ConcreteColumnProperties
            {
                Depth = concreteColumnProperties.Depth,
                CornerRebarDiameter = concreteColumnProperties.CornerRebarDiameter,
                SideRebarDiameter = concreteColumnProperties.SideRebarDiameter,
                TopAndBottomRebarDiameter = concreteColumnProperties.TopAndBottomRebarDiameter,
                ConcreteStrengthClass = concreteColumnProperties.ConcreteStrengthClass.ToV4(),
                Cover = concreteColumnProperties.Cover,
                LongitudinalReinforcement = concreteColumnProperties.LongitudinalReinforcement.ToV4(),
                NumberOfSideRebars = concreteColumnProperties.NumberOfSideRebars,
                NumberOfTopAndBottomRebars = concreteColumnProperties.NumberOfTopAndBottomRebars,
                Stirrups = concreteColumnProperties.Stirrups.ToV4(),
                Width = concreteColumnProperties.Width,
            };
    }

    /// <summary>
    /// Chooses between the custom and standard concrete converters by runtime subtype. Null or any
    /// other subtype throws.
    /// </summary>
    private static V4.Models.Materials.Concrete.ConcreteStrengthClass ToV4(this ConcreteStrengthClass concreteStrengthClass)
    {
        return concreteStrengthClass switch
               {
                   CustomConcreteStrengthClass customSteelGrade => customSteelGrade.ToV4(),
                   StandardConcreteStrengthClass standardSteelGrade => standardSteelGrade.ToV4(),
                   _ => throw new Exception("Unable to convert concrete strength class"),
               };
    }

    /// <summary>
    /// Aggregate size and compressive strength are assigned directly. Aggregate type and cement
    /// class are enums mapped by name.
    /// </summary>
    private static V4.Models.Materials.Concrete.CustomConcreteStrengthClass ToV4(this CustomConcreteStrengthClass customConcreteStrengthClass)
    {
        return new V4.Models.Materials.Concrete.CustomConcreteStrengthClass
               {
                   AggregateSize = customConcreteStrengthClass.AggregateSize,
                   AggregateType = customConcreteStrengthClass.AggregateType.ToV4(),
                   CementClass = customConcreteStrengthClass.CementClass.ToV4(),
                   CompressiveStrength = customConcreteStrengthClass.CompressiveStrength
               };
    }

    /// <summary>
    /// The three cement classes S, N and R map by name, and any other value throws.
    /// </summary>
    private static V4.Enums.CementClass ToV4(this Enums.CementClass cementClass)
    {
        return cementClass switch
               {
                   Enums.CementClass.ClassS => V4.Enums.CementClass.ClassS,
                   Enums.CementClass.ClassN => V4.Enums.CementClass.ClassN,
                   Enums.CementClass.ClassR => V4.Enums.CementClass.ClassR,
                   _ => throw new Exception("Unable to convert cement class"),
               };
    }

    /// <summary>
    /// Siliceous and calcareous aggregates map by name, and any other value throws.
    /// </summary>
    private static V4.Enums.ConcreteAggregate ToV4(this Enums.ConcreteAggregate concreteAggregate)
    {
        return concreteAggregate switch
               {
                   Enums.ConcreteAggregate.Siliceous => V4.Enums.ConcreteAggregate.Siliceous,
                   Enums.ConcreteAggregate.Calcareous => V4.Enums.ConcreteAggregate.Calcareous,
                   _ => throw new Exception("Unable to convert concrete aggregate"),
               };
    }

    /// <summary>
    /// Unlike the steel and timber grades, the standard concrete class is matched by its Name
    /// string. C# string equality is ordinal and case-sensitive, so "C30" maps to V4 C30, while
    /// "c30" or "C30 " falls through to the throw.
    /// </summary>
    private static V4.Models.Materials.Concrete.StandardConcreteStrengthClass ToV4(this StandardConcreteStrengthClass standardConcreteStrengthClass)
    {
        // Left unassigned here because every branch below either assigns it or throws, which the
        // compiler accepts before the read after the chain.
        V4.Models.Materials.Concrete.StandardConcreteStrengthClass cls;
        if (standardConcreteStrengthClass.Name == "C12")
            cls = V4.Models.Materials.Concrete.StandardConcreteStrengthClass.C12;
        else if (standardConcreteStrengthClass.Name == "C16")
            cls = V4.Models.Materials.Concrete.StandardConcreteStrengthClass.C16;
        else if (standardConcreteStrengthClass.Name == "C20")
            cls = V4.Models.Materials.Concrete.StandardConcreteStrengthClass.C20;
        else if (standardConcreteStrengthClass.Name == "C25")
            cls = V4.Models.Materials.Concrete.StandardConcreteStrengthClass.C25;
        else if (standardConcreteStrengthClass.Name == "C30")
            cls = V4.Models.Materials.Concrete.StandardConcreteStrengthClass.C30;
        else if (standardConcreteStrengthClass.Name == "C35")
            cls = V4.Models.Materials.Concrete.StandardConcreteStrengthClass.C35;
        else if (standardConcreteStrengthClass.Name == "C40")
            cls = V4.Models.Materials.Concrete.StandardConcreteStrengthClass.C40;
        else if (standardConcreteStrengthClass.Name == "C45")
            cls = V4.Models.Materials.Concrete.StandardConcreteStrengthClass.C45;
        else if (standardConcreteStrengthClass.Name == "C50")
            cls = V4.Models.Materials.Concrete.StandardConcreteStrengthClass.C50;
        else if (standardConcreteStrengthClass.Name == "C55")
            cls = V4.Models.Materials.Concrete.StandardConcreteStrengthClass.C55;
        else if (standardConcreteStrengthClass.Name == "C60")
            cls = V4.Models.Materials.Concrete.StandardConcreteStrengthClass.C60;
        else if (standardConcreteStrengthClass.Name == "C70")
            cls = V4.Models.Materials.Concrete.StandardConcreteStrengthClass.C70;
        else if (standardConcreteStrengthClass.Name == "C80")
            cls = V4.Models.Materials.Concrete.StandardConcreteStrengthClass.C80;
        else if (standardConcreteStrengthClass.Name == "C90")
            cls = V4.Models.Materials.Concrete.StandardConcreteStrengthClass.C90;
        else
            throw new Exception("Unable to convert standard concrete strength class");

        // Aggregate size is carried over after the named class is chosen. For example, a V3 C30
        // with aggregate size 16 gives the V4 C30 object with AggregateSize set to 16.
        cls.AggregateSize = standardConcreteStrengthClass.AggregateSize;
        return cls;
    }

    /// <summary>
    /// Chooses between the custom and standard reinforcement converters by runtime subtype. Null or
    /// any other subtype throws.
    /// </summary>
    private static V4.Models.Materials.Concrete.Reinforcement ToV4(this Reinforcement reinforcement)
    {
        return reinforcement switch
               {
                   CustomReinforcement customSteelGrade => customSteelGrade.ToV4(),
                   StandardReinforcement standardSteelGrade => standardSteelGrade.ToV4(),
                   _ => throw new Exception("Unable to convert reinforcement"),
               };
    }

    /// <summary>
    /// Yield strength and Young's modulus are assigned directly. Only the reinforcement type needs
    /// an enum mapping.
    /// </summary>
    private static V4.Models.Materials.Concrete.CustomReinforcement ToV4(this CustomReinforcement customReinforcement)
    {
        return new V4.Models.Materials.Concrete.CustomReinforcement
               {
                   Type = customReinforcement.Type.ToV4(),
                   YieldStrength = customReinforcement.YieldStrength,
                   YoungsModulus = customReinforcement.YoungsModulus
               };
    }

    /// <summary>
    /// Hot-rolled, cold-worked and quenched map by name, and any other value throws.
    /// </summary>
    private static V4.Enums.ReinforcementType ToV4(this Enums.ReinforcementType reinforcementType)
    {
        return reinforcementType switch
               {
                   Enums.ReinforcementType.HotRolled => V4.Enums.ReinforcementType.HotRolled,
                   Enums.ReinforcementType.ColdWorked => V4.Enums.ReinforcementType.ColdWorked,
                   Enums.ReinforcementType.Quenched => V4.Enums.ReinforcementType.Quenched,
                   _ => throw new Exception("Unable to convert reinforcement type"),
               };
    }

    /// <summary>
    /// Only the Y and K standard reinforcements have a mapping. Any other instance, compared with
    /// the type's == operator, throws.
    /// </summary>
    private static V4.Models.Materials.Concrete.StandardReinforcement ToV4(this StandardReinforcement standardReinforcement)
    {
        if (standardReinforcement == StandardReinforcement.Y)
            return V4.Models.Materials.Concrete.StandardReinforcement.Y;

        if (standardReinforcement == StandardReinforcement.K)
            return V4.Models.Materials.Concrete.StandardReinforcement.K;

        throw new Exception("Unable to convert standard reinforcement");
    }

    /// <summary>
    /// Null stirrups return null instead of throwing, so a concrete column without stirrups still
    /// converts. Otherwise diameter and spacing are assigned and the material goes through the
    /// reinforcement dispatch.
    /// </summary>
    private static V4.Models.Materials.Concrete.Stirrups? ToV4(this Stirrups? stirrups)
    {
        if (stirrups == null)
            return null;

        return new V4.Models.Materials.Concrete.Stirrups
               {
                   Diameter = stirrups.Diameter,
                   Material = stirrups.Material.ToV4(),
                   Spacing = stirrups.Spacing,
               };
    }

    /// <summary>
    /// Converts each support into a new V4 collection, keeping the source order.
    /// </summary>
    private static V4.Models.Supports.SupportCollection ToV4(this SupportCollection supports)
    {
        var collection = new V4.Models.Supports.SupportCollection();
        foreach (var item in supports)
        {
            collection.Add(item.ToV4());
        }

        return collection;
    }

    /// <summary>
    /// All six directions go through the same support-condition converter. Comment and Location are
    /// assigned directly.
    /// </summary>
    private static V4.Models.Supports.Support ToV4(this Support support)
    {
        return new V4.Models.Supports.Support
               {
                   Comment = support.Comment,
                   Location = support.Location,
                   WeakAxisRotationSupport = support.WeakAxisRotationSupport.ToV4(),
                   StrongAxisDeflectionSupport = support.StrongAxisDeflectionSupport.ToV4(),
                   StrongAxisRotationSupport = support.StrongAxisRotationSupport.ToV4(),
                   WeakAxisDeflectionSupport = support.WeakAxisDeflectionSupport.ToV4(),
                   ElongationSupport = support.ElongationSupport.ToV4(),
                   TorsionSupport = support.TorsionSupport.ToV4(),
               };
    }

    /// <summary>
    /// Turns each condition into either a spring with its stiffness or a plain condition built from
    /// a single boolean. That boolean is true only for the Fixed type, so Fixed gives new
    /// SupportCondition(true) and every other non-spring type gives false.
    /// </summary>
    private static V4.Models.Supports.SupportCondition ToV4(this SupportCondition supportCondition)
    {
        // The spring check has to run first. A spring condition that reached the fallback below
        // would lose its stiffness and keep only the result of the Fixed test.
        if (supportCondition is SpringSupportCondition springSupportCondition)
        {
            return springSupportCondition.ToV4();
        }

        return new V4.Models.Supports.SupportCondition(supportCondition.Type == Enums.SupportConditionType.Fixed);
    }

    /// <summary>
    /// Only the spring stiffness is passed to the V4 constructor.
    /// </summary>
    private static V4.Models.Supports.SpringSupportCondition ToV4(this SpringSupportCondition springSupportCondition)
    {
        return new V4.Models.Supports.SpringSupportCondition(springSupportCondition.SpringStiffness);
    }

    /// <summary>
    /// Keeps the source order. This matters because the combination conversion later takes the
    /// first case whose name matches.
    /// </summary>
    private static V4.Models.Loads.LoadCaseCollection ToV4(this LoadCaseCollection loadCases)
    {
        var collection = new V4.Models.Loads.LoadCaseCollection();
        foreach (var item in loadCases)
        {
            collection.Add(item.ToV4());
        }

        return collection;
    }

    /// <summary>
    /// Each of the three load lists is converted separately and the duration is mapped. Name, the
    /// self-weight flag and Psi2 are assigned directly, and the Name set here is the key that
    /// combination factors use to find this case.
    /// </summary>
    private static V4.Models.Loads.LoadCase ToV4(this LoadCase loadCase)
    {
        return new V4.Models.Loads.LoadCase
               {
                   Name = loadCase.Name,
                   IncludeSelfWeight = loadCase.IncludeSelfWeight,
                   DistributedLoads = loadCase.DistributedLoads.ToV4(),
                   PointLoads = loadCase.PointLoads.ToV4(),
                   NormalPointLoads = loadCase.NormalPointLoads.ToV4(),
                   Duration = loadCase.Duration.ToV4(),
                   Psi2 = loadCase.Psi2,
               };
    }

    /// <summary>
    /// The five durations map by name, and any other value throws.
    /// </summary>
    private static V4.Enums.LoadDuration ToV4(this Enums.LoadDuration loadDuration)
    {
        return loadDuration switch
               {
                   Enums.LoadDuration.Permanent => V4.Enums.LoadDuration.Permanent,
                   Enums.LoadDuration.LongTerms => V4.Enums.LoadDuration.LongTerms,
                   Enums.LoadDuration.MediumTerm => V4.Enums.LoadDuration.MediumTerm,
                   Enums.LoadDuration.ShortTerm => V4.Enums.LoadDuration.ShortTerm,
                   Enums.LoadDuration.Instantaneous => V4.Enums.LoadDuration.Instantaneous,
                   _ => throw new Exception("Unable to convert load duration")
               };
    }

    /// <summary>
    /// Converts each point load into a new V4 collection, keeping the source order. An empty list
    /// stays empty.
    /// </summary>
    private static V4.Models.PropertyChangedCollection<V4.Models.Loads.PointLoad> ToV4(this Models.PropertyChangedCollection<PointLoad> pointLoads)
    {
        var collection = new V4.Models.PropertyChangedCollection<V4.Models.Loads.PointLoad>();
        foreach (var item in pointLoads)
        {
            collection.Add(item.ToV4());
        }

        return collection;
    }

    /// <summary>
    /// Comment, location and the force and moment on both axes are assigned without change.
    /// </summary>
    private static V4.Models.Loads.PointLoad ToV4(this PointLoad pointLoad)
    {
        return new V4.Models.Loads.PointLoad
               {
                   Comment = pointLoad.Comment,
                   Location = pointLoad.Location,
                   StrongAxisLoad = pointLoad.StrongAxisLoad,
                   StrongAxisMoment = pointLoad.StrongAxisMoment,
                   WeakAxisLoad = pointLoad.WeakAxisLoad,
                   WeakAxisMoment = pointLoad.WeakAxisMoment,
               };
    }

    /// <summary>
    /// Converts each normal point load into a new V4 collection, keeping the source order.
    /// </summary>
    private static V4.Models.PropertyChangedCollection<V4.Models.Loads.NormalPointLoad> ToV4(this Models.PropertyChangedCollection<NormalPointLoad> normalPointLoads)
    {
        var collection = new V4.Models.PropertyChangedCollection<V4.Models.Loads.NormalPointLoad>();
        foreach (var item in normalPointLoads)
        {
            collection.Add(item.ToV4());
        }

        return collection;
    }

    /// <summary>
    /// The normal load, location, both eccentricities and the comment are assigned directly.
    /// </summary>
    private static V4.Models.Loads.NormalPointLoad ToV4(this NormalPointLoad normalPointLoad)
    {
        return new V4.Models.Loads.NormalPointLoad
               {
                   Location = normalPointLoad.Location,
                   NormalLoad = normalPointLoad.NormalLoad,
                   StrongAxisEccentricity = normalPointLoad.StrongAxisEccentricity,
                   WeakAxisEccentricity = normalPointLoad.WeakAxisEccentricity,
                   Comment = normalPointLoad.Comment,
               };
    }

    /// <summary>
    /// Converts each distributed load into a new V4 collection, keeping the source order.
    /// </summary>
    private static V4.Models.PropertyChangedCollection<V4.Models.Loads.DistributedLoad> ToV4(this Models.PropertyChangedCollection<DistributedLoad> distributedLoads)
    {
        var collection = new V4.Models.PropertyChangedCollection<V4.Models.Loads.DistributedLoad>();
        foreach (var item in distributedLoads)
        {
            collection.Add(item.ToV4());
        }

        return collection;
    }

    /// <summary>
    /// The normal load is a single value assigned directly. Each transverse load and the location
    /// are start/end pairs rebuilt as new V4 objects.
    /// </summary>
    private static V4.Models.Loads.DistributedLoad ToV4(this DistributedLoad distributedLoad)
    {
        return new V4.Models.Loads.DistributedLoad
               {
                   Comment = distributedLoad.Comment,
                   DistributedNormalLoad = distributedLoad.DistributedNormalLoad,
                   DistributedStrongAxisLoad = distributedLoad.DistributedStrongAxisLoad.ToV4(),
                   DistributedWeakAxisLoad = distributedLoad.DistributedWeakAxisLoad.ToV4(),
                   Location = distributedLoad.Location.ToV4()
               };
    }

    /// <summary>
    /// Start and End are assigned directly, so a load that runs from 2 at the start to 5 at the end
    /// keeps those two values.
    /// </summary>
    private static V4.Models.Loads.DistributedLoadValue ToV4(this DistributedLoadValue distributedLoadValue)
    {
        return new V4.Models.Loads.DistributedLoadValue
               {
                   End = distributedLoadValue.End,
                   Start = distributedLoadValue.Start,
               };
    }

    /// <summary>
    /// Has the same shape as the value pair but holds the start and end positions along the column.
    /// </summary>
    private static V4.Models.Loads.DistributedLoadLocation ToV4(this DistributedLoadLocation distributedLoadValue)
    {
        return new V4.Models.Loads.DistributedLoadLocation
               {
                   End = distributedLoadValue.End,
                   Start = distributedLoadValue.Start,
               };
    }

    /// <summary>
    /// Serves both the ULS and the fire combinations. Each combination receives the V4 load cases
    /// that were already converted, not the V3 ones.
    /// </summary>
    private static V4.Models.PropertyChangedCollection<V4.Models.LoadCombinations.LoadCombination> ToV4(this Models.PropertyChangedCollection<Models.LoadCombinations.LoadCombination> loadCombinations, IEnumerable<V4.Models.Loads.LoadCase> loadCases)
    {
        var collection = new V4.Models.PropertyChangedCollection<V4.Models.LoadCombinations.LoadCombination>();
        foreach (var item in loadCombinations)
        {
            collection.Add(item.ToV4(loadCases));
        }

        return collection;
    }

    /// <summary>
    /// The name is assigned directly. The factors are resolved against the loadCases passed in from
    /// the model conversion.
    /// </summary>
    private static V4.Models.LoadCombinations.LoadCombination ToV4(this Models.LoadCombinations.LoadCombination loadCombination, IEnumerable<V4.Models.Loads.LoadCase> loadCases)
    {
        return new V4.Models.LoadCombinations.LoadCombination
               {
                   Name = loadCombination.Name,
                   LoadCasesAndFactors = loadCombination.LoadCasesAndFactors.ToV4(loadCases),
               };
    }

    /// <summary>
    /// Converts each case-and-factor pair, keeping its order within the combination.
    /// </summary>
    private static V4.Models.PropertyChangedCollection<V4.Models.LoadCombinations.LoadCaseAndFactor> ToV4(this Models.PropertyChangedCollection<Models.LoadCombinations.LoadCaseAndFactor> loadCaseAndFactors, IEnumerable<V4.Models.Loads.LoadCase> loadCases)
    {
        var collection = new V4.Models.PropertyChangedCollection<V4.Models.LoadCombinations.LoadCaseAndFactor>();
        foreach (var item in loadCaseAndFactors)
        {
            collection.Add(item.ToV4(loadCases));
        }

        return collection;
    }

    /// <summary>
    /// Links to the V4 case by name instead of converting the V3 case again, so combinations share
    /// objects with the model's LoadCases.
    /// </summary>
    private static V4.Models.LoadCombinations.LoadCaseAndFactor ToV4(this Models.LoadCombinations.LoadCaseAndFactor loadCaseAndFactor, IEnumerable<V4.Models.Loads.LoadCase> loadCases)
    {
        // First scans loadCases in order. If two cases share a name it takes the earlier one, and
        // if none matches it throws InvalidOperationException, which stops the whole model
        // conversion. Each lookup is a linear scan, so n cases and m factors cost about n times m
        // name comparisons.
        var loadCase = loadCases.First(item => item.Name == loadCaseAndFactor.LoadCase.Name);
        return new V4.Models.LoadCombinations.LoadCaseAndFactor
               {
                   Factor = loadCaseAndFactor.Factor,
                   LoadCase = loadCase,
               };
    }

    /// <summary>
    /// SLS combinations have their own overloads because they carry check flags and limits as well
    /// as the name and factors.
    /// </summary>
    private static V4.Models.PropertyChangedCollection<V4.Models.LoadCombinations.SLSLoadCombination> ToV4(this Models.PropertyChangedCollection<Models.LoadCombinations.SLSLoadCombination> loadCombinations, IEnumerable<V4.Models.Loads.LoadCase> loadCases)
    {
        var collection = new V4.Models.PropertyChangedCollection<V4.Models.LoadCombinations.SLSLoadCombination>();
        foreach (var item in loadCombinations)
        {
            collection.Add(item.ToV4(loadCases));
        }

        return collection;
    }

    /// <summary>
    /// Factors are resolved by the same name lookup used for ULS and fire. The deflection,
    /// final-deflection, crack-width and relative-stress flags, their limits and Psi2 are assigned
    /// directly.
    /// </summary>
    private static V4.Models.LoadCombinations.SLSLoadCombination ToV4(this Models.LoadCombinations.SLSLoadCombination loadCombination, IEnumerable<V4.Models.Loads.LoadCase> loadCases)
    {
        return new V4.Models.LoadCombinations.SLSLoadCombination
               {
                   Name = loadCombination.Name,
                   LoadCasesAndFactors = loadCombination.LoadCasesAndFactors.ToV4(loadCases),
                   DeflectionCheck = loadCombination.DeflectionCheck,
                   DeflectionLimit = loadCombination.DeflectionLimit,
                   FinalDeflectionCheck = loadCombination.FinalDeflectionCheck,
                   CrackWidthCheck = loadCombination.CrackWidthCheck,
                   CrackWidthLimit = loadCombination.CrackWidthLimit,
                   Psi2 = loadCombination.Psi2,
                   RelativeStressCheck = loadCombination.RelativeStressCheck,
                   RelativeStressLimit = loadCombination.RelativeStressLimit,
               };
    }
}
