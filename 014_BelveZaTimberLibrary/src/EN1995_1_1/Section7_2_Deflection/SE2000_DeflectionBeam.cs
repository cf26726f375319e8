/*
 * Deflection check for sections of type Beam, using the general relative deflection limit from the
 * settings; any other beam type makes input invalid.
 */
namespace BelveZa.Timber.Library.EN1995_1_1.Section7_2_Deflection;
public class SE2000_DeflectionBeam : SE_DeflectionBase
{
    public override int EquationNo { get; } = 2000;
    public SE2000_DeflectionBeam(Models.BeamSection beamSection, Models.Settings.DesignSettings designSettings) : base(beamSection, designSettings, designSettings.SLSSettings.RelativeDeflectionLimit)
    {
    }

    /// <summary>
    /// Runs from the base constructor, before this class's constructor body; the base checks on
    /// length and limit decide otherwise.
    /// </summary>
    protected override bool CheckInput()
    {
        if (BeamSection != null)
        {
            if (BeamSection.BeamType != Enums.BeamType.Beam)
                return false;
        }

        return base.CheckInput();
    }
}
