/*
 * Builds a one-dimensional finite-element model of a column for the MelsaBex library. Nodes are
 * placed along x at the column ends, the supports, the load positions and evenly spaced points
 * between supports. Consecutive nodes are joined into elements through a subclass hook. Each
 * column support becomes a nodal support whose restrained degrees of freedom carry an optional
 * spring constant and upper and lower limits. BuildModel must run first: it sets
 * MinNodesBetweenSupports before GetNodes reads it, and Nodes before the element and support steps
 * search it.
 */
using Exceptionless;
using DaldaVo.Solver.Models;
using DaldaVo.Solver.Models.Loads;
using DaldaVo.Solver.Models.Supports;
using DaldaVo.Solver.Settings;
using MelsaBex.Library.Models;
using MelsaBex.Library.Models.Supports;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DaldaVo.Solver.Calculators
{
    /// <summary>
    /// Subclasses decide the element type, cross-section and material; this base class only fixes
    /// the geometry and the supports.
    /// </summary>
    internal abstract class FEACalculator
    {
        /// <summary>
        /// The backing fields stay null until BuildModel assigns them, so the guarded properties
        /// below throw if they are read earlier.
        /// </summary>
        private List<Node>? _nodes;
        private List<Element>? _elements;
        private List<NodalSupport>? _supports;
        private FEAModel? _model;
        /// <summary>
        /// Every coordinate is rounded to this many decimals, so a support location and its node
        /// compare equal with ==.
        /// </summary>
        private protected int _numberOfsignificantDecimals = 5;
        protected abstract Element GetElement(Func<IElementBuilderStep1> newBuilder, Node startNode, Node endNode);
        protected abstract MelsaBex.Library.Models.CrossSections.CrossSection GetSectionForMelsaBex();
        protected abstract Material GetMaterialForMelsaBex();

        internal Column Column { get; }
        protected List<Node> Nodes
        {
            get { if (_nodes == null) throw new NullReferenceException("Nodes must be set"); return _nodes; }
            set { _nodes = value; }
        }
        internal List<Element> Elements
        {
            get { if (_elements == null) throw new NullReferenceException("Elements must be set"); return _elements; }
            set { _elements = value; }
        }
        protected List<NodalSupport> Supports
        {
            get { if (_supports == null) throw new NullReferenceException("Supports must be set"); return _supports; }
            set { _supports = value; }
        }
        protected FEAModel Model
        {
            get { if (_model == null) throw new NullReferenceException("Model must be set"); return _model; }
            set { _model = value; }
        }

        /// <summary>
        /// The number of equal parts each interval between consecutive key locations (ends and
        /// supports) is split into.
        /// </summary>
        protected int MinNodesBetweenSupports { get; set; }

        protected FEACalculator(Column column)
        {
            Column = column ?? throw new ArgumentNullException(nameof(column));
        }

        /// <summary>
        /// Order matters: Nodes must exist before GetElements and GetSupports, which both read
        /// Nodes.
        /// </summary>
        internal virtual void BuildModel(int numberOfElementsInEachMember)
        {
            MinNodesBetweenSupports = numberOfElementsInEachMember;

            var melsaBexModelBuilder = FEAModelBuilder.NewBuilder();
            Nodes = GetNodes();
            Elements = GetElements(melsaBexModelBuilder.NewElementBuilder);
            // GetMelsaBexSupport looks up each support's node in Nodes, so this step has to come
            // after the nodes are set.
            Supports = GetSupports(melsaBexModelBuilder.NewNodalSupportBuilder);

            Model = melsaBexModelBuilder
                .WithNodes(Nodes)
                .WithElements(Elements)
                .WithNodalSupports(Supports)
                .Buid();
        }

        /// <summary>
        /// Builds the model with the solver's global number of elements.
        /// </summary>
        internal void BuildModel() => BuildModel(SolverSettings.NumberOfElements);

        /// <summary>
        /// Example: supports at 0 and 5, a load at 2, MinNodesBetweenSupports 4. Locations are {0,
        /// 5}, the subdivision adds 0, 1.25, 2.5 and 3.75, and merging in the x coordinates gives
        /// nodes at 0, 1.25, 2, 2.5, 3.75 and 5. If there are no supports and no loads, First
        /// throws.
        /// </summary>
        protected List<Node> GetNodes()
        {
            var xCoordinates = GetXCoordinates();
            var locations = new List<double> { xCoordinates.First(), xCoordinates.Last() };
            locations.AddRange(Column.Supports.Select(item => item.Location));
            // Removing duplicates before splitting keeps zero-length intervals out of the
            // subdivision.
            locations = locations.Distinct().ToList();
            locations.Sort();

            var newLocations = new List<double>();
            newLocations.AddRange(locations);
            for (int i = 0; i < locations.Count - 1; i++)
            {
                double deltaX = locations[i + 1] - locations[i];
                // j starts at 0, so each interval's start point is added, and its end point comes
                // from locations. When MinNodesBetweenSupports is 0 the loop body never runs, so
                // no division by zero occurs.
                for (int j = 0; j < MinNodesBetweenSupports; j++)
                {
                    var value = locations[i] + deltaX / MinNodesBetweenSupports * j;
                    newLocations.Add(value);
                }
            }

            var nodeLocations = new List<double>();
            nodeLocations.AddRange(newLocations);
            nodeLocations.AddRange(locations);
            nodeLocations.AddRange(xCoordinates);
            for (int i = 0; i < nodeLocations.Count; i++)
                nodeLocations[i] = Math.Round(nodeLocations[i], _numberOfsignificantDecimals);
            nodeLocations = nodeLocations.Distinct().ToList();

            // With exactly two distinct locations a midpoint is added, so the model gets at least
            // two elements. A single location is left alone.
            if (nodeLocations.Count() < 3 && nodeLocations.Count() > 1)
                nodeLocations.Add((nodeLocations.First() + nodeLocations.Last()) / 2);

            nodeLocations.Sort();

            var nodes = new List<Node>();
            foreach (var x in nodeLocations)
            {
                // Only the first coordinate argument varies, so every node lies on one line.
                var node = new Node(x, 0, 0);
                nodes.Add(node);
            }
            return nodes;
        }

        /// <summary>
        /// Gathers the support locations and the load x coordinates, rounded, deduplicated and
        /// ascending, and returns them read-only.
        /// </summary>
        protected virtual IEnumerable<double> GetXCoordinates()
        {
            var xCoordinates = new List<double>();
            xCoordinates.AddRange(Column.Supports.Select(item => item.Location));
            xCoordinates.AddRange(Column.GetAllLoads().GetXCoordinates());
            xCoordinates = xCoordinates.Select(item => Math.Round(item, _numberOfsignificantDecimals)).Distinct().OrderBy(item => item).ToList();
            xCoordinates.Sort();
            return xCoordinates.AsReadOnly();
        }
        
        /// <summary>
        /// Makes one nodal support per column support, in the column's order.
        /// </summary>
        protected virtual List<NodalSupport> GetSupports(Func<INodalSupportBuilderStep1> newBuilder)
        {
            var supports = new List<NodalSupport>();
            foreach (var support in Column.Supports)
            {
                supports.Add(GetMelsaBexSupport(newBuilder, support));
            }
            return supports;
        }
        /// <summary>
        /// Returns (spring constant, max, min) for the runtime type of the condition. Any other
        /// condition type throws.
        /// </summary>
        protected (double?, double, double) GetFEASupportCondition(ISupportCondition supportCondition)
        {
            switch (supportCondition)
            {
                case FixedPlasticSupportCondition s1:
                    return GetFEASupportCondition(s1);
                case SpringSupportCondition s2:
                    return GetFEASupportCondition(s2);
                case SimpleSupportCondition s3:
                    return GetFEASupportCondition(s3);
                default: throw new Exception();
            }
        }

        /// <summary>
        /// Only the Fixed type is accepted here; any other type throws. The result is a rigid
        /// restraint with no spring and unbounded limits.
        /// </summary>
        private (double?, double, double) GetFEASupportCondition(SimpleSupportCondition supportCondition)
        {
            var max = double.PositiveInfinity;
            var min = double.NegativeInfinity;
            double? springConstant = null;
            if (supportCondition.Type != Enums.SupportConditionType.Fixed) throw new Exception();
            return (springConstant, max, min);
        }
        /// <summary>
        /// MaxTension sets the upper limit and MaxCompression the lower one. A limit left unset
        /// stays infinite.
        /// </summary>
        private (double?, double, double) GetFEASupportCondition(FixedPlasticSupportCondition supportCondition)
        {
            var max = double.PositiveInfinity;
            var min = double.NegativeInfinity;
            double? springConstant = null;
            if (supportCondition.MaxTension.HasValue) max = supportCondition.MaxTension.Value;
            if (supportCondition.MaxCompression.HasValue) min = supportCondition.MaxCompression.Value;
            return (springConstant, max, min);
        }

        /// <summary>
        /// Passes the spring stiffness through and leaves both limits unbounded.
        /// </summary>
        private (double?, double, double) GetFEASupportCondition(SpringSupportCondition supportCondition)
        {
            var max = double.PositiveInfinity;
            var min = double.NegativeInfinity;
            double? springConstant = supportCondition.SpringStiffness;
            return (springConstant, max, min);
        }

        /// <summary>
        /// n sorted nodes give n-1 elements, each joining a node to the next one.
        /// </summary>
        private List<Element> GetElements(Func<IElementBuilderStep1> newBuilder)
        {
            var elements = new List<Element>();
            for (int i = 0; i < Nodes.Count - 1; i++)
            {
                var element = GetElement(newBuilder, Nodes[i], Nodes[i + 1]);
                elements.Add(element);
            }
            return elements;
        }

        private NodalSupport GetMelsaBexSupport(Func<INodalSupportBuilderStep1> newBuilder, Support support)
        {
            // The exact comparison works because GetNodes includes every support location, rounded
            // the same way. For example, a support at 2.0000001 finds the node at 2.
            var node = Nodes.Find(item => item.X == Math.Round(support.Location, _numberOfsignificantDecimals))
                ?? throw new Exception($"No node found at x = {support.Location}");

            // A new builder is taken from the factory for each support, so restraints never carry
            // over between supports.
            var builder = newBuilder.Invoke().WithNode(node);

            // Only degrees of freedom whose condition type is not Free are restrained; the rest
            // stay free.
            if (support.XAxisDeformation.Type != Enums.SupportConditionType.Free)
            {
                (double? springConstant, double max, double min) = GetFEASupportCondition(support.XAxisDeformation);
                builder.WithXDisplacementRestrained(springConstant, max, min);
            }
            if (support.YAxisDeformation.Type != Enums.SupportConditionType.Free)
            {
                (double? springConstant, double max, double min) = GetFEASupportCondition(support.YAxisDeformation);
                builder.WithYDisplacementRestrained(springConstant, max, min);
            }
            if (support.ZAxisDeformation.Type != Enums.SupportConditionType.Free)
            {
                (double? springConstant, double max, double min) = GetFEASupportCondition(support.ZAxisDeformation);
                builder.WithZDisplacementRestrained(springConstant, max, min);
            }
            if (support.RotationAboutXAxis.Type != Enums.SupportConditionType.Free)
            {
                (double? springConstant, double max, double min) = GetFEASupportCondition(support.RotationAboutXAxis);
                builder.WithRotationAboutXAxisRestrained(springConstant, max, min);
            }
            if (support.RotationAboutYAxis.Type != Enums.SupportConditionType.Free)
            {
                (double? springConstant, double max, double min) = GetFEASupportCondition(support.RotationAboutYAxis);
                builder.WithRotationAboutYAxisRestrained(springConstant, max, min);
            }
            if (support.RotationAboutZAxis.Type != Enums.SupportConditionType.Free)
            {
                (double? springConstant, double max, double min) = GetFEASupportCondition(support.RotationAboutZAxis);
                builder.WithRotationAboutZAxisRestrained(springConstant, max, min);
            }

            var melsaBexSupport = builder.Build();
            return melsaBexSupport;
        }
    }
}
