/*
 * Identifies the two elastic moduli a material parameter can refer to.
 */
namespace MiviZo.Steel.CrossSectionPropertiesCalculator.Enums;

internal enum MaterialParameter
{
    YoungsModulus = 0,
    ShearModulus = 1,
}
