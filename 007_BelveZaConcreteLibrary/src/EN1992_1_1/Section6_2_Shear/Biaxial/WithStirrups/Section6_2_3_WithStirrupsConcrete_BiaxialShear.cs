/*
 * Combines the Y- and Z-axis concrete-strut checks for a section sheared in both directions. The
 * constructor builds one Section6_2_3_WithStirrupsConcrete_YAxis and one ZAxis check from the same
 * section. It then feeds their VEd and VRd_max values into Eq_BiaxialShearUtilization. It does not
 * derive from Section6_2_3_WithStirrupsConcrete_Base, so factor storage, input checks and result
 * handling are repeated here.
 */
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Settings;
using BelveZa.Library.Models;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithStirrups;

//Section 6.2.3
public class Section6_2_3_WithStirrupsConcrete_BiaxialShear : IConcreteCalculation
{
    internal Section6_2_3_WithStirrupsConcrete_BiaxialShear(BeamSection beamSection, IConcreteDesignFactors designFactors,
        DesignCode designCode)
    {
        BeamSection = beamSection;
        ConcreteSection = beamSection.ConcreteSection;
        DesignCode = designCode;
        DesignFactors = designFactors;
        GammaC = designFactors.GammaC;
        GammaS = designFactors.GammaS;
        CotTheta = BeamSection.CotTheta;

        // Both VyEd and VzEd must be nonzero for valid input; ShearDesigner creates this check
        // only in that case.
        ValidInput = CheckInput();

        // Each axis check runs its full calculation in its own constructor. Only its VEd and
        // VRd_max are used here, not its own Utilization, ValidInput or Calculated.
        Section6_2_3_WithStirrupsConcrete_YAxis = new Section6_2_3_WithStirrupsConcrete_YAxis(BeamSection, DesignFactors, DesignCode);
        Section6_2_3_WithStirrupsConcrete_ZAxis = new Section6_2_3_WithStirrupsConcrete_ZAxis(BeamSection, DesignFactors, DesignCode);

        #region Equations
        Eq_BiaxialShearUtilization = new Eq_BiaxialShearUtilization(Section6_2_3_WithStirrupsConcrete_YAxis.VEd, Section6_2_3_WithStirrupsConcrete_ZAxis.VEd, Section6_2_3_WithStirrupsConcrete_YAxis.VRd_max, Section6_2_3_WithStirrupsConcrete_ZAxis.VRd_max);
        #endregion

        // Assigned before GetCalculationParameters is called on this object, then replaced by the
        // utilisation that call returns.
        Utilization = Eq_BiaxialShearUtilization.Utilization;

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
    public double CotTheta { get; }
    #endregion

    #region Parameters
    public Section6_2_3_WithStirrupsConcrete_YAxis Section6_2_3_WithStirrupsConcrete_YAxis { get; }
    public Section6_2_3_WithStirrupsConcrete_ZAxis Section6_2_3_WithStirrupsConcrete_ZAxis { get; }
    public Eq_BiaxialShearUtilization Eq_BiaxialShearUtilization { get; }
    #endregion

    #region IConcreteCalculation
    public double Utilization { get; } = double.NaN;
    public string ErrorMessage { get; }
    public bool Calculated { get; } = false;
    public string Description { get; } = "Biaxial Shear Capacity - Concrete (EN 1992-1-1 6.2.3)";
    public bool ValidInput { get; } = false;
    /// <summary>
    /// Shares EquationNo 1031 with the single-axis strut checks, so ShearDesigner groups them in
    /// the same family.
    /// </summary>
    public int EquationNo { get; } = 1031;
    #endregion

    private bool CheckInput()
    {
        if (GammaS <= 0) return false;
        if (GammaC <= 0) return false;
        if (BeamSection.SectionalForce.VyEd == 0) return false;
        if (BeamSection.SectionalForce.VzEd == 0) return false;
        if (ConcreteSection == null) return false;
        return true;
    }

}
