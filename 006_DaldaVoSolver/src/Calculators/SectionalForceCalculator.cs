/*
 * Turns the solver's own loads and imperfections into a MelsaBex load collection and imperfection
 * for the column model held in Model. It then runs a first- or second-order analysis and turns the
 * FEA result back into sectional forces sampled along the column, plus one reaction per column
 * support. Every conversion looks up elements and nodes in this.Model, so the model must already
 * be built, with GetElement supplying its elements, before any Calculate method is called. Nodes
 * are matched to locations by their X coordinate, rounded to _numberOfsignificantDecimals.
 */
using DaldaVo.Solver.Models;
using DaldaVo.Solver.Models.Imperfections;
using DaldaVo.Solver.Models.Loads;
using DaldaVo.Solver.Models.Results;
using DaldaVo.Solver.Models.Supports;
using MelsaBex.Library.Models;
using MelsaBex.Library.Models.Loads;
using MelsaBex.Library.Models.Results;
using MelsaBex.Library.Models.Supports;
using ImperfectionBuilder = MelsaBex.Library.Models.Imperfections.ImperfectionBuilder;
using Load = DaldaVo.Solver.Models.Loads.Load;

namespace DaldaVo.Solver.Calculators;

/// <summary>
/// Being abstract, it is only used through subclasses, and the constructor only forwards the column
/// to FEACalculator.
/// </summary>
internal abstract class SectionalForceCalculator : FEACalculator
{

    protected SectionalForceCalculator(Column column) : base(column)
    {

    }


    /// <summary>
    /// Cancellation is checked once here, before any conversion, and the token then goes on to the
    /// solver. Passing null for imperfections solves without one. An empty sequence still builds an
    /// imperfection, with every node value summing to zero.
    /// </summary>
    internal SecondOrderSectionalForceResults CalculateSectionalSecondOrderForces(IEnumerable<Load> loads, CancellationToken cancellationToken, IEnumerable<Imperfection>? imperfections = null)
    {
        cancellationToken.ThrowIfCancellationRequested();
        var melsaBexLoads = this.GetMelsaBexLoads(loads);
        MelsaBex.Library.Models.Imperfections.Imperfection? imperfection = null;
        if (imperfections is not null)
            imperfection = this.GetImperfection(imperfections);
        var feaResult = Model.SolveSecondOrder(melsaBexLoads, cancellationToken, imperfection);
        // Because this method returns SecondOrderSectionalForceResults, this call binds to the
        // private overload that splits the first- and second-order parts.
        return this.ConvertResult(feaResult);
    }

    /// <summary>
    /// Follows the same steps as the second-order method, but the FEAResult binds to the protected
    /// ConvertResult overload and yields a single set of forces and reactions.
    /// </summary>
    internal SectionalForcesResults CalculateFirstOrderSectionalForces(IEnumerable<Load> loads, CancellationToken cancellationToken, IEnumerable<Imperfection>? imperfections = null)
    {
        cancellationToken.ThrowIfCancellationRequested();
        var melsaBexLoads = this.GetMelsaBexLoads(loads);


        MelsaBex.Library.Models.Imperfections.Imperfection? imperfection = null;
        if (imperfections is not null)
            imperfection = this.GetImperfection(imperfections);
        var feaResult = Model.SolveFirstOrder(melsaBexLoads, cancellationToken, imperfection);
        return this.ConvertResult(feaResult);
    }

    protected override MelsaBex.Library.Models.Element GetElement(Func<IElementBuilderStep1> newBuilder, Node startNode, Node endNode)
    {
        var melsaBexCrossSection = this.GetSectionForMelsaBex();
        var melsaBexMaterial = this.GetMaterialForMelsaBex();
        // Section and material are fetched again for every element built. Torsion and shear
        // deformation are switched off in the builder for each element.
        var melsaBexElement = newBuilder().WithStartNode(startNode).WithEndNode(endNode).WithMaterial(melsaBexMaterial).WithCrossSection(melsaBexCrossSection).IgnoreTorsion().IgnoreShearDeformation().Build();
        return melsaBexElement;
    }
    /// <summary>
    /// Each input load becomes zero or more element loads (one per element inside its range) or
    /// exactly one nodal load. All of them are built from the same LoadCollectionBuilder bound to
    /// this.Model.
    /// </summary>
    protected LoadCollection GetMelsaBexLoads(IEnumerable<Load> loads)
    {
        LoadCollectionBuilder loadCollectionBuilder = LoadCollectionBuilder.NewBuilder(this.Model);
        List<ElementLoad> distributedLoads = new();
        List<NodalLoad> pointLoads = new();
        foreach (Load load in loads)
        {
            // Type patterns never match null, so a null entry in loads falls through to the
            // default case and throws, as does any Load subtype not listed.
            switch (load)
            {
                case DistributedLoad distributedLoad:
                    distributedLoads.AddRange(this.GetMelsaBexLoads(loadCollectionBuilder.NewDistributedElementLoadBuilder, distributedLoad));
                    break;
                case DistributedBending distributedBending:
                    distributedLoads.AddRange(this.GetMelsaBexLoads(loadCollectionBuilder.NewDistributedElementLoadBuilder, distributedBending));
                    break;
                case PointLoad pointLoad:
                    pointLoads.Add(this.GetMelsaBexLoads(loadCollectionBuilder.NewNodalLoadBuilder, pointLoad));
                    break;
                case PointMoment pointMoment:
                    pointLoads.Add(this.GetMelsaBexLoads(loadCollectionBuilder.NewNodalLoadBuilder, pointMoment));
                    break;
                case SelfWeight selfWeight:
                    distributedLoads.AddRange(this.GetMelsaBexLoads(loadCollectionBuilder.NewDistributedElementLoadBuilder, selfWeight));
                    break;
                default:
                    throw new Exception();
            }
        }
        // All element loads are registered before any nodal load, whatever their order in the
        // input sequence.
        foreach (var load in distributedLoads) loadCollectionBuilder.WithElementLoad(load);
        foreach (var load in pointLoads) loadCollectionBuilder.WithNodalLoad(load);
        var melsaBexLoadCollection = loadCollectionBuilder.Build();
        return melsaBexLoadCollection;
    }

    /// <summary>
    /// Pairs the sampled sectional forces with the reactions at every column support.
    /// </summary>
    protected SectionalForcesResults ConvertResult(FEAResult feaResult)
    {
        var sectionalForces = this.GetSectionalForcesFromResult(feaResult);
        var reactions = this.GetReactionsFromResult(feaResult);
        SectionalForcesResults daldaVoSectionalForceResults = new(sectionalForces, reactions);
        return daldaVoSectionalForceResults;
    }

    /// <summary>
    /// The first-order part is always converted. The second-order part stays null when the FEA
    /// result has none, and is passed on as null.
    /// </summary>
    private SecondOrderSectionalForceResults ConvertResult(SecondOrderFEAResult feaResult)
    {
        var firstOrderResult = this.ConvertResult(feaResult.FirstOrderResult);
        SectionalForcesResults? secondOrderResult = null;
        if (feaResult.SecondOrderResult is not null)
        {
            secondOrderResult = this.ConvertResult(feaResult.SecondOrderResult);
        }
        var secondOrderSectionalForce = new SecondOrderSectionalForceResults(firstOrderResult, secondOrderResult);
        return secondOrderSectionalForce;
    }
    /// <summary>
    /// Samples the whole column at a target spacing of one hundredth of its span, walking each
    /// element in Model.Elements order. Zero-force end entries are added at the smallest and
    /// largest x, keeping real rotation and deflection there.
    /// </summary>
    private IEnumerable<SectionalForce> GetSectionalForcesFromResult(FEAResult feaResult)
    {
        IEnumerable<double> xCoordinates = this.GetXCoordinates();
        double min = xCoordinates.Min();
        double max = xCoordinates.Max();
        // Example: x from 0 to 10 gives an interval of 0.1.
        double interval = (max - min) / 100;

        List<SectionalForce> sectionalForces = new();

        // The first entry sits at the smallest x. It takes rotation and deflection from local
        // position 0 of the first element in the list, and its forces are zero.
        var elementResult = feaResult.GetElementResult(this.Model.Elements[0]) ?? throw new Exception("No element result found");
        var daldaVoSectionalForce = new SectionalForce(min, 0, 0, 0, elementResult.GetStrongAxisRotation(0), elementResult.GetStrongAxisDeflection(0), 0, 0, elementResult.GetWeakAxisRotation(0), elementResult.GetWeakAxisDeflection(0));

        sectionalForces.Add(daldaVoSectionalForce);
        foreach (Element element in this.Model.Elements)
        {
            // Rounding up keeps each step no longer than interval. For example, length 3.05 and
            // interval 0.1 give 31 divisions of about 0.0984 each.
            int numberOfDivisions = Convert.ToInt32(Math.Ceiling(element.Length / interval));
            elementResult = feaResult.GetElementResult(element);
            if (elementResult is null)
                throw new Exception("No element result found");

            // The loop runs from 0 to numberOfDivisions inclusive, so both element ends are
            // sampled. A node shared by two elements therefore appears twice, once from each
            // element's result.
            for (int i = 0; i <= numberOfDivisions; i++)
            {
                // Math.Min keeps rounding in the division from pushing the last sample past the
                // element length. Adding StartNode.X below turns the local position into a global
                // x.
                double location = Math.Min((element.Length / numberOfDivisions) * i, element.Length);
                daldaVoSectionalForce = new SectionalForce(location + element.StartNode.X, elementResult.GetNormalForce(location), elementResult.GetStrongAxisShearForce(location), elementResult.GetStrongAxisBendingMoment(location), elementResult.GetStrongAxisRotation(location), elementResult.GetStrongAxisDeflection(location), elementResult.GetWeakAxisShearForce(location), elementResult.GetWeakAxisBendingMoment(location), elementResult.GetWeakAxisRotation(location), elementResult.GetWeakAxisDeflection(location));
                sectionalForces.Add(daldaVoSectionalForce);
            }
        }

        // The closing entry uses the last element's results at its full length for rotation and
        // deflection, with zero forces, and is placed at the largest x.
        elementResult = feaResult.GetElementResult(this.Model.Elements.Last()) ?? throw new Exception("No element result found");
        daldaVoSectionalForce = new SectionalForce(max, 0, 0, 0, elementResult.GetStrongAxisRotation(this.Model.Elements.Last().Length), elementResult.GetStrongAxisDeflection(this.Model.Elements.Last().Length), 0, 0, elementResult.GetWeakAxisRotation(this.Model.Elements.Last().Length), elementResult.GetWeakAxisDeflection(this.Model.Elements.Last().Length));
        sectionalForces.Add(daldaVoSectionalForce);
        return sectionalForces;
    }

    private IEnumerable<SectionalForce> CleanSectionalForces(IEnumerable<SectionalForce> sectionalForces)
    {
        var cleanedList = new List<SectionalForce>();

        foreach (SectionalForce sectionalForce in sectionalForces)
        {
            SectionalForce? result = cleanedList.Find(item => item.Location == sectionalForce.Location);
            if (result is null || (!(Math.Round(sectionalForce.NormalForce, 1) == Math.Round(result.NormalForce, 1) && Math.Round(sectionalForce.StrongAxisBendingMoment, 1) == Math.Round(result.StrongAxisBendingMoment, 1) && Math.Round(sectionalForce.StrongAxisDeflection, 7) == Math.Round(result.StrongAxisDeflection, 7) && Math.Round(sectionalForce.StrongAxisShearForce, 1) == Math.Round(result.StrongAxisShearForce, 1) && Math.Round(sectionalForce.WeakAxisBendingMoment, 1) == Math.Round(result.WeakAxisBendingMoment, 1) && Math.Round(sectionalForce.WeakAxisDeflection, 7) == Math.Round(result.WeakAxisDeflection, 7)) || (!(Math.Round(sectionalForce.WeakAxisShearForce, 1) == Math.Round(result.WeakAxisShearForce, 1)))))
            {
                cleanedList.Add(sectionalForce);
            }
        }
        return cleanedList.AsReadOnly();


    }

    /// <summary>
    /// Produces one Reaction per entry in Column.Supports, in that order. A support with no
    /// matching MelsaBex support or reaction throws.
    /// </summary>
    private IEnumerable<Reaction> GetReactionsFromResult(FEAResult feaResult)
    {
        List<Reaction> reactions = new();
        foreach (Support support in this.Column.Supports)
        {
            // Only the support location is rounded here. A node's X must equal that rounded value
            // exactly for the support to be found.
            var melsaBexLiveLoadReaction = this.Model.NodalSupports.ToList().Find((item)
                => item.Node.X == Math.Round(support.Location, _numberOfsignificantDecimals)) ?? throw new Exception("No nodal support found");
            var melsaBexResult = feaResult.GetReaction(melsaBexLiveLoadReaction) ?? throw new Exception("No reaction found");
            // Each reaction component is null when the FEA result has no entry of that load type.
            // It is not zero. The components are taken in the order Reaction expects: Fx (normal
            // force), Fy and Mz (weak axis), Fz and My (strong axis).
            var reaction = melsaBexResult.ReactionResults.FirstOrDefault((item) => item.Type == MelsaBex.Library.Enums.LoadType.Fx)?.Reaction;
            var shearX = melsaBexResult.ReactionResults.FirstOrDefault((item) => item.Type == MelsaBex.Library.Enums.LoadType.Fy)?.Reaction;
            var shearY = melsaBexResult.ReactionResults.FirstOrDefault((item) => item.Type == MelsaBex.Library.Enums.LoadType.Mz)?.Reaction;
            var normalForce = melsaBexResult.ReactionResults.FirstOrDefault((item) => item.Type == MelsaBex.Library.Enums.LoadType.Fz)?.Reaction;
            var bendingMoment = melsaBexResult.ReactionResults.FirstOrDefault((item) => item.Type == MelsaBex.Library.Enums.LoadType.My)?.Reaction;
            reactions.Add(new Reaction(support, reaction, shearX, shearY, normalForce, bendingMoment));

        }
        IEnumerable<Reaction> reactionResults = reactions;
        return reactionResults;
    }

    /// <summary>
    /// Only elements lying wholly inside the load's start and end x get a load. For a load from 2
    /// to 5 on elements 0–2.5 and 2.5–5, only the second element is loaded. An element that
    /// straddles either end is skipped, and a range containing no whole element yields an empty
    /// list.
    /// </summary>
    private List<ElementLoad> GetMelsaBexLoads(Func<IDistributedTransverseLoadBuilderStep1> newBuilder, DistributedLoad distributedLoad)
    {
        List<ElementLoad> distributedLoads = new();
        var elements = this.Model.Elements.ToList()
                 .FindAll((item) => item.StartNode.X >= distributedLoad.StartLocationOnXAxis && item.EndNode.X <= distributedLoad.EndLocationOnXAxis);
        foreach (var element in elements)
        {
            ElementLoad elementLoad;
            // LocalZAxis maps to strong-axis transverse loading, LocalYAxis to weak-axis loading
            // and LocalXAxis to axial loading. Any other direction throws NotImplementedException.
            if (distributedLoad.LoadDirection == Enums.LoadDirection.LocalZAxis)
            {
                // The sign is flipped when loads pass into MelsaBex, and this holds for every load
                // type here. The intensity is taken at each element's end nodes, which gives a
                // linearly varying load per element.
                elementLoad = newBuilder.Invoke().WithElement(element).
                             WithStrongAxisLoading(
                             -distributedLoad.GetLoadAtLocationOnXAxis(element.StartNode.X),
                             -distributedLoad.GetLoadAtLocationOnXAxis(element.EndNode.X)).Build();
            }
            else if (distributedLoad.LoadDirection == Enums.LoadDirection.LocalYAxis)
            {
                elementLoad = newBuilder.Invoke().WithElement(element).
                                                WithWeakAxisLoading(
                                                -distributedLoad.GetLoadAtLocationOnXAxis(element.StartNode.X),
                                                -distributedLoad.GetLoadAtLocationOnXAxis(element.EndNode.X)).Build();
            }
            else if (distributedLoad.LoadDirection == Enums.LoadDirection.LocalXAxis)
            {
                elementLoad = newBuilder.Invoke().WithElement(element).
                                               WithAxialLoad(
                                               -distributedLoad.GetLoadAtLocationOnXAxis(element.StartNode.X),
                                               -distributedLoad.GetLoadAtLocationOnXAxis(element.EndNode.X)).Build();
            }
            else
            {
                throw new NotImplementedException();
            }
            distributedLoads.Add(elementLoad);
        }
        return distributedLoads;
    }
    /// <summary>
    /// Uses the same whole-element selection as distributed loads. Each selected element gets the
    /// constant BendingMoment, which is passed unchanged, without negation.
    /// </summary>
    private List<ElementLoad> GetMelsaBexLoads(Func<IDistributedTransverseLoadBuilderStep1> newBuilder, DistributedBending distributedBending)
    {
        List<ElementLoad> distributedBendings = new();
        var elements = this.Model.Elements.ToList()
                 .FindAll((item) => item.StartNode.X >= distributedBending.StartLocationOnXAxis && item.EndNode.X <= distributedBending.EndLocationOnXAxis);
        foreach (var element in elements)
        {
            ElementLoad elementLoad;
            // Here LocalZAxis maps to weak-axis bending and LocalYAxis to strong-axis bending,
            // which is the reverse pairing from distributed transverse loads.
            if (distributedBending.LoadDirection == Enums.LoadDirection.LocalZAxis)
            {
                elementLoad = newBuilder.Invoke().WithElement(element).
                             WithWeakAxisBending(
                             distributedBending.BendingMoment).Build();
            }
            else if (distributedBending.LoadDirection == Enums.LoadDirection.LocalYAxis)
            {
                elementLoad = newBuilder.Invoke().WithElement(element).
                                                WithStrongAxisBending(
                                                distributedBending.BendingMoment).Build();
            }
            else
            {
                throw new NotImplementedException();
            }
            distributedBendings.Add(elementLoad);
        }
        return distributedBendings;
    }

    /// <summary>
    /// A point load must sit on an existing node. Both coordinates are rounded to
    /// _numberOfsignificantDecimals and the first match is used, and if none matches a
    /// NullReferenceException naming the x value is thrown.
    /// </summary>
    private NodalLoad GetMelsaBexLoads(Func<INodalLoadBuilderStep1> newBuilder, PointLoad pointLoad)
    {
        var node = this.Model.Nodes.ToList().Find((item) => Math.Round(item.X, _numberOfsignificantDecimals) == Math.Round(pointLoad.LocationOnXAxis, _numberOfsignificantDecimals)) ?? throw new NullReferenceException($"No node found at x = {pointLoad.LocationOnXAxis}");
        INodalLoadBuilderStep2 pointLoadBuilder = newBuilder().WithNode(node);
        // Each local direction maps to the global direction with the same letter, with the force
        // negated. Other enum values throw.
        NodalLoad melsaBexPointLoad = pointLoad.LoadDirection switch
        {
            Enums.LoadDirection.LocalXAxis => pointLoadBuilder.WithLoadInGlobalXDirection(-pointLoad.Force).Build(),
            Enums.LoadDirection.LocalYAxis => pointLoadBuilder.WithLoadInGlobalYDirection(-pointLoad.Force).Build(),
            Enums.LoadDirection.LocalZAxis => pointLoadBuilder.WithLoadInGlobalZDirection(-pointLoad.Force).Build(),
            _ => throw new Exception(),
        };
        return melsaBexPointLoad;
    }
    /// <summary>
    /// Finds its node with the same rounded X lookup as point loads, and throws the same way when
    /// no node matches.
    /// </summary>
    private NodalLoad GetMelsaBexLoads(Func<INodalLoadBuilderStep1> newBuilder, PointMoment pointMoment)
    {
        var node = this.Model.Nodes.ToList().
                   Find((item) => Math.Round(item.X, _numberOfsignificantDecimals) == Math.Round(pointMoment.LocationOnXAxis, _numberOfsignificantDecimals)) ?? throw new NullReferenceException($"No node found at x = {pointMoment.LocationOnXAxis}");
        INodalLoadBuilderStep2 pointLoadBuilder = newBuilder().WithNode(node);
        // Only moments about Y and Z are accepted, each negated. Any other MomentDirection throws.
        NodalLoad melsaBexPointLoad = pointMoment.MomentDirection switch
        {
            Enums.MomentDirection.LocalYAxis => pointLoadBuilder.WithMomentAboutGlobalYAxis(-pointMoment.Moment).Build(),
            Enums.MomentDirection.LocalZAxis => pointLoadBuilder.WithMomentAboutGlobalZAxis(-pointMoment.Moment).Build(),
            _ => throw new Exception(),
        };
        return melsaBexPointLoad;
    }
    /// <summary>
    /// The range runs from the smallest to the largest node X, so every element in the model is
    /// selected and gets the same constant axial load.
    /// </summary>
    private List<ElementLoad> GetMelsaBexLoads(Func<IDistributedTransverseLoadBuilderStep1> newBuilder, SelfWeight selfWeight)
    {
        var startLocationOnXAxis = this.Model.Nodes.Min((item) => item.X);
        var endLocationOnXAxis = this.Model.Nodes.Max((item) => item.X);
        List<ElementLoad> distributedLoads = new();
        var elements = this.Model.Elements.ToList()
                 .FindAll((item) => item.StartNode.X >= startLocationOnXAxis && item.EndNode.X <= endLocationOnXAxis);
        // The intensity is computed once from the column's self-weight and negated before the
        // loop, so it does not vary along the column.
        var load = -selfWeight.GetLoadIntensity(this.Column.GetSelfWeight());
        foreach (var element in elements)
        {
            var elementLoad = newBuilder.Invoke().WithElement(element).
                                         WithAxialLoad(load).Build();
            distributedLoads.Add(elementLoad);
        }
        return distributedLoads;
    }

    /// <summary>
    /// Builds one node imperfection for every node in this.Nodes, evaluating each imperfection at
    /// that node's X. Values between nodes are therefore not passed on.
    /// </summary>
    private MelsaBex.Library.Models.Imperfections.Imperfection GetImperfection(IEnumerable<Imperfection> imperfections)
    {
        ImperfectionBuilder imperfectionBuilder = ImperfectionBuilder.NewBuilder(this.Model);
        foreach (var node in this.Nodes)
        {
            // All imperfections are summed per node, and each summed value is negated. Strong-axis
            // values go to Z displacement and Y rotation. Weak-axis values go to Y displacement
            // and Z rotation, as in the engine's element results.
            imperfectionBuilder.WithNodeImperfection(node, zDisplacement: -imperfections.Sum(item => item.GetStrongAxisDeformationAt(node.X)), yRotation: -imperfections.Sum(item => item.GetStrongAxisRotationAt(node.X)), yDisplacement: -imperfections.Sum(item => item.GetWeakAxisDeformationAt(node.X)), zRotation: -imperfections.Sum(item => item.GetWeakAxisRotationAt(node.X)));
        }

        MelsaBex.Library.Models.Imperfections.Imperfection melsaBexImperfection = imperfectionBuilder.Build();
        return melsaBexImperfection;
    }
}
