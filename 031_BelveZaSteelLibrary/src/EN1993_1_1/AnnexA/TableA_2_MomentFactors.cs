/*
 * Derives the moment factors Cmy,0 and Cmz,0 from sampled internal forces along a member. Each
 * axis wrapper copies the positions, that axis's moment and the matching transverse deflection
 * into a SimpleSectionalForceCollection. It passes that collection to GetCmi_0 together with the
 * section's second moment of area, the elastic modulus, the axial force and that axis's critical
 * force.
 */
using BelveZa.Steel.Library.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Steel.Library.EN1993_1_1.AnnexA;
internal static class TableA_2_MomentFactors
{
    internal static double GetCmy_0(BeamSection beamSection, List<SectionalForce> sectionalForces, BeamParameters beamParameters)
    {
        double I = beamSection.Section.Iy;
        double E = beamSection.Material.E;
        var sectionalForcesCollection = new SimpleSectionalForceCollection();
        sectionalForces.ForEach(item => sectionalForcesCollection.Add(new SimpleSectionalForce(item.X, item.MyEd, item.UzEd)));
        // NEd is taken from beamSection's own sectional force, not from the sampled list.
        var Cmy_0 = GetCmi_0(E, I, beamSection.SectionalForce.NEd, beamParameters.Ncr_y, sectionalForcesCollection);
        return Cmy_0;
    }

    internal static double GetCmz_0(BeamSection beamSection, List<SectionalForce> sectionalForces, BeamParameters beamParameters)
    {
        double I = beamSection.Section.Iz;
        double E = beamSection.Material.E;
        var sectionalForcesCollection = new SimpleSectionalForceCollection();
        sectionalForces.ForEach(item => sectionalForcesCollection.Add(new SimpleSectionalForce(item.X, item.MzEd, item.UyEd)));
        var Cmy_0 = GetCmi_0(E, I, beamSection.SectionalForce.NEd, beamParameters.Ncr_z, sectionalForcesCollection);
        return Cmy_0;
    }

    internal static double GetCmi_0(double E, double I, double NEd, double Ncr_i, SimpleSectionalForceCollection sectionalForces)
    {
        // With no bending moment, the uniform-moment value with psi = 1 is used directly.
        if (sectionalForces.IsAllMomentZero())
        {
            return GetCmi_0Linear(1, NEd, Ncr_i);
        }
        else
        {
            double cmi0Linear, cmi0General;
            if (sectionalForces.IsMApproximatelyLinearDistribution())
            {
                var line = sectionalForces.CreateLinearApproximationFromPoints();
                if (line.HasValue)
                {
                    var psi_i = sectionalForces.GetPsiForLinearApproximation(line.Value.intercept, line.Value.slope);
                    cmi0Linear = GetCmi_0Linear(psi_i, NEd, Ncr_i);
                }
                else
                {
                    cmi0Linear = GetCmi_0General(E, I, NEd, Ncr_i, sectionalForces);
                }
            }
            else
            {
                cmi0Linear = GetCmi_0General(E, I, NEd, Ncr_i, sectionalForces);
            }

            // The psi = 1 value acts as a cap: whichever of the two results is smaller is
            // returned.
            cmi0General = GetCmi_0Linear(1, NEd, Ncr_i);

            return Math.Min(cmi0Linear, cmi0General);
        }
    }

    internal static double GetCmi_0General(double E, double I, double NEd, double Ncr_i, SimpleSectionalForceCollection sectionalForces)
    {
        var L = sectionalForces.GetLength();
        var U_Mmax = sectionalForces.Max(item => Math.Abs(item.U));
        // The largest absolute deflection and the largest absolute moment are found independently
        // over all points, so they may come from different positions.
        var Mmax = sectionalForces.Max(item => Math.Abs(item.M));
        //Cmi,0 singly-symmetric member subject to axial force and transverse distributed load
        var pi2 = Math.Pow(Math.PI, 2);
        var L2 = Math.Pow(L, 2);
        return 1 + (pi2 * E * I * Math.Abs(U_Mmax) / (L2 * Math.Abs(Mmax)) - 1) * Math.Abs(NEd) / Ncr_i;
    }

    internal static double GetCmi_0Linear(double psi_i, double NEd, double Ncr_i)
    {
        // Example: psi 1 and NEd 0 give 0.79 + 0.21 = 1.0, while psi −1 and NEd 0 give 0.58.
        return .79 + 0.21 * psi_i + 0.36 * (psi_i - 0.33) * Math.Abs(NEd) / Ncr_i;
    }
}
