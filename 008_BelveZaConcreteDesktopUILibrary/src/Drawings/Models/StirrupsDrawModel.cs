/*
 * Abstract base storing a stirrup's nominal diameter and description, both set once by derived
 * types through the protected constructor.
 */
using BelveZa.Concrete.Library.Models.Drawings;

namespace BelveZa.Concrete.DesktopUI.Library.Drawings.Models;

internal abstract class StirrupsDrawModel
{
    protected StirrupsDrawModel(double nominalDiameter, string description)
    {
        NominalDiameter = nominalDiameter;
        Description = description;
    }

    internal double NominalDiameter { get; }
    internal string Description { get; }
}
