/*
 * Builds one fixed sample model: a rectangular reinforced concrete section on two supports 4.1
 * apart, with a single load case of distributed loads, point loads and eccentric normal point
 * loads. The constructor calls GetModel once and stores the result in Model, so each instance
 * holds its own model. Distributed loads go through three helpers that divide positions by 1000
 * and multiply forces by 1000, while point loads are written directly at their final values.
 */
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Models.Enums;
using DaldaVo.Library.Models.LoadCases;
using DaldaVo.Library.Models.Loads;
using DaldaVo.Library.Models.Materials.Concrete;
using DaldaVo.Library.Models.Supports;

namespace DaldaVo.Library.SampleData;

public class CRH_VX102_1
{
    public CRH_VX102_1()
    {
        Model = GetModel();
    }

    public DaldaVoModel Model { get; }

    private DaldaVoModel GetModel()
    {
        DaldaVoModel daldaVoModel = new DaldaVoModel(DesignCode.EurocodeDKNA);

        // Five bars of diameter 0.012 sit at the top and five at the bottom, so the reinforcement
        // is symmetric top to bottom.
        RectangularConcreteBeamProperties concreteBeamProperties = new RectangularConcreteBeamProperties
        {
            Depth = 0.41,
            Width = 1.09,
            TopRebars = new PropertyChangedCollection<RebarLayer>
            {
                new RebarLayer
                {
                    Diameter = 0.012,
                    NumberOfRebars = 5
                },
            },
            BottomRebars = new PropertyChangedCollection<RebarLayer>
            {
                new RebarLayer
                {
                    Diameter = 0.012,
                    NumberOfRebars = 5
                },
            },
            ConcreteStrengthClass = new StandardConcreteStrengthClass("C35"),
            Stirrups = new Stirrups
            {
                Diameter = 0.008,
                Spacing = 0.15
            },
            CoverBottom = 0.025,
            CoverSides = 0.025,
            CoverTop = 0.025
        };

        daldaVoModel.ColumnProperties = concreteBeamProperties;

        // Only this support at 0 sets ElongationSupport. Both supports restrain deflection about
        // both axes and restrain torsion.
        daldaVoModel.Supports.Add(new Support()
        {
            Location = 0d,
            ElongationSupport = new SupportCondition(true),
            StrongAxisDeflectionSupport = new SupportCondition(true),
            WeakAxisDeflectionSupport = new SupportCondition(true),
            TorsionSupport = new SupportCondition(true)
        });

        // 4.1 matches the end position 4100 / 1000 produced by the load helpers, so the
        // distributed loads span the whole distance between the supports.
        daldaVoModel.Supports.Add(new Support()
        {
            Location = 4.1d,
            StrongAxisDeflectionSupport = new SupportCondition(true),
            WeakAxisDeflectionSupport = new SupportCondition(true),
            TorsionSupport = new SupportCondition(true)
        });

        // Exactly one load case is added here, so every LoadCases.First() call below refers to it.
        // Adding another case before this one would send all the loads to that case instead.
        daldaVoModel.LoadCases.Add(new LoadCase());

        // The segments overlap and several share a start point, and each stays a separate load.
        // Example: GetNormal(0d, 360, -625, 0.545) becomes a normal load of -625000 from 0 to
        // 0.36, with the eccentricity 0.545 left unscaled.
        daldaVoModel.LoadCases.First().DistributedLoads = new PropertyChangedCollection<DistributedLoad>
        {
            GetWeakAxis(0d, 63.67, 358),
            GetStrongAxis(0d, 4100, 1.28),
            GetNormal(0d, 360, -625, 0.545),
            GetNormal(0d, 315.4, -23.8, -0.545),
            GetWeakAxis(251.73, 360, -200),
            GetNormal(315.4, 4100, -31.7, -0.545),
            GetNormal(360, 3132, 1.16, 0.545),
            GetWeakAxis(3132, 3474, 582),
            GetNormal(3132, 4100, -54, 0.545),
            GetWeakAxis(3733.6, 4100, -244),
        };

        // These values are not passed through the helpers, so they are not multiplied by 1000. For
        // example, -98100 here would be a force of -98.1 in helper input.
        daldaVoModel.LoadCases.First().PointLoads = new PropertyChangedCollection<PointLoad>
        {
            new PointLoad
            {
                Location = 0,
                WeakAxisLoad = -98100
            },
            new PointLoad
            {
                Location = 4.1,
                WeakAxisLoad = -48500
            }
        };

        // Several normal point loads share location 0, 2.05 or 4.1 but have different
        // eccentricities. They are kept as separate entries rather than one summed force.
        daldaVoModel.LoadCases.First().NormalPointLoads = new PropertyChangedCollection<NormalPointLoad>
        {
            new NormalPointLoad
            {
                Location = 0,
                NormalLoad = -159000,
                WeakAxisEccentricity = -0.491,
            },
            new NormalPointLoad
            {
                Location = 0,
                NormalLoad = -1694000,
                WeakAxisEccentricity = 0.04,
            },
            new NormalPointLoad
            {
                Location = 2.05,
                NormalLoad = 5170,
                StrongAxisEccentricity = 0.026,
                WeakAxisEccentricity = 0.264
            },
            new NormalPointLoad
            {
                Location = 2.05,
                NormalLoad = 4860,
                StrongAxisEccentricity = 0.026,
                WeakAxisEccentricity = -0.281
            },
            new NormalPointLoad
            {
                Location = 4.1,
                NormalLoad = 24600,
                StrongAxisEccentricity = 0.026,
                WeakAxisEccentricity = -0d
            },
            new NormalPointLoad
            {
                Location = 4.1,
                NormalLoad = 41100,
                StrongAxisEccentricity = 0.026,
                WeakAxisEccentricity = 0.424
            },
            new NormalPointLoad
            {
                Location = 4.1,
                NormalLoad = 59400,
                StrongAxisEccentricity = 0.026,
                WeakAxisEccentricity = 0.495
            },
            new NormalPointLoad
            {
                Location = 4.1,
                NormalLoad = 2120000,
                StrongAxisEccentricity = 0.026,
                WeakAxisEccentricity = -0.017
            }
        };

        return daldaVoModel;
    }

    /// <summary>
    /// Builds a uniform strong-axis load, with equal start and end values. Example:
    /// GetStrongAxis(0d, 4100, 1.28) spans 0 to 4.1 with 1280 at both ends.
    /// </summary>
    private DistributedLoad GetStrongAxis(double x1, double x2, double force)
    {
        return new DistributedLoad
        {
            Location = new DistributedLoadLocation
            {
                Start = x1 / 1000,
                End = x2 / 1000
            },
            DistributedStrongAxisLoad = new DistributedLoadValue
            {
                Start = force * 1000,
                End = force * 1000
            }
        };
    }

    /// <summary>
    /// Uses the same conversion as GetStrongAxis but fills DistributedWeakAxisLoad. Example:
    /// GetWeakAxis(251.73, 360, -200) spans 0.25173 to 0.36 with -200000 at both ends.
    /// </summary>
    private DistributedLoad GetWeakAxis(double x1, double x2, double force)
    {
        return new DistributedLoad
        {
            Location = new DistributedLoadLocation
            {
                Start = x1 / 1000,
                End = x2 / 1000
            },
            DistributedWeakAxisLoad = new DistributedLoadValue
            {
                Start = force * 1000,
                End = force * 1000
            }
        };
    }

    /// <summary>
    /// The eccentricity e is passed through as given and is not divided by 1000 like the positions.
    /// If it is omitted, the eccentricity is 0.
    /// </summary>
    private DistributedLoad GetNormal(double x1, double x2, double force, double e = 0)
    {
        return new DistributedLoad
        {
            Location = new DistributedLoadLocation
            {
                Start = x1 / 1000,
                End = x2 / 1000
            },
            DistributedNormalLoad = force * 1000,
            NormalloadWeakAxisEccentricity = e
        };

    }

}
