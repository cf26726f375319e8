/*
 * Converts a V7 model into the V8 model shape, with one extension overload per V7 type that builds
 * a fresh V8 object and copies or maps its values. The entry point on the whole model converts
 * load cases first. It passes that V8 collection into every load combination conversion, which
 * links each factor to the V8 load case of the same name. Nested values such as materials, grades,
 * supports and loads are converted by overloads that dispatch on the runtime subtype or on each
 * enum member. A value with no known mapping, including a null that reaches a type switch, raises
 * an exception instead of yielding a partial model.
 */
using DaldaVo.DataModels.DeprecatedDataModels.V8.Enums;
using DaldaVo.DataModels.DeprecatedDataModels.V8.Models;
using DaldaVo.DataModels.DeprecatedDataModels.V8.Models.ColumnProperties;
using DaldaVo.DataModels.DeprecatedDataModels.V8.Models.Loads;
using DaldaVo.DataModels.DeprecatedDataModels.V8.Models.Materials.Concrete;
using DaldaVo.DataModels.DeprecatedDataModels.V8.Models.Materials.Steel;
using DaldaVo.DataModels.DeprecatedDataModels.V8.Models.Materials.Timber;
using DaldaVo.DataModels.DeprecatedDataModels.V8.Models.Settings;
using DaldaVo.DataModels.DeprecatedDataModels.V8.Models.Supports;
using DaldaVo.DataModels.DeprecatedDataModels.V8.Models.LoadCases;
using DaldaVo.DataModels.DeprecatedDataModels.V8.Models.LoadCombinations;
namespace DaldaVo.DataModels.DeprecatedDataModels.V7.Extensions;

// Aliased inside the namespace: the root DaldaVo.DataModels types of the same name would otherwise win.
using ColumnProperties = DaldaVo.DataModels.DeprecatedDataModels.V8.Models.ColumnProperties.ColumnProperties;
using LoadCase = DaldaVo.DataModels.DeprecatedDataModels.V8.Models.LoadCases.LoadCase;

/// <summary>
/// Only one method is internal; every other converter is private. Overload resolution on the V7
/// parameter type picks which ToV8 runs. A new V7 subtype or enum member reaches the throwing
/// default arm of its switch until a matching arm and overload exist.
/// </summary>
internal static class DaldaVoModelExtensions
{
    /// <summary>
    /// Builds the V8 root section by section. Load cases receive the whole V7 model, because their
    /// psi value can depend on the column type and on the V7 SLS combinations, not only on the load
    /// case itself.
    /// </summary>
    internal static DaldaVoModel ToV8(this V7.Models.DaldaVoModel model)
    {
        // Converted before the initializer so the ULS, fire and SLS combination lists all resolve
        // their load cases against this same V8 collection. If each list converted load cases
        // separately, the combinations would point at objects that are not the ones stored in
        // LoadCases.
        var loadCases = model.LoadCases.ToV8(model);

        return new DaldaVoModel
        {
            DesignSettings = model.DesignSettings.ToV8(),
            DocumentationSettings = model.DocumentationSettings.ToV8(),
            BucklingSettings = model.BucklingSettings.ToV8(),
            FireSettings = model.FireSettings.ToV8(),
            ColumnProperties = model.ColumnProperties.ToV8(),
            Supports = model.Supports.ToV8(),
            LoadCases = loadCases,
            ULSLoadCombinations = model.ULSLoadCombinations.ToV8(loadCases),
            FireLoadCombinations = model.FireLoadCombinations.ToV8(loadCases),
            SLSLoadCombinations = model.SLSLoadCombinations.ToV8(loadCases)
        };
    }
    /// <summary>
    /// The design code goes through the constructor and the rest through the initializer. Partial
    /// factors, cot theta and relative humidity are copied unchanged, while the enum-typed settings
    /// are mapped member by member.
    /// </summary>
    private static DesignSettings ToV8(this V7.Models.Settings.DesignSettings designSettings)
    {
        // ExposedToPrecipitationAndSolarRadiation is not read from the V7 settings. Every
        // converted model gets true for it.
        return new DesignSettings(designSettings.DesignCode.ToV8())
        {
            SteelGammaM0 = designSettings.SteelGammaM0,
            SteelGammaM1 = designSettings.SteelGammaM1,
            SteelGammaMFi = designSettings.SteelGammaMFi,
            TimberGammaMFi = designSettings.TimberGammaMFi,
            TimberGammaMGlulam = designSettings.TimberGammaMGlulam,
            TimberGammaMSolid = designSettings.TimberGammaMSolid,
            ServiceClass = designSettings.ServiceClass.ToV8(),
            ConcreteGammaC = designSettings.ConcreteGammaC,
            ConcreteGammaCE = designSettings.ConcreteGammaCE,
            ConcreteGammaCEFi = designSettings.ConcreteGammaCEFi,
            ConcreteGammaCFi = designSettings.ConcreteGammaCFi,
            ConcreteGammaS = designSettings.ConcreteGammaS,
            ConcreteGammaSFi = designSettings.ConcreteGammaSFi,
            CotTheta = designSettings.CotTheta,
            RelativeHumidity = designSettings.RelativeHumidity,
            ExposedToPrecipitationAndSolarRadiation = true,
            ConcreteGammaCTension = designSettings.ConcreteGammaCTension,
            ConcreteGammaCTensionFi = designSettings.ConcreteGammaCTensionFi,
            UseRebarsInCompression = designSettings.UseRebarsInCompression.ToV8()
        };
    }

    /// <summary>
    /// Maps the three named members one to one. Any other underlying value, such as an integer cast
    /// to the V7 enum, hits the default arm and throws.
    /// </summary>
    private static UseRebarsInCompressionOptions ToV8(this V7.Enums.UseRebarsInCompressionOptions useRebarsInCompressionOptions)
    {
        return useRebarsInCompressionOptions switch
        {
            V7.Enums.UseRebarsInCompressionOptions.Auto => UseRebarsInCompressionOptions.Auto,
            V7.Enums.UseRebarsInCompressionOptions.Yes => UseRebarsInCompressionOptions.Yes,
            V7.Enums.UseRebarsInCompressionOptions.No => UseRebarsInCompressionOptions.No,
            _ => throw new Exception("Unable to convert useRebarsInCompressionOptions")
        };
    }
    /// <summary>
    /// Each arm uses a type pattern with an equality guard, so the match depends on how == behaves
    /// for the V7 design code. Only the three listed codes convert; anything else throws.
    /// </summary>
    private static DesignCode ToV8(this V7.Enums.DesignCode designCode)
    {
        return designCode switch
        {
            V7.Enums.DesignCode _ when designCode == V7.Enums.DesignCode.Eurocode => DesignCode.Eurocode,
            V7.Enums.DesignCode _ when designCode == V7.Enums.DesignCode.EurocodeDKNA => DesignCode.EurocodeDKNA,
            V7.Enums.DesignCode _ when designCode == V7.Enums.DesignCode.EurocodeSSNA => DesignCode.EurocodeSSNA,
            _ => throw new Exception("Unable to convert design code")
        };
    }
    /// <summary>
    /// Maps service classes 1 to 3 directly. An unnamed value throws instead of falling back to a
    /// default class.
    /// </summary>
    private static V8.Enums.ServiceClass ToV8(this V7.Enums.ServiceClass serviceClass)
    {
        return serviceClass switch
        {
            V7.Enums.ServiceClass.ServiceClass1 => V8.Enums.ServiceClass.ServiceClass1,
            V7.Enums.ServiceClass.ServiceClass2 => V8.Enums.ServiceClass.ServiceClass2,
            V7.Enums.ServiceClass.ServiceClass3 => V8.Enums.ServiceClass.ServiceClass3,
            _ => throw new Exception("Unable to convert service class")
        };
    }
    /// <summary>
    /// Text fields, flags and the header image are copied as they are. Only the data point list is
    /// rebuilt, because it holds V7 element objects.
    /// </summary>
    private static DocumentationSettings ToV8(this V7.Models.Settings.DocumentationSettings documentationSettings)
    {
        return new DocumentationSettings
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
            DataPoints = documentationSettings.DataPoints.ToV8()
        };
    }

    /// <summary>
    /// Creates a new V8 collection and adds converted items in source order. An empty V7 collection
    /// yields an empty V8 one.
    /// </summary>
    private static PropertyChangedCollection<V8.Models.Settings.DataPoint> ToV8(this V7.Models.PropertyChangedCollection<V7.Models.Settings.DataPoint> dataPoints)
    {
        var v8DataPoints = new PropertyChangedCollection<V8.Models.Settings.DataPoint>();
        foreach (var dataPoint in dataPoints)
        {
            v8DataPoints.Add(dataPoint.ToV8());
        }

        return v8DataPoints;
    }
    /// <summary>
    /// Only Location is carried over, and it is passed through the V8 constructor.
    /// </summary>
    private static V8.Models.Settings.DataPoint ToV8(this V7.Models.Settings.DataPoint dataPoint)
    {
        return new V8.Models.Settings.DataPoint(dataPoint.Location);
    }
    /// <summary>
    /// The strong axis and twist restraint flags are copied directly. The weak axis restraint and
    /// both load attack points are enums and go through their own mappings.
    /// </summary>
    private static BucklingSettings ToV8(this V7.Models.Settings.BucklingSettings bucklingSettings)
    {
        return new BucklingSettings
        {
            StrongAxisRestrained = bucklingSettings.StrongAxisRestrained,
            TwistRestrained = bucklingSettings.TwistRestrained,
            StrongAxisLoadAttackPoint = bucklingSettings.StrongAxisLoadAttackPoint.ToV8(),
            WeakAxisRestrained = bucklingSettings.WeakAxisRestrained.ToV8(),
            WeakAxisLoadAttackPoint = bucklingSettings.WeakAxisLoadAttackPoint.ToV8()
        };
    }

    /// <summary>
    /// Four restraint members map by name. Any other value throws, which stops the whole model
    /// conversion.
    /// </summary>
    private static WeakAxisRestraint ToV8(this V7.Enums.WeakAxisRestraint weakAxisRestraint)
    {
        return weakAxisRestraint switch
        {
            V7.Enums.WeakAxisRestraint.Free => WeakAxisRestraint.Free,
            V7.Enums.WeakAxisRestraint.Restraint => WeakAxisRestraint.Restraint,
            V7.Enums.WeakAxisRestraint.TopRestraint => WeakAxisRestraint.TopRestraint,
            V7.Enums.WeakAxisRestraint.BottomRestraint => WeakAxisRestraint.BottomRestraint,
            _ => throw new Exception("Unable to convert weak axis restrant")
        };
    }
    /// <summary>
    /// Top, middle and bottom map one to one. An unnamed value throws.
    /// </summary>
    private static LoadAttackPoint ToV8(this V7.Enums.LoadAttackPoint loadAttackPoint)
    {
        return loadAttackPoint switch
        {
            V7.Enums.LoadAttackPoint.Top => LoadAttackPoint.Top,
            V7.Enums.LoadAttackPoint.Middle => LoadAttackPoint.Middle,
            V7.Enums.LoadAttackPoint.Bottom => LoadAttackPoint.Bottom,
            _ => throw new Exception("Unable to convert load attack point")
        };
    }

    /// <summary>
    /// Exposure flags, fire time and steel temperature are copied unchanged. The calculation method
    /// and fire type are mapped through the enum converters below.
    /// </summary>
    private static FireSettings ToV8(this V7.Models.Settings.FireSettings fireSettings)
    {
        return new FireSettings
        {
            BottomFireExposed = fireSettings.BottomFireExposed,
            FireTime = fireSettings.FireTime,
            LeftSideFireExposed = fireSettings.LeftSideFireExposed,
            RightSideFireExposed = fireSettings.RightSideFireExposed,
            SteelFireCalculationMethod = fireSettings.SteelFireCalculationMethod.ToV8(),
            SteelFireTemperature = fireSettings.SteelFireTemperature,
            TopFireExposed = fireSettings.TopFireExposed,
            FireType = fireSettings.FireType.ToV8()
        };
    }

    /// <summary>
    /// Only the standard and external fire types are recognised.
    /// </summary>
    private static FireType ToV8(this V7.Enums.FireType fireType)
    {
        return fireType switch
        {
            V7.Enums.FireType.StandardFire => FireType.StandardFire,
            V7.Enums.FireType.ExternalFire => FireType.ExternalFire,
            _ => throw new Exception("Unable to convert FireType"),
        };
    }
    /// <summary>
    /// Only the fire time and fire temperature methods are recognised.
    /// </summary>
    private static SteelFireCalculationMethod ToV8(this V7.Enums.SteelFireCalculationMethod steelFireCalculationMethod)
    {
        return steelFireCalculationMethod switch
        {
            V7.Enums.SteelFireCalculationMethod.FireTime => SteelFireCalculationMethod.FireTime,
            V7.Enums.SteelFireCalculationMethod.FireTemperature => SteelFireCalculationMethod.FireTemperature,
            _ => throw new Exception("Unable to convert steel fire calculation"),
        };
    }
    /// <summary>
    /// Dispatches on the runtime subtype to one of the five overloads below. A null value or any
    /// other subtype matches none of the type patterns and throws.
    /// </summary>
    private static ColumnProperties ToV8(this V7.Models.ColumnProperties.ColumnProperties columnProperties)
    {
        return columnProperties switch
        {
            V7.Models.ColumnProperties.SteelColumnProperties steelColumnProperties => steelColumnProperties.ToV8(),
            V7.Models.ColumnProperties.TimberColumnProperties timberColumnProperties => timberColumnProperties.ToV8(),
            V7.Models.ColumnProperties.RectangularConcreteColumnProperties concreteColumnProperties => concreteColumnProperties.ToV8(),
            V7.Models.ColumnProperties.RoundConcreteColumnProperties concreteColumnProperties => concreteColumnProperties.ToV8(),
            V7.Models.ColumnProperties.ConcreteWallProperties concreteColumnProperties => concreteColumnProperties.ToV8(),
            _ => throw new Exception("Unable to convert beam properties")
        };
    }

    /// <summary>
    /// Copies the section name as a string and converts the grade, which may be custom or standard.
    /// </summary>
    private static SteelColumnProperties ToV8(this V7.Models.ColumnProperties.SteelColumnProperties steelColumnProperties)
    {
        return new SteelColumnProperties
        {
            SectionName = steelColumnProperties.SectionName,
            SteelGrade = steelColumnProperties.SteelGrade.ToV8()
        };
    }

    /// <summary>
    /// Custom and standard grades take separate paths. A null grade or another subtype throws.
    /// </summary>
    private static SteelGrade ToV8(this V7.Models.Materials.Steel.SteelGrade steelGrade)
    {
        return steelGrade switch
        {
            V7.Models.Materials.Steel.CustomSteelGrade customSteelGrade => customSteelGrade.ToV8(),
            V7.Models.Materials.Steel.StandardSteelGrade standardSteelGrade => standardSteelGrade.ToV8(),
            _ => throw new Exception("Unable to convert steel grade")
        };
    }

    /// <summary>
    /// A custom grade carries its own yield stress and Young's modulus, so both are copied
    /// directly.
    /// </summary>
    private static CustomSteelGrade ToV8(this V7.Models.Materials.Steel.CustomSteelGrade customSteelGrade)
    {
        return new CustomSteelGrade
        {
            YieldStress = customSteelGrade.YieldStress,
            YoungsModulus = customSteelGrade.YoungsModulus
        };
    }

    /// <summary>
    /// Standard grades are compared with == against each V7 static member, and the matching V8
    /// static member is returned. A grade equal to none of the six throws, so the result depends on
    /// how the V7 type defines equality.
    /// </summary>
    private static StandardSteelGrade ToV8(this V7.Models.Materials.Steel.StandardSteelGrade standardSteelGrade)
    {
        return standardSteelGrade switch
        {
            V7.Models.Materials.Steel.StandardSteelGrade _ when standardSteelGrade == V7.Models.Materials.Steel.StandardSteelGrade.S235 => StandardSteelGrade.S235,
            V7.Models.Materials.Steel.StandardSteelGrade _ when standardSteelGrade == V7.Models.Materials.Steel.StandardSteelGrade.S275 => StandardSteelGrade.S275,
            V7.Models.Materials.Steel.StandardSteelGrade _ when standardSteelGrade == V7.Models.Materials.Steel.StandardSteelGrade.S355 => StandardSteelGrade.S355,
            V7.Models.Materials.Steel.StandardSteelGrade _ when standardSteelGrade == V7.Models.Materials.Steel.StandardSteelGrade.S420 => StandardSteelGrade.S420,
            V7.Models.Materials.Steel.StandardSteelGrade _ when standardSteelGrade == V7.Models.Materials.Steel.StandardSteelGrade.S450 => StandardSteelGrade.S450,
            V7.Models.Materials.Steel.StandardSteelGrade _ when standardSteelGrade == V7.Models.Materials.Steel.StandardSteelGrade.S460 => StandardSteelGrade.S460,
            _ => throw new Exception("Unable to convert standard steel grade")
        };
    }

    /// <summary>
    /// Same shape as the steel case: the section name is copied and the grade is converted by its
    /// subtype.
    /// </summary>
    private static TimberColumnProperties ToV8(this V7.Models.ColumnProperties.TimberColumnProperties timberColumnProperties)
    {
        return new TimberColumnProperties
        {
            SectionName = timberColumnProperties.SectionName,
            TimberGrade = timberColumnProperties.TimberGrade.ToV8()
        };
    }

    /// <summary>
    /// Dispatches custom versus standard timber grades. A null grade or another subtype throws.
    /// </summary>
    private static TimberGrade ToV8(this V7.Models.Materials.Timber.TimberGrade timberGrade)
    {
        return timberGrade switch
        {
            V7.Models.Materials.Timber.CustomTimberGrade steelColumnProperties => steelColumnProperties.ToV8(),
            V7.Models.Materials.Timber.StandardTimberGrade steelColumnProperties => steelColumnProperties.ToV8(),
            _ => throw new Exception("Unable to convert timber grade")
        };
    }

    /// <summary>
    /// All strength, stiffness and density values are copied unchanged. Only the timber type enum
    /// needs mapping.
    /// </summary>
    private static CustomTimberGrade ToV8(this V7.Models.Materials.Timber.CustomTimberGrade customTimberGrade)
    {
        return new CustomTimberGrade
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
            Type = customTimberGrade.Type.ToV8(),
            YoungsModulus = customTimberGrade.YoungsModulus
        };
    }
    /// <summary>
    /// Solid timber and glulam are the only recognised types.
    /// </summary>
    private static TimberType ToV8(this V7.Enums.TimberType timberType)
    {
        return timberType switch
        {
            V7.Enums.TimberType.SolidTimber => TimberType.SolidTimber,
            V7.Enums.TimberType.Glulam => TimberType.Glulam,
            _ => throw new Exception("Unable to convert timber type")
        };
    }
    /// <summary>
    /// Checks the ten known grades in order and returns the first V8 grade whose V7 counterpart
    /// compares equal with ==. A grade that matches none of them reaches the final throw.
    /// </summary>
    private static StandardTimberGrade ToV8(this V7.Models.Materials.Timber.StandardTimberGrade standardTimberGrade)
    {
        if (standardTimberGrade == V7.Models.Materials.Timber.StandardTimberGrade.C14) return StandardTimberGrade.C14;
        if (standardTimberGrade == V7.Models.Materials.Timber.StandardTimberGrade.C18) return StandardTimberGrade.C18;
        if (standardTimberGrade == V7.Models.Materials.Timber.StandardTimberGrade.C24) return StandardTimberGrade.C24;
        if (standardTimberGrade == V7.Models.Materials.Timber.StandardTimberGrade.C30) return StandardTimberGrade.C30;
        if (standardTimberGrade == V7.Models.Materials.Timber.StandardTimberGrade.GL24c) return StandardTimberGrade.GL24c;
        if (standardTimberGrade == V7.Models.Materials.Timber.StandardTimberGrade.GL24h) return StandardTimberGrade.GL24h;
        if (standardTimberGrade == V7.Models.Materials.Timber.StandardTimberGrade.GL28c) return StandardTimberGrade.GL28c;
        if (standardTimberGrade == V7.Models.Materials.Timber.StandardTimberGrade.GL28h) return StandardTimberGrade.GL28h;
        if (standardTimberGrade == V7.Models.Materials.Timber.StandardTimberGrade.GL30c) return StandardTimberGrade.GL30c;
        if (standardTimberGrade == V7.Models.Materials.Timber.StandardTimberGrade.GL30h) return StandardTimberGrade.GL30h;
        throw new Exception("Unable to convert standard timber grade");
    }

    /// <summary>
    /// Copies geometry, rebar counts and diameters unchanged. Concrete class, longitudinal
    /// reinforcement and stirrups are converted by their own overloads.
    /// </summary>
    private static RectangularConcreteColumnProperties ToV8(this V7.Models.ColumnProperties.RectangularConcreteColumnProperties concreteColumnProperties)
    {
        return new RectangularConcreteColumnProperties
        {
            Depth = concreteColumnProperties.Depth,
            CornerRebarDiameter = concreteColumnProperties.CornerRebarDiameter,
            SideRebarDiameter = concreteColumnProperties.SideRebarDiameter,
            TopAndBottomRebarDiameter = concreteColumnProperties.TopAndBottomRebarDiameter,
            ConcreteStrengthClass = concreteColumnProperties.ConcreteStrengthClass.ToV8(),
            Cover = concreteColumnProperties.Cover,
            LongitudinalReinforcement = concreteColumnProperties.LongitudinalReinforcement.ToV8(),
            NumberOfSideRebars = concreteColumnProperties.NumberOfSideRebars,
            NumberOfTopAndBottomRebars = concreteColumnProperties.NumberOfTopAndBottomRebars,
            Stirrups = concreteColumnProperties.Stirrups.ToV8(),
            Width = concreteColumnProperties.Width
        };
    }

    /// <summary>
    /// Like the rectangular case, but with a single diameter and a rebar count instead of side,
    /// corner and top and bottom layouts.
    /// </summary>
    private static RoundConcreteColumnProperties ToV8(this V7.Models.ColumnProperties.RoundConcreteColumnProperties concreteColumnProperties)
    {
        return new RoundConcreteColumnProperties
        {
            Diameter = concreteColumnProperties.Diameter,
            RebarDiameter = concreteColumnProperties.RebarDiameter,
            NumberRebars = concreteColumnProperties.NumberRebars,
            ConcreteStrengthClass = concreteColumnProperties.ConcreteStrengthClass.ToV8(),
            Cover = concreteColumnProperties.Cover,
            LongitudinalReinforcement = concreteColumnProperties.LongitudinalReinforcement.ToV8(),
            Stirrups = concreteColumnProperties.Stirrups.ToV8()
        };
    }

    /// <summary>
    /// The secondary net is optional: a null stays null through the null-conditional call. The
    /// primary net has no such guard, so a null primary net reaches the RebarNet overload and fails
    /// when it reads its members.
    /// </summary>
    private static ConcreteWallProperties ToV8(this V7.Models.ColumnProperties.ConcreteWallProperties concreteColumnProperties)
    {
        return new ConcreteWallProperties()
        {
            PrimaryRebarNet = concreteColumnProperties.PrimaryRebarNet.ToV8(),
            SecondaryRebarNet = concreteColumnProperties.SecondaryRebarNet?.ToV8(),
            Thickness = concreteColumnProperties.Thickness,
            ConcreteStrengthClass = concreteColumnProperties.ConcreteStrengthClass.ToV8(),
            Cover = concreteColumnProperties.Cover,
            LongitudinalReinforcement = concreteColumnProperties.LongitudinalReinforcement.ToV8(),
            Stirrups = concreteColumnProperties.Stirrups.ToV8()
        };
    }
    /// <summary>
    /// Copies spacing, the auto-spacing flag, diameter and edge distance unchanged.
    /// </summary>
    private static RebarNet ToV8(this V7.Models.Materials.Concrete.RebarNet rebarNet)
    {
        return new RebarNet
        {
            AutoSpacing = rebarNet.AutoSpacing,
            Diameter = rebarNet.Diameter,
            DistanceFromEdge = rebarNet.DistanceFromEdge,
            Spacing = rebarNet.Spacing,
        };
    }

    /// <summary>
    /// Dispatches custom versus standard concrete classes. A null class or another subtype throws.
    /// </summary>
    private static ConcreteStrengthClass ToV8(this V7.Models.Materials.Concrete.ConcreteStrengthClass concreteStrengthClass)
    {
        return concreteStrengthClass switch
        {
            V7.Models.Materials.Concrete.CustomConcreteStrengthClass customConcreteStrengthClass => customConcreteStrengthClass.ToV8(),
            V7.Models.Materials.Concrete.StandardConcreteStrengthClass standardConcreteStrengthClass => standardConcreteStrengthClass.ToV8(),
            _ => throw new Exception("Unable to convert concrete strength class")
        };
    }
    /// <summary>
    /// Copies aggregate size and compressive strength unchanged and maps the two enums.
    /// </summary>
    private static CustomConcreteStrengthClass ToV8(this V7.Models.Materials.Concrete.CustomConcreteStrengthClass customConcreteStrengthClass)
    {
        return new CustomConcreteStrengthClass
        {
            AggregateSize = customConcreteStrengthClass.AggregateSize,
            AggregateType = customConcreteStrengthClass.AggregateType.ToV8(),
            CementClass = customConcreteStrengthClass.CementClass.ToV8(),
            CompressiveStrength = customConcreteStrengthClass.CompressiveStrength
        };
    }
    /// <summary>
    /// Cement classes S, N and R map one to one.
    /// </summary>
    private static CementClass ToV8(this V7.Enums.CementClass cementClass)
    {
        return cementClass switch
        {
            V7.Enums.CementClass.ClassS => CementClass.ClassS,
            V7.Enums.CementClass.ClassN => CementClass.ClassN,
            V7.Enums.CementClass.ClassR => CementClass.ClassR,
            _ => throw new Exception("Unable to convert cement class")
        };
    }
    /// <summary>
    /// Siliceous and calcareous are the only recognised aggregates.
    /// </summary>
    private static ConcreteAggregate ToV8(this V7.Enums.ConcreteAggregate concreteAggregate)
    {
        return concreteAggregate switch
        {
            V7.Enums.ConcreteAggregate.Siliceous => ConcreteAggregate.Siliceous,
            V7.Enums.ConcreteAggregate.Calcareous => ConcreteAggregate.Calcareous,
            _ => throw new Exception("Unable to convert concrete aggregate")
        };
    }
    /// <summary>
    /// Standard classes are matched by their Name string, not by instance. A new V8 class is built
    /// from that same name.
    /// </summary>
    private static StandardConcreteStrengthClass ToV8(this V7.Models.Materials.Concrete.StandardConcreteStrengthClass standardConcreteStrengthClass)
    {
        StandardConcreteStrengthClass v8StandardConcreteStrengthClass;
        // For example, a V7 class named "C30" with aggregate size 16 becomes a new V8 "C30" whose
        // AggregateSize is then set to 16. A name outside the fourteen listed, including a
        // differently cased one, throws.
        if (standardConcreteStrengthClass.Name == "C12")
            v8StandardConcreteStrengthClass = new StandardConcreteStrengthClass("C12");
        else if (standardConcreteStrengthClass.Name == "C16")
            v8StandardConcreteStrengthClass = new StandardConcreteStrengthClass("C16");
        else if (standardConcreteStrengthClass.Name == "C20")
            v8StandardConcreteStrengthClass = new StandardConcreteStrengthClass("C20");
        else if (standardConcreteStrengthClass.Name == "C25")
            v8StandardConcreteStrengthClass = new StandardConcreteStrengthClass("C25");
        else if (standardConcreteStrengthClass.Name == "C30")
            v8StandardConcreteStrengthClass = new StandardConcreteStrengthClass("C30");
        else if (standardConcreteStrengthClass.Name == "C35")
            v8StandardConcreteStrengthClass = new StandardConcreteStrengthClass("C35");
        else if (standardConcreteStrengthClass.Name == "C40")
            v8StandardConcreteStrengthClass = new StandardConcreteStrengthClass("C40");
        else if (standardConcreteStrengthClass.Name == "C45")
            v8StandardConcreteStrengthClass = new StandardConcreteStrengthClass("C45");
        else if (standardConcreteStrengthClass.Name == "C50")
            v8StandardConcreteStrengthClass = new StandardConcreteStrengthClass("C50");
        else if (standardConcreteStrengthClass.Name == "C55")
            v8StandardConcreteStrengthClass = new StandardConcreteStrengthClass("C55");
        else if (standardConcreteStrengthClass.Name == "C60")
            v8StandardConcreteStrengthClass = new StandardConcreteStrengthClass("C60");
        else if (standardConcreteStrengthClass.Name == "C70")
            v8StandardConcreteStrengthClass = new StandardConcreteStrengthClass("C70");
        else if (standardConcreteStrengthClass.Name == "C80")
            v8StandardConcreteStrengthClass = new StandardConcreteStrengthClass("C80");
        else if (standardConcreteStrengthClass.Name == "C90")
            v8StandardConcreteStrengthClass = new StandardConcreteStrengthClass("C90");
        else
            throw new Exception("Unable to convert standard concrete strength class");

        // AggregateSize is the only value carried over from the V7 instance. Anything else comes
        // from the V8 constructor for that name.
        v8StandardConcreteStrengthClass.AggregateSize = standardConcreteStrengthClass.AggregateSize;
        return v8StandardConcreteStrengthClass;
    }

    /// <summary>
    /// Dispatches custom versus standard reinforcement. A null value or another subtype throws.
    /// </summary>
    private static Reinforcement ToV8(this V7.Models.Materials.Concrete.Reinforcement reinforcement)
    {
        return reinforcement switch
        {
            V7.Models.Materials.Concrete.CustomReinforcement customReinforcement => customReinforcement.ToV8(),
            V7.Models.Materials.Concrete.StandardReinforcement standardReinforcement => standardReinforcement.ToV8(),
            _ => throw new Exception("Unable to convert reinforcement")
        };
    }
    /// <summary>
    /// Yield strength and Young's modulus are copied, and the reinforcement type is mapped.
    /// </summary>
    private static CustomReinforcement ToV8(this V7.Models.Materials.Concrete.CustomReinforcement customReinforcement)
    {
        return new CustomReinforcement
        {
            Type = customReinforcement.Type.ToV8(),
            YieldStrength = customReinforcement.YieldStrength,
            YoungsModulus = customReinforcement.YoungsModulus
        };
    }
    /// <summary>
    /// Hot rolled, cold worked and quenched map one to one.
    /// </summary>
    private static ReinforcementType ToV8(this V7.Enums.ReinforcementType reinforcementType)
    {
        return reinforcementType switch
        {
            V7.Enums.ReinforcementType.HotRolled => ReinforcementType.HotRolled,
            V7.Enums.ReinforcementType.ColdWorked => ReinforcementType.ColdWorked,
            V7.Enums.ReinforcementType.Quenched => ReinforcementType.Quenched,
            _ => throw new Exception("Unable to convert reinforcement type"),
        };
    }

    /// <summary>
    /// Only the Y and K members are recognised, compared with == against the V7 static members.
    /// </summary>
    private static StandardReinforcement ToV8(this V7.Models.Materials.Concrete.StandardReinforcement standardReinforcement)
    {
        if (V7.Models.Materials.Concrete.StandardReinforcement.Y == standardReinforcement) return StandardReinforcement.Y;
        if (V7.Models.Materials.Concrete.StandardReinforcement.K == standardReinforcement) return StandardReinforcement.K;
        throw new Exception("Unable to convert standard reinforcement");
    }
    /// <summary>
    /// Stirrups are optional, so a null input returns null without touching the material converter.
    /// </summary>
    private static Stirrups? ToV8(this V7.Models.Materials.Concrete.Stirrups? stirrups)
    {
        if (stirrups is null) return null;
        return new Stirrups
        {
            Diameter = stirrups.Diameter,
            Material = stirrups.Material.ToV8(),
            Spacing = stirrups.Spacing,
        };
    }

    /// <summary>
    /// Rebuilds the support list in source order. An empty list stays empty.
    /// </summary>
    private static SupportCollection ToV8(this V7.Models.Supports.SupportCollection supports)
    {
        var v8Supports = new SupportCollection();
        foreach (var support in supports)
        {
            v8Supports.Add(support.ToV8());
        }

        return v8Supports;
    }

    /// <summary>
    /// Comment and location are copied unchanged. Each of the six degrees of freedom converts its
    /// own condition.
    /// </summary>
    private static Support ToV8(this V7.Models.Supports.Support support)
    {
        return new Support
        {
            Comment = support.Comment,
            Location = support.Location,
            WeakAxisRotationSupport = support.WeakAxisRotationSupport.ToV8(),
            StrongAxisDeflectionSupport = support.StrongAxisDeflectionSupport.ToV8(),
            StrongAxisRotationSupport = support.StrongAxisRotationSupport.ToV8(),
            WeakAxisDeflectionSupport = support.WeakAxisDeflectionSupport.ToV8(),
            ElongationSupport = support.ElongationSupport.ToV8(),
            TorsionSupport = support.TorsionSupport.ToV8(),
        };
    }

    /// <summary>
    /// The spring subtype is tested first so its stiffness survives. Any other condition becomes a
    /// plain V8 condition.
    /// </summary>
    private static SupportCondition ToV8(this V7.Models.Supports.SupportCondition supportCondition)
    {
        if (supportCondition is V7.Models.Supports.SpringSupportCondition springSupportCondition)
        {
            return springSupportCondition.ToV8();
        }
        // The V8 flag is true only when the V7 type is Fixed. Every other type value gives false.
        return new SupportCondition(supportCondition.Type == V7.Enums.SupportConditionType.Fixed);
    }

    /// <summary>
    /// Only the spring stiffness is carried, through the constructor.
    /// </summary>
    private static SpringSupportCondition ToV8(this V7.Models.Supports.SpringSupportCondition springSupportCondition)
    {
        return new SpringSupportCondition(springSupportCondition.SpringStiffness);
    }

    /// <summary>
    /// Passes the whole model to each load case so the psi rule can inspect the column type and the
    /// SLS combinations.
    /// </summary>
    private static LoadCaseCollection ToV8(this V7.Models.Loads.LoadCaseCollection loadCases, V7.Models.DaldaVoModel model)
    {
        var v8LoadCases = new LoadCaseCollection();
        foreach (var loadCase in loadCases)
        {
            v8LoadCases.Add(loadCase.ToV8(model));
        }

        return v8LoadCases;
    }

    /// <summary>
    /// Wraps each V7 load case in a V8 load case with its own load group. The group carries the
    /// duration and a psi value derived below.
    /// </summary>
    private static LoadCase ToV8(this V7.Models.Loads.LoadCase loadCase, V7.Models.DaldaVoModel model)
    {
        // The load case's own Psi2 is the default. It is kept for any non-timber column and for
        // any load case that is not in a final-deflection SLS combination.
        var psi = loadCase.Psi2;
        // For timber columns, psi becomes the largest Psi2 among the SLS combinations that have
        // FinalDeflectionCheck set and list this load case, matched with the V7 load case's
        // default equality. For example, combinations with 0.6 and 0.8 that check final
        // deflection, plus one with 1.0 that does not, give 0.8. The Any test guarantees a
        // non-empty set, so MaxBy returns an item.
        if (model.ColumnProperties is V7.Models.ColumnProperties.TimberColumnProperties && model.SLSLoadCombinations.Any(item => item.FinalDeflectionCheck && item.LoadCasesAndFactors.Select(e => e.LoadCase).Contains(loadCase)))
            psi = model.SLSLoadCombinations.Where(item => item.FinalDeflectionCheck && item.LoadCasesAndFactors.Select(e => e.LoadCase).Contains(loadCase)).MaxBy(item => item.Psi2)!.Psi2;
        // Caps psi at 1 whichever branch set it: 1.3 becomes 1. Values below 1, including negative
        // ones, pass through unchanged.
        if (psi > 1) psi = 1;
        // Every converted load case gets its own group of type VariableLoad, whatever its
        // duration. The duration and psi are stored as custom values.
        var loadGroup = new V8.Models.LoadCases.LoadGroup
        {
            CustomLoadDuration = loadCase.Duration.ToV8(),
            CustomPsi2 = psi,
            Type = LoadGroupType.VariableLoad
        };
        // Name is copied unchanged. Combinations later find this V8 load case by that name.
        return new V8.Models.LoadCases.LoadCase
        {
            Name = loadCase.Name,
            IncludeSelfWeight = loadCase.IncludeSelfWeight,
            DistributedLoads = loadCase.DistributedLoads.ToV8(),
            PointLoads = loadCase.PointLoads.ToV8(),
            NormalPointLoads = loadCase.NormalPointLoads.ToV8(),
            LoadGroup = loadGroup
        };
    }
    /// <summary>
    /// The V7 member LongTerms maps to the V8 member LongTerm. The other four share names, and any
    /// other value throws.
    /// </summary>
    private static LoadDuration ToV8(this V7.Enums.LoadDuration loadDuration)
    {
        return loadDuration switch
        {
            V7.Enums.LoadDuration.Permanent => LoadDuration.Permanent,
            V7.Enums.LoadDuration.LongTerms => LoadDuration.LongTerm,
            V7.Enums.LoadDuration.MediumTerm => LoadDuration.MediumTerm,
            V7.Enums.LoadDuration.ShortTerm => LoadDuration.ShortTerm,
            V7.Enums.LoadDuration.Instantaneous => LoadDuration.Instantaneous,
            _ => throw new Exception("Unable to convert load duration"),
        };
    }

    /// <summary>
    /// Rebuilds point loads in source order as new V8 objects.
    /// </summary>
    private static PropertyChangedCollection<V8.Models.Loads.PointLoad> ToV8(this V7.Models.PropertyChangedCollection<V7.Models.Loads.PointLoad> pointLoads)
    {
        var v8PointLoads = new PropertyChangedCollection<V8.Models.Loads.PointLoad>();
        foreach (var pointLoad in pointLoads)
        {
            v8PointLoads.Add(pointLoad.ToV8());
        }

        return v8PointLoads;
    }
    /// <summary>
    /// Location, forces, moments and comment are copied unchanged about both axes.
    /// </summary>
    private static V8.Models.Loads.PointLoad ToV8(this V7.Models.Loads.PointLoad pointLoad)
    {
        return new V8.Models.Loads.PointLoad
        {
            Comment = pointLoad.Comment,
            Location = pointLoad.Location,
            StrongAxisLoad = pointLoad.StrongAxisLoad,
            StrongAxisMoment = pointLoad.StrongAxisMoment,
            WeakAxisLoad = pointLoad.WeakAxisLoad,
            WeakAxisMoment = pointLoad.WeakAxisMoment
        };
    }

    /// <summary>
    /// Rebuilds normal point loads in source order.
    /// </summary>
    private static PropertyChangedCollection<V8.Models.Loads.NormalPointLoad> ToV8(this V7.Models.PropertyChangedCollection<V7.Models.Loads.NormalPointLoad> normalPointLoads)
    {
        var v8NormalPointLoads = new PropertyChangedCollection<V8.Models.Loads.NormalPointLoad>();
        foreach (var pointLoad in normalPointLoads)
        {
            v8NormalPointLoads.Add(pointLoad.ToV8());
        }

        return v8NormalPointLoads;
    }
    /// <summary>
    /// Copies the normal load and both eccentricities unchanged.
    /// </summary>
    private static V8.Models.Loads.NormalPointLoad ToV8(this V7.Models.Loads.NormalPointLoad normalPointLoad)
    {
        return new V8.Models.Loads.NormalPointLoad
        {
            Location = normalPointLoad.Location,
            NormalLoad = normalPointLoad.NormalLoad,
            StrongAxisEccentricity = normalPointLoad.StrongAxisEccentricity,
            WeakAxisEccentricity = normalPointLoad.WeakAxisEccentricity,
            Comment = normalPointLoad.Comment
        };
    }

    /// <summary>
    /// Rebuilds distributed loads in source order.
    /// </summary>
    private static PropertyChangedCollection<V8.Models.Loads.DistributedLoad> ToV8(this V7.Models.PropertyChangedCollection<V7.Models.Loads.DistributedLoad> distributedLoads)
    {
        var v8DistributedLoads = new PropertyChangedCollection<V8.Models.Loads.DistributedLoad>();
        foreach (var distributedLoad in distributedLoads)
        {
            v8DistributedLoads.Add(distributedLoad.ToV8());
        }

        return v8DistributedLoads;
    }
    /// <summary>
    /// The normal load is copied directly. The two transverse loads and the location are start and
    /// end pairs converted by the overloads below.
    /// </summary>
    private static V8.Models.Loads.DistributedLoad ToV8(this V7.Models.Loads.DistributedLoad distributedLoad)
    {
        return new V8.Models.Loads.DistributedLoad
        {
            Comment = distributedLoad.Comment,
            DistributedNormalLoad = distributedLoad.DistributedNormalLoad,
            DistributedStrongAxisLoad = distributedLoad.DistributedStrongAxisLoad.ToV8(),
            DistributedWeakAxisLoad = distributedLoad.DistributedWeakAxisLoad.ToV8(),
            Location = distributedLoad.Location.ToV8()
        };
    }
    /// <summary>
    /// Copies the start and end values of a distributed load magnitude.
    /// </summary>
    private static V8.Models.Loads.DistributedLoadValue ToV8(this V7.Models.Loads.DistributedLoadValue distributedLoadValue)
    {
        return new V8.Models.Loads.DistributedLoadValue
        {
            End = distributedLoadValue.End,
            Start = distributedLoadValue.Start
        };
    }
    /// <summary>
    /// Has the same shape as the value converter but targets the location type, so start and end
    /// positions are copied here.
    /// </summary>
    private static V8.Models.Loads.DistributedLoadLocation ToV8(this V7.Models.Loads.DistributedLoadLocation distributedLoadValue)
    {
        return new V8.Models.Loads.DistributedLoadLocation
        {
            End = distributedLoadValue.End,
            Start = distributedLoadValue.Start
        };
    }
    /// <summary>
    /// Used for the ULS and fire lists. Each combination receives the already converted V8 load
    /// cases so its factors can link to them.
    /// </summary>
    private static PropertyChangedCollection<V8.Models.LoadCombinations.LoadCombination> ToV8(this V7.Models.PropertyChangedCollection<V7.Models.LoadCombinations.LoadCombination> loadCombinations, IEnumerable<V8.Models.LoadCases.LoadCase> loadCases)
    {
        var v8LoadcombinaionCollection = new PropertyChangedCollection<V8.Models.LoadCombinations.LoadCombination>();
        foreach (var loadCombination in loadCombinations)
        {
            v8LoadcombinaionCollection.Add(loadCombination.ToV8(loadCases));
        }

        return v8LoadcombinaionCollection;
    }

    /// <summary>
    /// Copies only the name, the factors and the imperfection type.
    /// </summary>
    private static V8.Models.LoadCombinations.LoadCombination ToV8(this V7.Models.LoadCombinations.LoadCombination loadCombination, IEnumerable<V8.Models.LoadCases.LoadCase> loadCases)
    {
        return new V8.Models.LoadCombinations.LoadCombination()
        {
            Name = loadCombination.Name,
            LoadCasesAndFactors = loadCombination.LoadCasesAndFactors.ToV8(loadCases),
            Imperfection = loadCombination.Imperfection.ToV8(),
        };
    }
    /// <summary>
    /// None, strong axis and weak axis map one to one.
    /// </summary>
    private static ImperfectionType ToV8(this V7.Enums.ImperfectionType imperfectionType)
    {
        return imperfectionType switch
        {
            V7.Enums.ImperfectionType.None => ImperfectionType.None,
            V7.Enums.ImperfectionType.StrongAxis => ImperfectionType.StrongAxis,
            V7.Enums.ImperfectionType.WeakAxis => ImperfectionType.WeakAxis,
            _ => throw new Exception("Unable to convert imperfection type"),
        };
    }

    /// <summary>
    /// Keeps the factors in source order. Each one is resolved against the shared V8 load case
    /// collection.
    /// </summary>
    private static PropertyChangedCollection<V8.Models.LoadCombinations.LoadCaseAndFactor> ToV8(this V7.Models.PropertyChangedCollection<V7.Models.LoadCombinations.LoadCaseAndFactor> loadCaseAndFactors, IEnumerable<V8.Models.LoadCases.LoadCase> loadCases)
    {
        var v8LoadCasesAndFactorsCollection = new PropertyChangedCollection<V8.Models.LoadCombinations.LoadCaseAndFactor>();
        foreach (var loadCaseAndFactor in loadCaseAndFactors)
        {
            v8LoadCasesAndFactorsCollection.Add(loadCaseAndFactor.ToV8(loadCases));
        }

        return v8LoadCasesAndFactorsCollection;
    }

    /// <summary>
    /// Links by name, not by object, because the V7 factor references a V7 load case that has no V8
    /// identity.
    /// </summary>
    private static V8.Models.LoadCombinations.LoadCaseAndFactor ToV8(this V7.Models.LoadCombinations.LoadCaseAndFactor loadCaseAndFactor, IEnumerable<V8.Models.LoadCases.LoadCase> loadCases)
    {
        // First throws if no V8 load case has the name. If two share a name, the first in
        // collection order wins.
        var loadCase = loadCases.First(item => item.Name == loadCaseAndFactor.LoadCase.Name);
        return new V8.Models.LoadCombinations.LoadCaseAndFactor
        {
            Factor = loadCaseAndFactor.Factor,
            LoadCase = loadCase
        };
    }

    /// <summary>
    /// The SLS list gets its own overload because its items carry check flags and limits that the
    /// base combination conversion does not copy.
    /// </summary>
    private static PropertyChangedCollection<V8.Models.LoadCombinations.SLSLoadCombination> ToV8(this V7.Models.PropertyChangedCollection<V7.Models.LoadCombinations.SLSLoadCombination> loadCombinations, IEnumerable<V8.Models.LoadCases.LoadCase> loadCases)
    {
        var v8LoadcombinaionCollection = new PropertyChangedCollection<V8.Models.LoadCombinations.SLSLoadCombination>();
        foreach (var loadCombination in loadCombinations)
        {
            v8LoadcombinaionCollection.Add(loadCombination.ToV8(loadCases));
        }

        return v8LoadcombinaionCollection;
    }

    /// <summary>
    /// Copies each check flag with its limit. The V7 combination's Psi2 is not copied here; it has
    /// already been folded into the load groups by the load case conversion.
    /// </summary>
    private static V8.Models.LoadCombinations.SLSLoadCombination ToV8(this V7.Models.LoadCombinations.SLSLoadCombination loadCombination, IEnumerable<V8.Models.LoadCases.LoadCase> loadCases)
    {
        return new V8.Models.LoadCombinations.SLSLoadCombination()
        {
            Name = loadCombination.Name,
            LoadCasesAndFactors = loadCombination.LoadCasesAndFactors.ToV8(loadCases),
            DeflectionCheck = loadCombination.DeflectionCheck,
            DeflectionLimit = loadCombination.DeflectionLimit,
            FinalDeflectionCheck = loadCombination.FinalDeflectionCheck,
            CrackWidthCheck = loadCombination.CrackWidthCheck,
            CrackWidthLimit = loadCombination.CrackWidthLimit,
            RelativeStressCheck = loadCombination.RelativeStressCheck,
            RelativeStressLimit = loadCombination.RelativeStressLimit,
            Imperfection = loadCombination.Imperfection.ToV8()
        };
    }
}
