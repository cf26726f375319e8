/*
 * Sets up and runs linear buckling (eigenvalue) analyses for a column, adding load-height effects
 * and weak-axis restraint supports. The constructor fixes the settings, then derives two offsets
 * from the derived class's cross-section top and bottom: a beam eccentricity for weak-axis
 * restraints and a load eccentricity for the load attack point. CalculateCriticalLoadResult turns
 * the column's loads into destabilizing FEA loads, asks the derived class for per-element
 * non-linear settings and hands both to the model's eigenvalue solver. GetSupports replaces the
 * base supports with restraint-aware node supports when the weak axis is restrained at top or
 * bottom.
 */
using MelsaBex.Library.Models;
using MelsaBex.Library.Models.Loads;
using MelsaBex.Library.Models.Results;
using MelsaBex.Library.Models.Supports;
using DaldaVo.Solver.Enums;
using DaldaVo.Solver.Models;
using DaldaVo.Solver.Models.Loads;
using DaldaVo.Solver.Models.Results;
using DaldaVo.Solver.Models.Settings;
using DaldaVo.Solver.Models.Supports;
using Load = DaldaVo.Solver.Models.Loads.Load;

namespace DaldaVo.Solver.Calculators
{
    internal abstract class CriticalLoadCalculator : FEACalculator
    {
        /// <summary>
        /// BucklingSettings must be assigned first, because both Get*Eccentricity calls read it.
        /// They also call the abstract GetCrossSectionTopAndBottom before the derived constructor
        /// body has run, so overrides can only rely on state set by base constructors or passed in.
        /// </summary>
        internal CriticalLoadCalculator(Column column, BucklingSettings bucklingSettings) : base(column) 
        {
            BucklingSettings = bucklingSettings ?? throw new ArgumentNullException(nameof(bucklingSettings));
            Eccentricity = GetEccentricity();
            LoadEccentricity = GetLoadEccentricity();
         }

        internal BucklingSettings BucklingSettings { get; }
        protected Eccentricity Eccentricity { get; }
        private double LoadEccentricity { get; }

        protected abstract (double top, double bottom) GetCrossSectionTopAndBottom();
        protected abstract IEnumerable<ElementNonLinearSettings> GetElementNonLinearSettings(IEnumerable<SectionalForce> firstOrderSectionalForces, LoadCollection loads);

        protected virtual CriticalLoadResult CalculateCriticalLoadResult(IEnumerable<SectionalForce> firstOrderSectionalForces, IEnumerable<Load> loads, CancellationToken cancellationToken) 
        { 
            cancellationToken.ThrowIfCancellationRequested();
            LoadCollection feaLoads = GetPolyDestabilizingFEALoads(loads);
            var nonLinearSettings = GetElementNonLinearSettings(firstOrderSectionalForces, feaLoads);
            // The eigenvalue solve takes the cancellation token as well, so cancellation can still
            // happen after the check at the start of this method.
            CriticalLoadResult criticalLoadResult = Model.SolveEgenvalues(nonLinearSettings, feaLoads, cancellationToken);
            return criticalLoadResult;
        }

        protected double GetCriticalLoadFactor(CriticalLoadResult criticalLoadResult)
        {
            // A negative factor is mapped to positive infinity, so callers treat it as no critical
            // load in the applied direction. A factor of zero or above passes through unchanged.
            double criticalLoadFactor = criticalLoadResult.CritialLoadFactor;
            if (criticalLoadFactor < 0) criticalLoadFactor = double.PositiveInfinity;
            return criticalLoadFactor;
        }

        protected LoadCollection GetPolyDestabilizingFEALoads(IEnumerable<Load> loads)
        {
            var builder = LoadCollectionBuilder.NewBuilder(Model);
            // With no load eccentricity, for example a Middle attack point, an empty collection is
            // returned and no load-height effect enters the eigenvalue problem.
            if (LoadEccentricity == 0) return builder.Build();


            List<IDestabilizingLoad> feaLoads = [];
            // If twist is restrained, nothing is added to the builder and the collection stays
            // empty.
            if (!BucklingSettings.TwistRestrained)
            {
                foreach (var load in loads)
                {
                    switch (load)
                    {
                        // Each distributed load can produce one FEA load per covered element. A
                        // point load produces at most one, and only when it acts along local Z.
                        case DistributedLoad distributedLoad:
                            feaLoads.AddRange(GetPolyDestabilizingFEALoads(builder.NewDistributedElementLoadBuilder, distributedLoad));
                            break;
                        case PointLoad pointLoad:
                            IDestabilizingLoad? nodalLoad = GetPolyDestabilizingFEALoads(builder.NewNodalLoadBuilder, pointLoad);
                            if (nodalLoad != null) feaLoads.Add(nodalLoad);
                            break;
                        // Point moments, self-weight and distributed bending add no destabilizing
                        // load. Any other load type throws.
                        case PointMoment pointMoment:
                            break;
                        case SelfWeight selfWeigt: 
                            break;
                        case DistributedBending distributedBending:
                            break;
                        default: throw new Exception();
                    }
                }
                foreach (var feaLoad in feaLoads)
                {
                    builder.WithDestabilizingLoad(feaLoad);
                }
            }
            var collection = builder.Build();
            return collection;
        }

        protected override List<NodalSupport> GetSupports(Func<INodalSupportBuilderStep1> newBuilder)
        {
            // Under top or bottom weak-axis restraint, every node gets a support from
            // GetMelsaBexSupport, including nodes without a column support. Otherwise the base
            // class decides.
            if(BucklingSettings.WeakAxisRestrained== WeakAxisRestraint.TopRestraint || BucklingSettings.WeakAxisRestrained == WeakAxisRestraint.BottomRestraint)
            {
                List<NodalSupport> result = [];
                foreach(var node in Nodes)
                {
                    result.Add(GetMelsaBexSupport(newBuilder, node));
                }
                return result;
            }
            else
            {
                return base.GetSupports(newBuilder);
            }
        }

        private NodalSupport GetMelsaBexSupport(Func<INodalSupportBuilderStep1> newBuilder, Node node)
        {
            // A support matches a node only if its Location equals node.X exactly.
            Support? support = Column.Supports.ToList().Find(item => item.Location == node.X);

            // Y displacement is restrained at every node this method builds. A node with no
            // matching support gets only this restraint.
            var feaSupportBuilder = newBuilder
                .Invoke()
                .WithNode(node)
                .WithYDisplacementRestrained();


            NodalSupport feaSupport;


            if (support != null)
            {
                // A fixed Y-axis deformation fully restrains rotation about X and takes priority
                // over the support's own rotation-about-X condition. The else branch is only
                // reached when Y deformation is not fixed.
                if (support.YAxisDeformation.Type == SupportConditionType.Fixed && (BucklingSettings.WeakAxisRestrained == WeakAxisRestraint.TopRestraint || BucklingSettings.WeakAxisRestrained == WeakAxisRestraint.BottomRestraint))
                {
                    feaSupportBuilder.WithRotationAboutXAxisRestrained();
                }

                else if (support.RotationAboutXAxis.Type != SupportConditionType.Free)
                {
                    (double? feaSpring, double feaMin, double feaMax) = GetFEASupportCondition(support.RotationAboutXAxis);
                    // GetFEASupportCondition supplies the spring value and the min and max limits.
                    // Every non-free degree of freedom below follows the same pattern.
                    feaSupportBuilder
                        .WithRotationAboutXAxisRestrained(feaSpring, feaMin, feaMax);
                }


                if (support.RotationAboutZAxis.Type != SupportConditionType.Free)
                {
                    (double? feaSpring, double feaMin, double feaMax) = GetFEASupportCondition(support.RotationAboutZAxis);
                    feaSupportBuilder
                        .WithRotationAboutZAxisRestrained(feaSpring, feaMin, feaMax);
                }

                if (support.XAxisDeformation.Type != SupportConditionType.Free)
                {
                    (double? feaSpring, double feaMin, double feaMax) = GetFEASupportCondition(support.XAxisDeformation);
                    feaSupportBuilder
                        .WithXDisplacementRestrained(feaSpring, feaMin, feaMax);
                }

                if (support.ZAxisDeformation.Type != SupportConditionType.Free)
                {
                    (double? feaSpring, double feaMin, double feaMax) = GetFEASupportCondition(support.ZAxisDeformation);
                    feaSupportBuilder
                        .WithZDisplacementRestrained(feaSpring, feaMin, feaMax);
                }

                if (support.RotationAboutYAxis.Type != SupportConditionType.Free)
                {
                    (double? feaSpring, double feaMin, double feaMax) = GetFEASupportCondition(support.RotationAboutYAxis);
                    feaSupportBuilder
                        .WithRotationAboutYAxisRestrained(feaSpring, feaMin, feaMax);
                }

            }

            feaSupport = feaSupportBuilder
                .Build();

            return feaSupport;
        }

        private List<IDestabilizingLoad> GetPolyDestabilizingFEALoads(Func<IDistributedTransverseLoadBuilderStep1> newBuilder, DistributedLoad distributedLoad)
        {
            List<IDestabilizingLoad> feaLoads = [];
            // Only elements lying entirely inside the load span are selected. For a load from 1.0
            // to 3.0, an element from 0.5 to 1.5 is skipped, and no part of the load is applied to
            // it.
            List<Element> elements = Model.Elements
                .ToList()
                .FindAll(item => item.StartNode.X >= distributedLoad.StartLocationOnXAxis
                                    && item.EndNode.X <= distributedLoad.EndLocationOnXAxis);

           
            foreach (Element element in elements)
            {
                // Only loads along local Z become FEA loads. Loads in other directions add
                // nothing.
                if (distributedLoad.LoadDirection == LoadDirection.LocalZAxis)
                {
                    // Load intensity is read at the element's start and end node, with the sign
                    // flipped. For example, a load of 5 at both nodes becomes a strong-axis
                    // loading of -5 to -5, applied at the load eccentricity.
                    IDestabilizingLoad feaLoad = newBuilder
                            .Invoke()
                            .WithElement(element)
                            .WithStrongAxisLoading(-distributedLoad.GetLoadAtLocationOnXAxis(element.StartNode.X), -distributedLoad.GetLoadAtLocationOnXAxis(element.EndNode.X))
                            .WithEccentricityInLoadDirection(LoadEccentricity)
                            .BuildDestabilizingLoad();
                    feaLoads.Add(feaLoad);
                }
            }

            return feaLoads;
        }

        private IDestabilizingLoad? GetPolyDestabilizingFEALoads(Func<INodalLoadBuilderStep1> newBuilder, PointLoad pointLoad)
        {
            // The node must sit exactly at the load location. If none does, a
            // NullReferenceException is thrown with that x value.
            Node node = Model.Nodes.ToList().Find(item => item.X == pointLoad.LocationOnXAxis)
                ?? throw new NullReferenceException($"No node found at x = {pointLoad.LocationOnXAxis}");

            INodalLoadBuilderStep2 nodalBuilder = newBuilder
                .Invoke()
                .WithNode(node);

            // Local Y and X loads return null, and the caller skips them. A Z load becomes a
            // negated global-Z nodal load offset by the load eccentricity.
            IDestabilizingLoad? feaLoad = pointLoad.LoadDirection switch
            {
                LoadDirection.LocalYAxis => null,
                LoadDirection.LocalZAxis => nodalBuilder
                                            .WithLoadInGlobalZDirection(-pointLoad.Force)
                                            .WithEccentricityInLoadDirection(LoadEccentricity)
                                            .BuildDestabilizingLoad(),
                LoadDirection.LocalXAxis => null,
                _ => throw new Exception()
            };
               
           

            return feaLoad;
        }

        private double GetLoadEccentricity()
        {
            (double top, double bottom) = GetCrossSectionTopAndBottom();
            // A Top attack point returns the section's bottom value and a Bottom attack point
            // returns the top value. An unknown setting throws.
            double attackPoint = BucklingSettings.LoadAttackPoint switch
            {
                LoadAttackPoint.Top => bottom,
                LoadAttackPoint.Middle => 0,
                LoadAttackPoint.Bottom => top,
                _ => throw new Exception("Invalid load attack point setting"),
            };
            return attackPoint;
        }

        private Eccentricity GetEccentricity()
        {
            Eccentricity eccentricity;
            // Top restraint offsets the beam by -bottom along the third component and bottom
            // restraint by -top. Any other setting gives zero offset.
            if (BucklingSettings.WeakAxisRestrained == WeakAxisRestraint.TopRestraint)
            {
                (double top, double bottom) = GetCrossSectionTopAndBottom();
                eccentricity = new Eccentricity(0, 0, -bottom);
            }
            else if (BucklingSettings.WeakAxisRestrained == WeakAxisRestraint.BottomRestraint)
            {
                (double top, double bottom) = GetCrossSectionTopAndBottom();
                eccentricity = new Eccentricity(0, 0, -top);
            }
            else
            {
                eccentricity = new Eccentricity(0, 0, 0);
            }
            return eccentricity;
        }
    }
}
