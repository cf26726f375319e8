/*
 * Support condition: free, fixed or spring; Free is the default value.
 */
namespace DaldaVo.Solver.Enums
{
    public enum SupportConditionType
    {
        Free,
        Fixed,
        Spring
    }
}
