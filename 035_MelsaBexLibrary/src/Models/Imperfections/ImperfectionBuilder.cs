/*
 * Collects prescribed displacements and rotations at chosen nodes of one model, then turns them
 * into an imperfection. Build spreads the node values over the model's degrees of freedom to form
 * a deformation vector. It then multiplies that vector by the model's flexural stiffness matrix to
 * get the matching load vector, and clears its node list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MathNet.Numerics.LinearAlgebra;
using MelsaBex.Library.Enums;
using MelsaBex.Library.FEA;

namespace MelsaBex.Library.Models.Imperfections
{
    public class ImperfectionBuilder
    {
        public static ImperfectionBuilder NewBuilder(FEAModel model) => new(model);

        private readonly List<NodeImperfection> _nodeImperfections = new();

        private ImperfectionBuilder(FEAModel model) => Model = model;

        public FEAModel Model { get; }

        public ImperfectionBuilder WithNodeImperfection(Node node, double zDisplacement = default, double yRotation = default,
                                                                   double yDisplacement = default, double zRotation = default)
        {
            // Each node must belong to the model and may be given only once; a repeat throws
            // rather than overriding the earlier values.
            if (!Model.Nodes.Contains(node))
            {
                throw new Exception("Node is not included in model");
            }
            if (_nodeImperfections.Any(item => item.Node == node))
            {
                throw new Exception("the node is already included");
            }

            var imperfection = new NodeImperfection(node, zDisplacement, yRotation, yDisplacement, zRotation);
            _nodeImperfections.Add(imperfection);
            return this;
        }

        public Imperfection Build()
        {
            var deformationVector = GetDeformationVector();
            var loadVector = new Imperfection(GetLoadVector(deformationVector), deformationVector);
            // Clearing lets the same builder start a fresh imperfection; the built object holds
            // only the vectors.
            _nodeImperfections.Clear();

            return loadVector;
        }

        private FEAVector GetDeformationVector()
        {
            var degreesOfFreedom = Model.DegreesOfFreedom;
            var values = Vector<double>.Build.Dense(degreesOfFreedom.Count);
            foreach (DegreeOfFreedom degreeOfFreedom in degreesOfFreedom)
            {
                // Values are placed by Index, so every Index must be below the collection's Count.
                values[degreeOfFreedom.Index] = DeformationValue(degreeOfFreedom);
            }

            return new(values, degreesOfFreedom);
        }

        private FEAVector GetLoadVector(FEAVector deformationVector) 
            => Model.GetFlexuralStiffnessMatrix() * deformationVector;

        private double DeformationValue(DegreeOfFreedom dof)
        {
            // Every degree of freedom at the node receives its value, released ones included;
            // kinds without a matching value get 0.
            var imperfectionNode = _nodeImperfections.FirstOrDefault(item => item.Node == dof.Node);
            if (imperfectionNode is null)
            {
                return 0;
            }

            return dof.Type switch
            {
                DegreeOfFreedomType.YDisplacement => imperfectionNode.YDisplacement,
                DegreeOfFreedomType.ZDisplacement => imperfectionNode.ZDisplacement,
                DegreeOfFreedomType.ZRotation => imperfectionNode.ZRotation,
                DegreeOfFreedomType.YRotation => imperfectionNode.YRotation,
                _ => default,
            };
        }
    }
}
