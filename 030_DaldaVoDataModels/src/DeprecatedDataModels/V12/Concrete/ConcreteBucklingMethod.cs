/*
 * Buckling methods implicitly numbered: GeneralMethod 0, GeneralMethodManual 1.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V12.Concrete
{
    internal enum ConcreteBucklingMethod
    {
        GeneralMethod,
        GeneralMethodManual,
    }
}
