/*
 * Passes a sequence of section view models to event handlers; only code in this assembly can
 * create one, through the internal constructor.
 */
using System;
using System.Collections.Generic;
using ZenraTor.WPF.Library.Models;

namespace ZenraTor.WPF.Library.EventArguments;

public class CalculateStandardSectionResultEventArgs : EventArgs
{
    internal CalculateStandardSectionResultEventArgs(IEnumerable<SectionDataGridViewModel> sections) {
        Sections = sections;
    }

    public IEnumerable<SectionDataGridViewModel> Sections { get; }
}
