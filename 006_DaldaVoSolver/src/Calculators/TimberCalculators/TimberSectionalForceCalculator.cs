/*
 * Computes first-order sectional forces for a timber column and attaches long-term deflections to
 * each result point. The base analysis runs on an element built here with the adapter's material
 * and cross-section. Each deflection is then passed through FinalDeflectionServices using psi2,
 * the column's timber grade and the service class. The extra long-term part is stored next to the
 * original force.
 */
using DaldaVo.Solver.Models;
using DaldaVo.Solver.Models.Loads;
using DaldaVo.Solver.Models.Results;
using DaldaVo.Solver.Models.Results.Timber;
using MelsaBex.Library.Models;
using System;
using System.Collections.Generic;
using BelveZa.Timber.Library.Services;
using DaldaVo.Solver.Adapters;
using MelsaBex.Library.Models.CrossSections;

namespace DaldaVo.Solver.Calculators.TimberCalculators
{
    internal class TimberSectionalForceCalculator : SectionalForceCalculator
    {
        private readonly MelsaBexTimberAdapter _feaAdaptor;
        /// <summary>
        /// Provides the service class for the final-deflection calculation; separate from the FEA
        /// adapter.
        /// </summary>
        private readonly BelveZaTimberAdapter _timberAdapter;
        /// <summary>
        /// One instance is shared by every deflection calculation of this calculator.
        /// </summary>
        private readonly FinalDeflectionServices _finalDeflectionServices = new FinalDeflectionServices();

        internal TimberSectionalForceCalculator(TimberColumn column) : base(column)
        {
            _feaAdaptor = new MelsaBexTimberAdapter(column);
            _timberAdapter = new BelveZaTimberAdapter(column);
        }

        internal TimberColumn Column
        {
            get
            {
                if (base.Column is not TimberColumn column) throw new Exception("Column must be of timber");

                return column;
            }
        }

        /// <summary>
        /// Cancellation is checked once before the analysis. The first-order result is then wrapped
        /// point by point with long-term deflections computed from psi2.
        /// </summary>
        internal TimberSectionalForcesResults CalculateSectionalFirstOrderForces(IEnumerable<Load> loads, double psi2, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();

            SectionalForcesResults result = CalculateFirstOrderSectionalForces(loads, cancellationToken);

            TimberSectionalForcesResults timberLoadCaseResults = AddLongTermDeflection(result, psi2);

            return timberLoadCaseResults;
        }

        protected override Element GetElement(Func<IElementBuilderStep1> newBuilder, Node startNode, Node endNode)
        {
            var section = GetSectionForMelsaBex();

            Material material = GetMaterialForMelsaBex();

            // Only torsion is ignored; elongation, shear and both bending axes stay active, and no
            // eccentricity is set.
            return newBuilder()
                .WithStartNode(startNode)
                .WithEndNode(endNode)
                .WithMaterial(material)
                .WithCrossSection(section)
                .IgnoreTorsion()
                .Build();
        }

        protected override Material GetMaterialForMelsaBex()
        {
            return _feaAdaptor.GetMaterial();
        }

        protected override CrossSection GetSectionForMelsaBex()
        {
            return _feaAdaptor.GetCrossSection();
        }

        /// <summary>
        /// Applies the long-term step to the first-order result and, when present, to the
        /// second-order result, so the wrapper keeps a null second order.
        /// </summary>
        private TimberSecondOrderSectionalForceResults AddLongTermDeflection(SecondOrderSectionalForceResults secondOrderSectionalForceResults, double psi2)
        {
            var firstOrder = AddLongTermDeflection(secondOrderSectionalForceResults.FirstOrderResult, psi2);

            TimberSectionalForcesResults? secondOrder = null;

            if (secondOrderSectionalForceResults.SecondOrderResult != null)
                secondOrder = AddLongTermDeflection(secondOrderSectionalForceResults.SecondOrderResult, psi2);

            var result = new TimberSecondOrderSectionalForceResults(firstOrder, secondOrder);

            return result;
        }

        /// <summary>
        /// Produces one TimberSectionalForce per input sectional force, in the same order, and
        /// carries the reactions over unchanged.
        /// </summary>
        private TimberSectionalForcesResults AddLongTermDeflection(SectionalForcesResults sectionalForceResults, double psi2)
        {
            List<TimberSectionalForce> sectionalForces = new List<TimberSectionalForce>();

            // Read once per call, as it does not vary between sectional forces of the same column.
            var serviceClass = _timberAdapter.GetServiceClass();

            foreach (SectionalForce item in sectionalForceResults.SectionalForces)
            {
                // Stores only the added long-term part: final minus instantaneous. If the service
                // returns 15 for an instantaneous 10, the stored value is 5.
                double longTermStrongAxisDeflection = _finalDeflectionServices.GetFinalDeflection(item.StrongAxisDeflection, psi2, Column.TimberGrade, serviceClass) - item.StrongAxisDeflection;

                // Same subtraction for the weak axis, using the same psi2, grade and service
                // class.
                double longTermWeakAxisDeflection = _finalDeflectionServices.GetFinalDeflection(item.WeakAxisDeflection, psi2, Column.TimberGrade, serviceClass) - item.WeakAxisDeflection;

                sectionalForces.Add(new TimberSectionalForce(item, longTermStrongAxisDeflection, longTermWeakAxisDeflection));
            }

            var result = new TimberSectionalForcesResults(sectionalForces, sectionalForceResults.Reactions);

            return result;
        }
    }
}
