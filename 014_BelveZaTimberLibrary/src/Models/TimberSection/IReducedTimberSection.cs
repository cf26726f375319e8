using BelveZa.Library.Models.Equations;
using BelveZa.Library.Services;
using BelveZa.Timber.Library.Models.Material;
using BelveZa.Timber.Library.Models.Settings;

namespace BelveZa.Timber.Library.Models.TimberSection;

/// <summary>
/// Interface IReducedTimberSection defines a timber section that is reduced by
/// a fire, such that the residual interaction can be performed afterwards. It
/// shall hence also contain more information here than just the section.
/// 
/// It must also be benevolent to the caller in terms of giving the charring
/// depths, as the ITimberSection is not quite exact.
/// </summary>
/// <seealso cref="ITimberSection"/>
public interface IReducedTimberSection
{
    ITimberSection TimberSection { get; }
    TimberMaterial TimberMaterial { get; }
    FireSettings FireSettings { get; }

    /// <summary>
    /// ReducedTimberSection returns the reduced section of the underlying
    /// TimberSection. This shall also be updated upon an "Update" call of the
    /// timber section. However, we may need a more exact section than
    /// "TimberSection". Thus, this will have a higher resolution.
    /// </summary>
    ITimberSection ReducedTimberSection { get; }

    /// <summary>
    /// d_char_n returns the notional charring depth. This should be as in
    /// EN1995-1-2 and shall be computed after each "Update" call on the
    /// timbersection
    /// </summary>
    double d_char_n { get; }

    /// <summary>
    /// All below returns the effective char depth on the "Left", "Bottom",
    /// "Right", "Top" edges of the ReducedTimberSection. "Left" and "Right" are
    /// relative to the ReducedTimberSection. If the ReducedTimberSection, and
    /// hence the initial TimberSection is uncharred, then "Left" shall be equal
    /// to "d_char,0". Thus, this will include the k_0 factor of charring. This
    /// shall also be updated upon an "Update" call of the timber section.
    /// </summary>
    double d_ef_Left { get; }
    double d_ef_Bottom { get; }
    double d_ef_Right { get; }
    double d_ef_Top { get; }

    /// <summary>
    /// Default interface member returning null, so an implementation that does not override it
    /// makes the extension method build the generic block; the extension cannot be reached through
    /// this name on the interface type because instance members win overload resolution only with
    /// matching arguments.
    /// </summary>
    public ParameterBlock? GetParameterBlock(IUnitService unitService) => default;

}

/// <summary>
/// Extension overload takes kmodfi because the section itself does not know the modification factor
/// used by the fire checks.
/// </summary>
public static class IReducedTimberSectionExtensions
{
    public static ParameterBlock GetParameterBlock(this IReducedTimberSection model, double? kmodfi, IUnitService unitService)
    {
        // First try get model specific
        var block = model.GetParameterBlock(unitService);
        // A model-specific block replaces the generic one entirely, so kmodfi is not shown in that
        // case.
        if (block != null) return block;

        // Create extended block here
        var lines = new List<ParameterLine>()
        {
            ParameterLine.Header("Parameters")
        };

        // Omitted when kmodfi is null rather than shown as a default, so callers pass null when no
        // single fire factor applies.
        if (kmodfi.HasValue) lines.Add(ParameterLine.Row("Modification factor", "k_{mod,fi}", kmodfi.Value.ToString("n2")));
        // Depths go through the geometry converter so they appear in the user's length unit, not
        // the internal one.
        lines.Add(ParameterLine.Row("Notional charring depth", "d_{char,n}", unitService.GeometryConverter.GetDisplayString(model.d_char_n)));
        lines.Add(ParameterLine.Row("Charring left", "d_{ef,left}", unitService.GeometryConverter.GetDisplayString(model.d_ef_Left)));
        lines.Add(ParameterLine.Row("Charring right", "d_{ef,right}", unitService.GeometryConverter.GetDisplayString(model.d_ef_Right)));
        lines.Add(ParameterLine.Row("Charring top", "d_{ef,top}", unitService.GeometryConverter.GetDisplayString(model.d_ef_Top)));
        lines.Add(ParameterLine.Row("Charring bottom", "d_{ef,bottom}", unitService.GeometryConverter.GetDisplayString(model.d_ef_Bottom)));

        return new ParameterBlock(lines);
    }
}
