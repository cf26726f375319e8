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
/// Interaction logic for ParallelFlangeISectionOptimizeUC.xaml
/// </summary>
public partial class ParallelFlangeISectionOptimizeUC : SharedOptimizeSectionsUsercontrol, IOptimizeSections
{
    public ParallelFlangeISectionOptimizeUC(UnitService unitService) : base(unitService)
    {
        InitializeComponent();
    }
    /// <summary>
    /// Static, so all instances of this control share the stored lists, which stay separate from
    /// the other control classes' static fields.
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
    public string h { get; set; }
    public string b { get; set; }
    public string tw { get; set; }
    public string tf { get; set; }
    public string r1 { get; set; }
    public string r2 { get; set; }
    public string GeometryUnit
    {
        get
        {
            return _unitService.GeometryConverter.DisplayUnit;
        }
    }
    public string SlopeUnit
    {
        get
        {
            return _unitService.SlopeConverter.DisplayUnit;
        }
    }

    /// <summary>
    /// Explicit implementation, reachable only through an IOptimizeSections reference. If any text
    /// fails GetOptions, it returns false with an empty list, and later texts are not parsed.
    /// Sections with invalid geometry are kept here and filtered only by the interface's count
    /// method.
    /// </summary>
    bool IOptimizeSections.GetAllSectionCombinations(out List<ISection> sections)
    {
        try
        {
            sections = new List<ISection>();
            if (GetOptions(h, out List<double> hOptions) &&
                GetOptions(b, out List<double> bOptions) &&
                GetOptions(tw, out List<double> twOptions) &&
                GetOptions(tf, out List<double> tfOptions) &&
                GetOptions(r1, out List<double> r1Options) &&
                GetOptions(r2, out List<double> r2Options))
            {
                // c[0] to c[5] come from h, b, tw, tf, r1 and r2 in this order. All six values, r1
                // and r2 included, go through GeometryConverter.
                var all = GetCombinations([hOptions, bOptions, twOptions, tfOptions, r1Options, r2Options]);
                foreach (double[] c in all)
                {
                    sections.Add(new ParallelFlangeISection(_unitService.GeometryConverter.GetSIValue(c[0]), _unitService.GeometryConverter.GetSIValue(c[1]),
                        _unitService.GeometryConverter.GetSIValue(c[2]), _unitService.GeometryConverter.GetSIValue(c[3])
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
    /// Six lists in the order SetProperties assigns h, b, tw, tf, r1 and r2.
    /// </summary>
    internal override List<List<double>> GetBaseDefaultValues()
    {
        return new List<List<double>>() {
            new List<double>() { 0.3 },
        new List<double>() { 0.2},
                        new List<double>() { 0.01, 0.005, 0.006, 0.008, 0.01, 0.012, 0.015 },
                new List<double>() { 0.014, 0.008, 0.01, 0.012, 0.015, 0.02, 0.025, 0.03 },
                new List<double>() { 0.01 },
                new List<double>() { 0.008 }
            };
    }
    /// <summary>
    /// Each slot is applied only if the list reaches it, so a list of two sets h and b and leaves
    /// the other four unchanged.
    /// </summary>
    internal override void SetProperties(List<List<double>> inputValues)
    {
        // Detached while the inputs are assigned and attached again before the final refresh and
        // the direct handler call.
        PropertyChangedEvent -= _PropertyChangedEvent;
        int index = 0;
        if (inputValues.Count > index)
        {
            h = GetDefaultInput(inputValues[index]);
        }
        index++;
        if (inputValues.Count > index)
        {
            b = GetDefaultInput(inputValues[index]);
        }
        index++;
        if (inputValues.Count > index)
        {
            tw = GetDefaultInput(inputValues[index]);
        }
        index++;
        if (inputValues.Count > index)
        {
            tf = GetDefaultInput(inputValues[index]);
        }
        index++;
        if (inputValues.Count > index)
        {
            r1 = GetDefaultInput(inputValues[index]);
        }
        index++;
        if (inputValues.Count > index)
        {
            r2 = GetDefaultInput(inputValues[index]);
        }
        PropertyChangedEvent += _PropertyChangedEvent;
        OnPropertyChanged("");
        _PropertyChangedEvent(this, EventArgs.Empty);
    }
    /// <summary>
    /// Returns the same six-slot order in SI, so SetProperties can restore it. If any text fails
    /// GetOptions, it returns false with an empty list.
    /// </summary>
    internal override bool GetCurrentValuesList(out List<List<double>> values)
    {
        values = new List<List<double>>();
        if (GetOptions(h, out List<double> hOptions) &&
                GetOptions(b, out List<double> bOptions) &&
                GetOptions(tw, out List<double> twOptions) &&
                GetOptions(tf, out List<double> tfOptions) &&
                GetOptions(r1, out List<double> r1Options) &&
                GetOptions(r2, out List<double> r2Options))
        {
            values = new()
            {
                this.GetInputAsSIDoubles<Lenght>(hOptions,_unitService.GeometryConverter),
                this.GetInputAsSIDoubles<Lenght>(bOptions,_unitService.GeometryConverter),
                this.GetInputAsSIDoubles<Lenght>(twOptions,_unitService.GeometryConverter),
                this.GetInputAsSIDoubles<Lenght>(tfOptions,_unitService.GeometryConverter),
                this.GetInputAsSIDoubles<Lenght>(r1Options,_unitService.GeometryConverter),
                this.GetInputAsSIDoubles<Lenght>(r2Options,_unitService.GeometryConverter)
            };
            return true;
        }
        return false;
    }
}
