/*
 * Cement classes numbered implicitly from 0 in declaration order.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V10.Concrete
{
    internal enum CementClass
    {
        ClassS,
        ClassN,
        ClassR,
    }
}
