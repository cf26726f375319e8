/*
 * Base for the single-axis concrete-strut check of EN 1992-1-1 6.2.3. All work happens in the
 * constructor. It takes the design shear VEd for one axis and builds a section calculator for the
 * matching bending. From that calculator's lever arm z, the web width bw and the axial stress
 * sigmaCp it gets VRd_max through the design code's Eq. 6.9, then rates VEd against it. Subclasses
 * fix the axis by supplying VEd, GetConcreteSectionCalculator and GetBw.
 */
using BelveZa.Concrete.BendingMomentCapacity.Library;
using BelveZa.Concrete.BendingMomentCapacity.Library.Models;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Settings;
using BelveZa.Library.Models;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithStirrups;

//Section 6.2.3
public abstract class Section6_2_3_WithStirrupsConcrete_Base : IConcreteCalculation
{
    internal Section6_2_3_WithStirrupsConcrete_Base(BeamSection beamSection, IConcreteDesignFactors designFactors, DesignCode designCode, double VEd)
    {
        BeamSection = beamSection;
        ConcreteSection = beamSection.ConcreteSection;
        DesignCode = designCode;
        DesignFactors = designFactors;
        GammaC = designFactors.GammaC;
        GammaS = designFactors.GammaS;
        AlphaCC = designFactors.AlphaCC;
        CotTheta = BeamSection.CotTheta;
        this.VEd = VEd;

        // ValidInput is recorded, but the calculation below still runs when it is false.
        ValidInput = CheckInput();

        //(6)	Compressive stress
        ConcreteSectionCalculator = GetConcreteSectionCalculator();
        // GetConcreteSectionCalculator and GetBw are abstract calls made from this constructor.
        // Overrides run before any subclass constructor body, so they may use only members
        // assigned above.
        Forces forces = ConcreteSectionCalculator.GetForces();
        // A negative NEd gives a positive sigmaCp, e.g. NEd = -200 and Ac = 0.1 give 2000. Ac = 0
        // gives an infinite value or NaN from double division.
        sigmaCp = -BeamSection.SectionalForce.NEd / BeamSection.ConcreteSection.Ac;

        #region Equations

        #region Equation 6.9
        z = forces.Z;
        bw = GetBw();
        Eq6_9 = GetEq6_9_VRdMax();
        VRd_max = Eq6_9.VRd_Max;
        #endregion

        Eq_ShearUtilization = new Eq_ShearUtilization(VEd, VRd_max);
        #endregion

        // Set first so that GetCalculationParameters, called next on this object, runs after the
        // equation result is in place. It is then overwritten by the value that call returns.
        Utilization = Eq_ShearUtilization.Utilization;

        (bool Calculated, double Utilization, string ErrorMessage) parameters = this.GetCalculationParameters("Shear is not checked");
        Calculated = parameters.Calculated;
        Utilization = parameters.Utilization;
        ErrorMessage = parameters.ErrorMessage;
    }

    #region Main inputs
    public BeamSection BeamSection { get; }
    public IConcreteSection ConcreteSection { get; }
    public DesignCode DesignCode { get; }
    public IConcreteDesignFactors DesignFactors { get; }
    public double GammaC { get; }
    public double GammaS { get; }
    public double AlphaCC { get; }
    public double CotTheta { get; }
    public double VEd { get; }
    public double sigmaCp { get; }
    public double bw { get; }
    public double z { get; }
    public double VRd_max { get; }
    #endregion

    #region Parameters
    public ConcreteSectionCalculator ConcreteSectionCalculator { get; }
    public Eq6_9_VRdMax Eq6_9 { get; }
    public Eq_ShearUtilization Eq_ShearUtilization { get; }
    #endregion

    #region IConcreteCalculation
    public double Utilization { get; } = double.NaN;
    public string ErrorMessage { get; }
    public bool Calculated { get; } = false;
    public abstract string Description { get; }
    public bool ValidInput { get; } = false;
    /// <summary>
    /// 1031 places this check in ShearDesigner's with-stirrups family.
    /// </summary>
    public virtual int EquationNo { get; } = 1031;
    #endregion

    private Eq6_9_VRdMax GetEq6_9_VRdMax()
    {
        return DesignCode.GetEq6_9_VRdMax(ConcreteSection.Material.fck, GammaC, CotTheta, bw, z, sigmaCp, AlphaCC);
    }

    /// <summary>
    /// Unlike the stirrup-resistance base, a zero VEd counts as invalid input here.
    /// </summary>
    private bool CheckInput()
    {
        if (GammaS <= 0) return false;
        if (GammaC <= 0) return false;
        if (VEd == 0) return false;
        if (ConcreteSection == null) return false;
        return true;
    }

    protected abstract ConcreteSectionCalculator GetConcreteSectionCalculator();
    protected abstract double GetBw();
}
