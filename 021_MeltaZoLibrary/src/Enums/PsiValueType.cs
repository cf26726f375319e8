/*
 * Selects which psi factor GetPsiFactor returns; Unknown makes it throw.
 */
namespace MeltaZo.Library.Enums
{
    public enum PsiValueType
    {
        Unknown,
        Psi0,
        Psi1,
        Psi2
    }
}
