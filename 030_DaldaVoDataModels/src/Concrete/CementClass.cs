/*
 * Cement classes with explicit values 0 to 2, so reordering the members keeps each stored number.
 */
namespace DaldaVo.DataModels.Concrete
{
    public enum CementClass
    {
        ClassS = 0,
        ClassN = 1,
        ClassR = 2,
    }
}
