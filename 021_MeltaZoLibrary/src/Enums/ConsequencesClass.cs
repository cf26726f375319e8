/*
 * Consequence classes looked up by TableB_3_KFIFactor; Unknown has no entry there.
 */
namespace MeltaZo.Library.Enums
{
    public enum ConsequencesClass
    {
        Unknown,
        CC1,
        CC2,
        CC3
    }
}
