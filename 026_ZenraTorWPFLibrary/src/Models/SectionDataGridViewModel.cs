/*
 * Holds one section's fixed row data and its list of result summaries; the list can be replaced
 * but never set to null, and ClearResult resets each entry.
 */
using System;
using System.Collections.Generic;

namespace ZenraTor.WPF.Library.Models;

public class SectionDataGridViewModel
{
    /// <summary>
    /// Starts as an empty read-only list, so Results and ClearResult work before any results are
    /// assigned.
    /// </summary>
    private IReadOnlyList<SectionResultSummeryViewModel> results = new List<SectionResultSummeryViewModel>().AsReadOnly();

    public SectionDataGridViewModel(object section, string name, double a, double g, double height, object type)
    {
        Section = section;
        Name = name;
        A = a;
        G = g;
        Height = height;
        Type = type;
    }

    public object Section { get; }
    public string Name { get; }
    public double A { get; }
    public double G { get; }
    public double Height { get; }
    public object Type { get; }
    
    public IReadOnlyList<SectionResultSummeryViewModel> Results {
        get => results;
        set => results = value ?? throw new ArgumentNullException(nameof(value));
    }

    internal void ClearResult() {
        foreach (var result in Results)
        {
            result.ClearResult();
        }
    }
}
