/*
 * Contract for loads that supply a geometric stiffness matrix, callable only within this assembly.
 */
using MelsaBex.Library.FEA;

namespace MelsaBex.Library.Models.Loads
{
	public interface IDestabilizingLoad
	{
		internal FEAMatrix GetGeometricStiffnessMatrix();

	}
}
