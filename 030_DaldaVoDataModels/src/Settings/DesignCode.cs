/*
 * Design code choices numbered from 1, so the default value 0 matches no member.
 */
namespace DaldaVo.DataModels.Settings;

public enum DesignCode
{
    Eurocode = 1,
    EurocodeDKNA = 2,
    EurocodeSSNA = 3,
}
