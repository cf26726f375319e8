/*
 * Builds candidate round bars from one text input, d, holding one or more diameter options.
 * GetAllSectionCombinations parses the text, converts each option from display units to SI and
 * creates one RoundBar per option. SetProperties and GetCurrentValuesList move a single-slot list
 * between that layout and the input.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using MiviZo.Steel.DesktopUI.Library.Services;
using GarveZa.Library.Units;
using MiviZo.Steel.Library.Models.Sections;
using MiviZo.Steel.DesktopUI.Library.EventArguments;
using static MiviZo.Steel.DesktopUI.Library.Extensions.SectionOptimizeExtension;
using MiviZo.Steel.DesktopUI.Library.Extensions;

namespace MiviZo.Steel.DesktopUI.Library.Windows.OptimizeSection.UC.ParametricOptimize;

/// <summary>
/// Interaction logic for RoundBarOptimizeUC.xaml
/// </summary>
public partial class RoundBarOptimizeUC : SharedOptimizeSectionsUsercontrol, IOptimizeSections
{
    public RoundBarOptimizeUC(UnitService unitService) : base(unitService)
    {
        InitializeComponent();
    }
    /// <summary>
    /// Static, so all RoundBarOptimizeUC instances share the stored lists.
    /// </summary>
    protected static List<List<double>> _oldValues;
    protected override List<List<double>> OldValues
    {
        get
        {
            return _oldValues;
        }
        set
        {
            _oldValues = value;
        }
    }
    public string d { get; set; }
    public string GeometryUnit
    {
        get
        {
            return _unitService.GeometryConverter.DisplayUnit;
        }
    }

    /// <summary>
    /// Explicit interface implementation. If d fails GetOptions, it returns false with an empty
    /// list.
    /// </summary>
    bool IOptimizeSections.GetAllSectionCombinations(out List<ISection> sections)
    {
        try
        {
            sections = new List<ISection>();
            if (GetOptions(d, out List<double> dOptions))
            {
                // With one input list, each combination holds a single value at index 0.
                var all = GetCombinations([dOptions]);
                foreach (double[] c in all)
                {
                    sections.Add(new RoundBar(_unitService.GeometryConverter.GetSIValue(c[0]), ""));
                }
                return true;
            }
            return false;
        }
        catch (Exception)
        {

            throw;
        }

    }
    /// <summary>
    /// One list whose entries feed d through GetDefaultInput in SetProperties.
    /// </summary>
    internal override List<List<double>> GetBaseDefaultValues()
    {
        return new List<List<double>>() {
            new List<double>() {0.1, 0.016, 0.02, 0.024,0.03,0.035}
            };
    }
    /// <summary>
    /// An empty list leaves d unchanged; the refresh and the handler call still run.
    /// </summary>
    internal override void SetProperties(List<List<double>> inputValues)
    {
        PropertyChangedEvent -= _PropertyChangedEvent;
        int index = 0;
        if (inputValues.Count > index)
        {
            d = GetDefaultInput(inputValues[index]);
        }
        PropertyChangedEvent += _PropertyChangedEvent;
        OnPropertyChanged("");
        _PropertyChangedEvent(this, EventArgs.Empty);
    }
    /// <summary>
    /// Returns the parsed options of d converted to SI in one list. If parsing fails, it returns
    /// false with an empty list.
    /// </summary>
    internal override bool GetCurrentValuesList(out List<List<double>> values)
    {
        values = new List<List<double>>();
        if (GetOptions(d, out List<double> dOptions))
        {
            values = new()
            {
                this.GetInputAsSIDoubles<Lenght>(dOptions,_unitService.GeometryConverter)
            };
            return true;
        }
        return false;
    }
}
