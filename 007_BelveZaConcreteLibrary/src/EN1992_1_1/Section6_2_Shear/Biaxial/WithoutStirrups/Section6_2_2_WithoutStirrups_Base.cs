/*
 * Shared concrete shear check without stirrups for one axis, set by the design shear passed in and
 * by the calculator and web width a subclass provides. The constructor derives the reinforcement
 * area Asl and depth d from a section calculator. It then evaluates both VRd_c expressions through
 * the design code, keeps the larger one, and wraps VEd against it in a utilization object. The
 * abstract methods run inside this constructor, so overrides can rely only on properties already
 * set here, not on fields a subclass constructor would set.
 */
using BelveZa.Concrete.BendingMomentCapacity.Library;
using BelveZa.Concrete.Library.Helpers;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Settings;
using BelveZa.Library.Models;
using System.Linq;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithoutStirrups;

public abstract class Section6_2_2_WithoutStirrups_Base : IConcreteCalculation
{
    public BeamSection BeamSection { get; }
    public IConcreteSection ConcreteSection { get; }
    public DesignSettings DesignSettings { get; }
    public IConcreteDesignFactors DesignFactors { get; }
    public double GammaC { get; }
    public double GammaS { get; }
    public double AlphaCC { get; }
    public double VEd { get; }
    public ConcreteSectionCalculator ConcreteSectionCalculator { get; }
    public double Asl { get; }
    public double bw { get; }
    public double d { get; }
    public double VRd_c { get; }
    public Eq6_2a_VRdc Eq6_2a { get; }
    public Eq6_2b_VRdcMin Eq6_2b { get; }
    public IEq_ShearUtilization Eq_ShearUtilization { get; }
    public double Utilization { get; } = double.NaN;
    public bool Calculated { get; } = false;
    public abstract string Description { get; }
    public bool ValidInput { get; } = false;
    public virtual int EquationNo { get; } = 1032;
    public string ErrorMessage { get; }

    internal Section6_2_2_WithoutStirrups_Base(BeamSection beamSection, IConcreteDesignFactors designFactors, DesignSettings designSettings, double VEd)
    {
        BeamSection = beamSection;
        ConcreteSection = beamSection.ConcreteSection;
        DesignSettings = designSettings;
        DesignFactors = designFactors;
        GammaC = designFactors.GammaC;
        GammaS = designFactors.GammaS;
        AlphaCC = designFactors.AlphaCC;
        this.VEd = VEd;

        ValidInput = CheckInput();

        // bw, Asl and d must be set before Eq6_2a and Eq6_2b, which both read them.
        bw = GetBw();

        ConcreteSectionCalculator = GetConcreteSectionCalculator();
        // Asl sums the areas of only the bars with negative force. Example: bars of 314 and 201
        // with negative force and one of 314 with positive force give Asl 515.
        Asl = ConcreteSectionCalculator.GetReinforcementContribution().Where(item => item.Force<0).Sum(item => item.LongitudinalReinforcement.Area);
        d = ConcreteSectionCalculator.GetForces().DepthTension;

        Eq6_2a = DesignSettings.DesignCode.GetEq6_2a_VRdc(ConcreteSection.Material, GammaC, Asl, bw, d, BeamSection.SectionalForce.NEd, ConcreteSection.Ac, AlphaCC);
        Eq6_2b = GetEq6_2b();

        // The governing resistance is the larger of the two expressions; for example, 45 from
        // Eq6_2a and 52 from Eq6_2b give VRd_c 52.
        VRd_c = System.Math.Max(Eq6_2a.VRd_c, Eq6_2b.VRd_c);

        Eq_ShearUtilization = GetUtilization();

        Utilization = Eq_ShearUtilization.Utilization;

        (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters(errorMessage: "Shear is not checked");
    }

    protected abstract BendingMomentCapacity.Library.ConcreteSectionCalculator GetConcreteSectionCalculator();
    protected abstract double GetBw();

    private bool CheckInput()
    {
        if (GammaS <= 0) return false;
        if (GammaC <= 0) return false;
        // Zero shear marks the input invalid, but the calculation in the constructor still runs.
        if (VEd == 0) return false;
        if (ConcreteSection == null) return false;
        return true;
    }

    private Eq6_2b_VRdcMin GetEq6_2b()
    {
        return DesignSettings.DesignCode.GetEq6_2b_VRdcMin(ConcreteSection.Material.fck, GammaC, bw, d, BeamSection.SectionalForce.NEd, ConcreteSection.Ac, AlphaCC);
    }

    /// <summary>
    /// Virtual so a subclass can supply another utilization form; the default builds
    /// Eq_ShearUtilization from VEd and VRd_c.
    /// </summary>
    protected virtual IEq_ShearUtilization GetUtilization()
    {
        return new Eq_ShearUtilization(VEd, VRd_c);
    }
}
