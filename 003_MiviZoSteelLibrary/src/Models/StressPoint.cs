using MiviZo.Steel.Library.Models.Geometry;

namespace MiviZo.Steel.Library.Models;

/// <summary>
/// A point of a cross-section, in coordinates about the centroid, where the elastic stresses are
/// checked. It holds the section constants it was built with, the first moments of area Sy and Sz
/// of the part cut off beyond it, and its sectorial coordinate and first moment.
/// </summary>
public class StressPoint
{
    public StressPoint(double y, double z, double t, double omega, double a, double iy, double iz, double it,
        double iOmega, double sy = 0, double sz = 0, double sw = double.NaN, ITauMxTCalculator? tauMxTCalculator = null)
    {
        Y = y;
        Z = z;
        this.t = t;
        Omega = omega;
        A = a;
        Iy = iy;
        Iz = iz;
        It = it;
        IOmega = iOmega;
        Sy = sy;
        Sz = sz;
        SOmega = sw;
        TauMxTCalculator = tauMxTCalculator;
    }

    /// <summary>
    /// Sy and Sz are the first moments of <paramref name="shape"/>, the part of the section beyond
    /// the point; an empty shape gives zero.
    /// </summary>
    public StressPoint(double y, double z, double t, double omega, double a, double iy, double iz, double it,
        double iOmega, Shape shape, ITauMxTCalculator? tauMxTCalculator = null, double omegaArea = double.NaN)
        : this(y, z, t, omega, a, iy, iz, it, iOmega, shape.Sy(), shape.Sz(), omegaArea, tauMxTCalculator)
    {
    }

    public double Y { get; }
    public double Z { get; }
    public double t { get; }
    public double Omega { get; }
    public double A { get; }
    public double Iy { get; }
    public double Iz { get; }
    public double It { get; }
    public double IOmega { get; }
    public double Sy { get; }
    public double Sz { get; }
    public double SOmega { get; }
    public ITauMxTCalculator? TauMxTCalculator { get; }

    /// <summary>
    /// Normal stress N/A + My·z/Iy + Mz·y/Iz + B·ω/Iω, negative in compression. A load that is
    /// zero adds nothing, so a point without a sectorial coordinate still works without bimoment.
    /// </summary>
    public double SigmaX(double n, double my, double mz, double b)
    {
        double sigma = n / A;
        if (my != 0) sigma += my * Z / Iy;
        if (mz != 0) sigma += mz * Y / Iz;
        if (b != 0) sigma += b * Omega / IOmega;
        return sigma;
    }

    /// <summary>
    /// Shear stress from the shear forces (V·S/(I·t)), the St Venant torque and the warping torque
    /// (-Tw·Sω/(Iω·t)).
    /// </summary>
    public double TauXY(double vy, double vz, double mt, double mw)
    {
        double tau = 0;
        if (vz != 0) tau += vz * Sy / (Iy * t);
        if (vy != 0) tau += vy * Sz / (Iz * t);
        if (mt != 0) tau += TauMxTCalculator?.GetTauMxT(this, mt) ?? mt * t / It;
        if (mw != 0) tau += -mw * SOmega / (IOmega * t);
        return tau;
    }
}
