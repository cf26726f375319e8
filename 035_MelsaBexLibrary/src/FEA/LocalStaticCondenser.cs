using MathNet.Numerics.LinearAlgebra;
using System;
using System.Linq;

namespace MelsaBex.Library.FEA;

/// <summary>
/// Schur-complement condenser for element-local stiffness matrices with DOF releases.
/// At element creation we partition each local matrix K into retained (R) and released
/// (E) sets and pre-factor K_ee^-1 * K_er. Then, for any per-load / per-stage local
/// matrix K_local (which may be geometric, thermal, or buckling) we can produce the
/// statically-condensed local matrix:
///
///     K_condensed_local = K_local_rr - K_local_re * B - B^T * K_local_er + B^T * K_local_ee * B,  with B = K_ee^-1 * K_er
///
/// The pre-factored matrix is element-constant, so a
/// single condenser instance suffices for every load case in a multi-stage analysis.
/// </summary>
internal class LocalStaticCondenser
{
	/// <summary>
	/// Index lists into the full local DOF order; retained and released together cover every index
	/// once.
	/// </summary>
	private readonly int[] _retainedPos;
	private readonly int[] _releasedPos;
	private readonly Matrix<double> _B; // K_ee^-1 * K_er
	private readonly DegreeOfFreedomCollection _localDofs;

	/// <summary>
	/// Returns null when nothing is released, so callers must treat null as "no condensation".
	/// </summary>
	internal static LocalStaticCondenser? Create(FEAMatrix elasticLocalStiffness)
	{
		var dofs = elasticLocalStiffness.DegreesOfFreedom.ToList();
		var retainedPos = dofs.Select((d, i) => (d, i)).Where(x => !x.d.Released).Select(x => x.i).ToArray();
		var releasedPos = dofs.Select((d, i) => (d, i)).Where(x => x.d.Released).Select(x => x.i).ToArray();

		if (releasedPos.Length == 0)
			return null;

		var K = elasticLocalStiffness.GetMatrix();
		var nR = retainedPos.Length;
		var nE = releasedPos.Length;

		var Ker = Matrix<double>.Build.Dense(nE, nR, (i, j) => K[releasedPos[i], retainedPos[j]]);
		var Kee = Matrix<double>.Build.Dense(nE, nE, (i, j) => K[releasedPos[i], releasedPos[j]]);

		Matrix<double> KeeInv;
		try
		{
			// MathNet may return a non-finite inverse instead of throwing for a near-singular
			// matrix, so this catch does not cover every mechanism.
			KeeInv = Kee.Inverse();
		}
		catch (Exception)
		{
			throw new InvalidOperationException(
				"Cannot condense element releases: the released DOF sub-matrix (K_rr) is singular. " +
				"Check for element mechanisms caused by incompatible releases."
			);
		}

		var B = KeeInv * Ker; // K_ee^-1 * K_er
		// B is built from the elastic matrix alone and is reused unchanged for the geometric or
		// other matrices passed to Condense.
		return new LocalStaticCondenser(retainedPos, releasedPos, B, elasticLocalStiffness.DegreesOfFreedom);
	}

	private LocalStaticCondenser(int[] retainedPos, int[] releasedPos, Matrix<double> B, DegreeOfFreedomCollection localDofs)
	{
		_retainedPos = retainedPos;
		_releasedPos = releasedPos;
		_B = B;
		_localDofs = localDofs;
	}

	/// <summary>
	/// Returns the full-size local matrix with the released rows/columns zeroed and the
	/// retained block reduced by the Schur-complement correction.
	/// </summary>
	internal FEAMatrix Condense(FEAMatrix localMatrix)
	{
		var M = localMatrix.GetMatrix();
		var n = _localDofs.Count;
		var nR = _retainedPos.Length;
		var nE = _releasedPos.Length;

		var Mrr = Matrix<double>.Build.Dense(nR, nR, (i, j) => M[_retainedPos[i], _retainedPos[j]]);
		var Mre = Matrix<double>.Build.Dense(nR, nE, (i, j) => M[_retainedPos[i], _releasedPos[j]]);
		var Mer = Matrix<double>.Build.Dense(nE, nR, (i, j) => M[_releasedPos[i], _retainedPos[j]]);
		var Mee = Matrix<double>.Build.Dense(nE, nE, (i, j) => M[_releasedPos[i], _releasedPos[j]]);
		// Tᵀ·M·T with T = [I; -B]: the released DOFs follow the elastic B, not the B of M itself.
		var reduced = Mrr - Mre * _B - _B.TransposeThisAndMultiply(Mer) + _B.TransposeThisAndMultiply(Mee * _B);

		// Released rows and columns stay zero, keeping the matrix full-size so it can be assembled
		// unchanged.
		var result = Matrix<double>.Build.Dense(n, n);
		for (var i = 0; i < nR; i++)
			for (var j = 0; j < nR; j++)
				result[_retainedPos[i], _retainedPos[j]] = reduced[i, j];

		// The input matrix's DOF order must equal the order used in Create, or the indices address
		// the wrong entries.
		return new FEAMatrix(result, localMatrix.DegreesOfFreedom);
	}

	/// <summary>
	/// Recovers the released-DOF local displacement field from the full retained-side
	/// solution. The full local displacement vector with retained values must already
	/// be set; only the released entries are computed here.
	/// </summary>
	internal Vector<double> RecoverReleasedDisplacements(Vector<double> fullLocalDisplacements)
	{
		var nR = _retainedPos.Length;
		var dR = Vector<double>.Build.Dense(nR, i => fullLocalDisplacements[_retainedPos[i]]);
		// From K_er·d_R + K_ee·d_E = 0, d_E = −B·d_R; loads acting on the released DOFs are not
		// included.
		return -(_B * dR);
	}

	internal void PlaceRecoveredDisplacements(Vector<double> fullLocalDisplacements, Vector<double> recoveredReleasedDisplacements)
	{
		for (var k = 0; k < _releasedPos.Length; k++)
			fullLocalDisplacements[_releasedPos[k]] = recoveredReleasedDisplacements[k];
	}

	/// <summary>
	/// Returns the condensed equivalent of a local load vector for this element, zero in
	/// the released positions.
	/// </summary>
	internal Vector<double> CondenseLoadVector(Vector<double> localLoadVector)
	{
		var n = _localDofs.Count;
		var nR = _retainedPos.Length;
		var nE = _releasedPos.Length;

		var fR = Vector<double>.Build.Dense(nR, i => localLoadVector[_retainedPos[i]]);
		var fE = Vector<double>.Build.Dense(nE, i => localLoadVector[_releasedPos[i]]);

		// f_new_R = f_R - B^T * f_E
		var reduced = fR - _B.TransposeThisAndMultiply(fE);

		var result = Vector<double>.Build.Dense(n);
		for (var i = 0; i < nR; i++)
			result[_retainedPos[i]] = reduced[i];

		return result;
	}
}
