using BelveZa.Concrete.BendingMomentCapacity.Library.Logger;
using BelveZa.Concrete.BendingMomentCapacity.Library.Models;
using BelveZa.Concrete.BendingMomentCapacity.Library.Models.RootFindingModels;
using BelveZa.Concrete.BendingMomentCapacity.Library.RootFinding;
using BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions;
using BelveZa.Concrete.BendingMomentCapacity.Library.StressDistributions.Concrete;

namespace BelveZa.Concrete.BendingMomentCapacity.Library.Services
    {
        /// <summary>
        /// Neutral axis depth via Brent's method (bisection + inverse quadratic interpolation)
        /// on the net axial force equilibrium equation f(x) = F_concrete(x) + F_steel(x) + P = 0.
        /// </summary>
        internal class NeutralAxisDepthUsingBrentsMethod
        {
            private double? _NeutralAxisDepth = null;
            /// <summary>
            /// Also the lower search bound, so the neutral axis depth is kept just above zero and
            /// never exactly zero.
            /// </summary>
            private static double XTol = 1E-10;
            private MethodCallLoggingModel? parentMethodCall = null;
            private Dictionary<string, IRootFindingResult> memoizationCache = new Dictionary<string, IRootFindingResult>();

            public NeutralAxisDepthUsingBrentsMethod(
                List<ConcreteLayer> layers,
                List<LongitudinalReinforcement> longitudinalReinforcements,
                double axialForce,
                IStressStrainRelations StressStrainRelations,
                double Epsilon_Cu,
                MethodCallLoggingModel? parentMethodCall)
            {
                Layers = layers;
                LongitudinalReinforcement = longitudinalReinforcements;
                AxialForce = axialForce;
                this.StressStrainRelations = StressStrainRelations;
                this.parentMethodCall = parentMethodCall;
            }

            // Store important inputs as read only ...
            internal List<ConcreteLayer> Layers { get; }
            internal List<LongitudinalReinforcement> LongitudinalReinforcement { get; }
            internal double AxialForce { get; }
            internal IStressStrainRelations StressStrainRelations { get; }
            /// <summary>
            /// Static, so it is shared by all instances and cleared whenever any instance starts a
            /// fresh search.
            /// </summary>
            internal static string ConsoleText = "";

            /// <summary>
            /// Find neutral axis depth via Brent's method on the net axial force residual.
            /// </summary>
            public double FindNeutralAxisDepth()
                {
                // The depth is computed once and cached; later calls return the stored value.
                if (_NeutralAxisDepth == null)
                    {
                        ConsoleText = "";

                    // Pre-convergence algebraic detection of the compression-reinforcement-governed equilibrium case.
                    // If detected, returns a clean equilibrium solution without entering Brent's method.
                    double? preConvergenceSolution = TrySolveCompressionReinforcementGovernedEquilibrium();
                    // When the algebraic case applies, StressStrainRelations.EpsilonAtTop has
                    // already been set by that routine, and Brent's method is skipped.
                    if (preConvergenceSolution.HasValue)
                        {
                            _NeutralAxisDepth = preConvergenceSolution;
                            return _NeutralAxisDepth.Value;
                        }

                        double x1 = XTol;
                        double x2;
                        if (StressStrainRelations is RectangularStressBlockStressStrainRelations rectangular)
                        {
                            // With a rectangular block of factor Lambda, a depth of h2 / Lambda
                            // puts the block over the deepest layer. Example: h2 = 0.5 and Lambda
                            // = 0.8 give 0.625, unless a bar lies deeper.
                            x2 = Math.Max(LongitudinalReinforcement.Max(item => item.Depth), Layers.Max(item => item.h2) / rectangular.Lambda);
                        }
                        else
                        {
                            // Other distributions get a far larger upper bound (1000 times the
                            // deepest bar or layer), so the bracket can hold near-uniform
                            // compression.
                            x2 = Math.Max(LongitudinalReinforcement.Max(item => item.Depth), Layers.Max(item => item.h2)) * 1000;
                        }


                        // Run Brent's method
                        bool Success = BrentSolver.TryFindRoot(
                            CheckForce,
                            x1,
                            x2,
                            1E-8,
                            100,
                            10,
                            out double xBar);

                        // If the residuals at the two bounds have opposite signs, or either is
                        // zero, neither branch below runs, _NeutralAxisDepth stays null, and the
                        // .Value at the end throws.
                        if (!Success)
                        {
                            // When Brent's method fails, check if we should fall back to compression reinforcement scenario
                            double residualAtBound1 = CheckForce(x1).Value;
                            // Both bound evaluations come from the memoization cache when the
                            // solver has already evaluated them.
                            double residualAtBound2 = CheckForce(x2).Value;

                            // If both residuals are negative or both are positive, we may be in compression reinforcement scenario
                            if (residualAtBound1 < 0 && residualAtBound2 < 0)
                            {
                                // Force neutral axis to maximum depth for compression reinforcement scenario
                                _NeutralAxisDepth = x2;
                            }
                            else if (residualAtBound1 > 0 && residualAtBound2 > 0)
                            {
                                // Force neutral axis to minimum depth (may not be physically realistic but handles edge case)
                                _NeutralAxisDepth = x1;
                            }
                        }
                        else
                        {
                            _NeutralAxisDepth = xBar;
                        }
                    }

                    return _NeutralAxisDepth.Value;
                }

            /// <summary>
            /// Pre-convergence algebraic detection for the compression-reinforcement-governed
            /// equilibrium case (rectangular stress block only): when the combined yield force of
            /// the compression bars plus the axial force reaches the combined yield force of the
            /// tension bars, the neutral axis is placed at a minimal depth and the strain at the
            /// top is solved from the steel force equilibrium alone.
            /// </summary>
            private double? TrySolveCompressionReinforcementGovernedEquilibrium()
            {
                    // Only applies to the rectangular stress block.
                    if (!(StressStrainRelations is RectangularStressBlockStressStrainRelations))
                        return null;

                    // Bars shallower than this depth are left out of the tension group, so each
                    // curvature divisor below stays positive.
                    const double AbsoluteMinimumNeutralAxisDepth = 1e-5;

                    var compressionBars = LongitudinalReinforcement
                        .Where(item => item.Depth < 0 && item.UseInCompression)
                        .ToList();
                    var tensionBars = LongitudinalReinforcement
                        .Where(item => item.Depth > AbsoluteMinimumNeutralAxisDepth)
                        .ToList();

                    if (!compressionBars.Any() || !tensionBars.Any())
                        return null;

                    // Compression bar yield capacities, tested as a group
                    double totalCompressionYieldForce = compressionBars.Sum(item => item.Area * item.ReinforcementYieldStrength);

                    // Tension bar yield capacities
                    double totalTensionYieldForce = tensionBars.Sum(item => item.Area * item.ReinforcementYieldStrength);

                    // The relative tolerance of 1e-9 stops rounding from deciding the test when
                    // compression plus axial force exactly equals tension.
                    double forceResidualTolerance = totalTensionYieldForce * 1e-9;

                    // Continues only when the compression yield force plus the axial force reaches
                    // the tension yield force.
                    if (totalCompressionYieldForce + AxialForce < totalTensionYieldForce - forceResidualTolerance)
                        return null;  // Tension-governed purely, or mixed - don't interfere

                    double curvatureAtTensionYield = tensionBars.Max(item => item.StrainAtYield / (item.Depth - AbsoluteMinimumNeutralAxisDepth));
                    double curvatureAtCompressionYield = compressionBars.Max(item => item.StrainAtYield / Math.Abs(item.Depth - AbsoluteMinimumNeutralAxisDepth));

                    // Each bound on the top strain is a curvature times the minimum depth: at the
                    // lower bound the first tension bar yields, and at the upper bound the first
                    // compression bar yields.
                    double epsilonTopLowerBound = curvatureAtTensionYield * AbsoluteMinimumNeutralAxisDepth;
                    double epsilonTopUpperBound = curvatureAtCompressionYield * AbsoluteMinimumNeutralAxisDepth;
                    // Each call sets xNeutralAxis and EpsilonAtTop on the shared
                    // StressStrainRelations as a side effect, so the state left behind is that of
                    // the last evaluation.
                    double forceResidualLowerBound = SteelForceResidual(epsilonTopLowerBound, AbsoluteMinimumNeutralAxisDepth);
                    double forceResidualUpperBound = SteelForceResidual(epsilonTopUpperBound, AbsoluteMinimumNeutralAxisDepth);

                    double epsilonTopSolution;

                    // A sign change between the two bounds means a root exists, so Brent's method
                    // is applied only to the top strain.
                    if (forceResidualLowerBound <= 0 && forceResidualUpperBound >= 0)
                    {
                        bool foundRoot = BrentSolver.TryFindRoot(
                            epsilonTop => new DifferenceInForceReactionToAxialLoad(StressStrainRelations, SteelForceResidual(epsilonTop, AbsoluteMinimumNeutralAxisDepth)),
                            epsilonTopLowerBound,
                            epsilonTopUpperBound,
                            1e-8,
                            100,
                            10.0,
                            out epsilonTopSolution);

                        if (!foundRoot)
                            return null;
                    }
                    else if (forceResidualLowerBound <= 0 && forceResidualUpperBound <= 0)
                    {
                        // When both residuals are zero or negative, the upper bound, where the
                        // compression bars yield, is used as the solution.
                        epsilonTopSolution = epsilonTopUpperBound;
                    }
                    else
                    {
                        return null;
                    }

                    // Set again after the bound and root evaluations, so the stored top strain is
                    // the solution rather than the last trial value.
                    StressStrainRelations.EpsilonAtTop = epsilonTopSolution;

                    // The neutral axis sits at the minimum depth in this scenario.
                    return AbsoluteMinimumNeutralAxisDepth;
                }
            
            /// <summary>
            /// Residual of the steel forces plus the axial force only; no concrete force is
            /// included.
            /// </summary>
            private double SteelForceResidual(double epsilonTop, double neutralAxisDepth)            {
                StressStrainRelations.xNeutralAxis = neutralAxisDepth;
                StressStrainRelations.EpsilonAtTop  = epsilonTop;
                return GetRebarForces(neutralAxisDepth) + AxialForce;
            }

            /// <summary>
            /// Evaluate the equilibrium residual f(x) = F_concrete(x) + F_steel(x) + P at
            /// neutral axis depth x. A root of f(x) = 0 is a section in true equilibrium with
            /// the applied axial load — this is the function Brent's method drives to zero.
            /// </summary>
            private IRootFindingResult CheckForce(double x)
            {
                // Results are memoized by depth so that repeated evaluations by the solver and the
                // fallback do not rebuild layers.
                var memoKey = $"{nameof(CheckForce)}_{x}";
                if (memoizationCache.ContainsKey(memoKey))
                    return memoizationCache[memoKey];

                // Create detailed logging for this method call
                string methodCallName = $"{nameof(CheckForce)}_{x}";
                var methodCall = LoggerProvider.Instance.LogMethodCall(methodCallName, nameof(NeutralAxisDepthUsingBrentsMethod));

                // Register as nested call if we have a parent
                parentMethodCall?.AddNestedCall(methodCall);

                // Must be set before the layers are converted, because the conversion reads
                // StressStrainRelations.
                StressStrainRelations.xNeutralAxis = x;
                List<ConcreteLayer> concreteLayers = Layers.ConvertToConcreteLayers(StressStrainRelations);

                IRootFindingResult checkForceResult;
                if (StressStrainRelations is RectangularStressBlockStressStrainRelations)
                {
                    checkForceResult = CheckForceRectangularStressBlock(x, concreteLayers);
                }
                else
                {
                    checkForceResult = CheckForceAllDistributions(x, concreteLayers);
                }

                memoizationCache[memoKey] = checkForceResult;
                return checkForceResult;
            }

            private IRootFindingResult CheckForceAllDistributions(double x, List<ConcreteLayer> concreteLayers)
            {
                // AXIAL force check FOR ALL DISTRIBUTIONS
                double forceConc = concreteLayers.Sum(item => item.GetForce(x, StressStrainRelations));
                // Force in the reinforcement
                double forceRein = GetRebarForces(x);
                // Adjust this to the axial force
                double forceTotal = forceConc + forceRein + AxialForce;
                DifferenceInForceReactionToAxialLoad differenceInForceReactionToAxialLoad
                    = new DifferenceInForceReactionToAxialLoad(StressStrainRelations, forceTotal);
                return differenceInForceReactionToAxialLoad;
            }

            private IRootFindingResult CheckForceRectangularStressBlock(double x, List<ConcreteLayer> concreteLayers)
            {
                // AXIAL force check ONLY FOR RECTANGULAR DISTRIBUTION
                if (StressStrainRelations is RectangularStressBlockStressStrainRelations stressStrainRelations)
                {
                    double lambda = stressStrainRelations.Lambda;
                    double EtaFcd = stressStrainRelations.GetEtaFcd();
                    double forceConc = 0;

                    foreach (ConcreteLayer layer in concreteLayers)
                    {
                        double EtaFcdLinear = EtaFcd;
                        double B1 = layer.BTop;
                        double B2 = layer.BBottom;
                        double LayerDepth = layer.LayerDepth;
                        double h1 = layer.h1;
                        double h1Linear = layer.h1;
                        double h2 = layer.h2;

                        // A layer counts fully when its top, h1, lies above the block depth lambda
                        // * x; it is not clipped at the block edge. Example: lambda = 0.8 and x =
                        // 0.1 include every layer with h1 < 0.08.
                        if (h1 < lambda * x)
                        {
                            // condition where the depth from top to h1 is less than the neutral axis depth, so the stress block applies
                            // Integrate along the depth of the layer
                            double forceInLayer = ((B1 + B2) / 2) * LayerDepth * EtaFcdLinear;
                            forceConc = forceConc + forceInLayer;
                        } // Skip if the depth is not within the stress block
                    }

                    // Force in the reinforcement
                    double forceRein = GetRebarForces(x);
                    // Adjust this to the axial force
                    double forceTotal = forceConc + forceRein + AxialForce;
                    DifferenceInForceReactionToAxialLoad differenceInForceReactionToAxialLoad
                        = new DifferenceInForceReactionToAxialLoad(StressStrainRelations, forceTotal);
                    return differenceInForceReactionToAxialLoad;
                }

                throw new Exception("Stress distribution is not rectangular stress block");
            }

            private double GetRebarForces(double x)
            {
                double forceRein = 0;
                foreach (var Row in LongitudinalReinforcement)
                {
                    // Each bar's force is given the concrete stress at the bar's depth, which
                    // GetForceInReinforcement then uses.
                    double SignedStress = StressStrainRelations.GetDisplacedConcreteStress(Row.Depth, Row.Diameter);
                    forceRein += Row.GetForceInReinforcement(x, StressStrainRelations.EpsilonAtTop, SignedStress);
                }
                return forceRein;
            }

            private void AddLineToConsoleText(double x, double forceTotal, double forceConcrete, double forceRebar)
            {
                ConsoleText += $"Neutral axis depth = {x} - Sum of forces = {forceTotal} - forceConcrete = {forceConcrete} - forceRebar = {forceRebar} \n";
            }

        }
    }
