/*
 * Base for the single-axis stirrup-resistance shear check of EN 1992-1-1 6.2.3. The constructor
 * gathers fyk and spacing s from the concrete section, Asw from the subclass and z from a section
 * calculator. It builds Eq6_8_VRds from these with GammaS and CotTheta to get VRd_s, then rates
 * VEd against it. The subclass fixes the axis through the VEd it passes, GetAsw and
 * GetConcreteSectionCalculator.
 */
using BelveZa.Concrete.BendingMomentCapacity.Library;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Settings;
using BelveZa.Library.Models;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithStirrups;

//Section 6.2.3
public abstract class Section6_2_3_WithStirrups_Base : IConcreteCalculation
{
    internal Section6_2_3_WithStirrups_Base(BeamSection beamSection, IConcreteDesignFactors designFactors, double VEd)
    {
        BeamSection = beamSection;
        DesignFactors = designFactors;
        GammaC = designFactors.GammaC;
        GammaS = designFactors.GammaS;
        AlphaCC = designFactors.AlphaCC;
        CotTheta = beamSection.CotTheta;
        this.VEd = VEd;

        ConcreteSection = BeamSection.ConcreteSection;

        // ValidInput is stored but does not stop the calculation below.
        ValidInput = CheckInput();

        // Abstract calls from the constructor: GetConcreteSectionCalculator runs before GetAsw,
        // and both run before any subclass constructor body.
        ConcreteSectionCalculator = GetConcreteSectionCalculator();

        #region Equations

        #region Equation 6.8
        fyk = ConcreteSection.GetfykShear();
        Asw = GetAsw();
        s = ConcreteSection.GetS();
        // GetForces is used here only to read the lever arm Z.
        z = ConcreteSectionCalculator.GetForces().Z;
        Eq6_8 = new(fyk, GammaS, Asw, z, s, CotTheta);
        VRd_s = Eq6_8.VRd_s;
        #endregion
        Eq_ShearUtilization = new Eq_ShearUtilization(VEd, VRd_s);
        #endregion

        // Assigned before GetCalculationParameters is called on this object, then replaced by the
        // utilisation that call returns.
        Utilization = Eq_ShearUtilization.Utilization;

        (bool Calculated, double Utilization, string ErrorMessage) parameters = this.GetCalculationParameters("Shear is not checked");
        Calculated = parameters.Calculated;
        Utilization = parameters.Utilization;
        ErrorMessage = parameters.ErrorMessage;
    }

    #region Main inputs
    public BeamSection BeamSection { get; }
    public IConcreteSection ConcreteSection { get; }
    public IConcreteDesignFactors DesignFactors { get; }
    public double GammaC { get; }
    public double GammaS { get; }
    public double AlphaCC { get; }
    public double CotTheta { get; }
    public double fyk { get; }
    public double s { get; }
    public double Asw { get; }
    public double z { get; }
    public double VRd_s { get; }
    public double VEd { get; }
    #endregion

    #region Parameters
    public Eq6_8_VRds Eq6_8 { get; }
    public Eq_ShearUtilization Eq_ShearUtilization { get; }
    public ConcreteSectionCalculator ConcreteSectionCalculator { get; }
    #endregion

    #region IConcreteCalculation
    public double Utilization { get; } = double.NaN;
    public string ErrorMessage { get; }
    public bool Calculated { get; } = false;
    public abstract string Description { get; }
    public bool ValidInput { get; } = false;
    /// <summary>
    /// 1030 puts this check in ShearDesigner's with-stirrups family.
    /// </summary>
    public virtual int EquationNo { get; } = 1030;
    #endregion


    /// <summary>
    /// VEd is not checked, so a zero design shear still counts as valid input, unlike in the
    /// concrete-strut base.
    /// </summary>
    private bool CheckInput()
    {
        if (GammaS <= 0) return false;
        if (GammaC <= 0) return false;
        if (ConcreteSection == null) return false;
        return true;
    }

    protected abstract double GetAsw();
    protected abstract ConcreteSectionCalculator GetConcreteSectionCalculator();
}
