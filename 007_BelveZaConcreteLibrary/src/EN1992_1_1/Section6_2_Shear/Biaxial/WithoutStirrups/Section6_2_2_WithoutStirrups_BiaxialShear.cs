/*
 * Combines the Y- and Z-axis no-stirrup shear checks into one biaxial utilization. Both axis
 * objects are obtained from DesignSettings.DesignCode rather than built directly. Their design
 * shears and concrete resistances VRd_c feed Eq_BiaxialShearUtilization, and
 * GetCalculationParameters then sets the final Calculated, Utilization and ErrorMessage.
 */
using BelveZa.Concrete.Library.Helpers;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Settings;
using BelveZa.Library.Models;
using System.ComponentModel;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithoutStirrups;

public class Section6_2_2_WithoutStirrups_BiaxialShear : IConcreteCalculation
{
    public BeamSection BeamSection { get; }
    public IConcreteSection ConcreteSection { get; }
    public DesignSettings DesignSettings { get; }
    public IConcreteDesignFactors DesignFactors { get; }
    public double GammaC { get; }
    public double GammaS { get; }
    public double CotTheta { get; }

    public double Utilization { get; } = double.NaN;
    public bool Calculated { get; } = false;
    public string Description { get; } = "Biaxial Shear Capacity (EN 1992-1-1 6.2.2)";
    public bool ValidInput { get; } = false;
    public int EquationNo { get; } = 1032;

    public Section6_2_2_WithoutStirrups_YAxis Section6_2_2_WithoutStirrups_YAxis { get; }
    public Section6_2_2_WithoutStirrups_ZAxis Section6_2_2_WithoutStirrups_ZAxis { get; }
    public Eq_BiaxialShearUtilization Eq_BiaxialShearUtilization { get; }
    public string ErrorMessage { get; }

    internal Section6_2_2_WithoutStirrups_BiaxialShear(BeamSection beamSection, IConcreteDesignFactors designFactors, DesignSettings designSettings)
    {
        BeamSection = beamSection;
        ConcreteSection = beamSection.ConcreteSection;
        DesignSettings = designSettings;
        DesignFactors = designFactors;
        GammaC = designFactors.GammaC;
        GammaS = designFactors.GammaS;
        CotTheta = BeamSection.CotTheta;

        // ValidInput needs nonzero VyEd and VzEd, yet both axis checks below are built whatever
        // its value.
        ValidInput = CheckInput();
        
        Section6_2_2_WithoutStirrups_YAxis = DesignSettings.DesignCode.GetSection6_2_2_WithoutStirrups_YAxis(BeamSection, DesignFactors, DesignSettings);
        Section6_2_2_WithoutStirrups_ZAxis = DesignSettings.DesignCode.GetSection6_2_2_WithoutStirrups_ZAxis(BeamSection, DesignFactors, DesignSettings);

        // The argument order is Y before Z, first for the design shears and then for the
        // resistances VRd_c.
        Eq_BiaxialShearUtilization = new Eq_BiaxialShearUtilization(Section6_2_2_WithoutStirrups_YAxis.VEd, Section6_2_2_WithoutStirrups_ZAxis.VEd,
            Section6_2_2_WithoutStirrups_YAxis.VRd_c, Section6_2_2_WithoutStirrups_ZAxis.VRd_c);

        Utilization = Eq_BiaxialShearUtilization.Utilization;

        (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters(errorMessage: "Shear is not checked");
    }

    private bool CheckInput()
    {
        if (GammaS <= 0) return false;
        if (GammaC <= 0) return false;
        // These are the same VyEd and VzEd values the axis objects take as their design shear.
        if (BeamSection.SectionalForce.VyEd == 0) return false;
        if (BeamSection.SectionalForce.VzEd == 0) return false;
        if (ConcreteSection == null) return false;
        return true;
    }
}
