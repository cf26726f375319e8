/*
 * Compression resistance check in fire for sections of class 1, 2 or 3, using the gross area A
 * reduced by ky_Theta. The base class constructor calls CheckInput and then
 * GetCompressionResistance on this type.
 */
namespace BelveZa.Steel.Library.EN1993_1_2.Section4_2_3_Resistance.Checker.Compression;

public class FR3010_Compression : FR_CompressionBase, Models.Interfaces.ISteelCalculation
{
    internal static bool IsCheckRelevant(Models.BeamSection beamSection)
    {
        if (beamSection.Section == null) return false;
        // Any other classification, class 4 included, is left to FR3011_CompressionClass4.
        if (beamSection.ClassificationFire != Enums.CrossSectionClassification.Class1 &&
            beamSection.ClassificationFire != Enums.CrossSectionClassification.Class2 &&
            beamSection.ClassificationFire != Enums.CrossSectionClassification.Class3) return false;
        if (beamSection.SectionalForce.NEd >= 0) return false;
        return true;
    }

    public override int EquationNo { get; protected set; } = 3010;

    public override string Description { get; protected set; } = "Compression (EN 1993-1-2 4.2.3.2)";

    /// <summary>
    /// kp02_Theta is passed as NaN because this check reads only ky_Theta.
    /// </summary>
    internal FR3010_Compression(Models.BeamSection beamSection, double gammaMfi, double ky_Theta) :
        base(beamSection, gammaMfi, ky_Theta, double.NaN)
    {
    }

    protected override Section4_2_3_Resistance.Section4_2_3_2_Compression.IEq4_5_CompressionResistance
        GetCompressionResistance()
    {
        return new Section4_2_3_2_Compression.Eq4_5_CompressionResistance(Fy, BeamSection.Section.A,
            GammaMfi, ky_Theta);
    }

    protected override bool CheckInput()
    {
        if (!IsCheckRelevant(BeamSection)) return false;

        // NaN is tested separately because NaN <= 0 is false, so a NaN value would pass the range
        // test.
        if (ky_Theta <= 0) return false;
        if (double.IsNaN(ky_Theta)) return false;
        if (BeamSection.Section.A <= 0) return false;
        if (double.IsNaN(BeamSection.Section.A)) return false;

        return base.CheckInput();
    }
}
