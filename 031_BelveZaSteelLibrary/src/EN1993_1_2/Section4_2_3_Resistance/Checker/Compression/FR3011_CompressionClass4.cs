/*
 * Class 4 version of the fire compression check. It uses the effective area Aeff with the
 * kp02_Theta factor and passes ky_Theta to the base class as NaN.
 */
namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Compression;

public class FR3011_CompressionClass4 : FR_CompressionBase
{
    internal static bool IsCheckRelevant(Models.BeamSection beamSection)
    {
        if (beamSection.Section == null) return false;
        // Only class 4 passes here. For example, a class 4 section with NEd of -200 is relevant,
        // but the same section with NEd of 0 is not.
        if (beamSection.ClassificationFire != Enums.CrossSectionClassification.Class4) return false;
        if (beamSection.SectionalForce.NEd >= 0) return false;
        return true;
    }

    public override int EquationNo { get; protected set; } = 3011;

    public override string Description { get; protected set; } = "Compression (EN 1993-1-2 4.2.3.2) - Class 4";

    internal FR3011_CompressionClass4(Models.BeamSection beamSection, double gammaMfi, double kp02_Theta) :
        base(beamSection, gammaMfi, double.NaN, kp02_Theta)
    {
    }

    protected override Section4_2_3_Resistance.Section4_2_3_2_Compression.IEq4_5_CompressionResistance
        GetCompressionResistance()
    {
        return new Section4_2_3_2_Compression.Eq4_5_CompressionResistance_Class4(Fy, BeamSection.Aeff,
            GammaMfi, kp02_Theta);
    }

    protected override bool CheckInput()
    {
        if (!IsCheckRelevant(BeamSection)) return false;

        if (kp02_Theta <= 0) return false;
        if (double.IsNaN(kp02_Theta)) return false;
        // Aeff is read from the beam section, not from Section, so it gets its own positive and
        // NaN tests here.
        if (BeamSection.Aeff <= 0) return false;
        if (double.IsNaN(BeamSection.Aeff)) return false;

        return base.CheckInput();
    }
}
