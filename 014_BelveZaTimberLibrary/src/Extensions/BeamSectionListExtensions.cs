/*
 * Gives the distance between the smallest and largest SectionalForce.X across beam sections,
 * falling back to 3.0 for lists with fewer than two entries.
 */
using BelveZa.Timber.Library.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Timber.Library.Extensions
{
    public static class BeamSectionListExtensions
    {
        public static double GetMaxLengthBetweenBeamSections(this List<BeamSection> beamSections)
        {
            if (beamSections.Count < 2)
            {
                return 3.0;
            }
            // Example: X values 0, 1.5 and 4 give 4 − 0 = 4, whatever the order of the list.
            return beamSections.Max(item => item.SectionalForce.X) - beamSections.Min(item => item.SectionalForce.X);
        }
    }
}
