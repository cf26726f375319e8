/*
 * Checks deflection against a length-based limit. Calculate, run from the constructor, takes the
 * resultant instantaneous deflection and, if creep is included, turns it into a final deflection
 * via kdef. It divides the reference length by the relative limit to get ULimit, then sets
 * Utilization as U over ULimit together with L/U display strings. Subclasses supply the limit and
 * EquationNo and can narrow CheckInput. GetCalculationParameters then decides Calculated,
 * Utilization and ErrorMessage.
 */
using BelveZa.Timber.Library.EN1995_1_1.Section2_2_3_SLS;
using BelveZa.Timber.Library.EN1995_1_1.Section3_1_MaterialProperties;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Helpers;
using BelveZa.Timber.Library.Models;
using BelveZa.Timber.Library.Models.Material;

namespace BelveZa.Timber.Library.EN1995_1_1.Section7_2_Deflection;
public abstract class SE_DeflectionBase : Models.ITimberCalculation
{
    private readonly DisplayStringHelpers _displayStringHelpers = new();
    private readonly Table3_2_Kdef _table3_2_Kdef = new();
    public abstract int EquationNo { get; }
    public string Description { get; } = "Deflection";

    /// <summary>
    /// CheckInput is virtual and called here, so subclass overrides run before subclass constructor
    /// bodies; Calculate runs even when ValidInput is false.
    /// </summary>
    internal SE_DeflectionBase(Models.BeamSection beamSection, Models.Settings.DesignSettings designSettings, double RelativeDeflectionLimit)
    {
        BeamSection = beamSection;
        DesignSettings = designSettings;
        this.RelativeDeflectionLimit = RelativeDeflectionLimit;
        ValidInput = CheckInput();

        Calculate();
    }

    public Models.BeamSection BeamSection { get; }
    public Models.Settings.DesignSettings DesignSettings { get; }
    public double RelativeDeflectionLimit { get; }
    public double ULimit { get; private set; }
    public double RelativeDeflection { get; private set; }
    public double kdef { get; private set; }
    public double U { get; private set; }
    public double Utilization { get; private set; }
    public bool Calculated { get; private set; }
    public string RelativeDeflectionString { get; private set; }
    public string DeflectionString { get; private set; }
    public string ErrorMessage { get; private set; }
    public Eq2_4_UFin Eq2_4_UFin { get; private set; }
    public Eq_Uinst Eq_Uinst { get; private set; }
    public bool ValidInput { get; }
    public EquationType EquationType => Enums.EquationType.DeflectionCheck;

    private void Calculate()
    {
        Eq_Uinst = new Eq_Uinst(BeamSection.SectionalForce.UyEd, BeamSection.SectionalForce.UzEd);

        // Eq2_4_UFin exists only when creep is included; GetU reads it under the same setting, so
        // the two must stay aligned.
        if (DesignSettings.SLSSettings.IncludeCreep)
        {
            kdef = _table3_2_Kdef.GetKdef(DesignSettings.ServiceClass, BeamSection.TimberMaterial.Type);
            Eq2_4_UFin = new Eq2_4_UFin(Eq_Uinst.UInst, DesignSettings.SLSSettings.Psi_2, kdef);
        }

        U = GetU();

        // For example a reference length of 5000 with a limit of 300 gives ULimit 16.667; U 10
        // then gives utilization 0.6 and relative deflection 500.
        ULimit = BeamSection.ReferenceLength / RelativeDeflectionLimit;

        Utilization = U / ULimit;

        // With U zero and a positive length, double division gives positive infinity rather than
        // throwing.
        RelativeDeflection = BeamSection.ReferenceLength / U;

        RelativeDeflectionString = GetRelativeDeflectionString();
        DeflectionString = GetDeflectionString();

        (bool Calculated, double Utilization, string ErrorMessage) x = this.GetCalculationParameters("Vertical deformation is not checked");

        Calculated = x.Calculated;
        Utilization = x.Utilization;
        ErrorMessage = x.ErrorMessage;
    }

    private string GetDeflectionString()
    {
        // N3 formats with the current culture's separators.
        string deflectionString = U.ToString("N3") + " ≤ " + ULimit.ToString("N3");

        return deflectionString;
    }

    /// <summary>
    /// Both converters are dereferenced directly and must not be null. With limits, the color comes
    /// from comparing the reciprocals of the displayed relative deflection and limit, that is,
    /// deflection per length. The second line repeats the check in absolute lengths and recomputes
    /// ULimit. Without limits only "L/" plus the converted ratio is returned.
    /// </summary>
    public string GetRelativeDeflectionLatexStringWithResults(GarveZa.Library.IUnitConverter<GarveZa.Library.Units.Number> unitConverter, GarveZa.Library.IUnitConverter<GarveZa.Library.Units.Lenght> geometryConverter, bool withLimits = true)
    {
        if (withLimits)
        {
            double _relativeDeflection = unitConverter.GetDisplayDouble(RelativeDeflection);
            double _limit = unitConverter.GetDisplayDouble(RelativeDeflectionLimit);
            string _colorString = _displayStringHelpers.GetColorString(1 / _relativeDeflection, 1 / _limit);
            return $"{_colorString}L/{RelativeDeflection.ToString("N0")} \\leq L/{RelativeDeflectionLimit.ToString("N0")}\\\\{geometryConverter.GetDisplayString(U, true)} \\leq {geometryConverter.GetDisplayString(BeamSection.ReferenceLength / RelativeDeflectionLimit, true)}";
        }
        else
        {
            return "L/" + unitConverter.GetDisplayString(RelativeDeflection, false);
        }
    }

    public string GetDeflectionString(GarveZa.Library.IUnitConverter<GarveZa.Library.Units.Lenght> geometryConverter, bool withLimits = true)
    {
        string relativeDefString = "u = " + geometryConverter.GetDisplayString(U, true) + " = L/" + RelativeDeflection.ToString("N0");
        return relativeDefString;
    }

    private string GetRelativeDeflectionString()
    {
        return "L/" + RelativeDeflection.ToString("N0") + " ≤ L/" + RelativeDeflectionLimit.ToString("N0");
    }

    private double GetU()
    {
        if (DesignSettings.SLSSettings.IncludeCreep)
        {
            // Absolute value, so a negative deflection is checked by its magnitude.
            return Math.Abs(Eq2_4_UFin.UFin);
        }
        return Math.Abs(Eq_Uinst.UInst);
    }

    /// <summary>
    /// Rejects a non-positive or NaN reference length or limit; the limit is the divisor for
    /// ULimit.
    /// </summary>
    protected virtual bool CheckInput()
    {
        if (BeamSection.ReferenceLength <= 0)
            return false;
        if (double.IsNaN(BeamSection.ReferenceLength))
            return false;

        if (RelativeDeflectionLimit <= 0)
            return false;
        if (double.IsNaN(RelativeDeflectionLimit))
            return false;

        return true;
    }
}
