/*
 * Holds a concentrated moment at one position. Both vertical bounds report that position and both
 * horizontal bounds report 0.
 */
namespace DaldaVo.Graphics.Library.Models.InputModels;

public class MomentLoadInput : IDataInput
{
    public MomentLoadInput(double location, double moment)
    {
        this.Location = location;
        this.Moment = moment;
    }

    public double Location
    {
        get;
    }

    public double Moment
    {
        get;
    }

    double IDataInput.GetXMax()
        => 0;

    double IDataInput.GetXMin()
        => 0;

    double IDataInput.GetYMax()
        => this.Location;

    double IDataInput.GetYMin()
        => this.Location;
}
