/*
 * Builds candidate HSQ sections for a parametric optimisation from six text inputs, each holding
 * one or more length options, plus an optional minimum for half the difference between the two
 * flange widths. GetAllSectionCombinations parses the texts with GetOptions, combines the options,
 * drops combinations below that minimum and converts each value to SI before creating the
 * sections. SetProperties and GetCurrentValuesList move a seven-slot list between that layout and
 * the inputs, and GetBaseDefaultValues returns a list in the same layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.DesktopUI.Library.EventArguments;
using MiviZo.Steel.DesktopUI.Library.Extensions;
using MiviZo.Steel.Library.Models.Sections;
using GarveZa.Library;
using GarveZa.Library.Units;
using static MiviZo.Steel.DesktopUI.Library.Extensions.SectionOptimizeExtension;

namespace MiviZo.Steel.DesktopUI.Library.Windows.OptimizeSection.UC.ParametricOptimize;

/// <summary>
/// Interaction logic for HSQSectionOptimizeUC.xaml
/// </summary>
public partial class HSQSectionOptimizeUC : SharedOptimizeSectionsUsercontrol, IOptimizeSections
{
    public HSQSectionOptimizeUC(UnitService unitService) : base(unitService)
    {
        InitializeComponent();
    }

    /// <summary>
    /// Static, so every HSQSectionOptimizeUC instance shares these lists; each other control class
    /// declares its own static field, so their lists stay separate.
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
    public string HeightValue { get; set; }

    public string TopFlangeWidth { get; set; }

    public string BottomFlangeWidth { get; set; }

    public string TopFlangeThickness { get; set; }
    public string BottomFlangeThickness { get; set; }
    public string WebThickness { get; set; }
    /// <summary>
    /// Null until SetProperties first runs and creates it with no value; later calls only update
    /// it.
    /// </summary>
    public NullableValueWithUnit<Lenght> MinFlangeWidth { get; private set; }
    public string GeometryUnit
    {
        get
        {
            return _unitService.GeometryConverter.DisplayUnit;
        }
    }
    /// <summary>
    /// Explicit implementation, reachable only through an IOptimizeSections reference. If any of
    /// the six texts fails GetOptions, it returns false with an empty list, and the &amp;&amp;
    /// chain skips the texts after it. Sections with invalid geometry are still added; the
    /// interface's count method filters them.
    /// </summary>
    bool IOptimizeSections.GetAllSectionCombinations(out List<ISection> sections)
    {
        try
        {
            sections = new List<ISection>();
            if (GetOptions(HeightValue, out List<double> hOptions) &&
                GetOptions(TopFlangeWidth, out List<double> w1Options) &&
                GetOptions(BottomFlangeWidth, out List<double> w2Options) &&
                GetOptions(TopFlangeThickness, out List<double> tf1Options) &&
                GetOptions(BottomFlangeThickness, out List<double> tf2Options) &&
                GetOptions(WebThickness, out List<double> twOptions))
            {
                // Each combination is indexed in the order of these lists: 0 height, 1 top flange
                // width, 2 bottom flange width, 3 and 4 the flange thicknesses, 5 web thickness,
                // all still in display units.
                var all = GetCombinations([hOptions, w1Options, w2Options, tf1Options, tf2Options, twOptions]);
                if (MinFlangeWidth.GetSIValue() is not null)
                {
                    all = all.Where(c =>
                    {
                        // Both widths are converted to SI before subtracting, so the result
                        // matches the SI minimum. Example: 0.2 and 0.45 give (0.45 − 0.2) / 2 =
                        // 0.125. That combination is kept for a minimum of 0.1 and dropped for
                        // 0.15. A bottom width smaller than the top one gives a negative result,
                        // which any positive minimum drops.
                        var minwidth = (_unitService.GeometryConverter.GetSIValue(c[2]) - _unitService.GeometryConverter.GetSIValue(c[1])) / 2;
                        return minwidth >= MinFlangeWidth.GetSIValue();
                    });
                }
                foreach (double[] c in all)
                {
                    sections.Add(new HSQSection(_unitService.GeometryConverter.GetSIValue(c[0]), _unitService.GeometryConverter.GetSIValue(c[1]), _unitService.GeometryConverter.GetSIValue(c[2]), _unitService.GeometryConverter.GetSIValue(c[3])
                         , _unitService.GeometryConverter.GetSIValue(c[4]), _unitService.GeometryConverter.GetSIValue(c[5]), ""));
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
    /// Seven lists in the order SetProperties reads them: the six section inputs, then the minimum
    /// flange width.
    /// </summary>
    internal override List<List<double>> GetBaseDefaultValues()
    {
        return new List<List<double>>() {

                new List<double>() { 0.25 },
                new List<double>() { 0.2,0.2, 0.25, 0.3 },
                new List<double>() { 0.45, 0.4, 0.44, 0.45, 0.49, 0.5, 0.54 },
                new List<double>() { 0.03, 0.012, 0.015, 0.02, 0.025, 0.03, 0.04 },
                new List<double>() { 0.015, 0.01, 0.012, 0.015, 0.02 },
                new List<double>() { 0.006, 0.005, 0.006 },
                new List<double>() { 0.1 }
            };
    }

    /// <summary>
    /// A slot is applied only if the list reaches it, so a shorter list leaves the later inputs
    /// unchanged. For example, a list of three sets only the height and both flange widths.
    /// </summary>
    internal override void SetProperties(List<List<double>> inputValues)
    {
        // Detached while values are assigned, so nothing raised during the assignments reaches the
        // handler.
        PropertyChangedEvent -= _PropertyChangedEvent;
        int index = 0;
        if (inputValues.Count > index)
        {
            HeightValue = GetDefaultInput(inputValues[index]);
        }
        index++;
        if (inputValues.Count > index)
        {
            TopFlangeWidth = GetDefaultInput(inputValues[index]);
        }
        index++;
        if (inputValues.Count > index)
        {
            BottomFlangeWidth = GetDefaultInput(inputValues[index]);
        }
        index++;
        if (inputValues.Count > index)
        {
            TopFlangeThickness = GetDefaultInput(inputValues[index]);
        }
        index++;
        if (inputValues.Count > index)
        {
            BottomFlangeThickness = GetDefaultInput(inputValues[index]);
        }
        index++;
        if (inputValues.Count > index)
        {
            WebThickness = GetDefaultInput(inputValues[index]);
        }
        // Created on the first call, so the minimum exists even without a seventh slot.
        if (MinFlangeWidth is null)
        {
            MinFlangeWidth = _unitService.GeometryConverter.CreateNullableValueWithUnit(null);
        }
        index++;
        if (inputValues.Count > index)
        {
            // An empty seventh list sets the minimum to 0 through FirstOrDefault rather than
            // clearing it.
            MinFlangeWidth.SetSIValue(inputValues[index].FirstOrDefault());
        }
        PropertyChangedEvent += _PropertyChangedEvent;
        OnPropertyChanged("");
        _PropertyChangedEvent(this, EventArgs.Empty);
    }
    /// <summary>
    /// Fills the layout SetProperties reads, with options converted to SI, so the result can
    /// restore the inputs. If any text fails GetOptions, it returns false with an empty list.
    /// </summary>
    internal override bool GetCurrentValuesList(out List<List<double>> values)
    {
        values = new List<List<double>>();
        if (GetOptions(HeightValue, out List<double> hOptions) &&
                GetOptions(TopFlangeWidth, out List<double> w1Options) &&
                GetOptions(BottomFlangeWidth, out List<double> w2Options) &&
                GetOptions(TopFlangeThickness, out List<double> tf1Options) &&
                GetOptions(BottomFlangeThickness, out List<double> tf2Options) &&
                GetOptions(WebThickness, out List<double> twOptions))
        {
            values = new()
                {
                    this.GetInputAsSIDoubles<Lenght>(hOptions,_unitService.GeometryConverter),
                    this.GetInputAsSIDoubles<Lenght>(w1Options,_unitService.GeometryConverter),
                    this.GetInputAsSIDoubles<Lenght>(w2Options,_unitService.GeometryConverter),
                    this.GetInputAsSIDoubles<Lenght>(tf1Options,_unitService.GeometryConverter),
                    this.GetInputAsSIDoubles<Lenght>(tf2Options,_unitService.GeometryConverter),
                    this.GetInputAsSIDoubles<Lenght>(twOptions,_unitService.GeometryConverter)
                };
            // The seventh slot is added only when a minimum is set. Without it, SetProperties
            // leaves an existing minimum unchanged.
            var minflangewidth = MinFlangeWidth.GetSIValue();
            if (minflangewidth is not null)
            {
                values.Add(new() { (double)minflangewidth });
            }

            return true;
        }
        return false;
    }
}
