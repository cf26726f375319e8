namespace DaldaVo.DataModels.DeprecatedDataModels.V2.Models.LoadCombinations;

using DaldaVo.DataModels.DeprecatedDataModels.V2.Models.Loads;

/// <summary>
/// A load case in a combination with its factor. LoadCase refers to a case held in the model's load cases.
/// </summary>
internal class LoadCaseAndFactor : IPropertyChanged
{
    public event EventHandler<EventArgs>? PropertiesChangedEvent;

    public LoadCase LoadCase { get; set; } = new();

    public double Factor { get; set; }

    /// <summary>
    /// The case's point loads scaled by Factor, as new objects; the case itself is not changed.
    /// </summary>
    public IReadOnlyList<PointLoad> GetPointLoads()
    {
        return LoadCase.PointLoads.Select(load => new PointLoad
        {
            Comment = load.Comment,
            Location = load.Location,
            NormalLoad = load.NormalLoad * Factor,
            StrongAxisLoad = load.StrongAxisLoad * Factor,
            StrongAxisMoment = load.StrongAxisMoment * Factor,
            WeakAxisLoad = load.WeakAxisLoad * Factor,
            WeakAxisMoment = load.WeakAxisMoment * Factor
        }).ToList().AsReadOnly();
    }

    /// <summary>
    /// The case's distributed loads scaled by Factor, as new objects.
    /// </summary>
    public IReadOnlyList<DistributedLoad> GetDistributedLoads()
    {
        return LoadCase.DistributedLoads.Select(load => new DistributedLoad
        {
            Comment = load.Comment,
            Location = new DistributedLoadLocation { Start = load.Location.Start, End = load.Location.End },
            DistributedNormalLoad = load.DistributedNormalLoad * Factor,
            DistributedStrongAxisLoad = new DistributedLoadValue { Start = load.DistributedStrongAxisLoad.Start * Factor, End = load.DistributedStrongAxisLoad.End * Factor },
            DistributedWeakAxisLoad = new DistributedLoadValue { Start = load.DistributedWeakAxisLoad.Start * Factor, End = load.DistributedWeakAxisLoad.End * Factor }
        }).ToList().AsReadOnly();
    }
}
