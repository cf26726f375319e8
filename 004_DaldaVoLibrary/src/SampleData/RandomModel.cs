/*
 * Builds one randomly filled DaldaVoModel with the Bogus library, for use as sample or test data.
 * The constructor runs BuildModel once, and the result is exposed through Model. GetModel sets up
 * a Faker for the whole model and hands each section to a dedicated factory method: settings,
 * column properties, load cases and supports. Its FinishWith step then builds the load
 * combinations from the load cases the same model just received. Each factory makes new Faker
 * objects on every call, and no seed is set here, so each RandomModel instance can differ from the
 * last.
 */
using Bogus;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Models.Enums;
using DaldaVo.Library.Models.LoadCases;
using DaldaVo.Library.Models.LoadCombinations;
using DaldaVo.Library.Models.Loads;
using DaldaVo.Library.Models.Materials.Concrete;
using DaldaVo.Library.Models.Materials.Steel;
using DaldaVo.Library.Models.Materials.Timber;
using DaldaVo.Library.Models.Settings;
using DaldaVo.Library.Models.Supports;
using DaldaVo.Library.Services;
namespace DaldaVo.Library.SampleData;
/// <summary>
/// Holds one generated model; a new instance is needed for another random model.
/// </summary>
public class RandomModel
{
    /// <summary>
    /// Obtained when the instance is created and read by GetSteelColumnProperties to pick a section
    /// name from SectionOptions.
    /// </summary>
    private readonly SteelService _steelService = SteelService.GetInstance();

    /// <summary>
    /// The whole graph is generated here, so the cost of building every faker is paid once per
    /// instance and Model never changes afterwards.
    /// </summary>
    public RandomModel()
    {
        Model = BuildModel();
    }

    public DaldaVoModel Model { get; }

    /// <summary>
    /// Calls Generate once on a fresh model faker, so exactly one DaldaVoModel is produced.
    /// </summary>
    private DaldaVoModel BuildModel()
    {
        var model = GetModel().Generate();
        return model;
    }

    /// <summary>
    /// Rules given a plain value (ColumnProperties, LoadCases, the settings) are generated once
    /// while the faker is set up and then assigned as constants. That is enough because this faker
    /// only ever generates one item. Supports use a lambda instead, so its two-to-six supports are
    /// built when the rule runs.
    /// </summary>
    private Faker<DaldaVoModel> GetModel()
    {
        // The model's design code is picked on its own; GetDesignSettings picks another one for
        // DesignSettings, so the two need not be equal.
        var fakerModel = new Faker<DaldaVoModel>()
            .CustomInstantiator(f => new DaldaVoModel(f.PickRandom(DesignCode.GetAll())))
            .RuleFor(item => item.ColumnProperties, GetColumnProperties().Generate())
            .RuleFor(item => item.LoadCases, GetLoadCases().Generate())
            .RuleFor(item => item.Supports, f => new SupportCollection(GetSupport().GenerateBetween(2, 6)))
            .RuleFor(item => item.DesignSettings, GetDesignSettings().Generate())
            .RuleFor(item => item.BucklingSettings, GetBucklingSettings().Generate())
            .RuleFor(item => item.DocumentationSettings, GetDocumentationSettings().Generate())
            .RuleFor(item => item.FireSettings, GetFireSettings().Generate())
            .FinishWith((f, item) =>
            {
                // FinishWith runs after every rule, so item.LoadCases is already set and each
                // combination points to load cases of this same model. ULS gets zero to five
                // combinations, SLS zero to three, fire and ALS zero to two each. Fire and ALS
                // reuse the ULS faker.
                item.ULSLoadCombinations = new(GetLoadCombination(item.LoadCases).GenerateBetween(0, 5));
                item.SLSLoadCombinations = new(GetSLSLoadCombination(item.LoadCases).GenerateBetween(0, 3));
                item.FireLoadCombinations = new(GetLoadCombination(item.LoadCases).GenerateBetween(0, 2));
                item.ALSLoadCombinations = new(GetLoadCombination(item.LoadCases).GenerateBetween(0, 2));
            });

        return fakerModel;
    }

    /// <summary>
    /// The partial-factor rules take the item being built as their second argument, so its value
    /// from the DesignSettings constructor can be kept.
    /// </summary>
    private Faker<DesignSettings> GetDesignSettings()
    {
        // OrDefault(f, .7f, x) returns x with weight 0.7. So each gamma keeps its constructor
        // value about 70% of the time and otherwise gets a random value from 0.5 to 2.
        // RelativeHumidity is 0.5 with the same weight and otherwise lies between 0.5 and 0.95.
        var fakerDesignSettings = new Faker<DesignSettings>()
            .CustomInstantiator(f => new DesignSettings(f.PickRandom(DesignCode.GetAll())))
            .RuleFor(item => item.ConsequenceClass, f => f.Random.Enum<ConsequenceClass>())
            .RuleFor(item => item.SafetyClass, f => f.Random.Enum<SafetyClass>())
            .RuleFor(item => item.SiteLocation, f => f.Random.Enum<SiteLocation>())
            .RuleFor(item => item.CharacteristicSnowLoad, f => f.Random.Enum<CharacteristicSnowLoadOptions>())
            .RuleFor(item => item.SteelGammaM0, (f, item) => f.Random.Double(0.5, 2).OrDefault(f, .7f, item.SteelGammaM0))
            .RuleFor(item => item.SteelGammaM1, (f, item) => f.Random.Double(0.5, 2).OrDefault(f, .7f, item.SteelGammaM1))
            .RuleFor(item => item.SteelGammaMFireALS, (f, item) => f.Random.Double(0.5, 2).OrDefault(f, .7f, item.SteelGammaMFireALS))
            .RuleFor(item => item.ServiceClass, f => f.Random.Enum<ServiceClass>())
            .RuleFor(item => item.TimberGammaMSolid, (f, item) => f.Random.Double(0.5, 2).OrDefault(f, .7f, item.TimberGammaMSolid))
            .RuleFor(item => item.TimberGammaMGlulam, (f, item) => f.Random.Double(0.5, 2).OrDefault(f, .7f, item.TimberGammaMGlulam))
            .RuleFor(item => item.TimberGammaMLVL, (f, item) => f.Random.Double(0.5, 2).OrDefault(f, .7f, item.TimberGammaMLVL))
            .RuleFor(item => item.TimberGammaMFireALS, (f, item) => f.Random.Double(0.5, 2).OrDefault(f, .7f, item.TimberGammaMFireALS))
            .RuleFor(item => item.ExposedToPrecipitationAndSolarRadiation, (f, item) => f.Random.Bool())
            .RuleFor(item => item.ConcreteGammaC, (f, item) => f.Random.Double(0.5, 2).OrDefault(f, .7f, item.ConcreteGammaC))
            .RuleFor(item => item.ConcreteGammaS, (f, item) => f.Random.Double(0.5, 2).OrDefault(f, .7f, item.ConcreteGammaS))
            .RuleFor(item => item.ConcreteGammaCE, (f, item) => f.Random.Double(0.5, 2).OrDefault(f, .7f, item.ConcreteGammaCE))
            .RuleFor(item => item.ConcreteGammaCTension, (f, item) => f.Random.Double(0.5, 2).OrDefault(f, .7f, item.ConcreteGammaCTension))
            .RuleFor(item => item.ConcreteGammaCALS, (f, item) => f.Random.Double(0.5, 2).OrDefault(f, .7f, item.ConcreteGammaCALS))
            .RuleFor(item => item.ConcreteGammaCFire, (f, item) => f.Random.Double(0.5, 2).OrDefault(f, .7f, item.ConcreteGammaCFire))
            .RuleFor(item => item.ConcreteGammaSFireALS, (f, item) => f.Random.Double(0.5, 2).OrDefault(f, .7f, item.ConcreteGammaSFireALS))
            .RuleFor(item => item.ConcreteGammaCEFireALS, (f, item) => f.Random.Double(0.5, 2).OrDefault(f, .7f, item.ConcreteGammaCEFireALS))
            .RuleFor(item => item.RelativeHumidity, (f, item) => f.Random.Double(.5, .95).OrDefault(f, .7f, .5))
            .RuleFor(item => item.CotTheta, f => f.Random.Double(1, 2.5))
            .RuleFor(item => item.UseRebarsInCompression, f => f.Random.Enum<UseRebarsInCompressionOptions>());
        return fakerDesignSettings;
    }

    /// <summary>
    /// Fire time is drawn from 15 to 120 and steel temperature from 20 to 1200. Each of the four
    /// sides is marked fire exposed with weight 0.8.
    /// </summary>
    private Faker<FireSettings> GetFireSettings()
    {
        var fakerSettings = new Faker<FireSettings>()
            .RuleFor(item => item.FireTime, f => f.Random.Double(15, 120))
            .RuleFor(item => item.SteelFireCalculationMethod, f => f.Random.Enum<SteelFireCalculationMethod>())
            .RuleFor(item => item.SteelFireTemperature, f => f.Random.Double(20, 1200))
            .RuleFor(item => item.FireType, f => f.Random.Enum<FireType>())
            .RuleFor(item => item.TopFireExposed, f => f.Random.Bool(.8f))
            .RuleFor(item => item.RightSideFireExposed, f => f.Random.Bool(.8f))
            .RuleFor(item => item.BottomFireExposed, f => f.Random.Bool(.8f))
            .RuleFor(item => item.LeftSideFireExposed, f => f.Random.Bool(.8f));
        return fakerSettings;
    }

    /// <summary>
    /// Builds a faker for buckling restraints, load attack points, concrete buckling methods and
    /// the L factors, which are drawn from 0.01 to 2.
    /// </summary>
    private Faker<BucklingSettings> GetBucklingSettings()
    {
        // Computed once per call and shared by both method rules, so neither
        // ConcreteBucklingMethod nor ConcreteBucklingMethodFire can be NominalStiffness.
        var allowedMethods = Enum.GetValues<ConcreteBucklingMethod>()
               .Where(x => x != ConcreteBucklingMethod.NominalStiffness)
               .ToArray();

        // Strong-axis and twist restraint are true with weight 0.8, while the weak-axis restraint
        // may be any WeakAxisRestraint value.
        var fakerSettings = new Faker<BucklingSettings>()
            .RuleFor(item => item.WeakAxisRestrained, f => f.Random.Enum<WeakAxisRestraint>())
            .RuleFor(item => item.StrongAxisRestrained, f => f.Random.Bool(.8f))
            .RuleFor(item => item.TwistRestrained, f => f.Random.Bool(.8f))
            .RuleFor(item => item.StrongAxisLoadAttackPoint, f => f.Random.Enum<LoadAttackPoint>())
            .RuleFor(item => item.WeakAxisLoadAttackPoint, f => f.Random.Enum<LoadAttackPoint>())
            .RuleFor(item => item.ConcreteBucklingMethod, f => f.PickRandom(allowedMethods))
            .RuleFor(item => item.ConcreteBucklingMethodFire, f => f.PickRandom(allowedMethods))
            .RuleFor(item => item.LFactor, f => f.Random.Double(.01, 2))
            .RuleFor(item => item.LFactorFire, f => f.Random.Double(.01, 2));
        return fakerSettings;
    }

    /// <summary>
    /// Builds the fakers for every load type inside this method and joins them into one
    /// LoadCaseCollection faker. The load groups are generated once, so load cases made by one call
    /// can share LoadGroup objects.
    /// </summary>
    private Faker<LoadCaseCollection> GetLoadCases()
    {
        // Psi factors are drawn from 0 to 1, and the group type and load duration from the full
        // enums.
        var fakerLoadGroup = new Faker<LoadGroup>()
            .RuleFor(item => item.Type, f => f.Random.Enum<LoadGroupType>())
            .RuleFor(item => item.CustomPsi0, f => f.Random.Double(0, 1))
            .RuleFor(item => item.CustomPsi1, f => f.Random.Double(0, 1))
            .RuleFor(item => item.CustomPsi2, f => f.Random.Double(0, 1))
            .RuleFor(item => item.CustomLoadDuration, f => f.Random.Enum<LoadDuration>());

        // DistinctBy keeps the first group of each type, so two to six are generated and fewer may
        // remain. For example, if types A, B, A are drawn, two groups are left. The result is
        // lazy, but it re-reads the same generated list, so PickRandom always sees the same
        // instances.
        var loadGroups = fakerLoadGroup.GenerateBetween(2, 6)
            .DistinctBy(load => load.Type);

        // Locations are drawn from 0 to 12. The weights are the chances of zero: 0.2 for the
        // strong-axis load, 0.8 for the weak-axis load and 0.9 for each moment, so most point
        // loads carry a strong-axis force only. Comments are empty with weight 0.8.
        var pointload = new Faker<PointLoad>()
            .RuleFor(item => item.Location, f => f.Random.Double(0, 12))
             .RuleFor(item => item.StrongAxisLoad, f => f.Random.Double(-100000, 10000).OrDefault(f, .2f, 0))
             .RuleFor(item => item.WeakAxisLoad, f => f.Random.Double(-100000, 10000).OrDefault(f, .8f, 0))
             .RuleFor(item => item.StrongAxisMoment, f => f.Random.Double(-100000, 10000).OrDefault(f, .9f, 0))
             .RuleFor(item => item.WeakAxisMoment, f => f.Random.Double(-100000, 10000).OrDefault(f, .9f, 0))
             .RuleFor(item => item.Comment, f => f.Lorem.Sentence().OrDefault(f, .8f, ""));

        // The normal load is zero with weight 0.2, and each eccentricity is zero with weight 0.8
        // and otherwise lies between -0.3 and 0.3.
        var normalPoinLoad = new Faker<NormalPointLoad>()
            .RuleFor(item => item.Location, f => f.Random.Double(0, 12))
            .RuleFor(item => item.NormalLoad, f => f.Random.Double(-100000, 10000).OrDefault(f, .2f, 0))
            .RuleFor(item => item.StrongAxisEccentricity, f => f.Random.Double(-0.3, 0.3).OrDefault(f, .8f, 0))
            .RuleFor(item => item.WeakAxisEccentricity, f => f.Random.Double(-0.3, 0.3).OrDefault(f, .8f, 0))
            .RuleFor(item => item.Comment, f => f.Lorem.Sentence().OrDefault(f, .8f, ""));

        // Bogus runs rules in the order they are declared, so End is set before Start reads
        // item.End. With weight 0.8, Start equals End, giving a constant value along the load.
        // Otherwise the two values are drawn independently.
        var distributedLoadValue = new Faker<DistributedLoadValue>()
            .RuleFor(item => item.End, (f, item) => f.Random.Double(-10000, 10000))
            .RuleFor(item => item.Start, (f, item) => f.Random.Double(-10000, 10000).OrDefault(f, .8f, item.End));

        // End is drawn first and Start is then taken from 0 up to End, so Start never exceeds End.
        // For example, End = 8.0 gives a Start between 0 and 8.0.
        var distributedLoadLocation = new Faker<DistributedLoadLocation>()
            .RuleFor(item => item.End, (f, item) => f.Random.Double(0, 12))
            .RuleFor(item => item.Start, (f, item) => f.Random.Double(0, item.End));

        // Each location and load value comes from a fresh Generate call, so no two distributed
        // loads share those objects. A weak-axis value is replaced by a new, empty
        // DistributedLoadValue with weight 0.8, a strong-axis value with weight 0.2.
        var distributedLoad = new Faker<DistributedLoad>()
            .RuleFor(item => item.Location, (f, item) => distributedLoadLocation.Generate())
            .RuleFor(item => item.DistributedNormalLoad, (f, item) => f.Random.Double(-10000, 10000).OrDefault(f, .5f, 0))
            .RuleFor(item => item.NormalloadStrongAxisEccentricity, (f, item) => f.Random.Double(-100, 100).OrDefault(f, .5f, 0))
            .RuleFor(item => item.NormalloadWeakAxisEccentricity, (f, item) => f.Random.Double(-100, 100).OrDefault(f, .5f, 0))
            .RuleFor(item => item.DistributedWeakAxisLoad, (f, item) => distributedLoadValue.Generate().OrDefault(f, .8f, new DistributedLoadValue()))
            .RuleFor(item => item.DistributedStrongAxisLoad, (f, item) => distributedLoadValue.Generate().OrDefault(f, .2f, new DistributedLoadValue()))
            .RuleFor(item => item.Comment, f => f.Lorem.Sentence().OrDefault(f, .8f, ""));

        // The name is a random word followed by a number from System.Random, which is not driven
        // by the Bogus randomizer. The parameterless lambdas run once per load case, so each case
        // gets its own zero to five point loads, zero to three normal point loads and zero to five
        // distributed loads.
        var loadcase = new Faker<LoadCase>()
            .RuleFor(item => item.Name, f => f.Random.Word() + new Random().Next(int.MaxValue).ToString())
            .RuleFor(item => item.LoadGroup, f => f.PickRandom(loadGroups))
            .RuleFor(item => item.PointLoads, () => new(pointload.GenerateBetween(0, 5)))
            .RuleFor(item => item.NormalPointLoads, () => new(normalPoinLoad.GenerateBetween(0, 3)))
            .RuleFor(item => item.DistributedLoads, () => new(distributedLoad.GenerateBetween(0, 5)))
            .RuleFor(item => item.IncludeSelfWeight, f => f.Random.Bool());

        // Two to six load cases are generated, and only the first of each name is kept, compared
        // without case. The collection is built inside CustomInstantiator, so each Generate call
        // gets new load cases.
        var fakerLoadcaseCollection = new Faker<LoadCaseCollection>()
            .CustomInstantiator(f => new(loadcase.GenerateBetween(2, 6).DistinctBy(load => load.Name.ToLower())));

        return fakerLoadcaseCollection;
    }

    /// <summary>
    /// The instantiator generates one object of each of the six column types and returns one of
    /// them at random, each with equal weight. The five it does not pick are thrown away.
    /// </summary>
    private Faker<ColumnProperties> GetColumnProperties()
    {
        var fakerColumn = new Faker<ColumnProperties>()
           .CustomInstantiator(f => f.PickRandom(new List<ColumnProperties>
           {
                GetSteelColumnProperties().Generate(),
                GetConcreteWallProperties().Generate(),
                GetRoundConcreteColumnProperties().Generate(),
                GetRectangularConcreteColumnProperties().Generate(),
                GetTimberColumnProperties().Generate(),
                GetRectangularConcreteBeamProperties().Generate()
           }));

        return fakerColumn;
    }

    /// <summary>
    /// The returned faker picks a section name from the steel service and a grade that is standard
    /// or custom.
    /// </summary>
    private Faker<SteelColumnProperties> GetSteelColumnProperties()
    {
        // Returns an existing instance from StandardSteelGrade.GetAll instead of building a new
        // one.
        var fakerstandardSteelGrade = new Faker<StandardSteelGrade>()
            .CustomInstantiator(f => f.PickRandom(StandardSteelGrade.GetAll()));

        // Yield stress is drawn from 2e8 to 4e8 and Young's modulus from 1e11 to 5e11.
        var fakerCustomSteelGrade = new Faker<CustomSteelGrade>()
            .RuleFor(item => item.YieldStress, f => f.Random.Double(2e8, 4e8))
            .RuleFor(item => item.YoungsModulus, f => f.Random.Double(1e11, 5e11));

        // Builds one standard grade and one custom grade and picks between them, so each kind has
        // an equal chance. The same pattern is used for timber grades, reinforcement, concrete
        // classes and support conditions.
        var fakerSteelGrade = new Faker<SteelGrade>()
            .CustomInstantiator(f =>
            {
                var options = new List<SteelGrade>();
                options.AddRange(fakerstandardSteelGrade.Generate(1));
                options.AddRange(fakerCustomSteelGrade.Generate(1));

                return f.PickRandom(options);
            });

        // The grade rule is a lambda, so each generated column gets its own grade.
        var faker = new Faker<SteelColumnProperties>()
            .RuleFor(item => item.SectionName, f => f.PickRandom(_steelService.SectionOptions.ToList()))
            .RuleFor(item => item.SteelGrade, () => fakerSteelGrade.Generate());
        return faker;
    }

    /// <summary>
    /// The returned faker picks one of three fixed section names and a grade that is standard or
    /// custom.
    /// </summary>
    private Faker<TimberColumnProperties> GetTimberColumnProperties()
    {
        var fakerstandardTimberGrade = new Faker<StandardTimberGrade>()
            .CustomInstantiator(f => f.PickRandom(StandardTimberGrade.GetAll()));

        // A custom timber type is either Glulam or SolidTimber, never any other TimberType. Each
        // strength, stiffness and density value is drawn from its own fixed range.
        var fakerCustomTimberGrade = new Faker<CustomTimberGrade>()
            .RuleFor(item => item.Type, f => f.PickRandom(new List<TimberType>() { TimberType.Glulam, TimberType.SolidTimber }))
            .RuleFor(item => item.CharacteristicBendingStrength, f => f.Random.Double(1.4e6, 1.4e8))
            .RuleFor(item => item.CharacteristicEdgeBendingStrengthLVL, f => f.Random.Double(1.4e6, 1.4e8))
            .RuleFor(item => item.CharacteristicFlatBendingStrengthLVL, f => f.Random.Double(1.4e6, 1.4e8))
            .RuleFor(item => item.CharacteristicShearStrength, f => f.Random.Double(3e5, 3e7))
            .RuleFor(item => item.CharacteristicEdgeShearStrengthLVL, f => f.Random.Double(3e5, 3e7))
            .RuleFor(item => item.CharacteristicFlatShearStrengthLVL, f => f.Random.Double(3e5, 3e7))
            .RuleFor(item => item.YoungsModulus, f => f.Random.Double(7e8, 7e10))
            .RuleFor(item => item.CharacteristicYoungsModulus, f => f.Random.Double(4.7e8, 4.7e10))
            .RuleFor(item => item.ShearModulus, f => f.Random.Double(4.4e7, 4.4e9))
            .RuleFor(item => item.MeanDensity, f => f.Random.Double(150, 500))
            .RuleFor(item => item.CharacteristicDensity, f => f.Random.Double(100, 400))
            .RuleFor(item => item.CharacteristicTensileStrength, f => f.Random.Double(100, 400))
            .RuleFor(item => item.CharacteristicCompressionStrength, f => f.Random.Double(100, 400));

        // Gives equal chances to a standard grade from StandardTimberGrade.GetAll and a custom
        // grade from the faker above.
        var fakerTimberGrade = new Faker<TimberGrade>()
            .CustomInstantiator(f =>
            {
                var options = new List<TimberGrade>();
                options.AddRange(fakerstandardTimberGrade.Generate(1));
                options.AddRange(fakerCustomTimberGrade.Generate(1));

                return f.PickRandom(options);
            });

        // Section names are fixed strings in width-by-depth form, such as "195x195".
        var faker = new Faker<TimberColumnProperties>()
            .RuleFor(item => item.SectionName, f => f.PickRandom(new List<string>() { "195x195", "145x145", "45x195" }))
            .RuleFor(item => item.TimberGrade, () => fakerTimberGrade.Generate());
        return faker;
    }

    /// <summary>
    /// Builds a faker for rectangular concrete columns: their size, cover, rebar diameters and
    /// counts, reinforcement material and concrete class.
    /// </summary>
    private Faker<RectangularConcreteColumnProperties> GetRectangularConcreteColumnProperties()
    {
        // PickRandom over a one-element array always returns that element, so the stirrups rule
        // comes down to OrNull, which gives null with weight 0.3. Each count of top/bottom and
        // side rebars is zero with weight 0.5 and otherwise from 1 to 3.
        var fakerRectangularConcreteColumnProperties = new Faker<RectangularConcreteColumnProperties>()
            .RuleFor(item => item.Stirrups, f => f.PickRandom(new[] { GetStirrups().Generate().OrNull(f, .3f) }))
            .RuleFor(item => item.LongitudinalReinforcement, () => GetReinforcement().Generate())
            .RuleFor(item => item.ConcreteStrengthClass, () => GetConcreteStrengthClass().Generate())
            .RuleFor(item => item.Depth, f => f.Random.Double(.2, 1.2))
            .RuleFor(item => item.Width, f => f.Random.Double(.3, .8))
            .RuleFor(item => item.Cover, f => f.Random.Double(0.01, 0.04))
            .RuleFor(item => item.CornerRebarDiameter, f => f.Random.Double(6, 30))
            .RuleFor(item => item.TopAndBottomRebarDiameter, f => f.Random.Double(6, 30))
            .RuleFor(item => item.SideRebarDiameter, f => f.Random.Double(6, 30))
            .RuleFor(item => item.NumberOfTopAndBottomRebars, f => f.Random.Int(1, 3).OrDefault(f, .5f, 0))
            .RuleFor(item => item.NumberOfSideRebars, f => f.Random.Int(1, 3).OrDefault(f, .5f, 0));

        return fakerRectangularConcreteColumnProperties;
    }

    /// <summary>
    /// Builds a faker for rectangular concrete beams, with separate top, bottom and side covers and
    /// layered top and bottom rebars.
    /// </summary>
    private Faker<RectangularConcreteBeamProperties> GetRectangularConcreteBeamProperties()
    {
        // Each layer has one to three bars, and its spacing is automatic with weight 0.8.
        var rebarLayer = new Faker<RebarLayer>()
            .RuleFor(item => item.NumberOfRebars, f => f.Random.Int(1, 3))
            .RuleFor(item => item.Diameter, f => f.Random.Double(6, 30))
            .RuleFor(item => item.DistanceFromEdge, f => f.Random.Double(0.01, 0.04))
            .RuleFor(item => item.AutoSpacing, f => f.Random.Bool(.8f));


        // Stirrups are null with weight 0.3, as in the column fakers. Top and bottom each get one
        // to three rebar layers from their own Generate call, wrapped in a
        // PropertyChangedCollection.
        var fakerRectangularConcreteBeamProperties = new Faker<RectangularConcreteBeamProperties>()
            .RuleFor(item => item.Stirrups, f => f.PickRandom(new[] { GetStirrups().Generate().OrNull(f, .3f) }))
            .RuleFor(item => item.LongitudinalReinforcement, () => GetReinforcement().Generate())
            .RuleFor(item => item.ConcreteStrengthClass, () => GetConcreteStrengthClass().Generate())
            .RuleFor(item => item.Depth, f => f.Random.Double(.2, 1.2))
            .RuleFor(item => item.Width, f => f.Random.Double(.3, .8))
            .RuleFor(item => item.CoverBottom, f => f.Random.Double(0.01, 0.04))
            .RuleFor(item => item.CoverTop, f => f.Random.Double(0.01, 0.04))
            .RuleFor(item => item.CoverSides, f => f.Random.Double(0.01, 0.04))
            .RuleFor(item => item.TopRebars, f => new PropertyChangedCollection<RebarLayer>(rebarLayer.GenerateBetween(1, 3)))
            .RuleFor(item => item.BottomRebars, f => new PropertyChangedCollection<RebarLayer>(rebarLayer.GenerateBetween(1, 3)))
            .RuleFor(item => item.FourLeggedStirrups, f => f.Random.Bool());


        return fakerRectangularConcreteBeamProperties;
    }


    /// <summary>
    /// The stirrup material comes from a new GetReinforcement faker for each stirrup, so it can be
    /// standard or custom. Spacing starts at 50d / 1000 = 0.05.
    /// </summary>
    private Faker<Stirrups> GetStirrups()
    {
        var fakerStirrups = new Faker<Stirrups>()
            .RuleFor(item => item.Material, f => GetReinforcement().Generate())
            .RuleFor(item => item.Spacing, f => f.Random.Double(50d / 1000, 400d / 1000))
            .RuleFor(item => item.Diameter, f => f.Random.Double(6d / 1000, 0));

        return fakerStirrups;
    }


    /// <summary>
    /// Gives equal chances to a standard reinforcement from StandardReinforcement.GetAll and a
    /// custom reinforcement. A custom one takes its Type from any ReinforcementType value.
    /// </summary>
    private Faker<Reinforcement> GetReinforcement()
    {
        var fakerStandardReinforcement = new Faker<StandardReinforcement>()
                .CustomInstantiator(f => f.PickRandom(StandardReinforcement.GetAll()));

        var fakerCustomReinforcement = new Faker<CustomReinforcement>()
            .RuleFor(item => item.YoungsModulus, f => f.Random.Double(5e7, 3e7))
            .RuleFor(item => item.YieldStrength, f => f.Random.Double(1e8, 9e8))
            .RuleFor(item => item.Type, f => f.PickRandom<ReinforcementType>());

        // Builds a new faker on every call, so each caller gets its own options and its own pick.
        var fakerReinforcement = new Faker<Reinforcement>()
            .CustomInstantiator(f =>
            {
                var options = new List<Reinforcement>();
                options.AddRange(fakerStandardReinforcement.Generate(1));
                options.AddRange(fakerCustomReinforcement.Generate(1));

                return f.PickRandom(options);
            });

        return fakerReinforcement;
    }

    /// <summary>
    /// Gives equal chances to a standard concrete class and a custom one.
    /// </summary>
    private Faker<ConcreteStrengthClass> GetConcreteStrengthClass()
    {
        // The instantiator wraps a name picked from StandardConcreteStrengthClasses in a new
        // object, and the AggregateSize rule then overwrites that object's aggregate size with a
        // value from 0.012 to 0.05. The rule is declared before the instantiator, but Bogus always
        // creates the object first.
        var fakerStandardConcreteStrengthClass = new Faker<StandardConcreteStrengthClass>()
            .RuleFor(item => item.AggregateSize, f => f.Random.Double(12d / 1000, 50d / 1000))
            .CustomInstantiator(f => new StandardConcreteStrengthClass(f.PickRandom(StandardConcreteStrengthClass.StanddardConcreteStrengthClasses)));

        // Compressive strength is drawn from 1.2e7 to 9.0e7, and cement class and aggregate type
        // from their full enums.
        var fakerCustomConcreteStrengthClass = new Faker<CustomConcreteStrengthClass>()
            .RuleFor(item => item.CompressiveStrength, f => f.Random.Double(1.2e7, 9.0e7))
            .RuleFor(item => item.CementClass, f => f.PickRandom<CementClass>())
            .RuleFor(item => item.AggregateType, f => f.PickRandom<ConcreteAggregate>())
            .RuleFor(item => item.AggregateSize, f => f.Random.Double(10d / 1000, 50d / 1000));

        var fakerConcreteStrengthClass = new Faker<ConcreteStrengthClass>()
            .CustomInstantiator(f =>
            {
                var options = new List<ConcreteStrengthClass>();
                options.AddRange(fakerStandardConcreteStrengthClass.Generate(1));
                options.AddRange(fakerCustomConcreteStrengthClass.Generate(1));

                return f.PickRandom(options);
            });
        return fakerConcreteStrengthClass;
    }

    /// <summary>
    /// Builds a faker for round concrete columns, with four to eight rebars and a diameter from 0.2
    /// to 1.2.
    /// </summary>
    private Faker<RoundConcreteColumnProperties> GetRoundConcreteColumnProperties()
    {
        // Stirrups are null with weight 0.3, like the rectangular variants; reinforcement and
        // concrete class come from fresh fakers for each column.
        var fakerRoundConcreteColumnProperties = new Faker<RoundConcreteColumnProperties>()
            .RuleFor(item => item.Stirrups, f => f.PickRandom(new[] { GetStirrups().Generate().OrNull(f, .3f) }))
            .RuleFor(item => item.LongitudinalReinforcement, () => GetReinforcement().Generate())
            .RuleFor(item => item.ConcreteStrengthClass, () => GetConcreteStrengthClass().Generate())
            .RuleFor(item => item.Diameter, f => f.Random.Double(.2, 1.2))
            .RuleFor(item => item.Cover, f => f.Random.Double(0.01, 0.04))
            .RuleFor(item => item.RebarDiameter, f => f.Random.Double(6, 30))
            .RuleFor(item => item.NumberRebars, f => f.Random.Int(4, 8));

        return fakerRoundConcreteColumnProperties;
    }

    /// <summary>
    /// Builds a faker for concrete walls: thickness, cover, reinforcement, concrete class and two
    /// rebar nets.
    /// </summary>
    private Faker<ConcreteWallProperties> GetConcreteWallProperties()
    {
        var rebarNet = new Faker<RebarNet>()
            .RuleFor(item => item.Spacing, f => f.Random.Double(0.05, 0))
            .RuleFor(item => item.DistanceFromEdge, f => f.Random.Double(0, 0.1))
            .RuleFor(item => item.Diameter, f => f.Random.Double(0.004, 0.012))
            .RuleFor(item => item.AutoSpacing, f => f.Random.Bool());


        // The primary net is always set, because PickRandom over one element returns it. The
        // secondary net goes through OrNull with its default weight of 0.5, so about half of all
        // walls have none.
        var fakerConcreteWallProperties = new Faker<ConcreteWallProperties>()
            .RuleFor(item => item.LongitudinalReinforcement, () => GetReinforcement().Generate())
            .RuleFor(item => item.ConcreteStrengthClass, () => GetConcreteStrengthClass().Generate())
            .RuleFor(item => item.Thickness, f => f.Random.Double(0.1, 0.5))
            .RuleFor(item => item.Cover, f => f.Random.Double(0.01, 0.04))
            .RuleFor(item => item.PrimaryRebarNet, f => f.PickRandom(new[] { rebarNet.Generate() }))
            .RuleFor(item => item.SecondaryRebarNet, f => f.PickRandom(new[] { rebarNet.Generate().OrNull(f) }));

        return fakerConcreteWallProperties;
    }
    /// <summary>
    /// Builds the faker for supports, whose six directions each take a simple or a spring
    /// condition.
    /// </summary>
    private Faker<Support> GetSupport()
    {
        // A simple condition wraps one random boolean, and a spring condition a stiffness from 1
        // to 10000.
        var simpleSupportCondition = new Faker<SupportCondition>()
            .CustomInstantiator(f => new SupportCondition(f.Random.Bool()));
        var springSupportCondition = new Faker<SpringSupportCondition>()
            .CustomInstantiator(f => new SpringSupportCondition(f.Random.Double(1, 10000)));

        // Every Generate call here creates one spring and one simple condition and returns either
        // with equal chance.
        var supportCondition = new Faker<SupportCondition>()
            .CustomInstantiator(f =>
            {
                var options = new List<SupportCondition>();
                options.AddRange(springSupportCondition.Generate(1));
                options.AddRange(simpleSupportCondition.Generate(1));

                return f.PickRandom(options);
            });


        // Each condition rule gets a value generated once while the faker is set up, so every
        // support from this faker shares the same six condition objects; only the location and
        // comment change per support. The comment is empty with weight 0.8.
        var fakerSupportCondition = new Faker<Support>()
            .RuleFor(item => item.Location, f => f.Random.Double(0, 12))
            .RuleFor(item => item.ElongationSupport, supportCondition.Generate())
            .RuleFor(item => item.WeakAxisDeflectionSupport, supportCondition.Generate())
            .RuleFor(item => item.StrongAxisDeflectionSupport, supportCondition.Generate())
            .RuleFor(item => item.WeakAxisRotationSupport, supportCondition.Generate())
            .RuleFor(item => item.StrongAxisRotationSupport, supportCondition.Generate())
            .RuleFor(item => item.TorsionSupport, supportCondition.Generate())
            .RuleFor(item => item.Comment, f => f.Lorem.Sentence().OrDefault(f, .8f, ""));


        return fakerSupportCondition;
    }


    /// <summary>
    /// Builds the faker for documentation settings: title, description, header texts, data points
    /// and display flags.
    /// </summary>
    private Faker<DocumentationSettings> GetDocumentationSettings()
    {
        var dataPoint = new Faker<DataPoint>()
           .RuleFor(item => item.Location, f => f.Random.Double(0, 1));

        // The title is a short Lorem sentence. The description and each header field are empty
        // with weight 0.5. Zero to five data points get locations from 0 to 1, and each Show flag
        // is true with weight 0.5.
        var fakerDocumentationSettings = new Faker<DocumentationSettings>()
            .RuleFor(item => item.DocumentTitle, f => f.Lorem.Sentence(2, 1))
            .RuleFor(item => item.Description, f => f.Lorem.Paragraph(1).OrDefault(f, .5f, ""))
            .RuleFor(item => item.DataPoints, f => new(dataPoint.GenerateBetween(0, 5)))
            .RuleFor(item => item.HeaderTopLeft, f => f.Random.Word().OrDefault(f, .5f, ""))
            .RuleFor(item => item.HeaderMiddleLeft, f => f.Random.Word().OrDefault(f, .5f, ""))
            .RuleFor(item => item.HeaderBottomLeft, f => f.Random.Word().OrDefault(f, .5f, ""))
            .RuleFor(item => item.HeaderTopCenter, f => f.Random.Word().OrDefault(f, .5f, ""))
            .RuleFor(item => item.HeaderMiddleCenter, f => f.Random.Word().OrDefault(f, .5f, ""))
            .RuleFor(item => item.HeaderBottomCenter, f => f.Random.Word().OrDefault(f, .5f, ""))
            .RuleFor(item => item.HeaderTopRight, f => f.Random.Word().OrDefault(f, .5f, ""))
            .RuleFor(item => item.HeaderBottomRight, f => f.Random.Word().OrDefault(f, .5f, ""))
            .RuleFor(item => item.HeaderBottomRight, f => f.Random.Word().OrDefault(f, .5f, ""))
            .RuleFor(item => item.ShowCaracteristicReactions, f => f.Random.Bool(.5f))
            .RuleFor(item => item.ShowDetailedLoadCombinationInfo, f => f.Random.Bool(.5f))
            .RuleFor(item => item.ShowCalculationDetailsULS, f => f.Random.Bool(.5f))
            .RuleFor(item => item.ShowCalculationDetailsSLS, f => f.Random.Bool(.5f))
            .RuleFor(item => item.ShowCalculationDetailsFire, f => f.Random.Bool(.5f));
        return fakerDocumentationSettings;
    }

    /// <summary>
    /// The combination faker is built from the model's own load cases, so every LoadCaseAndFactor
    /// refers to a case that is in the model.
    /// </summary>
    private Faker<LoadCombination> GetLoadCombination(IEnumerable<LoadCase> loadCases)
    {
        // Each combination gets one entry up to one per load case. For example, with four load
        // cases it gets one to four entries. Entries are picked independently, so the same load
        // case can appear more than once in one combination. The imperfection factor is drawn from
        // 100 to 600.
        var fakerLoadCombination = new Faker<LoadCombination>()
            .RuleFor(item => item.Name, f => f.Random.Word())
            .RuleFor(item => item.LoadCasesAndFactors, () => new(GetLoadCaseAndFactor(loadCases).GenerateBetween(1, loadCases.Count())))
            .RuleFor(item => item.Imperfection, f => f.Random.Enum<ImperfectionType>())
            .RuleFor(item => item.LoadDuration, f => f.Random.Enum<LoadDuration>())
            .RuleFor(item => item.ImperfectionFactor, f => f.Random.Double(100, 600));
        return fakerLoadCombination;
    }
    /// <summary>
    /// Pairs one load case picked at random from loadCases with a factor from 0.1 to 2.
    /// </summary>
    private Faker<LoadCaseAndFactor> GetLoadCaseAndFactor(IEnumerable<LoadCase> loadCases)
    {
        // PickRandom needs a non-empty sequence. This holds here because loadCases is the model's
        // own collection, which keeps at least the first of its two to six generated cases.
        var fakerLoadCaseAndFactor = new Faker<LoadCaseAndFactor>()
            .CustomInstantiator(f => new(f.PickRandom(loadCases), f.Random.Double(0.1, 2)));
        return fakerLoadCaseAndFactor;
    }

    /// <summary>
    /// Built the same way as the ULS faker and drawn from the same load cases, but with
    /// serviceability checks in place of imperfection settings.
    /// </summary>
    private Faker<SLSLoadCombination> GetSLSLoadCombination(IEnumerable<LoadCase> loadCases)
    {
        // The deflection check is on with weight 0.8, and its limit is drawn from 100 to 1200. The
        // crack width limit is drawn from 0.0001 to 0.004 and the relative stress limit from 0.5
        // to 1. The other checks are on with even odds.
        var fakerSLSLoadCombination = new Faker<SLSLoadCombination>()
            .RuleFor(item => item.Name, f => f.Random.Word())
            .RuleFor(item => item.LoadCasesAndFactors, () => new(GetLoadCaseAndFactor(loadCases).GenerateBetween(1, loadCases.Count())))
            .RuleFor(item => item.LoadDuration, f => f.Random.Enum<LoadDuration>())
            .RuleFor(item => item.DeflectionCheck, f => f.Random.Bool(.8f))
            .RuleFor(item => item.DeflectionLimit, f => f.Random.Double(100, 1200))
            .RuleFor(item => item.FinalDeflectionCheck, f => f.Random.Bool())
            .RuleFor(item => item.CrackWidthCheck, f => f.Random.Bool())
            .RuleFor(item => item.CrackWidthLimit, f => f.Random.Double(0.0001, 0.004))
            .RuleFor(item => item.RelativeStressCheck, f => f.Random.Bool())
            .RuleFor(item => item.RelativeStressLimit, f => f.Random.Double(0.5, 1));
        return fakerSLSLoadCombination;
    }
}
