/*
 * Evaluates a combined compression and biaxial bending buckling utilization about the y axis. It
 * adds compressive stress over kcy times its design strength, the y bending ratio, and km times
 * the z bending ratio. The constructor stores all eight inputs and throws on NaN values or on
 * non-positive factors and strengths. It then runs Calculate once, so Utilization and the LaTeX
 * text are fixed when construction returns. Calculate also trims the LaTeX string to the bending
 * terms whose stresses are non-zero.
 */
using BelveZa.Timber.Library.Models;
using System;

namespace BelveZa.Timber.Library.EN1995_1_1.Section6_3_2_Buckling
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    public class Eq6_23_CombinedBendingBucklingUtilization : Eq_UtilizationBase, IEq_CombinedBendingBucklingUtilization
    {
        public string Equation { get; } = "Eq. 6.23";
        public override string EquationLatexString { get; private protected set; } = @"\frac{\sigma_{c,0,d}}{k_{c,y} \cdot f_{c,0,d}} + \frac{\sigma_{m,y,d}}{f_{m,y,d}} + k_{m} \cdot \frac{\sigma_{m,z,d}}{f_{m,z,d}}";
        public Eq6_23_CombinedBendingBucklingUtilization(double kcy, double sigmaC0d, double fc0d, double sigmaMyd, double fMyd, double sigmaMzd, double fMzd, double km)
        {
            this.kcy = kcy;
            this.SigmaC0d = sigmaC0d;
            this.fc0d = fc0d;
            this.SigmaMyd = sigmaMyd;
            this.fMyd = fMyd;
            this.SigmaMzd = sigmaMzd;
            this.fMzd = fMzd;
            this.km = km;
            // Stresses may be zero or negative, but kcy, km and every strength must be positive,
            // which keeps the divisors in Calculate away from zero.
            if (this.kcy <= 0 || double.IsNaN(this.kcy))
                throw new Exception($"kcy is out of range - {this.kcy}");
            if (double.IsNaN(this.SigmaC0d))
                throw new Exception($"SigmaT0d is out of range - {this.SigmaC0d}");
            if (this.fc0d <= 0 || double.IsNaN(this.fc0d))
                throw new Exception($"fT0d is out of range - {this.fc0d}");
            if (double.IsNaN(this.SigmaMyd))
                throw new Exception($"SigmaMyd is out of range - {this.SigmaMyd}");
            if (this.fMyd <= 0 || double.IsNaN(this.fMyd))
                throw new Exception($"fMyd is out of range - {this.fMyd}");
            if (double.IsNaN(this.SigmaMzd))
                throw new Exception($"SigmaMzd is out of range - {this.SigmaMzd}");
            if (this.fMzd <= 0 || double.IsNaN(this.fMzd))
                throw new Exception($"fMzd is out of range - {this.fMzd}");
            if (this.km <= 0 || double.IsNaN(this.km))
                throw new Exception($"km is out of range - {this.km}");
            Calculate();
        }
        public double kcy { get; }
        public double SigmaC0d { get; }
        public double fc0d { get; }
        public double SigmaMyd { get; }
        public double fMyd { get; }
        public double SigmaMzd { get; }
        public double fMzd { get; }
        public double km { get; }

        private void Calculate()
        {
            // With no stress at all the result is 0 and the default three-term LaTeX string is
            // kept.
            if (this.SigmaC0d == 0 && this.SigmaMyd == 0 && this.SigmaMzd == 0)
            {
                Utilization = 0;
                return;
            }
            if (this.SigmaC0d != 0 && double.IsNaN(this.fc0d) && this.fc0d <= 0)
            {
                Utilization = double.NaN;
                return;
            }
            if (this.SigmaMyd != 0 && double.IsNaN(this.fMyd) && this.fMyd <= 0)
            {
                Utilization = double.NaN;
                return;
            }
            if (this.SigmaMzd != 0 && double.IsNaN(this.fMzd) && this.fMzd <= 0)
            {
                Utilization = double.NaN;
                return;
            }
            // Absolute values make the sign of each stress irrelevant. Example: sigmaC0d -5, kcy
            // 0.774 and fc0d 13 give 5 / 10.06 = 0.497; sigmaMyd 8 over fMyd 16.6 adds 0.482; with
            // sigmaMzd 0 the total is 0.979.
            Utilization = Math.Abs(this.SigmaC0d) / (this.kcy * this.fc0d) + Math.Abs(this.SigmaMyd) / this.fMyd + this.km * Math.Abs(this.SigmaMzd) / this.fMzd;

            // The LaTeX selection never drops the compression term. Only a bending term whose
            // stress is exactly zero is removed, and when both bending stresses are non-zero no
            // branch matches and the default string stays.
            if (this.SigmaMzd == 0 && this.SigmaMyd != 0)
            {
                this.EquationLatexString = @"\frac{\sigma_{c,0,d}}{k_{c,y} \cdot f_{c,0,d}} + \frac{\sigma_{m,y,d}}{f_{m,y,d}}";
                return;
            }
            if (this.SigmaMyd == 0 && this.SigmaMzd != 0)
            {
                this.EquationLatexString = @"\frac{\sigma_{c,0,d}}{k_{c,y} \cdot f_{c,0,d}} + k_{m} \cdot \frac{\sigma_{m,z,d}}{f_{m,z,d}}";
                return;
            }
            if (this.SigmaMzd == 0 && this.SigmaMyd == 0)
            {
                this.EquationLatexString = @"\frac{\sigma_{c,0,d}}{k_{c,y} \cdot f_{c,0,d}}";
                return;
            }
        }
    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
