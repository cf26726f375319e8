/*
 * Buckling method choices for concrete; explicit values keep GeneralMethod at 0, the default.
 */
namespace DaldaVo.DataModels.Concrete
{
    public enum ConcreteBucklingMethod
    {
        GeneralMethod = 0,
        GeneralMethodManual = 1,
    }
}
