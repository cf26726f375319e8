namespace DaldaVo.Graphics.Library.Models.InputModels;

using DaldaVo.Graphics.Library.Enums;

/// <summary>
/// A support at one height: its restraint along the column (N), across it (F) and in rotation (M).
/// The hash code ties the support to its reactions.
/// </summary>
public class SupportInput : IDataInput
{
    public SupportInput(double location, RestraintType restraintN, RestraintType restraintF, RestraintType restraintM, int supportHashCode)
    {
        this.Location = location;
        this.RestraintN = restraintN;
        this.RestraintF = restraintF;
        this.RestraintM = restraintM;
        this.SupportHashCode = supportHashCode;
    }

    public double Location { get; }
    public RestraintType RestraintN { get; }
    public RestraintType RestraintF { get; }
    public RestraintType RestraintM { get; }
    public int SupportHashCode { get; }

    double IDataInput.GetXMax()
        => 0;

    double IDataInput.GetXMin()
        => 0;

    double IDataInput.GetYMax()
        => this.Location;

    double IDataInput.GetYMin()
        => this.Location;
}
