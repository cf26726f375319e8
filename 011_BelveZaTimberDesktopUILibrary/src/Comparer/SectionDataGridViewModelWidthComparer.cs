/*
 * Sorts section grid rows by ascending width. A circular section's diameter counts as its width,
 * so rectangular and circular rows sort together in one order.
 */
using System;
using System.Collections.Generic;
using BelveZa.Timber.Library.Models.TimberSection;
using ZenraTor.WPF.Library.Models;

namespace BelveZa.Timber.DesktopUI.Library.Comparer
{
    public class SectionDataGridViewModelWidthComparer : IComparer<SectionDataGridViewModel>
    {
        public int Compare(SectionDataGridViewModel x, SectionDataGridViewModel y)
        {
            // A null row or a null section throws instead of sorting ahead of the others, so every
            // row being sorted must carry a section.
            if (x == null || y == null || x.Section == null || y.Section == null)
                throw new ArgumentNullException("Section cannot be null.");

            double widthX = GetWidth(x.Section);
            double widthY = GetWidth(y.Section);

            return widthX.CompareTo(widthY);
        }

        private double GetWidth(object section)
        {
            switch (section)
            {
                case RectangularTimberSection rectangularSection:
                    return rectangularSection.Width;

                case CircularTimberSection circularSection:
                    return circularSection.Diameter;

                default:
                    // Any other section type throws, so sorting a list that holds one fails
                    // part-way through.
                    throw new InvalidOperationException("Unknown Section type: " + section.GetType().Name);
            }
        }
    }
}
