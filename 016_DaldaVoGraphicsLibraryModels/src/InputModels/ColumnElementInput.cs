/*
 * Holds a column element's start and end positions and reports them as its vertical bounds, with
 * both horizontal bounds fixed at 0.
 */
namespace DaldaVo.Graphics.Library.Models.InputModels;

public class ColumnElementInput : IDataInput
{
    public ColumnElementInput(double locationStart, double locationEnd)
    {
        LocationStart = locationStart;
        LocationEnd = locationEnd;
    }

    public double LocationStart
    {
        get;
    }

    public double LocationEnd
    {
        get;
    }

    double IDataInput.GetXMax()
        => 0;

    double IDataInput.GetXMin()
        => 0;

    double IDataInput.GetYMax()
        => this.LocationEnd;

    double IDataInput.GetYMin()
        => this.LocationStart;
}
