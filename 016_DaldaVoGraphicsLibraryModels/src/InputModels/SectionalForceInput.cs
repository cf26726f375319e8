namespace DaldaVo.Graphics.Library.Models.InputModels;

using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A sectional force diagram along the column; its vertical extent spans the locations of its
/// values.
/// </summary>
public class SectionalForceInput : IDataInput
{
    /// <summary>
    /// fill is true for the diagrams drawn on the positive side to the right (bending moment and
    /// deflection); showTexts labels the diagram's extrema.
    /// </summary>
    public SectionalForceInput(IEnumerable<SectionalForce> sectionalForces, bool fill, bool showTexts)
    {
        this.SectionalForces = sectionalForces.ToList().AsReadOnly();
        this.IsPositiveRightWards = fill;
        this.ShowTexts = showTexts;
    }

    public IReadOnlyList<SectionalForce> SectionalForces { get; }

    public bool IsPositiveRightWards { get; }

    public bool ShowTexts { get; }

    double IDataInput.GetXMax()
        => 0;

    double IDataInput.GetXMin()
        => 0;

    /// <summary>
    /// An empty diagram reports infinite bounds, which leave the other inputs' range unchanged.
    /// </summary>
    double IDataInput.GetYMax()
        => this.SectionalForces.GetMaxLocationOrNegativeInfinity();

    double IDataInput.GetYMin()
        => this.SectionalForces.GetMinLocationOrPositiveInfinity();
}
