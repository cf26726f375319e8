/*
 * Holds one drawable group of lines; the list is kept by reference, so later changes to it show
 * through Lines.
 */
using BelveZa.Timber.DesktopUI.Library.Helpers;
using System.Collections.Generic;

namespace BelveZa.Timber.DesktopUI.Library.Models
{
    public class SectionDrawingShape
    {

        public SectionDrawingShape(List<Line> lines)
        {
            Lines = lines;
        }

        public List<Line> Lines { get; }

    }
}
