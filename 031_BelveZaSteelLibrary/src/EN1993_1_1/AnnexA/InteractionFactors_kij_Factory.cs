/*
 * Computes the Annex A Method 2 interaction factors kyy, kyz, kzy and kzz for one beam section.
 * Each factor method works the same way. It reads the design forces stored on the section, builds
 * strong-axis, weak-axis and lateral-torsional buckling objects, and derives the moment factors
 * and auxiliary terms. It then passes them to TableA_1_InteractionFactors. The methods share no
 * state, so calling all four repeats the same work. Lambda0 comes from a critical moment for
 * uniform moment computed in this class, with the member length taken as the span of X over
 * sectionalForces.
 */
using BelveZa.Steel.Library.Enums;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_1_Buckling;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_2_LateralTorsionalBuckling;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_2_LateralTorsionalBuckling.Section6_3_2_2_ChiLT;
using BelveZa.Steel.Library.EN1993_1_1.Section6_3_Buckling.Section6_3_3_BendingAndAxialCompression;
using BelveZa.Steel.Library.Models;

namespace BelveZa.Steel.Library.EN1993_1_1.AnnexA;

/// <summary>
/// A class comprising all factors and methods required for calculating the interaction factors kyy, kyz, kzy, and kzz.
/// <br/>
/// The interaction factors are part of NDP (National Determined Parameter) according to §NA.2.5.2 (2).
/// <br/>
/// Please see:
/// <br/>
/// EN 1993-1-1:2005 Annex A (2) - Method 2: Interaction factors kij for interaction formulae (6.61) and (6.62);
/// <br/>
/// NA.2.5.2 (2) Clause A(2) can only be used if class 4 sections are not present.
/// </summary>
internal static class InteractionFactors_kij_Factory
{
    /// <summary>
    /// Method for calculating the interaction factor kyy for section NA.2.5.2 (2).
    /// </summary>
    internal static double GetKyy(BeamSection beamSection, List<SectionalForce> sectionalForces, BeamParameters beamParameters, double gammaM0, double gammaM1)
    {
        #region Get Values
        #region Get beam section values
        // Design forces come from the single section being checked, while the sectionalForces list
        // along the member feeds only the moment-distribution coefficients and the member length.
        double NEd = beamSection.SectionalForce.NEd;
        double MyEd = beamSection.SectionalForce.MyEd;
        double MzEd = beamSection.SectionalForce.MzEd;
        #endregion Get beam section values

        #region Get Reduction factors
        // Get Axial buckling reduction factor
        Section6_3_1 section6_3_1_y = Section6_3_1.CreateForStrongAxis(beamSection, beamParameters.Ncr_y, beamSection.Fy, gammaM1);
        // The weak-axis object is built even though kyy uses only Chi_y, because Lambda_z feeds
        // LambdaMax.
        Section6_3_1 section6_3_1_z = Section6_3_1.CreateForWeakAxis(beamSection, beamParameters.Ncr_z, beamSection.Fy, gammaM1);

        // Get Lateral torsional buckling reduction factor
        Section6_3_2 section6_3_2 = new(beamSection, gammaM1, beamParameters.Mcr);
        #endregion Get Reduction factors

        #region Get other Auxiliary terms
        // Get terms depending on section type
        double aLT = AuxiliaryTerms.Get_aLT(beamSection.Section.It, beamSection.Section.Iy);
        // Lambda0 is the lateral-torsional slenderness for uniform moment from GetLambda0, not
        // from beamParameters.Mcr, which Section6_3_2 uses for ChiLT.
        double Lambda0 = GetLambda0(beamSection, sectionalForces);

        // Get axial buckling slenderness
        double Lambda_y = section6_3_1_y.Eq_Lambda.Lambda;
        double Lambda_z = section6_3_1_z.Eq_Lambda.Lambda;

        // Get reduction factors
        double Chi_y = section6_3_1_y.Eq6_49_Chi.Chi;
        // ChiLT rests on beamParameters.Mcr, the member's own critical moment, so it differs from
        // the uniform-moment basis of Lambda0.
        double ChiLT = section6_3_2.ChiLT;

        // Get Section properties
        double NRk = Table6_7ForNRk_MRk_DeltaMEd.GetNRk(beamSection);
        // Both moment resistances are taken for Class1 whatever beamSection.Classification is, and
        // are divided by gammaM1 before entering bLT.
        double MyRk = Table6_7ForNRk_MRk_DeltaMEd.GetMyRk(CrossSectionClassification.Class1, beamSection) / gammaM1;
        // MzRk is needed here only for bLT, which weighs both bending directions.
        double MzRk = Table6_7ForNRk_MRk_DeltaMEd.GetMzRk(CrossSectionClassification.Class1, beamSection) / gammaM1;

        // Get moment coefficients
        // Method 2 can only be used if class 4 sections are not present
        // Cm0 factors are taken into account using method B or C

        // All In-Plane factors
        double Cmy_0 = TableA_2_MomentFactors.GetCmy_0(beamSection, sectionalForces, beamParameters);

        // All Out-of-Plane factors
        double C1 = MomentCoefficientC1.GetC1GeneralMethod(sectionalForces);

        // Gross and effective area and modulus are both passed, and GetEpsilonY picks between them
        // from the classification.
        double epsilon_y = AuxiliaryTerms.GetEpsilonY(
            beamSection.Classification,
            MyEd,
            NEd,
            beamSection.Section.A,
            beamSection.Aeff,
            beamSection.Section.Welmin_Y,
            beamSection.Weffmin_Y
        );

        // Cmy must be computed before CmLT, which takes it as its first argument.
        double Cmy = AuxiliaryTerms.GetCmy(
            Cmy_0,
            Lambda0,
            C1,
            NEd,
            beamParameters.Ncr_z,
            beamParameters.Ncr_TF,
            epsilon_y,
            aLT
        );

        // CmLT combines Cmy with the torsional critical force Ncr_T, which no other term in kyy
        // uses.
        double CmLT = AuxiliaryTerms.GetCmLT(
            Cmy,
            Lambda0,
            C1,
            NEd,
            beamParameters.Ncr_z,
            beamParameters.Ncr_TF,
            beamParameters.Ncr_T,
            aLT
        );

        // Get auxiliary terms
        double mu_y = AuxiliaryTerms.GetMu_Y(Chi_y, NEd, beamParameters.Ncr_y);
        // wy is formed from Wpl_Y and Welmin_Y, the same pair passed again to GetCyy below.
        double wy = AuxiliaryTerms.Get_wy(beamSection.Section.Wpl_Y, beamSection.Section.Welmin_Y);
        // gammaM0 enters kyy only through npl, which relates NEd to NRk.
        double npl = AuxiliaryTerms.Get_npl(NEd, NRk, gammaM0);
        // bLT is the one term that uses MzEd, so MzEd is read at the top of this method for it.
        double bLT = AuxiliaryTerms.Get_bLT(aLT, Lambda0, MyEd, ChiLT, MyRk, MzEd, MzRk);
        // LambdaMax draws on both axis slendernesses, so the result depends on weak-axis buckling
        // even for strong-axis bending.
        double LambdaMax = AuxiliaryTerms.GetLambdaMax(Lambda_y, Lambda_z);

        // Cyy comes last among the auxiliary terms because it needs wy, Cmy, LambdaMax, npl and
        // bLT.
        double Cyy = AuxiliaryTerms.GetCyy(
            wy,
            Cmy,
            LambdaMax,
            npl,
            bLT,
            beamSection.Section.Welmin_Y,
            beamSection.Section.Wpl_Y
        );
        #endregion Get other Auxiliary Terms

        // The classification is passed so that Get_kyy selects the class-dependent expression
        // itself.
        double kyy = TableA_1_InteractionFactors.Get_kyy(
            beamSection.Classification,
            Cmy,
            CmLT,
            Cyy,
            mu_y,
            NEd,
            beamParameters.Ncr_y
        );
        #endregion Get Values

        return kyy;
    }

    /// <summary>
    /// Method for calculating the interaction factor kyz for section NA.2.5.2 (2).
    /// </summary>
    internal static double GetKyz(BeamSection beamSection, List<SectionalForce> sectionalForces, BeamParameters beamParameters, double gammaM0, double gammaM1)
    {
        #region Get Values
        #region Get beam section values
        // MzEd is not read, because cLT, unlike bLT, uses only the strong-axis moment.
        double NEd = beamSection.SectionalForce.NEd;
        double MyEd = beamSection.SectionalForce.MyEd;
        #endregion Get beam section values

        #region Get Reduction factors
        // Get Axial buckling reduction factor
        Section6_3_1 section6_3_1_y = Section6_3_1.CreateForStrongAxis(beamSection, beamParameters.Ncr_y, beamSection.Fy, gammaM1);
        // lambda_z feeds both cLT and LambdaMax.
        Section6_3_1 section6_3_1_z = Section6_3_1.CreateForWeakAxis(beamSection, beamParameters.Ncr_z, beamSection.Fy, gammaM1);

        // Get Lateral torsional buckling reduction factor
        Section6_3_2 section6_3_2 = new(beamSection, gammaM1, beamParameters.Mcr);
        #endregion Get Reduction factors

        #region Get other Auxiliary terms
        // Get terms depending on section type
        double aLT = AuxiliaryTerms.Get_aLT(beamSection.Section.It, beamSection.Section.Iy);
        // Lambda0 is the same uniform-moment value as in the other factor methods.
        double Lambda0 = GetLambda0(beamSection, sectionalForces);

        // Get axial buckling slenderness
        double lambda_y = section6_3_1_y.Eq_Lambda.Lambda;
        double lambda_z = section6_3_1_z.Eq_Lambda.Lambda;

        // Get reduction factors
        double Chi_y = section6_3_1_y.Eq6_49_Chi.Chi;
        // ChiLT enters kyz only through cLT.
        double ChiLT = section6_3_2.ChiLT;

        // Get Section properties
        double NRk = Table6_7ForNRk_MRk_DeltaMEd.GetNRk(beamSection);
        // Only MyRk is needed, because cLT uses no weak-axis resistance.
        double MyRk = Table6_7ForNRk_MRk_DeltaMEd.GetMyRk(CrossSectionClassification.Class1, beamSection) / gammaM1;

        // Get moment coefficients
        // Method 2 can only be used if class 4 sections are not present
        // Cm0 factors are taken into account using method B or C

        // All In-Plane factors
        double Cmy_0 = TableA_2_MomentFactors.GetCmy_0(beamSection, sectionalForces, beamParameters);
        // Cmz_0 adds the weak-axis in-plane factor, which kyy does not need.
        double Cmz_0 = TableA_2_MomentFactors.GetCmz_0(beamSection, sectionalForces, beamParameters);

        // All Out-of-Plane factors
        double C1 = MomentCoefficientC1.GetC1GeneralMethod(sectionalForces);

        // epsilon_y is needed only to build Cmy below.
        double epsilon_y = AuxiliaryTerms.GetEpsilonY(
            beamSection.Classification,
            MyEd,
            NEd,
            beamSection.Section.A,
            beamSection.Aeff,
            beamSection.Section.Welmin_Y,
            beamSection.Weffmin_Y
        );

        // Cmy is computed although kyz is scaled by Cmz, because cLT takes Cmy.
        double Cmy = AuxiliaryTerms.GetCmy(
            Cmy_0,
            Lambda0,
            C1,
            NEd,
            beamParameters.Ncr_z,
            beamParameters.Ncr_TF,
            epsilon_y,
            aLT
        );

        // Cmz depends on Cmz_0 alone, with no lateral-torsional adjustment.
        double Cmz = AuxiliaryTerms.GetCmz(Cmz_0);

        // Get auxiliary terms
        double mu_y = AuxiliaryTerms.GetMu_Y(Chi_y, NEd, beamParameters.Ncr_y);
        double wy = AuxiliaryTerms.Get_wy(beamSection.Section.Wpl_Y, beamSection.Section.Welmin_Y);
        // Both wy and wz are needed, since Cyz and Get_kyz each take the pair.
        double wz = AuxiliaryTerms.Get_wz(beamSection.Section.Wpl_Z, beamSection.Section.Welmin_Z);
        // npl is the same as in GetKyy, since it depends only on NEd, NRk and gammaM0.
        double npl = AuxiliaryTerms.Get_npl(NEd, NRk, gammaM0);
        // cLT mixes Lambda0, lambda_z, Cmy and the strong-axis utilisation MyEd over ChiLT times
        // MyRk.
        double cLT = AuxiliaryTerms.Get_cLT(aLT, Lambda0, lambda_z, Cmy, MyEd, ChiLT, MyRk);
        double LambdaMax = AuxiliaryTerms.GetLambdaMax(lambda_y, lambda_z);

        // Cyz is built from the weak-axis moduli Welmin_Z and Wpl_Z.
        double Cyz = AuxiliaryTerms.GetCyz(
            Cmz,
            LambdaMax,
            npl,
            cLT,
            wy,
            wz,
            beamSection.Section.Welmin_Z,
            beamSection.Section.Wpl_Z
        );
        #endregion Get other Auxiliary Terms

        // Beside mu_y, Get_kyz takes Ncr_z, wy and wz, so it reads both axes.
        double kyz = TableA_1_InteractionFactors.Get_kyz(
            beamSection.Classification,
            Cmz,
            Cyz,
            mu_y,
            NEd,
            beamParameters.Ncr_z,
            wy,
            wz
        );
        #endregion Get Values

        return kyz;
    }

    /// <summary>
    /// Method for calculating the interaction factor kzy for section NA.2.5.2 (2).
    /// </summary>
    internal static double GetKzy(BeamSection beamSection, List<SectionalForce> sectionalForces, BeamParameters beamParameters, double gammaM0, double gammaM1)
    {
        #region Get Values
        #region Get beam section values
        // All three forces are read, because dLT uses both moments.
        double NEd = beamSection.SectionalForce.NEd;
        double MyEd = beamSection.SectionalForce.MyEd;
        double MzEd = beamSection.SectionalForce.MzEd;
        #endregion Get beam section values

        #region Get Reduction factors
        // Get Axial buckling reduction factor
        Section6_3_1 section6_3_1_y = Section6_3_1.CreateForStrongAxis(beamSection, beamParameters.Ncr_y, beamSection.Fy, gammaM1);
        // Chi_z comes from this weak-axis object, so kzy rests on weak-axis buckling.
        Section6_3_1 section6_3_1_z = Section6_3_1.CreateForWeakAxis(beamSection, beamParameters.Ncr_z, beamSection.Fy, gammaM1);

        // Get Lateral torsional buckling reduction factor
        Section6_3_2 section6_3_2 = new(beamSection, gammaM1, beamParameters.Mcr);
        #endregion Get Reduction factors

        #region Get other Auxiliary terms
        // Get terms depending on section type
        double aLT = AuxiliaryTerms.Get_aLT(beamSection.Section.It, beamSection.Section.Iy);
        double Lambda0 = GetLambda0(beamSection, sectionalForces);

        // Get axial buckling slenderness
        double Lambda_y = section6_3_1_y.Eq_Lambda.Lambda;
        double Lambda_z = section6_3_1_z.Eq_Lambda.Lambda;

        // Get reduction factors
        double Chi_z = section6_3_1_z.Eq6_49_Chi.Chi;
        // ChiLT enters kzy through dLT.
        double ChiLT = section6_3_2.ChiLT;

        // Get Section properties
        double NRk = Table6_7ForNRk_MRk_DeltaMEd.GetNRk(beamSection);
        // Both resistances are taken for Class1 and divided by gammaM1, as in GetKyy.
        double MyRk = Table6_7ForNRk_MRk_DeltaMEd.GetMyRk(CrossSectionClassification.Class1, beamSection) / gammaM1;
        double MzRk = Table6_7ForNRk_MRk_DeltaMEd.GetMzRk(CrossSectionClassification.Class1, beamSection) / gammaM1;

        // Get moment coefficients
        // Method 2 can only be used if class 4 sections are not present
        // Cm0 factors are taken into account using method B or C

        // All In-Plane factors
        double Cmy_0 = TableA_2_MomentFactors.GetCmy_0(beamSection, sectionalForces, beamParameters);
        // Cmz_0 is needed because dLT takes Cmz.
        double Cmz_0 = TableA_2_MomentFactors.GetCmz_0(beamSection, sectionalForces, beamParameters);

        // All Out-of-Plane factors
        double C1 = MomentCoefficientC1.GetC1GeneralMethod(sectionalForces);

        double epsilon_y = AuxiliaryTerms.GetEpsilonY(
            beamSection.Classification,
            MyEd,
            NEd,
            beamSection.Section.A,
            beamSection.Aeff,
            beamSection.Section.Welmin_Y,
            beamSection.Weffmin_Y
        );

        // Cmy is required by CmLT, dLT, Czy and Get_kzy, so it is computed before them.
        double Cmy = AuxiliaryTerms.GetCmy(
            Cmy_0,
            Lambda0,
            C1,
            NEd,
            beamParameters.Ncr_z,
            beamParameters.Ncr_TF,
            epsilon_y,
            aLT
        );

        // Cmz is used here only inside dLT.
        double Cmz = AuxiliaryTerms.GetCmz(Cmz_0);

        // CmLT uses the same inputs as in GetKyy and gives the same value for the same section.
        double CmLT = AuxiliaryTerms.GetCmLT(
            Cmy,
            Lambda0,
            C1,
            NEd,
            beamParameters.Ncr_z,
            beamParameters.Ncr_TF,
            beamParameters.Ncr_T,
            aLT
        );

        // Get auxiliary terms
        double mu_z = AuxiliaryTerms.GetMu_Z(Chi_z, NEd, beamParameters.Ncr_z);
        // wy and wz are both passed to Czy and Get_kzy.
        double wy = AuxiliaryTerms.Get_wy(beamSection.Section.Wpl_Y, beamSection.Section.Welmin_Y);
        double wz = AuxiliaryTerms.Get_wz(beamSection.Section.Wpl_Z, beamSection.Section.Welmin_Z);
        // npl again links NEd to NRk through gammaM0.
        double npl = AuxiliaryTerms.Get_npl(NEd, NRk, gammaM0);
        // dLT is the richest auxiliary term. It takes both moments, both resistances, Cmy, Cmz,
        // Lambda0 and Lambda_z.
        double dLT = AuxiliaryTerms.Get_dLT(aLT, Lambda0, Lambda_z, Cmy, Cmz, MyEd, MzEd, ChiLT, MyRk, MzRk);
        // LambdaMax combines both axis slendernesses, as in the other factor methods.
        double LambdaMax = AuxiliaryTerms.GetLambdaMax(Lambda_y, Lambda_z);

        // Czy uses the strong-axis moduli, since it scales strong-axis bending in the weak-axis
        // check.
        double Czy = AuxiliaryTerms.GetCzy(
            Cmy,
            LambdaMax,
            npl,
            dLT,
            wy,
            wz,
            beamSection.Section.Welmin_Y,
            beamSection.Section.Wpl_Y
        );
        #endregion Get other Auxiliary Terms

        // Get_kzy receives Ncr_y, while mu_z comes from Ncr_z.
        double kzy = TableA_1_InteractionFactors.Get_kzy(
            beamSection.Classification,
            Cmy,
            CmLT,
            Czy,
            mu_z,
            NEd,
            beamParameters.Ncr_y,
            wy,
            wz
        );
        #endregion Get Values

        return kzy;
    }

    /// <summary>
    /// Method for calculating the interaction factor kzz for section NA.2.5.2 (2).
    /// </summary>
    internal static double GetKzz(BeamSection beamSection, List<SectionalForce> sectionalForces, BeamParameters beamParameters, double gammaM0, double gammaM1)
    {
        #region Get Values
        #region Get beam section values
        // MzEd is not read, because eLT uses only the strong-axis moment.
        double NEd = beamSection.SectionalForce.NEd;
        double MyEd = beamSection.SectionalForce.MyEd;
        #endregion Get beam section values

        #region Get Reduction factors
        // Get Axial buckling reduction factor
        Section6_3_1 section6_3_1_y = Section6_3_1.CreateForStrongAxis(beamSection, beamParameters.Ncr_y, beamSection.Fy, gammaM1);
        // lambda_z and Chi_z both come from this weak-axis object.
        Section6_3_1 section6_3_1_z = Section6_3_1.CreateForWeakAxis(beamSection, beamParameters.Ncr_z, beamSection.Fy, gammaM1);

        // Get Lateral torsional buckling reduction factor
        Section6_3_2 section6_3_2 = new(beamSection, gammaM1, beamParameters.Mcr);
        #endregion Get Reduction factors

        #region Get other Auxiliary terms
        // Get terms depending on section type
        double aLT = AuxiliaryTerms.Get_aLT(beamSection.Section.It, beamSection.Section.Iy);
        // Lambda0 is the same uniform-moment value as in the other factor methods.
        double Lambda0 = GetLambda0(beamSection, sectionalForces);

        // Get axial buckling slenderness
        double lambda_y = section6_3_1_y.Eq_Lambda.Lambda;
        double lambda_z = section6_3_1_z.Eq_Lambda.Lambda;

        // Get reduction factors
        double Chi_z = section6_3_1_z.Eq6_49_Chi.Chi;
        // ChiLT enters kzz only through eLT.
        double ChiLT = section6_3_2.ChiLT;

        // Get Section properties
        double NRk = Table6_7ForNRk_MRk_DeltaMEd.GetNRk(beamSection);
        // Only MyRk is needed, for eLT.
        double MyRk = Table6_7ForNRk_MRk_DeltaMEd.GetMyRk(CrossSectionClassification.Class1, beamSection) / gammaM1;

        // Get moment coefficients
        // Method 2 can only be used if class 4 sections are not present
        // Cm0 factors are taken into account using method B or C

        // All In-Plane factors
        double Cmy_0 = TableA_2_MomentFactors.GetCmy_0(beamSection, sectionalForces, beamParameters);
        // Cmz_0 gives Cmz, which scales kzz.
        double Cmz_0 = TableA_2_MomentFactors.GetCmz_0(beamSection, sectionalForces, beamParameters);

        // All Out-of-Plane factors
        double C1 = MomentCoefficientC1.GetC1GeneralMethod(sectionalForces);

        // epsilon_y feeds Cmy, which in turn feeds eLT.
        double epsilon_y = AuxiliaryTerms.GetEpsilonY(
            beamSection.Classification,
            MyEd,
            NEd,
            beamSection.Section.A,
            beamSection.Aeff,
            beamSection.Section.Welmin_Y,
            beamSection.Weffmin_Y
        );

        // Cmy does not scale kzz directly; it is needed for eLT.
        double Cmy = AuxiliaryTerms.GetCmy(
            Cmy_0,
            Lambda0,
            C1,
            NEd,
            beamParameters.Ncr_z,
            beamParameters.Ncr_TF,
            epsilon_y,
            aLT
        );

        // Cmz is the moment factor applied in kzz.
        double Cmz = AuxiliaryTerms.GetCmz(Cmz_0);

        // Get auxiliary terms
        double mu_z = AuxiliaryTerms.GetMu_Z(Chi_z, NEd, beamParameters.Ncr_z);
        // wy is not needed, so only wz is formed.
        double wz = AuxiliaryTerms.Get_wz(beamSection.Section.Wpl_Z, beamSection.Section.Welmin_Z);
        // npl is the same as in the other factor methods.
        double npl = AuxiliaryTerms.Get_npl(NEd, NRk, gammaM0);
        // eLT takes the same arguments as cLT in GetKyz, so both share inputs.
        double eLT = AuxiliaryTerms.Get_eLT(aLT, Lambda0, lambda_z, Cmy, MyEd, ChiLT, MyRk);
        // LambdaMax still depends on both axes.
        double LambdaMax = AuxiliaryTerms.GetLambdaMax(lambda_y, lambda_z);

        // Czz needs wz, Cmz, LambdaMax, npl and eLT, so it comes last.
        double Czz = AuxiliaryTerms.GetCzz(
            wz,
            Cmz,
            LambdaMax,
            npl,
            eLT,
            beamSection.Section.Welmin_Z,
            beamSection.Section.Wpl_Z
        );
        #endregion Get other Auxiliary Terms

        // The final table call takes Cmz, Czz, mu_z and Ncr_z.
        double kzz = TableA_1_InteractionFactors.Get_kzz(
            beamSection.Classification,
            Cmz,
            Czz,
            mu_z,
            NEd,
            beamParameters.Ncr_z
        );
        #endregion Get Values

        return kzz;
    }

    /// <summary>
    /// The uniform-moment slenderness comes from Eq6_56 with the section modulus, Fy and the
    /// critical moment computed below.
    /// </summary>
    private static double GetLambda0(BeamSection beamSection, List<SectionalForce> sectionalForces)
    {
        // Wy is chosen by Table6_7ForNRk_MRk_DeltaMEd from the section, so it can differ from the
        // Class1 resistances used above.
        double Wy = Table6_7ForNRk_MRk_DeltaMEd.GetWy(beamSection);
        // The critical moment here ignores the actual moment shape; shape is handled separately
        // through C1.
        double Mcr = GetMcrForConstantMoment(beamSection, sectionalForces);
        Eq6_56_LambdaLT Eq6_56_LambdaLT = new(Wy, beamSection.Fy, Mcr);
        // This value is returned as Lambda0 to every factor method.
        return Eq6_56_LambdaLT.LambdaLT;
    }

    /// <summary>
    /// Computes Mcr = π/L·√(E·Iz·G·It·(1 + π²·E·Iw/(L²·G·It))). This is the elastic critical moment
    /// of a member under uniform moment. For example, with Iw = 0 and L = 5000, Mcr =
    /// 0.000628·√(E·Iz·G·It).
    /// </summary>
    private static double GetMcrForConstantMoment(BeamSection beamSection, List<SectionalForce> sectionalForces)
    {
        // L is the X span of the force list, so X units must match those of the stiffness
        // properties.
        double l = GetL(sectionalForces);
        double E = beamSection.Material.E;
        double G = beamSection.Material.G;
        double Iz = beamSection.Section.Iz;
        double It = beamSection.Section.It;
        double Iw = beamSection.Section.Iw;
        // A missing warping constant given as NaN is treated as zero, which leaves only the St
        // Venant term. A negative value is still rejected below.
        if (double.IsNaN(Iw)) Iw = 0;

        #region Verify inputs
        // A list whose points all share one X gives l = 0 and is rejected here. An empty list
        // throws earlier, inside GetL.
        if (double.IsNaN(l) || l <= 0) throw new ArgumentOutOfRangeException($"L is out of range - L = {l}", "L");
        if (double.IsNaN(E) || E <= 0) throw new ArgumentOutOfRangeException($"E is out of range - E = {E}", "E");
        if (double.IsNaN(G) || G <= 0) throw new ArgumentOutOfRangeException($"G is out of range - G = {G}", "G");
        if (double.IsNaN(Iz) || Iz <= 0) throw new ArgumentOutOfRangeException($"Iz is out of range - Iz = {Iz}", "Iz");
        if (double.IsNaN(It) || It <= 0) throw new ArgumentOutOfRangeException($"Iv is out of range - Iv = {It}", "Iv");
        // Iw = 0 is allowed, unlike the other properties, which must be strictly positive.
        if (Iw < 0) throw new ArgumentOutOfRangeException($"Iw is out of range - Iw = {Iw}", "Iw");
        #endregion Verify inputs

        // Because all inputs are checked as positive and Iw is not negative, the square root has a
        // positive argument.
        double Mcr = Math.PI / l * Math.Sqrt(E * Iz * G * It * (1 + E * Iw / (G * It) * Math.Pow(Math.PI / l, 2)));

        #region Verify output
        // Only NaN is rejected here; the value itself is not range-checked.
        if (double.IsNaN(Mcr)) throw new ArgumentOutOfRangeException($"Mcr is out of range - Mcr = {Mcr}", "Mcr");
        #endregion Verify output

        return Mcr;
    }

    /// <summary>
    /// Member length is the difference between the largest and smallest X. It does not depend on
    /// list order, and duplicate X values do not change it.
    /// </summary>
    private static double GetL(List<SectionalForce> sectionalForces)
    {
        // LINQ Min and Max throw InvalidOperationException on an empty list, so at least one point
        // is required.
        double xmin = sectionalForces.Min(item => item.X);
        double xmax = sectionalForces.Max(item => item.X);
        return xmax - xmin;
    }
}
