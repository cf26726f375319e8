/*
 * Groups a named set of point, uniform and stringer loads; any list may be null, and the
 * converters treat null as empty.
 */
namespace CyveVik.Tool.Wall.DataModels;

public class LoadCombination
{
    public string? Name { get; set; }
    public List<PointLoad>? PointLoads { get; set; }
    public List<UniformLoad>? UniformLoads { get; set; }
    public List<StringerFxLoad>? StringerFxLoads { get; set; }
    public List<StringerFyLoad>? StringerFyLoads { get; set; }
}
