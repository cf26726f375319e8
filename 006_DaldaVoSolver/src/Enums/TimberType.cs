/*
 * Distinguishes solid timber from glulam as the two timber kinds.
 */
namespace DaldaVo.Solver.Enums;
public enum TimberType
{
    SolidTimber,
    Glulam,
}
