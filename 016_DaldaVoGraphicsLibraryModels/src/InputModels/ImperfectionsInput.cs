/*
 * Wraps a list of imperfections as plot input. Its vertical bounds are the smallest and largest
 * imperfection position (0 for an empty list), and its horizontal bounds are 0.
 */
namespace DaldaVo.Graphics.Library.Models.InputModels;

using System.Collections.Generic;

public class ImperfectionsInput : IDataInput
{
    public ImperfectionsInput(IReadOnlyList<Imperfections> imperfections)
    {
        this.Imperfections = imperfections;
    }

    public IReadOnlyList<Imperfections> Imperfections
    {
        get;
    }

    double IDataInput.GetXMax()
        => 0;

    double IDataInput.GetXMin()
        => 0;

    double IDataInput.GetYMax()
        => this.Imperfections.GetMaxLocationOr0();

    double IDataInput.GetYMin()
        => this.Imperfections.GetMinLocationOr0();
}
