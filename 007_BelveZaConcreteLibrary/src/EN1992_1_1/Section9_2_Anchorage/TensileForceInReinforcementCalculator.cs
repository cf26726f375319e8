/*
 * Works out the tensile force the longitudinal reinforcement must carry at one beam section from
 * bending, shear and torsion. The constructor does all the work. It takes absolute section forces,
 * gets the lever arm z from the bending calculator and picks one of two shear rules depending on
 * whether the section has shear reinforcement. It then adds twice the torsion force from
 * Eq_AnchorageForceFromTorsion and clamps the sum at zero in EndAnchorageForce.
 */
using MathNet.Numerics.LinearAlgebra;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Settings;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section9_2_Anchorage;
/// <summary>
/// Calculates tensile force on flexural, shear and torsional reinforcement.
/// </summary>
public class TensileForceInReinforcementCalculator
{
    /// <summary>
    /// Constructor to calculate tensile force
    /// </summary>
    /// <param name="beamSection">Beam section to evaluate the reinforcement forces.</param>
    /// <param name="designFactors">The concrete strenght reduction given in the NA</param>
    internal TensileForceInReinforcementCalculator(BeamSection beamSection, IConcreteDesignFactors designFactors)
    {
        BeamSection = beamSection;
        ConcreteSection = BeamSection.ConcreteSection;

        // Absolute values make the result independent of the sign of each force.
        VEd = Math.Abs(BeamSection.SectionalForce.VzEd);
        MEd = Math.Abs(BeamSection.SectionalForce.MyEd);
        TEd = Math.Abs(BeamSection.SectionalForce.MxEd);
        MEdMax = Math.Abs(beamSection.MyEdMax);

        DesignFactors = designFactors;
        GammaC = designFactors.GammaC;
        GammaS = designFactors.GammaS;
        AlphaCC = designFactors.AlphaCC;

        CotTheta = BeamSection.CotTheta;

        #region Global cocrete value
        var concreteSectionCalculator = BeamSection.ConcreteSection.ConcreteSectionCalculatorService.GetConcreteSectionCalculatorMyBending(GammaC, GammaS, BeamSection.SectionalForce.NEd, BeamSection.SectionalForce.MyEd, BeamSection.SectionalForce.MyEdValueType, AlphaCC);
        // z is taken for this section's NEd and MyEd, and every term below reuses it.
        z = concreteSectionCalculator.GetForces().Z;
        #endregion

        // With shear reinforcement, bending plus ΔFtd is capped by GetNaShearBending. Na_Shear is
        // then NaN and plays no part in Na.
        if (BeamSection.ConcreteSection.IsShearReinforced())
        {
            Eq6_18_AdditionalTensileForce = new Eq6_18_AdditionalTensileForce(VEd, CotTheta);
            Na_Shear = double.NaN;
            Na_ShearBending = GetNaShearBending();
            Eq_AnchorageForceFromTorsion = new Eq_AnchorageForceFromTorsion(BeamSection, CotTheta);
            Na_Torsion = Eq_AnchorageForceFromTorsion.Na_Torsion;
            Na = Na_ShearBending + (2 * Na_Torsion);

        }
        else
        {
            // Without shear reinforcement, al = z·cotθ/2, so F_E = VEd·cotθ/2. For example, MEd
            // 100, z 0.5, VEd 80 and cotθ 2 give al 0.5, F_E 80 and Na 200 + 80 = 280 before
            // torsion.
            Eq9_2_Al = new Eq9_2_al(z, CotTheta);
            Eq9_3_FE = new Eq9_3_FE(VEd, Eq9_2_Al.al, z);
            Na_Shear = Eq9_3_FE.F_E;
            Eq_AnchorageForceFromTorsion = new Eq_AnchorageForceFromTorsion(BeamSection, CotTheta);
            Na_Torsion = Eq_AnchorageForceFromTorsion.Na_Torsion;
            Na = (MEd / z) + Na_Shear + (2 * Na_Torsion);
        }
        // Negative sums become 0, and this is the value TensileForceValue reads.
        EndAnchorageForce = Math.Max(Na, 0);
    }
    public BeamSection BeamSection { get; }
    public IConcreteSection ConcreteSection { get; }


    public double VEd { get; }
    public double MEd { get; }
    public double TEd { get; }
    public double MEdMax { get; }

    public IConcreteDesignFactors DesignFactors { get; }
    public double GammaC { get; }
    public double GammaS { get; }
    public double AlphaCC { get; }
    public double CotTheta { get; }
    public double z { get; }

    public double Na_Shear { get; }
    public double Na_Torsion { get; }
    public double Na { get; }
    public double Na_ShearBending { get; }
    public double EndAnchorageForce { get; }
    public Eq6_18_AdditionalTensileForce Eq6_18_AdditionalTensileForce { get; }
    public Eq9_2_al Eq9_2_Al { get; }
    public Eq9_3_FE Eq9_3_FE { get; }
    public Eq_AnchorageForceFromTorsion Eq_AnchorageForceFromTorsion { get; }

    /// <summary>
    /// Calculates Na_ShearBending
    /// </summary>
    /// <returns></returns>
    public double GetNaShearBending()
    {

        // Reads Eq6_18_AdditionalTensileForce, which is only set for shear-reinforced sections.
        // For example, 200 + ΔFtd 60 = 260, capped by MEdMax/z 240, gives 240.
        double beta = (MEd / z) + Eq6_18_AdditionalTensileForce.DeltaF_td;
        double MEdMassimal = MEdMax / z;

        return Math.Min(beta, MEdMassimal);
    }
}
