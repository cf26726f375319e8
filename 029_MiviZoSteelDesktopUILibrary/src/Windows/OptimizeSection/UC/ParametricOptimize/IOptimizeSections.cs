/*
 * Declares what the optimisation controls share: an input-change event, a method that yields the
 * candidate sections, and a default method that counts only sections with valid geometry,
 * returning 0 when the inputs fail to parse.
 */
using MiviZo.Steel.DesktopUI.Library.EventArguments;
using MiviZo.Steel.Library.Models.Sections;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiviZo.Steel.DesktopUI.Library.Windows.OptimizeSection.UC.ParametricOptimize
{
    public interface IOptimizeSections
    {
        event EventHandler<CountEventArgs> InputChangedEvent;
        internal bool GetAllSectionCombinations(out List<ISection> sections);
        internal int GetAllSectionCombinationsCount()
        {
            int count = 0;
            if (GetAllSectionCombinations(out List<ISection> sections))
            {
                count = sections.Where(x => x.IsGeometryValid).Count();
            }
            return count;
        }
    }
}
