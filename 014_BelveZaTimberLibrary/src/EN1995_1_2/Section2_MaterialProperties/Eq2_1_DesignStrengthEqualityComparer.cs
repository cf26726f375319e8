/*
 * Treats two Eq2_1_DesignStrength results as equal when their fdfi value, LaTeX equation text and
 * characteristic strength description all match.
 */
namespace BelveZa.Timber.Library.EN1995_1_2.Section2_MaterialProperties;

public class Eq2_1_DesignStrengthEqualityComparer : IEqualityComparer<Eq2_1_DesignStrength>
{
    public bool Equals(Eq2_1_DesignStrength? x, Eq2_1_DesignStrength? y)
    {
        return x.fdfi == y.fdfi && x.EquationLatexString == y.EquationLatexString && x.CharacteristicStrengthDescription == y.CharacteristicStrengthDescription;
    }

    public int GetHashCode(Eq2_1_DesignStrength obj)
    {
        // XORs the hashes of the same three members Equals compares, so instances that Equals
        // accepts get equal hash codes.
        return obj.fdfi.GetHashCode() ^ obj.EquationLatexString.GetHashCode() ^ obj.CharacteristicStrengthDescription.GetHashCode();
    }
}
