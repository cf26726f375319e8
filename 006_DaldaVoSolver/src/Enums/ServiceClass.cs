/*
 * Service classes 1 to 3 are stored as values 0 to 2.
 */
namespace DaldaVo.Solver.Enums
{
    public enum ServiceClass
    {
        ServiceClass1,
        ServiceClass2,
        ServiceClass3
    }
}
