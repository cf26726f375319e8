/*
 * Combines the Y- and Z-axis stirrup shear checks into one biaxial utilization. Each axis object
 * computes its own design shear and stirrup resistance VRd_s. Those four values feed
 * Eq_BiaxialShearUtilization, whose result becomes Utilization before GetCalculationParameters
 * sets the final Calculated, Utilization and ErrorMessage.
 */
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Settings;
using BelveZa.Library.Models;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithStirrups;

public class Section6_2_3_WithStirrups_BiaxialShear : IConcreteCalculation
{
    public BeamSection BeamSection { get; }
    public IConcreteSection ConcreteSection { get; }
    public IConcreteDesignFactors DesignFactors { get; }
    public double GammaC { get; }
    public double GammaS { get; }
    public double CotTheta { get; }

    public double Utilization { get; } = double.NaN;
    public bool Calculated { get; } = false;
    public string Description { get; } = "Biaxial Shear Capacity - Stirrups (EN 1992-1-1 6.2.3)";
    public bool ValidInput { get; } = false;
    public int EquationNo { get; } = 1030;
    public Section6_2_3_WithStirrups_YAxis Section6_2_3_WithStirrups_YAxis { get; }
    public Section6_2_3_WithStirrups_ZAxis Section6_2_3_WithStirrups_ZAxis { get; }
    public Eq_BiaxialShearUtilization Eq_BiaxialShearUtilization { get; }
    public string ErrorMessage { get; }

    internal Section6_2_3_WithStirrups_BiaxialShear(BeamSection beamSection, IConcreteDesignFactors designFactors)
    {
        BeamSection = beamSection;
        ConcreteSection = beamSection.ConcreteSection;
        DesignFactors = designFactors;
        GammaC = designFactors.GammaC;
        GammaS = designFactors.GammaS;
        CotTheta = BeamSection.CotTheta;

        // Shear in only one direction, with Vy2 or Vz2 zero, marks the input invalid, yet both
        // axis checks below are still built.
        ValidInput = CheckInput();
        
        Section6_2_3_WithStirrups_YAxis = new Section6_2_3_WithStirrups_YAxis(BeamSection, DesignFactors);
        Section6_2_3_WithStirrups_ZAxis = new Section6_2_3_WithStirrups_ZAxis(BeamSection, DesignFactors);

        // The argument order is Y before Z, first for the design shears and then for the
        // resistances VRd_s.
        Eq_BiaxialShearUtilization = new Eq_BiaxialShearUtilization(Section6_2_3_WithStirrups_YAxis.VEd, Section6_2_3_WithStirrups_ZAxis.VEd,
            Section6_2_3_WithStirrups_YAxis.VRd_s, Section6_2_3_WithStirrups_ZAxis.VRd_s);

        Utilization = Eq_BiaxialShearUtilization.Utilization;

        (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters(errorMessage: "Shear is not checked");
    }

    private bool CheckInput()
    {
        if (GammaS <= 0) return false;
        if (GammaC <= 0) return false;
        // These are the same Vy2 and Vz2 values the axis objects take as their design shear.
        if (BeamSection.SectionalForce.Vy2 == 0) return false;
        if (BeamSection.SectionalForce.Vz2 == 0) return false;
        if (ConcreteSection == null) return false;
        return true;
    }
}
