namespace DaldaVo.Graphics.Library.Models.InputModels;

/// <summary>
/// The reactions at one support: along the column (N), across it (F) and the moment (M), each with
/// its display text; a missing component is null. The hash code is that of the support it acts on.
/// </summary>
public class ReactionInput : IDataInput
{
    public ReactionInput(double location, double? reactionN, double? reactionF, double? reactionM,
        string? displayValueN, string? displayValueF, string? displayValueM, int supportHashCode)
    {
        this.Location = location;
        this.ReactionN = reactionN;
        this.ReactionF = reactionF;
        this.ReactionM = reactionM;
        this.DisplayValueN = displayValueN;
        this.DisplayValueF = displayValueF;
        this.DisplayValueM = displayValueM;
        this.SupportHashCode = supportHashCode;
    }

    public double Location { get; }
    public double? ReactionN { get; }
    public double? ReactionF { get; }
    public double? ReactionM { get; }
    public string? DisplayValueN { get; }
    public string? DisplayValueF { get; }
    public string? DisplayValueM { get; }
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
