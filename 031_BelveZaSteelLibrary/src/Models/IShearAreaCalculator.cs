/*
 * Contract for getting a section's shear area for the Y and Z axes from its section and steel
 * material.
 */
using BelveZa.Steel.Material.Library.Models;
using MiviZo.Steel.Library.Models.Sections;

namespace BelveZa.Steel.Library.Models;
public interface IShearAreaCalculator
{
    double GetShearAreaY(ISection steelSection, SteelMaterial material);

    double GetShearAreaZ(ISection steelSection, SteelMaterial material);
}
