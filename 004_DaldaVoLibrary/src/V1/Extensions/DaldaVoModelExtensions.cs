/*
 * Converts a V1 DaldaVo model into a new V2 model graph, mapping settings, beam properties,
 * supports, load cases and load combinations. The public-to-assembly ToV2 on the model is the
 * entry point, and every other overload is a private step it reaches by calling ToV2 on each part.
 * Those steps copy plain values, translate enums value by value, and pick the V2 type by the
 * runtime subtype of the V1 object. Load cases are converted before any combination, and that V2
 * collection is passed down so that combination entries point at the same V2 load-case objects,
 * matched by name. Any enum value or subtype without a mapping raises a general Exception, so a
 * call either returns a full V2 model or throws.
 */
using DaldaVo.Library.V1.Extensions;
using DaldaVo.Library.V1.Enums;
using DaldaVo.Library.V1.Models;
using DaldaVo.Library.V1.Models.BeamProperties;
using DaldaVo.Library.V1.Models.Loads;
using DaldaVo.Library.V1.Models.LoadCombinations;
using DaldaVo.Library.V1.Models.Materials;
using DaldaVo.Library.V1.Models.Settings;
using DaldaVo.Library.V1.Models.Supports;

namespace DaldaVo.Library.V1.Extensions;

internal static class DaldaVoModelExtensions
{
    /// <summary>
    /// Builds the V2 model from scratch rather than adapting the V1 one, so later edits to either
    /// model do not affect the other through the settings, support or load objects converted here.
    /// </summary>
    internal static V2.Models.DaldaVoModel ToV2(this Models.DaldaVoModel model)
    {
        // Load cases must be converted first and kept in a local, because all three combination
        // conversions below look up these exact V2 instances by name. Converting them inside the
        // initializer would leave nothing to pass to those lookups.
        var loadCases = model.LoadCases.ToV2();

        var v2 = new V2.Models.DaldaVoModel()
        {
            DesignSettings = model.DesignSettings.ToV2(),
            DocumentationSettings = model.DocumentationSettings.ToV2(),
            BucklingSettings = model.BucklingSettings.ToV2(),
            FireSettings = model.FireSettings.ToV2(),
            BeamProperties = model.BeamProperties.ToV2(),
            Supports = model.Supports.ToV2(),
            LoadCases = loadCases,
            ULSLoadCombinations = model.ULSLoadCombinations.ToV2(loadCases),
            FireLoadCombinations = model.FireLoadCombinations.ToV2(loadCases),
            SLSLoadCombinations = model.SLSLoadCombinations.ToV2(loadCases),
        };

        return v2;
    }

    /// <summary>
    /// The design code goes to the V2 constructor, while the three partial factors move to
    /// properties whose names gain a "Steel" prefix. For example, GammaM0 becomes SteelGammaM0 with
    /// its value unchanged.
    /// </summary>
    private static V2.Models.Settings.DesignSettings ToV2(this Models.Settings.DesignSettings designSettings)
    {
        var v2 = new V2.Models.Settings.DesignSettings(designSettings.DesignCode.ToV2())
        {
            SteelGammaM0 = designSettings.GammaM0,
            SteelGammaM1 = designSettings.GammaM1,
            SteelGammaMFi = designSettings.GammaMFi,
        };

        return v2;
    }

    /// <summary>
    /// Only Eurocode and EurocodeDKNA have a V2 counterpart. Any other value, including an integer
    /// cast into the enum, ends in the exception and aborts the whole model conversion.
    /// </summary>
    private static V2.Enums.DesignCode ToV2(this Enums.DesignCode designCode)
    {
        if (designCode == Enums.DesignCode.Eurocode)
            return V2.Enums.DesignCode.Eurocode;
        else if (designCode == Enums.DesignCode.EurocodeDKNA)
            return V2.Enums.DesignCode.EurocodeDKNA;
        else
            throw new Exception("Unable to convert design code to V2");
    }

    private static V2.Models.Settings.DocumentationSettings ToV2(this Models.Settings.DocumentationSettings documentationSettings)
    {
        V2.Models.Settings.DocumentationSettings v2 = new V2.Models.Settings.DocumentationSettings()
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
            DataPoints = documentationSettings.DataPoints.ToV2()
        };

        return v2;
    }

    /// <summary>
    /// Builds a new V2 collection in the same order as the source. An empty source gives an empty
    /// V2 collection rather than null.
    /// </summary>
    private static V2.Models.PropertyChangedCollection<V2.Models.Settings.DataPoint> ToV2(this PropertyChangedCollection<Models.Settings.DataPoint> dataPoints)
    {
        var v2 = new V2.Models.PropertyChangedCollection<V2.Models.Settings.DataPoint>();

        foreach (var dataPoint in dataPoints)
        {
            v2.Add(dataPoint.ToV2());
        }

        return v2;
    }

    /// <summary>
    /// Only the location is carried into the V2 data point, passed through its constructor.
    /// </summary>
    private static V2.Models.Settings.DataPoint ToV2(this Models.Settings.DataPoint dataPoint)
    {
        var v2 = new V2.Models.Settings.DataPoint(dataPoint.Location);

        return v2;
    }

    /// <summary>
    /// The two boolean restraints are copied as they are, while the load attack point and the
    /// weak-axis restraint go through their own enum mappings below.
    /// </summary>
    private static V2.Models.Settings.BucklingSettings ToV2(this Models.Settings.BucklingSettings bucklingSettings)
    {
        var v2 = new V2.Models.Settings.BucklingSettings()
        {
            StrongAxisRestrained = bucklingSettings.StrongAxisRestrained,
            TwistRestrained = bucklingSettings.TwistRestrained,
            LoadAttackPoint = bucklingSettings.LoadAttackPoint.ToV2(),
            WeakAxisRestrained = bucklingSettings.WeakAxisRestrained.ToV2()
        };

        return v2;
    }

    /// <summary>
    /// Each of the four V1 restraint values maps to the V2 value of the same name. Anything else,
    /// such as an undefined numeric value, throws.
    /// </summary>
    private static V2.Enums.WeakAxisRestraint ToV2(this Enums.WeakAxisRestraint weakAxisRestraint)
    {
        var v2 = weakAxisRestraint switch
        {
            Enums.WeakAxisRestraint.Free => V2.Enums.WeakAxisRestraint.Free,
            Enums.WeakAxisRestraint.Restraint => V2.Enums.WeakAxisRestraint.Restraint,
            Enums.WeakAxisRestraint.TopRestraint => V2.Enums.WeakAxisRestraint.TopRestraint,
            Enums.WeakAxisRestraint.BottomRestraint => V2.Enums.WeakAxisRestraint.BottomRestraint,
            _ => throw new Exception("Unable to convert weak axis restrant to V2 Model")
        };

        return v2;
    }

    /// <summary>
    /// Top, Middle and Bottom map one to one. Any other value throws, which stops the surrounding
    /// buckling-settings conversion.
    /// </summary>
    private static V2.Enums.LoadAttackPoint ToV2(this Enums.LoadAttackPoint loadAttackPoint)
    {
        var v2 = loadAttackPoint switch
        {
            Enums.LoadAttackPoint.Top => V2.Enums.LoadAttackPoint.Top,
            Enums.LoadAttackPoint.Middle => V2.Enums.LoadAttackPoint.Middle,
            Enums.LoadAttackPoint.Bottom => V2.Enums.LoadAttackPoint.Bottom,
            _ => throw new Exception("Unable to convert load attack point to V2 Model")
        };

        return v2;
    }

    /// <summary>
    /// The fire exposure flags, fire time and steel temperature are copied unchanged. Only the
    /// calculation method needs an enum mapping.
    /// </summary>
    private static V2.Models.Settings.FireSettings ToV2(this Models.Settings.FireSettings fireSettings)
    {
        var v2 = new V2.Models.Settings.FireSettings()
        {
            BottomFireExposed = fireSettings.BottomFireExposed,
            FireTime = fireSettings.FireTime,
            LeftSideFireExposed = fireSettings.LeftSideFireExposed,
            RightSideFireExposed = fireSettings.RightSideFireExposed,
            SteelFireCalculationMethod = fireSettings.SteelFireCalculationMethod.ToV2(),
            SteelFireTemperature = fireSettings.SteelFireTemperature,
            TopFireExposed = fireSettings.TopFireExposed
        };

        return v2;
    }

    /// <summary>
    /// FireTime and FireTemperature are the only mapped methods, and any other value throws.
    /// </summary>
    private static V2.Enums.SteelFireCalculationMethod ToV2(this Enums.SteelFireCalculationMethod steelFireCalculationMethod)
    {
        var v2 = steelFireCalculationMethod switch
        {
            Enums.SteelFireCalculationMethod.FireTime => V2.Enums.SteelFireCalculationMethod.FireTime,
            Enums.SteelFireCalculationMethod.FireTemperature => V2.Enums.SteelFireCalculationMethod.FireTemperature,
            _ => throw new Exception("Unable to convert steel fire calculation method to V2 Model")
        };

        return v2;
    }

    /// <summary>
    /// Only SteelBeamProperties can be converted. Any other subtype, or a null value, falls to the
    /// discard arm and throws.
    /// </summary>
    private static V2.Models.BeamProperties.BeamProperties ToV2(this BeamProperties beamProperties)
    {
        var v2 = beamProperties switch
        {
            SteelBeamProperties steelBeamProperties => steelBeamProperties.ToV2(),
            _ => throw new Exception("Unable to convert beam properties to V2")
        };

        return v2;
    }

    /// <summary>
    /// The section is carried by its name alone, and the steel grade is converted through the
    /// subtype dispatch below.
    /// </summary>
    private static V2.Models.BeamProperties.SteelBeamProperties ToV2(this SteelBeamProperties steelBeamProperties)
    {
        var v2 = new V2.Models.BeamProperties.SteelBeamProperties()
        {
            SectionName = steelBeamProperties.SectionName,
            SteelGrade = steelBeamProperties.SteelGrade.ToV2()
        };

        return v2;
    }

    /// <summary>
    /// Dispatches on the runtime type of the grade: custom grades keep their numeric properties and
    /// standard grades map to V2 named grades. A null or unknown subtype reaches the discard arm
    /// and throws.
    /// </summary>
    private static V2.Models.Materials.SteelGrade ToV2(this SteelGrade steelGrade)
    {
        V2.Models.Materials.SteelGrade v2 = steelGrade switch
        {
            CustomSteelGrade customSteelGrade => customSteelGrade.ToV2(),
            StandardSteelGrade standardSteelGrade => standardSteelGrade.ToV2(),
            _ => throw new Exception("Unable to convert steel grade to V2")
        };

        return v2;
    }

    /// <summary>
    /// A custom grade becomes a new V2 custom grade holding the same yield stress and Young's
    /// modulus.
    /// </summary>
    private static V2.Models.Materials.CustomSteelGrade ToV2(this CustomSteelGrade customSteelGrade)
    {
        var v2 = new V2.Models.Materials.CustomSteelGrade()
        {
            YieldStress = customSteelGrade.YieldStress,
            YoungsModulus = customSteelGrade.YoungsModulus
        };

        return v2;
    }

    /// <summary>
    /// Compares the incoming grade with == against the six named V1 grades in turn and returns the
    /// V2 grade of the same name. For example, a value equal to StandardSteelGrade.S355 under that
    /// comparison returns V2 S355. A grade matching none of the six throws.
    /// </summary>
    private static V2.Models.Materials.StandardSteelGrade ToV2(this StandardSteelGrade standardSteelGrade)
    {
        if (standardSteelGrade == StandardSteelGrade.S235)
            return V2.Models.Materials.StandardSteelGrade.S235;
        else if (standardSteelGrade == StandardSteelGrade.S275)
            return V2.Models.Materials.StandardSteelGrade.S275;
        else if (standardSteelGrade == StandardSteelGrade.S355)
            return V2.Models.Materials.StandardSteelGrade.S355;
        else if (standardSteelGrade == StandardSteelGrade.S420)
            return V2.Models.Materials.StandardSteelGrade.S420;
        else if (standardSteelGrade == StandardSteelGrade.S450)
            return V2.Models.Materials.StandardSteelGrade.S450;
        else if (standardSteelGrade == StandardSteelGrade.S460)
            return V2.Models.Materials.StandardSteelGrade.S460;
        else
            throw new Exception("Unable to convert standard steel grade");
    }

    /// <summary>
    /// Converts supports one by one in source order into a new V2 collection.
    /// </summary>
    private static V2.Models.Supports.SupportCollection ToV2(this SupportCollection supports)
    {
        var v2 = new V2.Models.Supports.SupportCollection();

        foreach (var support in supports)
        {
            v2.Add(support.ToV2());
        }

        return v2;
    }

    /// <summary>
    /// Each of the six support directions is converted separately, so a V1 support can mix spring,
    /// fixed and free conditions. The comment and location are copied unchanged.
    /// </summary>
    private static V2.Models.Supports.Support ToV2(this Models.Supports.Support support)
    {
        var v2 = new V2.Models.Supports.Support()
        {
            Comment = support.Comment,
            Location = support.Location,
            WeakAxisRotationSupport = support.WeakAxisRotationSupport.ToV2(),
            StrongAxisDeflectionSupport = support.StrongAxisDeflectionSupport.ToV2(),
            StrongAxisRotationSupport = support.StrongAxisRotationSupport.ToV2(),
            WeakAxisDeflectionSupport = support.WeakAxisDeflectionSupport.ToV2(),
            ElongationSupport = support.ElongationSupport.ToV2(),
            TorsionSupport = support.TorsionSupport.ToV2(),
        };

        return v2;
    }

    /// <summary>
    /// Spring conditions keep their stiffness in a V2 spring condition. Every other condition is
    /// reduced to one boolean passed to the V2 constructor, which is true only when Type is Fixed.
    /// For example, a condition of any other type is built as new SupportCondition(false).
    /// </summary>
    private static V2.Models.Supports.SupportCondition ToV2(this Models.Supports.SupportCondition supportCondition)
    {
        var v2 = supportCondition switch
        {
            SpringSupportCondition springSupportCondition
                => springSupportCondition.ToV2(),
            _ => new V2.Models.Supports.SupportCondition
            (
                supportCondition.Type == SupportConditionType.Fixed
            )
        };

        return v2;
    }

    /// <summary>
    /// Only the spring stiffness is passed on, through the V2 constructor.
    /// </summary>
    private static V2.Models.Supports.SpringSupportCondition ToV2(this SpringSupportCondition springSupportCondition)
    {
        var v2 = new V2.Models.Supports.SpringSupportCondition
        (
            springSupportCondition.SpringStiffness
        );

        return v2;
    }

    /// <summary>
    /// Each V1 load case is converted exactly once here, in source order. The combination
    /// conversions reuse these objects rather than creating their own.
    /// </summary>
    private static V2.Models.Loads.LoadCaseCollection ToV2(this LoadCaseCollection loadCases)
    {
        var v2 = new V2.Models.Loads.LoadCaseCollection();

        foreach (var loadCase in loadCases)
        {
            v2.Add(loadCase.ToV2());
        }

        return v2;
    }

    /// <summary>
    /// The name is copied unchanged, and it is the key that combinations later use to find this V2
    /// load case.
    /// </summary>
    private static V2.Models.Loads.LoadCase ToV2(this LoadCase loadCase)
    {
        var v2 = new V2.Models.Loads.LoadCase()
        {
            Name = loadCase.Name,
            IncludeSelfWeight = loadCase.IncludeSelfWeight,
            DistributedLoads = loadCase.DistributedLoads.ToV2(),
            PointLoads = loadCase.PointLoads.ToV2(),
        };

        return v2;
    }

    /// <summary>
    /// Point loads are converted in source order, and an empty list stays an empty V2 collection.
    /// </summary>
    private static V2.Models.PropertyChangedCollection<V2.Models.Loads.PointLoad> ToV2(this PropertyChangedCollection<PointLoad> pointLoads)
    {
        var v2 = new V2.Models.PropertyChangedCollection<V2.Models.Loads.PointLoad>();

        foreach (var pointLoad in pointLoads)
        {
            v2.Add(pointLoad.ToV2());
        }

        return v2;
    }

    /// <summary>
    /// All five force and moment components are copied as plain values, along with the comment and
    /// location.
    /// </summary>
    private static V2.Models.Loads.PointLoad ToV2(this PointLoad pointLoad)
    {
        var v2 = new V2.Models.Loads.PointLoad
        {
            Comment = pointLoad.Comment,
            Location = pointLoad.Location,
            NormalLoad = pointLoad.NormalLoad,
            StrongAxisLoad = pointLoad.StrongAxisLoad,
            StrongAxisMoment = pointLoad.StrongAxisMoment,
            WeakAxisLoad = pointLoad.WeakAxisLoad,
            WeakAxisMoment = pointLoad.WeakAxisMoment
        };

        return v2;
    }

    /// <summary>
    /// Distributed loads are converted in source order into a new V2 collection.
    /// </summary>
    private static V2.Models.PropertyChangedCollection<V2.Models.Loads.DistributedLoad> ToV2(this PropertyChangedCollection<DistributedLoad> distributedLoads)
    {
        var v2 = new V2.Models.PropertyChangedCollection<V2.Models.Loads.DistributedLoad>();

        foreach (var distributedLoad in distributedLoads)
        {
            v2.Add(distributedLoad.ToV2());
        }

        return v2;
    }

    /// <summary>
    /// The normal load is copied directly, while the strong-axis load, the weak-axis load and the
    /// location are start/end pairs converted into new V2 objects.
    /// </summary>
    private static V2.Models.Loads.DistributedLoad ToV2(this DistributedLoad distributedLoad)
    {
        var v2 = new V2.Models.Loads.DistributedLoad
        {
            Comment = distributedLoad.Comment,
            DistributedNormalLoad = distributedLoad.DistributedNormalLoad,
            DistributedStrongAxisLoad = distributedLoad.DistributedStrongAxisLoad.ToV2(),
            DistributedWeakAxisLoad = distributedLoad.DistributedWeakAxisLoad.ToV2(),
            Location = distributedLoad.Location.ToV2()
        };

        return v2;
    }

    /// <summary>
    /// Copies the start and end values into a new V2 object, so the V2 load does not share this
    /// pair with the V1 model.
    /// </summary>
    private static V2.Models.Loads.DistributedLoadValue ToV2(this DistributedLoadValue distributedLoadValue)
    {
        var v2 = new V2.Models.Loads.DistributedLoadValue()
        {
            End = distributedLoadValue.End,
            Start = distributedLoadValue.Start
        };

        return v2;
    }

    /// <summary>
    /// Same start/end copy as the load value above, but for the span the load covers.
    /// </summary>
    private static V2.Models.Loads.DistributedLoadLocation ToV2(this DistributedLoadLocation distributedLoadValue)
    {
        var v2 = new V2.Models.Loads.DistributedLoadLocation()
        {
            End = distributedLoadValue.End,
            Start = distributedLoadValue.Start
        };

        return v2;
    }

    /// <summary>
    /// The loadCases argument is expected to be the V2 collection built by the model conversion,
    /// since each factor entry is resolved against it.
    /// </summary>
    private static V2.Models.PropertyChangedCollection<V2.Models.LoadCombinations.LoadCombination> ToV2(
        this PropertyChangedCollection<LoadCombination> loadCombinations,
        IEnumerable<V2.Models.Loads.LoadCase> loadCases
    )
    {
        var v2 = new V2.Models.PropertyChangedCollection<V2.Models.LoadCombinations.LoadCombination>();

        foreach (var loadCombination in loadCombinations)
        {
            v2.Add(loadCombination.ToV2(loadCases));
        }

        return v2;
    }

    /// <summary>
    /// The name is copied, and each load case and factor pair is re-linked to a V2 load case
    /// through the lookup below.
    /// </summary>
    private static V2.Models.LoadCombinations.LoadCombination ToV2(
       this LoadCombination loadCombination,
       IEnumerable<V2.Models.Loads.LoadCase> loadCases
    )
    {
        var v2 = new V2.Models.LoadCombinations.LoadCombination()
        {
            Name = loadCombination.Name,
            LoadCasesAndFactors = loadCombination.LoadCasesAndFactors.ToV2(loadCases)
        };

        return v2;
    }

    /// <summary>
    /// Keeps the order of the factor entries and passes the same V2 load-case list to each one.
    /// </summary>
    private static V2.Models.PropertyChangedCollection<V2.Models.LoadCombinations.LoadCaseAndFactor> ToV2(
        this PropertyChangedCollection<LoadCaseAndFactor> loadCaseAndFactors,
        IEnumerable<V2.Models.Loads.LoadCase> loadCases
    )
    {
        var v2 = new V2.Models.PropertyChangedCollection<V2.Models.LoadCombinations.LoadCaseAndFactor>();

        foreach (var loadCaseAndFactor in loadCaseAndFactors)
        {
            v2.Add(loadCaseAndFactor.ToV2(loadCases));
        }

        return v2;
    }

    private static V2.Models.LoadCombinations.LoadCaseAndFactor ToV2(
       this LoadCaseAndFactor loadCaseAndFactor,
       IEnumerable<V2.Models.Loads.LoadCase> loadCases
    )
    {
        // Resolves the V1 reference by name among the V2 load cases. First throws
        // InvalidOperationException if no V2 case has that name. If names repeat, the earliest
        // match wins: with two cases named "Snow", every entry that refers to either one points to
        // the first "Snow" in the list.
        var loadCase = loadCases.First(item => item.Name == loadCaseAndFactor.LoadCase.Name);

        var v2 = new V2.Models.LoadCombinations.LoadCaseAndFactor()
        {
            Factor = loadCaseAndFactor.Factor,
            LoadCase = loadCase
        };

        return v2;
    }

    /// <summary>
    /// SLS combinations use the same name-based linking as ULS and fire combinations, but produce
    /// the SLS-specific V2 type.
    /// </summary>
    private static V2.Models.PropertyChangedCollection<V2.Models.LoadCombinations.SLSLoadCombination> ToV2(
        this PropertyChangedCollection<SLSLoadCombination> loadCombinations,
        IEnumerable<V2.Models.Loads.LoadCase> loadCases
    )
    {
        var v2 = new V2.Models.PropertyChangedCollection<V2.Models.LoadCombinations.SLSLoadCombination>();

        foreach (var loadCombination in loadCombinations)
        {
            v2.Add(loadCombination.ToV2(loadCases));
        }

        return v2;
    }

    /// <summary>
    /// Besides the name and factors, the deflection check flag and deflection limit are copied
    /// unchanged.
    /// </summary>
    private static V2.Models.LoadCombinations.SLSLoadCombination ToV2(
       this SLSLoadCombination loadCombination,
       IEnumerable<V2.Models.Loads.LoadCase> loadCases
    )
    {
        var v2 = new V2.Models.LoadCombinations.SLSLoadCombination()
        {
            Name = loadCombination.Name,
            LoadCasesAndFactors = loadCombination.LoadCasesAndFactors.ToV2(loadCases),
            DeflectionCheck = loadCombination.DeflectionCheck,
            DeflectionLimit = loadCombination.DeflectionLimit
        };

        return v2;
    }
}
