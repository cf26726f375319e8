/*
 * Keeps a wall's thickness, concrete cover and one or two reinforcement layers, and repositions
 * each layer whose cAuto is set whenever thickness, cover, the second layer or a layer property
 * changes. With only the first layer it is placed at half the thickness; with two, each sits at
 * the cover plus half its bar size. Recalculation waits on _allowUpdate until the constructor has
 * assigned both layers.
 */
using BelveZa.Concrete.Library.Services;
using System;
using System.Collections.Generic;

namespace BelveZa.Concrete.DesktopUI.Library.Models.ConcreteViewModels;

public class WallConcreteViewModel : IConcreteViewModel
{
    private double _thickness;
    private double _concreteCover;
    private ReinforcementLayerViewModel? reinforcement2;
    private string _longitudinalReinforcementName;
    /// <summary>
    /// Width has no setter, so it stays 1 for every instance.
    /// </summary>
    private double _width = 1; // basic value
    private bool _allowUpdate = false;
    private readonly ConcreteSectionServices _concreteSectionServices = new();

    public WallConcreteViewModel(double thickness, double concreteCover, ReinforcementLayerViewModel reinforcement1, ReinforcementLayerViewModel? reinforcement2, string longitudinalReinforcementName)
    {
        // These setters validate but do not recalculate yet, since _allowUpdate is false and the
        // layers are still unassigned.
        Thickness = thickness;
        ConcreteCover = concreteCover;
        Reinforcement1 = reinforcement1 ?? throw new System.ArgumentNullException(nameof(reinforcement1));
        Reinforcement1.PropertyChanged += Reinforcement_PropertyChanged;
        Reinforcement2 = reinforcement2;
        LongitudinalReinforcementName = longitudinalReinforcementName ?? throw new System.ArgumentNullException(nameof(longitudinalReinforcementName));

        _allowUpdate = true;
        UpdateAutoReinforcementSpacings();
    }

    public double Thickness { get => _thickness; internal set { if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentException($"{value} is not a valid input", nameof(Thickness)); _thickness = value; UpdateAutoReinforcementSpacings(); } }
    public double ConcreteCover { get => _concreteCover; internal set { if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentException($"{value} is not a valid input", nameof(ConcreteCover)); _concreteCover = value; UpdateAutoReinforcementSpacings(); } }
    public double Width { get => _width; }

    public ReinforcementLayerViewModel Reinforcement1 { get; }
    /// <summary>
    /// Moves the subscription from the old layer to the new one; setting null puts the first layer
    /// back on the half-thickness rule.
    /// </summary>
    public ReinforcementLayerViewModel? Reinforcement2 { get => reinforcement2; internal set { if (reinforcement2 is not null) reinforcement2.PropertyChanged -= Reinforcement_PropertyChanged; reinforcement2 = value; if (reinforcement2 is not null) reinforcement2.PropertyChanged += Reinforcement_PropertyChanged; UpdateAutoReinforcementSpacings(); ; } }

    public string LongitudinalReinforcementName { get => _longitudinalReinforcementName; internal set { if (value is null) throw new ArgumentNullException(nameof(_longitudinalReinforcementName)); _longitudinalReinforcementName = value; } }
    List<IReinforcementViewModel> IConcreteViewModel.GetAllReinforcementViewModels()
    {
        // Holds only non-null layers: the first always, the second only when set.
        if (Reinforcement2 is not null) return new List<IReinforcementViewModel>() { Reinforcement1, Reinforcement2 };
        else return new List<IReinforcementViewModel>() { Reinforcement1 };
    }

    private void UpdateAutoReinforcementSpacings()
    {
        if (!_allowUpdate) return;
        UpdateAutoReinforcementSpacing1();
        UpdateAutoReinforcementSpacing2();
    }
    private void UpdateAutoReinforcementSpacing1()
    {
        // Example: thickness 200 with one layer gives c = 100; with a second layer, cover 25 and
        // bar size 10, each auto layer of size 10 gets c = 25 + 5 = 30.
        if (Reinforcement1.cAuto && Reinforcement2 == null)
        {
            Reinforcement1.c = Thickness / 2;
        }
        else if (Reinforcement1.cAuto)
        {
            Reinforcement1.c = ConcreteCover + Reinforcement1.Size / 2;
        }
    }
    private void UpdateAutoReinforcementSpacing2()
    {
        if (Reinforcement2 != null && Reinforcement2.cAuto)
        {
            Reinforcement2.c = ConcreteCover + Reinforcement2.Size / 2;
        }
    }

    private void Reinforcement_PropertyChanged(object? sender, EventArgs e)
    {
        // Every change reported by either layer recalculates both positions; no membership check
        // is needed because only the two layer properties hold subscriptions, and the setter drops
        // the old second layer's.
        UpdateAutoReinforcementSpacings();
    }
}
