/*
 * Records the internal forces and displacements at one location along the member, for the strong
 * and weak axes separately, in the units given by the property comments. Two helpers combine the
 * axes into a single magnitude. The values are set once in the constructor and never change
 * afterwards.
 */
namespace DaldaVo.Solver.Models.Results
{
    public class SectionalForce
    {
        /// <summary>
        /// All ten values are positional doubles stored without validation. The order is location,
        /// normal force, the four strong-axis values (shear, moment, rotation, deflection), then
        /// the same four for the weak axis. Swapped arguments are not detected.
        /// </summary>
        internal SectionalForce(double location, double normalForce, double strongAxisShearForce, double strongAxisBendingMoment, double strongAxisRotation, double strongAxisDeflection, double weakAxisShearForce, double weakAxisBendingMoment, double weakAxisRotation, double weakAxisDeflection)
        {
            Location = location;
            NormalForce = normalForce;
            StrongAxisShearForce = strongAxisShearForce;
            StrongAxisBendingMoment = strongAxisBendingMoment;
            StrongAxisRotation = strongAxisRotation;
            StrongAxisDeflection = strongAxisDeflection;
            WeakAxisShearForce = weakAxisShearForce;
            WeakAxisBendingMoment = weakAxisBendingMoment;
            WeakAxisRotation = weakAxisRotation;
            WeakAxisDeflection = weakAxisDeflection;
        }

        /// <summary>
        /// In mm
        /// </summary>
        public double Location { get; }
        /// <summary>
        /// In N
        /// </summary>
        public double NormalForce { get; }
        /// <summary>
        /// In N
        /// </summary>
        public double StrongAxisShearForce { get; }
        /// <summary>
        /// In N-mm
        /// </summary>
        public double StrongAxisBendingMoment { get; }
        /// <summary>
        /// In rad
        /// </summary>
        public double StrongAxisRotation { get; }
        /// <summary>
        /// In mm
        /// </summary>
        public double StrongAxisDeflection { get; }
        /// <summary>
        /// In N
        /// </summary>
        public double WeakAxisShearForce { get; }
        /// <summary>
        /// In N-mm
        /// </summary>
        public double WeakAxisBendingMoment { get; }
        /// <summary>
        /// In rad
        /// </summary>
        public double WeakAxisRotation { get; }
        /// <summary>
        /// In mm
        /// </summary>
        public double WeakAxisDeflection { get; }


        /// <summary>
        /// Combines both axes as a vector length, sqrt(weak² + strong²). Signs are lost, so the
        /// result is never negative. Example: 3 mm weak and 4 mm strong give 5 mm.
        /// </summary>
        public double GetTotalDeflection()
        {
            var totalDeflection = Math.Sqrt(Math.Pow(WeakAxisDeflection, 2) + Math.Pow(StrongAxisDeflection, 2));
            return totalDeflection;
        }

        /// <summary>
        /// Same vector sum for the moments. Example: 6e6 N-mm weak and 8e6 N-mm strong give 1e7
        /// N-mm.
        /// </summary>
        public double GetTotalBendingMoment()
        {
            var totalMoment = Math.Sqrt(Math.Pow(WeakAxisBendingMoment, 2) + Math.Pow(StrongAxisBendingMoment, 2));
            return totalMoment;
        }
    }
}
