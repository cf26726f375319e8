/*
 * Shared calculation flow for both compression checks. The constructor copies the inputs and runs
 * the overridable CheckInput. Only on valid input does it ask the subclass for its resistance
 * equation, read NfiRd and form the utilization of NEd against NfiRd. The final Calculated,
 * Utilization and ErrorMessage come from GetCalculationParameters with a fallback message, so that
 * result replaces the Utilization set inside the valid branch.
 */
using BelveZa.Steel.Library.Models.Interfaces;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_1_General;
using BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Section4_2_3_2_Compression;

namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Compression;

public abstract class FR_CompressionBase : Models.Interfaces.ISteelCalculation
{
    public abstract int EquationNo { get; protected set; }

    public abstract string Description { get; protected set; }

    protected abstract IEq4_5_CompressionResistance GetCompressionResistance();

    public bool Calculated { get; } = false;

    internal FR_CompressionBase(Models.BeamSection beamSection, double gammaMfi, double ky_Theta, double kp02_Theta)
    {
        // Every input is stored before CheckInput runs, because the overrides read ky_Theta,
        // kp02_Theta, GammaMfi and BeamSection.
        BeamSection = beamSection;
        NEd = BeamSection.SectionalForce.NEd;
        Fy = BeamSection.Fy;
        this.ky_Theta = ky_Theta;
        this.kp02_Theta = kp02_Theta;
        GammaMfi = gammaMfi;

        ValidInput = CheckInput();

        if (ValidInput)
        {
            // This runs only after CheckInput has passed, so the subclass equation receives a
            // positive area and a positive factor.
            Eq_CompressionResistance = GetCompressionResistance();

            NfiRd = Eq_CompressionResistance.NfiRd;

            // The two strings are the LaTeX symbols used to display the demand and the resistance.
            Eq4_1_Utilization = new Eq4_1_Utilization(NEd, NfiRd, "N_{Ed}", @"N_{ fi,\theta,Rd}");
            Utilization = Eq4_1_Utilization.Utilization;
        }

        (Calculated, Utilization, ErrorMessage) = this.GetCalculationParameters("Compression is not checked");
    }

    public Models.BeamSection BeamSection { get; }

    public double NEd { get; }

    public double Fy { get; }

    public double ky_Theta { get; }

    public double kp02_Theta { get; }

    public double GammaMfi { get; }

    public string EquationDescription => $"FR{EquationNo}";

    public Enums.EquationType EquationType => Enums.EquationType.FireCrossSectionCheck;

    public string ErrorMessage { get; }

    public bool ValidInput { get; }

    public IEq4_5_CompressionResistance Eq_CompressionResistance { get; protected set; }

    public Eq4_1_Utilization Eq4_1_Utilization { get; }

    public double NfiRd { get; }

    public double Utilization { get; }

    /// <inheritdoc />
    public string GetUtilizationLatexStringWithResults(
        GarveZa.Library.IUnitConverter<GarveZa.Library.Units.Number> unitConverter = null)
    {
        return
            @"u = " + BelveZa.Steel.Library.Helpers.DisplayStringHelpers.GetUtilizationString(Utilization, unitConverter);
    }

    protected virtual bool CheckInput()
    {
        // Each numeric input is tested both for being non-positive and for NaN, since NaN fails
        // every comparison and would slip past the range test alone.
        if (BeamSection.Section == null) return false;
        if (BeamSection.Material == null) return false;

        if (BeamSection.Fy <= 0) return false;
        if (double.IsNaN(BeamSection.Fy)) return false;
        if (GammaMfi <= 0) return false;
        if (double.IsNaN(GammaMfi)) return false;
        return true;
    }
}
