/*
 * Cement classes S, N and R, numbered 0 to 2 by position.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Concrete
{
    internal enum CementClass
    {
        ClassS,
        ClassN,
        ClassR,
    }
}
