namespace BelveZa.Steel.Library.Models;
public class BeamParameters
{
    public double Ncr_y { get; set; }
    public double Ncr_z { get; set; }
    public double Ncr_TF { get; set; }
    public double Ncr_T { get; set; }

    /// <summary>
    /// NaN means no value was supplied, which is not the same as zero.
    /// </summary>
    public double AlphaCrOp { get; set; } = double.NaN;
    public double Mcr { get; set; } = double.NaN;
    public double Fn { get; set; } = double.NaN;

    /// <summary>
    /// This is for backward compatibility, where only checked cross sections were rotated by 180 degrees.
    /// </summary>
    public bool IsCrossSectionRotated { get; set; } 
    public bool IsFrameElement { get; set; } = false;
}
