/*
 * Builds compact display blocks for a timber material: one with its type and mean density, and one
 * with its characteristic strengths and mean stiffness moduli formatted by the unit service's
 * stress converter. Every strength and stiffness row goes through AddStressRow, which drops NaN
 * values, and LVL materials get separate edge and flat rows for bending and shear instead of a
 * single value.
 */
using BelveZa.Library.Extensions;
using BelveZa.Library.Models.Equations;
using BelveZa.Library.Services;
using BelveZa.Timber.Library.Enums;

namespace BelveZa.Timber.Library.Models.Material;

public static class TimberMaterialExtensions
{
    public static ParameterBlock GetMaterialInfoBlock(this TimberMaterial material, IUnitService unitService)
    {
        return new ParameterBlock(new List<ParameterLine>
        {
            ParameterLine.Row("", "Type", material.Type.DescriptionString()),
            ParameterLine.Row("", "ρ_{mean}", unitService.DensityConverter.GetDisplayString(material.rho_Mean))
        }) { Compact = true };
    }
    public static ParameterBlock GetCharacteristicStrengthBlock(this TimberMaterial material, IUnitService unitService)
    {
        var lines = new List<ParameterLine>();

        // For LVL, bending strength is shown as separate edge and flat rows, and fmk is not
        // listed.
        if (material.Type == MaterialType.LVL)
        {
            AddStressRow(lines, "f_{m,k,Edge}", material.fmkEdge, unitService);
            AddStressRow(lines, "f_{m,k,Flat}", material.fmkFlat, unitService);
        }
        else
        {
            AddStressRow(lines, "f_{m,k}", material.fmk, unitService);
        }

        AddStressRow(lines, "f_{t,0,k}", material.ft0k, unitService);
        AddStressRow(lines, "f_{c,0,k}", material.fc0k, unitService);

        // Shear follows the same split as bending: edge and flat rows for LVL, a single fvk row
        // otherwise.
        if (material.Type == MaterialType.LVL)
        {
            AddStressRow(lines, "f_{v,k,Edge}", material.fvkEdge, unitService);
            AddStressRow(lines, "f_{v,k,Flat}", material.fvkFlat, unitService);
        }
        else
        {
            AddStressRow(lines, "f_{v,k}", material.fvk, unitService);
        }

        AddStressRow(lines, "E_{0,mean}", material.E0, unitService);
        AddStressRow(lines, "G_{0,mean}", material.G0, unitService);

        return new ParameterBlock(lines) { Compact = true };
    }

    public static void AddStressRow(List<ParameterLine> lines, string symbol, double value, IUnitService unitService)
    {
        // A NaN value produces no row, so the block can have fewer lines than the properties
        // requested.
        if (!double.IsNaN(value))
            lines.Add(ParameterLine.Row("", symbol, unitService.StressConverter.GetDisplayString(value)));
    }
}
