/*
 * Imperfection axis choices for load combinations: None, StrongAxis or WeakAxis, valued 0 to 2.
 */
namespace DaldaVo.DataModels.LoadCombinations;
public enum ImperfectionType
{
    None,
    StrongAxis,
    WeakAxis,
}
