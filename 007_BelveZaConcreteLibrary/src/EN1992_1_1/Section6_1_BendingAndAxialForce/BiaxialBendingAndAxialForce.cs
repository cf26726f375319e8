/*
 * Checks a beam section under bending with axial force by comparing a design moment with the
 * section's moment resistance. All the work runs in the constructor. It copies the design factors
 * and validates the input, then stops early when the axial force alone exceeds the section's
 * compression or tension capacity. Otherwise it builds a section calculator from the sectional
 * forces, takes the total resisting moment from its reactions, and forms the ratio through
 * Eq_BendingUtilization. For compressive axial force outside fire design it also attaches a
 * minimum-capacity check. On every path, the final Calculated, Utilization and ErrorMessage come
 * from GetCalculationParameters.
 */
using BelveZa.Concrete.BendingMomentCapacity.Library;
using BelveZa.Concrete.BendingMomentCapacity.Library.Models;
using BelveZa.Concrete.Library.EN1992_1_1.AxialForce;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_1_Bending;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Settings;
using BelveZa.Library.Models;
using System.Collections.Generic;

namespace BelveZa.Concrete.Library.EN1992_1_1.Section6_1_BendingAndAxialForce;

public class BiaxialBendingAndAxialForce : IConcreteCalculation
{
    public BeamSection BeamSection { get; }
    public IConcreteSection ConcreteSection { get; }
    public IConcreteDesignFactors DesignFactors { get; }
    public double GammaC { get; }
    public double GammaS { get; }
    public double AlphaCC { get; }
    public double MEd { get; }
    public double MRd { get; }
    public ResultingMomentEquation ResultingMomentEquation { get; }
    public ConcreteSectionCalculator ConcreteSectionCalculator { get; }
    public Reaction Reaction { get; }
    public Eq_BendingUtilization Eq_BendingUtilization { get; }

    public double Utilization { get; } = double.NaN;
    public bool Calculated { get; } = false;
    public virtual string Description { get; } = "Bending Moment and Axial Force (EN 1992-1-1 6.1)";
    public bool ValidInput { get; } = false;
    public virtual int EquationNo { get; } = 1022;
    public string ErrorMessage { get; }
    public BiaxialBendingAndAxialForceMinimumCapacity BiaxialBendingAndAxialForceMinimumCapacity { get; }
    /// <summary>
    /// When no minimum-capacity check was made, this string is empty and IsMinimumCapacityOK
    /// reports true.
    /// </summary>
    public string MinimumCapacityString => BiaxialBendingAndAxialForceMinimumCapacity?.GetMinimumCapacityString() ?? "";
    public bool IsMinimumCapacityOK => BiaxialBendingAndAxialForceMinimumCapacity?.IsMinimumCapacityOK() ?? true;

    /// <summary>
    /// True only when every section carries neither Mz nor axial force, leaving My bending alone;
    /// an empty list also gives true, as TrueForAll does.
    /// </summary>
    internal static bool IsPureMyBending(List<BeamSection> beamSections)
    {
        if (beamSections.TrueForAll(item => item.SectionalForce.MzEd == 0 && item.SectionalForce.NEd == 0))
        {
            return true;
        }
        return false;
    }

    internal BiaxialBendingAndAxialForce(BeamSection beamSection, IConcreteDesignFactors designFactors, bool isFire = false)
    {
        BeamSection = beamSection;
        DesignFactors = designFactors;
        GammaC = designFactors.GammaC;
        GammaS = designFactors.GammaS;
        AlphaCC = designFactors.AlphaCC;
        ConcreteSection = BeamSection.ConcreteSection;

        ValidInput = CheckInput();

        // The axial checks run before any section calculator is built; after an early return,
        // ConcreteSectionCalculator, Reaction, MEd and MRd keep their default values.
        if (IsCompressionCapacityExceeded())
        {
            (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters(errorMessage: "Compression capacity of the section is exceeded");
            return;
        }

        if (IsTensionCapacityExceeded())
        {
            (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters(errorMessage: "Tension capacity of the section is exceeded");
            return;
        }

        ConcreteSectionCalculator = ConcreteSection.ConcreteSectionCalculatorService.GetConcreteSectionCalculator(
            GammaC, GammaS, BeamSection.SectionalForce.NEd, BeamSection.SectionalForce.MyEd, BeamSection.SectionalForce.MzEd,
            BeamSection.SectionalForce.MyEdValueType, BeamSection.SectionalForce.MzEdValueType, AlphaCC);
        Reaction = ConcreteSectionCalculator.GetReactions();

        ResultingMomentEquation = ResultingMomentEquation.Create(BeamSection);
        MEd = ResultingMomentEquation.MEd;
        // MEd comes from ResultingMomentEquation built on the whole beam section, while MRd is the
        // calculator's total reaction moment.
        MRd = Reaction.MTotal;

        Eq_BendingUtilization = new(MEd, MRd);
        Utilization = Eq_BendingUtilization.Utilization;

        // Negative NEd is the compressive case here, matching IsCompressionCapacityExceeded, which
        // only runs CompressionCalculation for NEd below zero.
        if (BeamSection.SectionalForce.NEd < 0 && !isFire)
        {
            BiaxialBendingAndAxialForceMinimumCapacity = new(BeamSection, DesignFactors);
        }

        (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters(errorMessage: GetErrorMessage());
    }

    private bool CheckInput()
    {
        if (GammaS <= 0) return false;
        if (GammaC <= 0) return false;
        if (ConcreteSection == null) return false;
        return true;
    }

    /// <summary>
    /// Virtual so derived checks can give their own text; it is passed to GetCalculationParameters
    /// only on the full-calculation path.
    /// </summary>
    protected virtual string GetErrorMessage()
    {
        return "Biaxial Bending and Axial Force is not checked";
    }

    /// <summary>
    /// Zero or tensile axial force skips this check. A NaN utilization from CompressionCalculation
    /// counts as exceeded, so a capacity that cannot be computed also stops the bending check.
    /// </summary>
    private bool IsCompressionCapacityExceeded()
    {
        if (BeamSection.SectionalForce.NEd >= 0)
        {
            return false;
        }

        CompressionCalculation NxRd = new(BeamSection, DesignFactors);

        if (double.IsNaN(NxRd.Utilization) || NxRd.Utilization > 1)
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// Mirrors the compression check for positive NEd, with the tension capacity built from GammaS
    /// alone.
    /// </summary>
    private bool IsTensionCapacityExceeded()
    {
        if (BeamSection.SectionalForce.NEd <= 0)
        {
            return false;
        }

        TensionCalculation NtRd = new(BeamSection, GammaS);

        if (double.IsNaN(NtRd.Utilization) || NtRd.Utilization > 1)
        {
            return true;
        }
        return false;
    }
}
