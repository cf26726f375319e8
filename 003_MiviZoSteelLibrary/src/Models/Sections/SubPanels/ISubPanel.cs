namespace MiviZo.Steel.Library.Models.Sections.SubPanels;

/// <summary>
/// One plate part of a cross-section (internal part, outstand flange, angle leg, pipe or solid
/// part), as used for classification and effective widths.
/// </summary>
public interface ISubPanel
{
}
