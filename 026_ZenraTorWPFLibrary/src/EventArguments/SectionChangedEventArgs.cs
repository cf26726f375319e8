/*
 * Carries one section object, of any type, to event handlers; the value is fixed at construction
 * and cannot change.
 */
using System;

namespace ZenraTor.WPF.Library.EventArguments;

// EventArgs for property change
public class SectionChangedEventArgs : EventArgs
{
    public SectionChangedEventArgs(object section)
    {
        SelectedSection = section;
    }

    public object SelectedSection { get; }
}
