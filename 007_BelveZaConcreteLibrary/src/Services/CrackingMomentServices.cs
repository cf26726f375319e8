/*
 * Finds the cracking moment of a concrete section under an axial force and biaxial bending by
 * linear elastic analysis. A 3x3 stiffness matrix is built from Shape properties and solved with
 * MathNet for an axial strain and two curvatures, giving a stress at any point. Brent's method
 * then scales the unit moment direction until the most stressed perimeter point reaches fctd. The
 * two factory methods fix the section, GammaCE and fctd for the instance. Results are memoized per
 * instance. After the first solution, tensile and compression-flagged bars are dropped from the
 * shape and the search is rerun up to five times. IsCracked compares the total design moment from
 * BendingMomentCapacityServices against a given Mcr.
 */
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.RootFinding;
using BelveZa.Concrete.BendingMomentCapacity.Library;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Material;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Services.GeometryService;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.Library.Services
{
    public class CrackingMomentServices
    {
        /// <summary>
        /// Design tensile strength is fctk005 divided by the partial factor. Example: fctk005 2.0
        /// with gammaCTension 1.5 gives fctd ≈ 1.333.
        /// </summary>
        public static CrackingMomentServices CreateForDesign(IConcreteSection concreteSection, double gammaCE, double gammaCTension)
        {
            return new CrackingMomentServices(concreteSection, gammaCE, concreteSection.Material.fctk005 / gammaCTension);
        }
        public static CrackingMomentServices CreateForCharacteristic(IConcreteSection concreteSection)
        {
            return new CrackingMomentServices(concreteSection, 1, concreteSection.Material.fctm);
        }

        private CrackingMomentServices(IConcreteSection concreteSection, double gammaCE, double fctd)
        {
            ConcreteSection = concreteSection;
            GammaCE = gammaCE;
            this.fctd = fctd;
        }
        public IConcreteSection ConcreteSection { get; }
        public double GammaCE { get; }
        public double fctd { get; }

        /// <summary>
        /// Kept for the life of the instance and never cleared. The key leaves out the moment
        /// magnitudes, because the result depends only on the axial force, the moment direction and
        /// the modulus.
        /// </summary>
        Dictionary<string, double> memoizationCache = new Dictionary<string, double>();
        
        /// <summary>
        /// Returns +∞ when both moments round to zero at 8 decimals. Otherwise it computes the
        /// short-term Mcr and the Mcr with the creep-reduced modulus, and returns the one smaller
        /// in absolute value.
        /// </summary>
        public double GetMcr_Biaxial_IncludingCreep(double NEd, double MyEd, double MzEd, double RH, double t0, double M0Eqp_M0Ed_Ratio)
        {
            if (Math.Round(MyEd, 8) == 0 && Math.Round(MzEd, 8) == 0)
                return double.PositiveInfinity;
            var Ecd_eff = YoungsModulusServices.GetEcd_eff(this.ConcreteSection, this.GammaCE, RH, t0, NEd, M0Eqp_M0Ed_Ratio);
            var result1 = GetMcr_Biaxial(NEd, MyEd, MzEd);
            var result2 = GetMcr_Biaxial(NEd, MyEd, MzEd, Ecd_eff);

            var ls = new List<double>() { result1, result2 };
            ls = ls.OrderBy(item => Math.Abs(item)).ToList();
            return ls.First();
        }

        /// <summary>
        /// Calculates the cracking moment of the section (Mcr) under given axial force and bending moments.
        /// At this moment, concrete stress at a point reaches fctd.
        /// </summary>
        /// <param name="NEd">Axial force</param>
        /// <param name="MyEd">Bending moment about the Y-axis</param>
        /// <param name="MzEd">Bending moment about the Z-axis</param>
        /// <returns>Cracking moment (Mcr)</returns>
        public double GetMcr_Biaxial(double NEd, double MyEd, double MzEd)
        {
            var Ecd = YoungsModulusServices.GetEcd(this.ConcreteSection, this.GammaCE);
            return GetMcr_Biaxial(NEd, MyEd, MzEd, Ecd);
        }



        private double GetMcr_Biaxial(double NEd, double MyEd, double MzEd, double Ecd)
        {
            // Atan2 turns the moment pair into a single direction. For example My = 30, Mz = 40
            // and My = 60, Mz = 80 both give about 0.927 rad, so they share one cache entry.
            var moment_angle_inRadians = Math.Atan2(MzEd, MyEd);
            var cacheKey = CacheKeyGenerator.GetCacheKey("GetMcr_Biaxial", (NEd, 0), (moment_angle_inRadians, 5), (Ecd, 0));

            double result;
            if (memoizationCache.ContainsKey(cacheKey))
            {
                result = memoizationCache[cacheKey];
            }
            else
            {
                Shape shapeWithSafeties = ShapeConverter.GetShapeForConcreteSection(ConcreteSection, Ecd);
                var crackingMomentResults = CalculateMcrUsingBrentsMethod(shapeWithSafeties, NEd, MyEd, MzEd, Ecd);
                double Mcr_new = crackingMomentResults.Mcr;  // Calculate the new cracking moment
                double previousMcr = 0.0;  // Initialize with a value that won't match the first iteration


                int maxIterations = 5;  // Set a maximum number of iterations to prevent infinite loops
                int iterationCount = 0;

                // Stops once two successive Mcr values are exactly equal or after five cracked
                // recalculations, whichever comes first.
                while (Mcr_new != previousMcr && iterationCount < maxIterations)
                {
                    previousMcr = Mcr_new;  // Save the last calculated Mcr

                    // Recalculate the stresses in each longitudinal reinforcement, and remove them in shape if they are in tension
                    List<LongitudinalReinforcement> toBeRemovedInShape = new List<LongitudinalReinforcement>();
                    // Bars flagged UseInCompression are always left out of the cracked shape. Only
                    // the other bars are tested for tension.
                    toBeRemovedInShape.AddRange(ConcreteSection.LongitudinalReinforcements.Where(item => item.UseInCompression == true));
                    // Each pass checks bar stresses with the stiffness of the uncracked shape,
                    // using the moments found at cracking in the previous pass.
                    var stiffnessMatrix = CreateStiffnessMatrix(shapeWithSafeties, Ecd);
                    foreach (var reinforcement in ConcreteSection.LongitudinalReinforcements.Where(item => item.UseInCompression == false))
                    {
                        double stressX = CalculateStressX(NEd, crackingMomentResults.MyAtCracking, crackingMomentResults.MzAtCracking, stiffnessMatrix, reinforcement.yPosition, reinforcement.zPosition, Ecd, 1.0);
                        // if the stress in the reinforcement is greater than 0, it means it is in tension and should not be considered in the section (since concrete has cracked)
                        if (stressX > 0)
                            toBeRemovedInShape.Add(reinforcement);
                    }
                    // stop when every reinforcement has been removed from the shape
                    if (ConcreteSection.LongitudinalReinforcements.Count == toBeRemovedInShape.Count)
                    {
                        break;
                    }
                    var crackedShape = ShapeConverter.GetShapeForConcreteSection(ConcreteSection, Ecd, toBeRemovedInShape);
                    crackingMomentResults = CalculateMcrUsingBrentsMethod(crackedShape, NEd, MyEd, MzEd, Ecd);
                    Mcr_new = crackingMomentResults.Mcr;

                    iterationCount++;
                }
                memoizationCache[cacheKey] = Mcr_new;
                result = Mcr_new;
            }

            return result;
        }

        /// <summary>
        /// Keeps only perimeter points on the tension side. Positive My keeps z &lt; 0 and positive
        /// Mz keeps y &gt; 0, matching the signs in the stress formula. Duplicate (y, z) points are
        /// then removed. If both moments round to zero, every point is kept.
        /// </summary>
        private CrackingMomentResults CalculateMcrUsingBrentsMethod(Shape shape, double NEd, double MyEd, double MzEd, double Ecd)
        {
            var perimeterCoordinates = shape.GetPerimeterCoordinates();
            if (Math.Round(MyEd, 8) > 0)
                perimeterCoordinates = perimeterCoordinates.Where(item => item.z < 0).ToList();
            else if (Math.Round(MyEd, 8) < 0)
                perimeterCoordinates = perimeterCoordinates.Where(item => item.z > 0).ToList();

            if (Math.Round(MzEd, 8) > 0)
                perimeterCoordinates = perimeterCoordinates.Where(item => item.y > 0).ToList();
            else if (Math.Round(MzEd, 8) < 0)
                perimeterCoordinates = perimeterCoordinates.Where(item => item.y < 0).ToList();

            perimeterCoordinates = perimeterCoordinates
                .GroupBy(c => new { c.y, c.z })
                .Select(g => g.First())
                .ToList();

            // Find the coordinate with the largest stress
            var pointToCalculateStress = FindCoordinateWithLargestStress(shape, NEd, MyEd, MzEd, Ecd, perimeterCoordinates);

            return FindK(NEd, MyEd, MzEd, shape, pointToCalculateStress.y, pointToCalculateStress.z, Ecd);
        }

        /// <summary>
        /// Chooses the point with the highest (most tensile) stress under the actual loads. An
        /// empty list makes First() throw.
        /// </summary>
        private Coordinate FindCoordinateWithLargestStress(Shape shape, double NEd, double MyEd, double MzEd, double Ecd, List<Coordinate> coordinates)
        {
            var kMatrixShapeWithSafty = CreateStiffnessMatrix(shape, Ecd);
            var coordinateStressPairs = new List<(double stress, Coordinate coordinate)>();

            foreach (var coordinate in coordinates)
            {
                var stress = CalculateStressX(NEd, MyEd, MzEd, kMatrixShapeWithSafty, coordinate.y, coordinate.z, Ecd, 1.0);
                coordinateStressPairs.Add((stress, coordinate));
            }
            var coordinateWithLargestStress = coordinateStressPairs.OrderByDescending(item => item.stress).First().coordinate;
            return coordinateWithLargestStress;
        }

        public static double CalculateStressX(double N, double My, double Mz, Shape shape, double Y, double Z, double E, double K = 1.0)
        {
            var kMatrix = CreateStiffnessMatrix(shape, E);
            return CalculateStressX(N, My, Mz, kMatrix, Y, Z, E, K);
        }

        /// <summary>
        /// Solves K·u = F for u = (εc, φz, φy) with F = (N, K·My, K·Mz), then stress = E·(εc - Z·φz
        /// + Y·φy). Positive stress is tension, compared against fctd.
        /// </summary>
        public static double CalculateStressX(double N, double My, double Mz, double[,] KMatrix, double Y, double Z, double E, double K = 1.0)
        {
            var forces = new double[] { N, K * My, K * Mz };
            var displacements = CalculateDisplacement(forces, KMatrix);
            var epsilonC = displacements[0];
            var phiZ = displacements[1];
            var phiY = displacements[2];
            var stress = E * (epsilonC - Z * phiZ + Y * phiY);
            return stress;
        }

        /// <summary>
        /// Section properties are rounded to 8 decimals before use. The matrix is symmetric, with
        /// the first moments linking axial force to curvature.
        /// </summary>
        static double[,] CreateStiffnessMatrix(Shape shape, double E)
        {
            var A = Math.Round(shape.A(), 8);
            var Sy = Math.Round(shape.Sy(), 8);
            var Sz = Math.Round(shape.Sz(), 8);
            var Iy = Math.Round(shape.Iy(), 8);
            var Iz = Math.Round(shape.Iz(), 8);
            var Iyz = Math.Round(shape.Iyz(), 8);
            var kMatrix = new double[,] {
                { E* A, -E * Sy, E * Sz },
                { -E * Sy, E * Iy, -E * Iyz },
                { E* Sz, -E * Iyz, E * Iz }
            };
            return kMatrix;
        }

        /// <summary>
        /// Normalises the moments to a unit direction, so the root k is the moment magnitude at
        /// cracking. With My = 30 and Mz = 40 the direction is (0.6, 0.8), and k = 50 returns 30
        /// and 40.
        /// </summary>
        CrackingMomentResults FindK(double N, double My, double Mz, Shape shape, double Y, double Z, double E)
        {
            var vectorLength = Math.Sqrt(My * My + Mz * Mz);
            var normalizedMy = 1.0;
            var normalizedMz = 0.0;
            if (vectorLength != 0)
            {
                normalizedMy = My / vectorLength;
                normalizedMz = Mz / vectorLength;
            }
            Func<double, double> stressAtStart = (double K) => CalculateStressX(N, normalizedMy, normalizedMz, shape, Y, Z, E, K) - fctd;

            var lowerLimit = 0;
            var upperLimit = 1e8;

            // If the axial force alone already pushes the chosen point past fctd, the section
            // counts as cracked at zero moment.
            var stressAtLowerLimit = CalculateStressX(N, 0, 0, shape, Y, Z, E, 1.0);
            if (stressAtLowerLimit > fctd)
                return new CrackingMomentResults(0, 0);

            // Searches k in [0, 1e8] with tolerance 1e-8 and at most 100 iterations. The function
            // is the stress at the point minus fctd.
            var k = Brent.FindRoot(stressAtStart, lowerLimit, upperLimit, 1e-8, maxIterations: 100);
            return new CrackingMomentResults(k * normalizedMy, k * normalizedMz);
        }

        static double[] CalculateDisplacement(double[] F, double[,] K)
        {
            if (F.Length != 3 || K.GetLength(0) != 3 || K.GetLength(1) != 3)
            {
                throw new ArgumentException("F must be a 1x3 matrix and K must be a 3x3 matrix.");
            }
            var vectorF = Vector<double>.Build.DenseOfArray(F);
            var matrixK = Matrix<double>.Build.DenseOfArray(K);
            var vectorA = matrixK.Solve(vectorF);
            return vectorA.ToArray();
        }
        public bool IsCrackedY(double NEd, double MyEd, double McrY)
        {
            // Checks the Y component alone, passing zero for Mz and disregarding the eccentricity
            // flagged as Y.
            return IsCracked(NEd, MyEd, 0, McrY, disregardEccentricityZ: false, disregardEccentricityY: true);
        }
        public bool IsCrackedZ(double NEd, double MzEd, double McrZ)
        {
            return IsCracked(NEd, 0, MzEd, McrZ, disregardEccentricityZ: true, disregardEccentricityY: false);
        }
        public bool IsCracked(double NEd, double MyEd, double MzEd, double Mcr, bool disregardEccentricityZ = false, bool disregardEccentricityY = false)
        {
            var loads = BendingMomentCapacityServices.GetLoads(ConcreteSection, NEd, MyEd, MzEd, true, disregardEccentricityZ: disregardEccentricityZ, disregardEccentricityY: disregardEccentricityY);
            double MEd = loads.MTotal;
            // Equality counts as cracked, and both sides are compared by absolute value, so their
            // signs do not matter.
            return Math.Abs(MEd) >= Math.Abs(Mcr);
        }
        internal static string ConsoleText = "";
    }
}
