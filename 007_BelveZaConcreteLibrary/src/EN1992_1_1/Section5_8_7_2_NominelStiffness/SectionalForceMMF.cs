/*
 * Holds an immutable pair of values, X and M, with value-based equality.
 */
namespace BelveZa.Concrete.Library.EN1992_1_1.Section5_8_7_2_NominelStiffness
{
	public sealed record SectionalForceMMF(double X, double M);
}
