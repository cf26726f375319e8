/*
 * Helpers over piecewise VEd curve polynomials: one gathers every x where a piece reaches VEd = 0,
 * the other evaluates each piece whose x range contains a given x.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MathNet.Numerics;

namespace BelveZa.Concrete.Library.Services.V2Calculation
{
    static class VEdCurvePolynomialsExtensions
    {
        internal static List<double> GetXValuesAtVEd0(this IEnumerable<VEdCurvePolynomial> VEdCurvePolynomials)
        {
            var values = new List<double>();
            values.AddRange(VEdCurvePolynomials.Where(item => item.GetXValueAtVEd0() != null).Select(item => item.GetXValueAtVEd0()!.Value));
            return values;
        }

        internal static List<double> GetVEdValuesAtX(this IEnumerable<VEdCurvePolynomial> VEdCurvePolynomials, double X)
        {
            // Bounds are compared at 6 decimals, so an x on the joint of two pieces yields two
            // values.
            var usedPolynomials = VEdCurvePolynomials.Where(item => Math.Round(item.X1, 6) <= Math.Round(X, 6) && Math.Round(item.X2, 6) >= Math.Round(X, 6));
            return usedPolynomials.Select(item => item.GetVEdAtX(X)).ToList();
        }
    }
}
