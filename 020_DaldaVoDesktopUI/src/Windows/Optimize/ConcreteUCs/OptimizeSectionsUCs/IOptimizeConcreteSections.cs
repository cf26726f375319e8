/*
 * Contract for concrete-section optimization controls: they raise InputChangedEvent with a count
 * when their input changes, and try to build a column section optimizer from a model, method,
 * string-keyed concrete prices and GWP, and reinforcement values.
 */
using DaldaVo.DesktopUI.EventArguments;
using DaldaVo.Library.GeneticOptimization.Models;
using DaldaVo.Library.Models;
using System;
using System.Collections.Generic;
using DaldaVo.Library.GeneticOptimization.Enums;

namespace DaldaVo.DesktopUI.Windows.Optimize.ConcreteUCs.OptimizeSectionsUCs
{
    public interface IOptimizeConcreteSections
    {
        event EventHandler<CountEventArgs>? InputChangedEvent;
        internal bool TryCreateConcreteSectionOptimizer(out ConcreteColumnSectionOptimizer optimizer, DaldaVoModel model, OptimizeMethod optimizeMethod, Dictionary<string, double> concretePrices, double reinforcementPrice, Dictionary<string, double> concreteGWP, double reinforcementGWP);
    }
}
