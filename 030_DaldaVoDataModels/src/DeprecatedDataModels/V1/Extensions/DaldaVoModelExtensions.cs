/*
 * Builds a new V2 DaldaVo model from a V1 model by walking the V1 object graph and creating a
 * matching V2 object for each part. Every overload is an extension method named ToV2, and C# picks
 * the right one from the V1 type of the receiver. Collections are rebuilt by creating an empty V2
 * collection and adding converted items in source order. Load cases are converted before the load
 * combinations, and combinations then point at those same V2 load case objects, found by name.
 * Enum and subtype mappings throw System.Exception for any value they do not list.
 */
using System.Collections.Generic;
using System.Linq;

namespace DaldaVo.DataModels.DeprecatedDataModels.V1.Extensions
{
    /// <summary>
    /// Holds the V1-to-V2 conversion overloads. Only the model-level ToV2 is internal; the rest are
    /// private helpers reached through it.
    /// </summary>
    internal static class DaldaVoModelExtensions
    {
        /// <summary>
        /// Entry point for migrating a V1 model. Object initializer assignments run in written
        /// order, but the load cases are still converted into a local first so all three
        /// combination lists resolve against the instances stored in LoadCases.
        /// </summary>
        internal static V2.Models.DaldaVoModel ToV2(this V1.Models.DaldaVoModel model)
        {
            // Converted once and shared. Converting again for each combination list would create
            // separate LoadCase objects, and combinations would no longer refer to the model's own
            // load cases.
            var loadCases = model.LoadCases.ToV2();

            return new V2.Models.DaldaVoModel()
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
                SLSLoadCombinations = model.SLSLoadCombinations.ToV2(loadCases)
            };
        }

        /// <summary>
        /// The design code goes into the V2 constructor, and the three partial factors are renamed
        /// with a Steel prefix. Any other V2 properties keep whatever the constructor sets.
        /// </summary>
        private static V2.Models.Settings.DesignSettings ToV2(this V1.Models.Settings.DesignSettings designSettings)
        {
            return new V2.Models.Settings.DesignSettings(designSettings.DesignCode.ToV2())
            {
                SteelGammaM0 = designSettings.GammaM0,
                SteelGammaM1 = designSettings.GammaM1,
                SteelGammaMFi = designSettings.GammaMFi
            };
        }

        private static V2.Enums.DesignCode ToV2(this V1.Enums.DesignCode designCode)
        {
            // Only Eurocode and EurocodeDKNA are mapped. Any other value, including an integer
            // cast to the enum, throws, and the whole model conversion stops.
            if (designCode == V1.Enums.DesignCode.Eurocode)
                return V2.Enums.DesignCode.Eurocode;
            else if (designCode == V1.Enums.DesignCode.EurocodeDKNA)
                return V2.Enums.DesignCode.EurocodeDKNA;

            else throw new System.Exception("Unable to convert design code to V2");
        }

        /// <summary>
        /// Header texts, image and flags are assigned one to one. Only DataPoints needs its own
        /// conversion because its element type differs between versions.
        /// </summary>
        private static V2.Models.Settings.DocumentationSettings ToV2(this V1.Models.Settings.DocumentationSettings documentationSettings)
        {
            return new V2.Models.Settings.DocumentationSettings()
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
        }

        private static V2.Models.PropertyChangedCollection<V2.Models.Settings.DataPoint> ToV2(this V1.Models.PropertyChangedCollection<V1.Models.Settings.DataPoint> dataPoints)
        {
            // A null-free, possibly empty source gives a new collection of the same length and
            // order. An empty V1 list gives an empty V2 list.
            V2.Models.PropertyChangedCollection<V2.Models.Settings.DataPoint> ret = new V2.Models.PropertyChangedCollection<V2.Models.Settings.DataPoint>();

            foreach (var item in dataPoints)
            {
                ret.Add(item.ToV2());
            }

            return ret;
        }

        private static V2.Models.Settings.DataPoint ToV2(this V1.Models.Settings.DataPoint dataPoint)
        {
            // Location is the one V1 value carried over, passed through the V2 constructor.
            return new V2.Models.Settings.DataPoint(dataPoint.Location);
        }

        /// <summary>
        /// The two restraint flags copy directly, while the load attack point and weak-axis
        /// restraint go through their enum mappings below.
        /// </summary>
        private static V2.Models.Settings.BucklingSettings ToV2(this V1.Models.Settings.BucklingSettings bucklingSettings)
        {
            return new V2.Models.Settings.BucklingSettings()
            {
                StrongAxisRestrained = bucklingSettings.StrongAxisRestrained,
                TwistRestrained = bucklingSettings.TwistRestrained,
                LoadAttackPoint = bucklingSettings.LoadAttackPoint.ToV2(),
                WeakAxisRestrained = bucklingSettings.WeakAxisRestrained.ToV2(),
            };
        }

        private static V2.Enums.WeakAxisRestraint ToV2(this V1.Enums.WeakAxisRestraint weakAxisRestraint)
        {
            // Maps the four named V1 restraints to the V2 members of the same name. The discard
            // arm throws for any value outside those four.
            return weakAxisRestraint switch
            {
                V1.Enums.WeakAxisRestraint.Free => V2.Enums.WeakAxisRestraint.Free,
                V1.Enums.WeakAxisRestraint.Restraint => V2.Enums.WeakAxisRestraint.Restraint,
                V1.Enums.WeakAxisRestraint.TopRestraint => V2.Enums.WeakAxisRestraint.TopRestraint,
                V1.Enums.WeakAxisRestraint.BottomRestraint => V2.Enums.WeakAxisRestraint.BottomRestraint,
                _ => throw new System.Exception("Unable to convert weak axis restrant to V2 Model")
            };
        }

        private static V2.Enums.LoadAttackPoint ToV2(this V1.Enums.LoadAttackPoint loadAttackPoint)
        {
            // Top, Middle and Bottom map by name, and anything else throws.
            return loadAttackPoint switch
            {
                V1.Enums.LoadAttackPoint.Top => V2.Enums.LoadAttackPoint.Top,
                V1.Enums.LoadAttackPoint.Middle => V2.Enums.LoadAttackPoint.Middle,
                V1.Enums.LoadAttackPoint.Bottom => V2.Enums.LoadAttackPoint.Bottom,
                _ => throw new System.Exception("Unable to convert load attack point to V2 Model")
            };
        }

        /// <summary>
        /// Exposure flags, fire time and temperature are copied as they are. Only the calculation
        /// method enum is translated.
        /// </summary>
        private static V2.Models.Settings.FireSettings ToV2(this V1.Models.Settings.FireSettings fireSettings)
        {
            return new V2.Models.Settings.FireSettings()
            {
                BottomFireExposed = fireSettings.BottomFireExposed,
                FireTime = fireSettings.FireTime,
                LeftSideFireExposed = fireSettings.LeftSideFireExposed,
                RightSideFireExposed = fireSettings.RightSideFireExposed,
                SteelFireCalculationMethod = fireSettings.SteelFireCalculationMethod.ToV2(),
                SteelFireTemperature = fireSettings.SteelFireTemperature,
                TopFireExposed = fireSettings.TopFireExposed
            };
        }

        private static V2.Enums.SteelFireCalculationMethod ToV2(this V1.Enums.SteelFireCalculationMethod steelFireCalculationMethod)
        {
            // Handles the two V1 methods, FireTime and FireTemperature, and throws on any other
            // value.
            return steelFireCalculationMethod switch
            {
                V1.Enums.SteelFireCalculationMethod.FireTime => V2.Enums.SteelFireCalculationMethod.FireTime,
                V1.Enums.SteelFireCalculationMethod.FireTemperature => V2.Enums.SteelFireCalculationMethod.FireTemperature,
                _ => throw new System.Exception("Unable to convert steel fire calculation method to V2 Model")
            };
        }

        private static V2.Models.BeamProperties.BeamProperties ToV2(this V1.Models.BeamProperties.BeamProperties beamProperties)
        {
            // Dispatches on the runtime type. A SteelBeamProperties instance is converted; any
            // other subclass throws. A null reference matches no type pattern, falls to the
            // discard arm and also throws.
            return beamProperties switch
            {
                V1.Models.BeamProperties.SteelBeamProperties steelBeamProperties => steelBeamProperties.ToV2(),
                _ => throw new System.Exception("Unable to convert beam properties to V2"),
            };
        }

        /// <summary>
        /// Carries over the section name and converts the steel grade, which may be custom or
        /// standard.
        /// </summary>
        private static V2.Models.BeamProperties.SteelBeamProperties ToV2(this V1.Models.BeamProperties.SteelBeamProperties steelBeamProperties)
        {
            return new V2.Models.BeamProperties.SteelBeamProperties()
            {
                SectionName = steelBeamProperties.SectionName,
                SteelGrade = steelBeamProperties.SteelGrade.ToV2()
            };
        }

        private static V2.Models.Materials.SteelGrade ToV2(this V1.Models.Materials.SteelGrade steelGrade)
        {
            // Picks the conversion by runtime subtype, CustomSteelGrade or StandardSteelGrade. A
            // null grade or any other subtype reaches the discard arm and throws.
            return steelGrade switch
            {
                V1.Models.Materials.CustomSteelGrade customSteelGrade => customSteelGrade.ToV2(),
                V1.Models.Materials.StandardSteelGrade standardSteelGrade => standardSteelGrade.ToV2(),
                _ => throw new System.Exception("Unable to convert steel grade to V2")
            };
        }

        /// <summary>
        /// A custom grade is defined by its two numbers, so yield stress and Young's modulus are
        /// copied and no lookup is needed.
        /// </summary>
        private static V2.Models.Materials.CustomSteelGrade ToV2(this V1.Models.Materials.CustomSteelGrade customSteelGrade)
        {
            return new V2.Models.Materials.CustomSteelGrade()
            {
                YieldStress = customSteelGrade.YieldStress,
                YoungsModulus = customSteelGrade.YoungsModulus
            };
        }
        /// <summary>
        /// Compares the input with the type's == operator against six predefined V1 grades, S235
        /// through S460, and returns the V2 grade of the same name. If the input equals none of
        /// them, it throws with no fallback.
        /// </summary>
        private static V2.Models.Materials.StandardSteelGrade ToV2(this V1.Models.Materials.StandardSteelGrade standardSteelGrade)
        {
            if (standardSteelGrade == V1.Models.Materials.StandardSteelGrade.S235)
                return V2.Models.Materials.StandardSteelGrade.S235;
            else if (standardSteelGrade == V1.Models.Materials.StandardSteelGrade.S275)
                return V2.Models.Materials.StandardSteelGrade.S275;
            else if (standardSteelGrade == V1.Models.Materials.StandardSteelGrade.S355)
                return V2.Models.Materials.StandardSteelGrade.S355;
            else if (standardSteelGrade == V1.Models.Materials.StandardSteelGrade.S420)
                return V2.Models.Materials.StandardSteelGrade.S420;
            else if (standardSteelGrade == V1.Models.Materials.StandardSteelGrade.S450)
                return V2.Models.Materials.StandardSteelGrade.S450;
            else if (standardSteelGrade == V1.Models.Materials.StandardSteelGrade.S460)
                return V2.Models.Materials.StandardSteelGrade.S460;

            else throw new System.Exception("Unable to convert standard steel grade");
        }

        /// <summary>
        /// Rebuilds the support list in the same order. Each support is converted on its own with
        /// no cross-references.
        /// </summary>
        private static V2.Models.Supports.SupportCollection ToV2(this V1.Models.Supports.SupportCollection supports)
        {
            V2.Models.Supports.SupportCollection ret = new V2.Models.Supports.SupportCollection();

            foreach (var item in supports)
            {
                ret.Add(item.ToV2());
            }

            return ret;
        }

        /// <summary>
        /// All six degrees of freedom go through the SupportCondition overload separately, so a
        /// spring on one axis and fixed on another are both kept.
        /// </summary>
        private static V2.Models.Supports.Support ToV2(this V1.Models.Supports.Support support)
        {
            return new V2.Models.Supports.Support()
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
        }

        private static V2.Models.Supports.SupportCondition ToV2(this V1.Models.Supports.SupportCondition supportCondition)
        {
            // Spring conditions keep their stiffness. Every other condition becomes a plain V2
            // condition whose flag is true only when Type is Fixed. For example, a V1 condition
            // with Type Free becomes new SupportCondition(false). A null condition reaches the
            // discard arm, and reading Type on it throws NullReferenceException.
            return supportCondition switch
            {
                V1.Models.Supports.SpringSupportCondition springSupportCondition => springSupportCondition.ToV2(),
                _ => new V2.Models.Supports.SupportCondition(supportCondition.Type == V1.Enums.SupportConditionType.Fixed),
            };
        }

        private static V2.Models.Supports.SpringSupportCondition ToV2(this V1.Models.Supports.SpringSupportCondition springSupportCondition)
        {
            // Only the spring stiffness is passed on, through the V2 constructor.
            return new V2.Models.Supports.SpringSupportCondition(springSupportCondition.SpringStiffness);
        }

        /// <summary>
        /// Keeps source order. Combination lookups later take the first case with a matching name,
        /// so with duplicate names the earliest one in this list is the one they reference.
        /// </summary>
        private static V2.Models.Loads.LoadCaseCollection ToV2(this V1.Models.Loads.LoadCaseCollection loadCases)
        {
            V2.Models.Loads.LoadCaseCollection ret = new V2.Models.Loads.LoadCaseCollection();

            foreach (var loadCase in loadCases)
            {
                ret.Add(loadCase.ToV2());
            }

            return ret;
        }

        /// <summary>
        /// Name and the self-weight flag copy directly, while both load lists are rebuilt.
        /// </summary>
        private static V2.Models.Loads.LoadCase ToV2(this V1.Models.Loads.LoadCase loadCase)
        {
            return new V2.Models.Loads.LoadCase()
            {
                Name = loadCase.Name,
                IncludeSelfWeight = loadCase.IncludeSelfWeight,
                DistributedLoads = loadCase.DistributedLoads.ToV2(),
                PointLoads = loadCase.PointLoads.ToV2()
            };
        }

        /// <summary>
        /// Same rebuild pattern as the other collections: a new list holding converted point loads
        /// in source order.
        /// </summary>
        private static V2.Models.PropertyChangedCollection<V2.Models.Loads.PointLoad> ToV2(this V1.Models.PropertyChangedCollection<V1.Models.Loads.PointLoad> pointLoads)
        {
            V2.Models.PropertyChangedCollection<V2.Models.Loads.PointLoad> ret = new V2.Models.PropertyChangedCollection<V2.Models.Loads.PointLoad>();

            foreach (var pointLoad in pointLoads)
            {
                ret.Add(pointLoad.ToV2());
            }

            return ret;
        }

        private static V2.Models.Loads.PointLoad ToV2(this V1.Models.Loads.PointLoad pointLoad)
        {
            // A point load copies its location, axial force, two transverse forces and two moments
            // unchanged.
            return new V2.Models.Loads.PointLoad()
            {
                Comment = pointLoad.Comment,
                Location = pointLoad.Location,
                NormalLoad = pointLoad.NormalLoad,
                StrongAxisLoad = pointLoad.StrongAxisLoad,
                StrongAxisMoment = pointLoad.StrongAxisMoment,
                WeakAxisLoad = pointLoad.WeakAxisLoad,
                WeakAxisMoment = pointLoad.WeakAxisMoment
            };
        }

        /// <summary>
        /// Rebuilds distributed loads one by one in source order.
        /// </summary>
        private static V2.Models.PropertyChangedCollection<V2.Models.Loads.DistributedLoad> ToV2(this V1.Models.PropertyChangedCollection<V1.Models.Loads.DistributedLoad> distributedLoads)
        {
            V2.Models.PropertyChangedCollection<V2.Models.Loads.DistributedLoad> ret = new V2.Models.PropertyChangedCollection<V2.Models.Loads.DistributedLoad>();

            foreach (var distributedLoad in distributedLoads)
            {
                ret.Add(distributedLoad.ToV2());
            }

            return ret;
        }

        /// <summary>
        /// The normal load is assigned as it is, but the two transverse load values and the
        /// location have version-specific types and are converted through the helpers below.
        /// </summary>
        private static V2.Models.Loads.DistributedLoad ToV2(this V1.Models.Loads.DistributedLoad distributedLoad)
        {
            return new V2.Models.Loads.DistributedLoad()
            {
                Comment = distributedLoad.Comment,
                DistributedNormalLoad = distributedLoad.DistributedNormalLoad,
                DistributedStrongAxisLoad = distributedLoad.DistributedStrongAxisLoad.ToV2(),
                DistributedWeakAxisLoad = distributedLoad.DistributedWeakAxisLoad.ToV2(),
                Location = distributedLoad.Location.ToV2()
            };
        }

        /// <summary>
        /// Copies the start and end intensities into a new V2 value object.
        /// </summary>
        private static V2.Models.Loads.DistributedLoadValue ToV2(this V1.Models.Loads.DistributedLoadValue distributedLoadValue)
        {
            return new V2.Models.Loads.DistributedLoadValue()
            {
                End = distributedLoadValue.End,
                Start = distributedLoadValue.Start
            };
        }

        /// <summary>
        /// Copies the start and end positions into a new V2 location object. The parameter name is
        /// reused from the value overload, but the type here is DistributedLoadLocation.
        /// </summary>
        private static V2.Models.Loads.DistributedLoadLocation ToV2(this V1.Models.Loads.DistributedLoadLocation distributedLoadValue)
        {
            return new V2.Models.Loads.DistributedLoadLocation()
            {
                End = distributedLoadValue.End,
                Start = distributedLoadValue.Start
            };
        }

        /// <summary>
        /// Used for both ULS and fire combinations. The already converted load cases are passed
        /// down so each factor can be linked to an existing V2 case.
        /// </summary>
        private static V2.Models.PropertyChangedCollection<V2.Models.LoadCombinations.LoadCombination> ToV2(this V1.Models.PropertyChangedCollection<V1.Models.LoadCombinations.LoadCombination> loadCombinations, IEnumerable<V2.Models.Loads.LoadCase> loadCases)
        {
            V2.Models.PropertyChangedCollection<V2.Models.LoadCombinations.LoadCombination> ret = new V2.Models.PropertyChangedCollection<V2.Models.LoadCombinations.LoadCombination>();

            foreach (var loadCombination in loadCombinations)
            {
                ret.Add(loadCombination.ToV2(loadCases));
            }

            return ret;
        }

        /// <summary>
        /// A combination is its name plus its factored load cases. The shared loadCases list is
        /// forwarded so no new load cases are created here.
        /// </summary>
        private static V2.Models.LoadCombinations.LoadCombination ToV2(this V1.Models.LoadCombinations.LoadCombination loadCombination, IEnumerable<V2.Models.Loads.LoadCase> loadCases)
        {
            return new V2.Models.LoadCombinations.LoadCombination()
            {
                Name = loadCombination.Name,
                LoadCasesAndFactors = loadCombination.LoadCasesAndFactors.ToV2(loadCases)
            };
        }

        /// <summary>
        /// Converts each factor entry in order, forwarding the same load case list.
        /// </summary>
        private static V2.Models.PropertyChangedCollection<V2.Models.LoadCombinations.LoadCaseAndFactor> ToV2(this V1.Models.PropertyChangedCollection<V1.Models.LoadCombinations.LoadCaseAndFactor> loadCaseAndFactors, IEnumerable<V2.Models.Loads.LoadCase> loadCases)
        {
            V2.Models.PropertyChangedCollection<V2.Models.LoadCombinations.LoadCaseAndFactor> ret = new V2.Models.PropertyChangedCollection<V2.Models.LoadCombinations.LoadCaseAndFactor>();

            foreach (var loadCaseAndFactor in loadCaseAndFactors)
            {
                ret.Add(loadCaseAndFactor.ToV2(loadCases));
            }

            return ret;
        }

        private static V2.Models.LoadCombinations.LoadCaseAndFactor ToV2(this V1.Models.LoadCombinations.LoadCaseAndFactor loadCaseAndFactor, IEnumerable<V2.Models.Loads.LoadCase> loadCases)
        {
            // Finds the V2 load case by exact, case-sensitive name match, and First returns the
            // earliest match. For example, a V1 entry referencing "Dead" with V2 cases [Dead,
            // Live] links to the first object, which is the same one held in the model's
            // LoadCases. If no name matches, First throws InvalidOperationException. A null V1
            // LoadCase throws NullReferenceException.
            V2.Models.Loads.LoadCase referenceLoadCase = loadCases.First(item => item.Name == loadCaseAndFactor.LoadCase.Name);

            return new V2.Models.LoadCombinations.LoadCaseAndFactor()
            {
                Factor = loadCaseAndFactor.Factor,
                LoadCase = referenceLoadCase
            };
        }

        /// <summary>
        /// Builds the SLS list in the same way as the other combination lists, but keeps the
        /// SLSLoadCombination type so the deflection fields survive.
        /// </summary>
        private static V2.Models.PropertyChangedCollection<V2.Models.LoadCombinations.SLSLoadCombination> ToV2(this V1.Models.PropertyChangedCollection<V1.Models.LoadCombinations.SLSLoadCombination> loadCombinations, IEnumerable<V2.Models.Loads.LoadCase> loadCases)
        {
            V2.Models.PropertyChangedCollection<V2.Models.LoadCombinations.SLSLoadCombination> ret = new V2.Models.PropertyChangedCollection<V2.Models.LoadCombinations.SLSLoadCombination>();

            foreach (var loadCombination in loadCombinations)
            {
                ret.Add(loadCombination.ToV2(loadCases));
            }

            return ret;
        }

        private static V2.Models.LoadCombinations.SLSLoadCombination ToV2(this V1.Models.LoadCombinations.SLSLoadCombination loadCombination, IEnumerable<V2.Models.Loads.LoadCase> loadCases)
        {
            // Like a plain combination, with the deflection check flag and limit copied unchanged
            // as well.
            return new V2.Models.LoadCombinations.SLSLoadCombination()
            {
                Name = loadCombination.Name,
                LoadCasesAndFactors = loadCombination.LoadCasesAndFactors.ToV2(loadCases),
                DeflectionCheck = loadCombination.DeflectionCheck,
                DeflectionLimit = loadCombination.DeflectionLimit
            };
        }
    }
}
