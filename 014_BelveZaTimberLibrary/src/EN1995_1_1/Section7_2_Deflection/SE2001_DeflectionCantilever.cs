/*
 * Deflection check for cantilever sections, using the cantilever relative deflection limit from
 * the settings; any other beam type makes input invalid.
 */
namespace BelveZa.Timber.Library.EN1995_1_1.Section7_2_Deflection;


public class SE2001_DeflectionCantilever : SE_DeflectionBase
{
    public override int EquationNo { get; } = 2001;
    public SE2001_DeflectionCantilever(Models.BeamSection beamSection, Models.Settings.DesignSettings designSettings) : base(beamSection, designSettings, designSettings.SLSSettings.RelativeDeflectionLimit_Cantilever)
    {
    }

    /// <summary>
    /// Runs from the base constructor, before this class's constructor body; other sections fall
    /// through to the base checks on length and limit.
    /// </summary>
    protected override bool CheckInput()
    {
        if (BeamSection != null)
        {
            if (BeamSection.BeamType != Enums.BeamType.Cantilever)
                return false;
        }

        return base.CheckInput();
    }
}
