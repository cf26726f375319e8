/*
 * Load duration classes, valued from Permanent (0) to Instantaneous (4).
 */
namespace DaldaVo.DataModels.LoadGroups;
public enum LoadDuration
{
    Permanent,
    LongTerm,
    MediumTerm,
    ShortTerm,
    Instantaneous,
}
