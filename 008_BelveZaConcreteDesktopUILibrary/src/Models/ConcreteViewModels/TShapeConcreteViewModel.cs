/*
 * Keeps a T-section's dimensions, stirrup data, one or two flange layers and a list of web layers,
 * and repositions every layer whose cAuto is set whenever any of them changes. Web layers are
 * split by their Reference into top and bottom groups, each stacked from Cover by the shared
 * extension method. A lone flange layer sits at half the flange thickness, while with two flange
 * layers each sits at Cover plus half its bar size. The _allowUpdate flag holds off recalculation
 * until the constructor has assigned everything, and subscriptions follow list membership and the
 * FlangeReinforcement2 setter.
 */
using BelveZa.Concrete.DesktopUI.Library.Enums;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace BelveZa.Concrete.DesktopUI.Library.Models.ConcreteViewModels;

public class TShapeConcreteViewModel : IConcreteViewModel
{
    private DesignCode? _designCode;
    private double _widthFlange;
    private double _widthWeb;
    private double _thicknessFlange;
    private double _height;
    private double _cover;
    private double _stirrupSize;
    private double? _stirrupSize2;
    private double? _stirrupSpacing2;
    private bool _useStirrups;
    /// <summary>
    /// Backing field for FlangeReinforcement2, whose setter moves the PropertyChanged subscription
    /// whenever this field changes.
    /// </summary>
    private ReinforcementLayerViewModel? reinforcement2;
    private double _stirrupSpacing;

    public TShapeConcreteViewModel(double widthFlange, double widthWeb, double thicknessFlange, double height, double cover, double stirrupSize, double stirrupSpacing, bool useStirrups, ReinforcementLayerViewModel reinforcement1, ReinforcementLayerViewModel? reinforcement2, ObservableCollection<DirectionalReinforcementViewModel> reinforcementBottomList, double dg, string stirrupName, string longitudinalReinforcementName, DesignCode designCode, ReinforcementStandard stirrupStandard, ReinforcingSteelClass stirrupSteelClass, double? stirrupSize2 = default, double? stirrupSpacing2 = default)
    {
        // These setters validate but do not recalculate yet, because _allowUpdate is still false
        // and the layers are unassigned.
        WidthFlange = widthFlange;
        WidthWeb = widthWeb;
        ThicknessFlange = thicknessFlange;
        Height = height;
        Cover = cover;
        StirrupSize = stirrupSize;
        StirrupSpacing = stirrupSpacing;
        UseStirrups = useStirrups;

        // The first flange layer is required and subscribed directly; the optional second goes
        // through its setter, which subscribes it only when it is not null.
        FlangeReinforcement1 = reinforcement1 ?? throw new ArgumentNullException(nameof(reinforcement1));
        FlangeReinforcement1.PropertyChanged += Reinforcement_PropertyChanged;
        FlangeReinforcement2 = reinforcement2;
        LongitudinalReinforcementName = longitudinalReinforcementName ?? throw new ArgumentNullException(nameof(longitudinalReinforcementName));

        // Subscribing to the web list and to every web layer already in it keeps later adds,
        // removals and edits repositioning the auto layers.
        WebReinforcementList = reinforcementBottomList ?? throw new ArgumentNullException(nameof(reinforcementBottomList));
        WebReinforcementList.CollectionChanged += ReinforcementList_CollectionChanged;
        foreach (DirectionalReinforcementViewModel reinforcement in WebReinforcementList)
        {
            reinforcement.PropertyChanged += Reinforcement_PropertyChanged;
        }
        this.dg = dg;
        StirrupName = stirrupName ?? throw new ArgumentNullException(nameof(stirrupName));
        LongitudinalReinforcementName = longitudinalReinforcementName;
        _designCode = designCode ?? throw new ArgumentNullException(nameof(designCode));
        StirrupStandard = stirrupStandard;
        StirrupSteelClass = stirrupSteelClass;
        // Recalculation is enabled only after dg and the design code are set, then run once to
        // place the initial layers.
        _allowUpdate = true;
        UpdateAutoReinforcementSpacings();

        // Stored after the recalculation, which never reads them, so their values do not affect
        // any position.
        _stirrupSize2 = stirrupSize2;
        _stirrupSpacing2 = stirrupSpacing2;
    }

    public double WidthFlange { get => _widthFlange; internal set { if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentException($"{value} is not a valid input", nameof(WidthFlange)); _widthFlange = value; UpdateAutoReinforcementSpacings(); } }
    public double WidthWeb { get => _widthWeb; internal set { if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentException($"{value} is not a valid input", nameof(WidthWeb)); _widthWeb = value; UpdateAutoReinforcementSpacings(); } }
    public double ThicknessFlange { get => _thicknessFlange; internal set { if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentException($"{value} is not a valid input", nameof(ThicknessFlange)); _thicknessFlange = value; UpdateAutoReinforcementSpacings(); } }
    public double Height { get => _height; internal set { if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentException($"{value} is not a valid input", nameof(Height)); _height = value; UpdateAutoReinforcementSpacings(); } }
    /// <summary>
    /// Cover is both the start of each web stack and the offset of each flange layer when there are
    /// two.
    /// </summary>
    public double Cover { get => _cover; internal set { if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentException($"{value} is not a valid input", nameof(Cover)); _cover = value; UpdateAutoReinforcementSpacings(); } }

    public double? StirrupSize2 { get => _stirrupSize2; }
    public double? StirrupSpacing2 { get => _stirrupSpacing2; }
    public double StirrupSize { get => _stirrupSize; internal set { if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentException($"{value} is not a valid input", nameof(StirrupSize)); _stirrupSize = value; UpdateAutoReinforcementSpacings(); } }
    /// <summary>
    /// Stirrup spacing is validated but does not recalculate, because no layer position depends on
    /// it.
    /// </summary>
    public double StirrupSpacing { get => _stirrupSpacing; internal set { if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentException($"{value} is not a valid input", nameof(StirrupSpacing)); _stirrupSpacing = value; } }
    /// <summary>
    /// A plain flag here, passed straight to the extension, where true adds StirrupSize to the web
    /// stacks' starting cover.
    /// </summary>
    public bool UseStirrups { get => _useStirrups; internal set { _useStirrups = value; UpdateAutoReinforcementSpacings(); } }

    public ReinforcementLayerViewModel FlangeReinforcement1 { get; }
    /// <summary>
    /// Unsubscribes the old layer before replacing it and subscribes the new one, so a replaced
    /// layer no longer triggers updates; setting null switches the first flange layer to the
    /// half-thickness rule.
    /// </summary>
    public ReinforcementLayerViewModel? FlangeReinforcement2 { get => reinforcement2; internal set { if (reinforcement2 is not null) reinforcement2.PropertyChanged -= Reinforcement_PropertyChanged; reinforcement2 = value; if (reinforcement2 is not null) reinforcement2.PropertyChanged += Reinforcement_PropertyChanged; UpdateAutoReinforcementSpacings(); ; } }

    public ObservableCollection<DirectionalReinforcementViewModel> WebReinforcementList { get; }
    /// <summary>
    /// Like the other geometry setters, changing dg here repositions layers.
    /// </summary>
    public double dg { get => _dg; set { if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentException($"{value} is not a valid input", nameof(dg)); _dg = value; UpdateAutoReinforcementSpacings(); } }


    public string StirrupName { get => _stirrupName; internal set { if (value is null) throw new ArgumentNullException(nameof(StirrupName)); _stirrupName = value; } }
    /// <summary>
    /// The setter rejects null and recalculates, because the web stacks' vertical spacing depends
    /// on the design code.
    /// </summary>
    public DesignCode DesignCode { get => _designCode; set { _designCode = value ?? throw new ArgumentNullException(nameof(DesignCode)); UpdateAutoReinforcementSpacings(); } }

    public ReinforcementStandard StirrupStandard { get; set; }
    public ReinforcingSteelClass StirrupSteelClass { get; set; }


    private ConcreteSectionServices _concreteSectionServices = new();
    private double _dg;
    private string _stirrupName;
    private string _longitudinalReinforcementName;
    private bool _allowUpdate = false;

    public string LongitudinalReinforcementName { get => _longitudinalReinforcementName; internal set { if (value is null) throw new ArgumentNullException(nameof(_longitudinalReinforcementName)); _longitudinalReinforcementName = value; } }
    List<IReinforcementViewModel> IConcreteViewModel.GetAllReinforcementViewModels()
    {
        // OfType drops a null FlangeReinforcement2, so the result holds one or two flange layers
        // followed by the web layers in list order.
        return new List<IReinforcementViewModel>() { FlangeReinforcement1, FlangeReinforcement2 }.Concat(WebReinforcementList).OfType<IReinforcementViewModel>().ToList();
    }

    private void UpdateAutoReinforcementSpacings()
    {
        if (!_allowUpdate) return;
        // Web stacks are placed first, then the flange layers, whose rules read only Cover,
        // ThicknessFlange and their own bar sizes.
        UpdateAutoReinforcementSpacingInList(WebReinforcementList);
        UpdateAutoReinforcementSpacing1();
        UpdateAutoReinforcementSpacing2();
    }

    private void UpdateAutoReinforcementSpacing1()
    {
        // Example: with no second layer and ThicknessFlange 200, c = 100; with a second layer,
        // Cover 30 and bar size 12, c = 30 + 6 = 36, and no stirrup size is added, unlike the web
        // stacks.
        if (FlangeReinforcement1.cAuto && FlangeReinforcement2 == null)
        {
            FlangeReinforcement1.c = ThicknessFlange / 2;
        }
        else if (FlangeReinforcement1.cAuto)
        {
            FlangeReinforcement1.c = Cover + FlangeReinforcement1.Size / 2;
        }
    }
    private void UpdateAutoReinforcementSpacing2()
    {
        // The second layer, when present and auto, is always placed from Cover, whatever the first
        // layer's state.
        if (FlangeReinforcement2 != null && FlangeReinforcement2.cAuto)
        {
            FlangeReinforcement2.c = Cover + FlangeReinforcement2.Size / 2;
        }
    }

    private void UpdateAutoReinforcementSpacingInList(IEnumerable<DirectionalReinforcementViewModel> reinforcementList)
    {
        // Layers whose Reference is neither Top nor Bottom, such as Center or Stretch, fall in
        // neither group and keep their c; each group stacks in list order from the same Cover.
        UpdateAutoDirectionalReinforcementSpacingInList(reinforcementList.Where(item => item.Reference == VerticalAlignment.Top));
        UpdateAutoDirectionalReinforcementSpacingInList(reinforcementList.Where(item => item.Reference == VerticalAlignment.Bottom));
    }

    private void UpdateAutoDirectionalReinforcementSpacingInList(IEnumerable<DirectionalReinforcementViewModel> reinforcementList)
    {
        reinforcementList.UpdateAutoReinforcementSpacingInList(Cover, UseStirrups, StirrupSize, dg, DesignCode);
    }

    /// <summary>
    /// A web layer that is no longer in the list (a Clear reports no old items to unsubscribe) is
    /// unsubscribed instead of triggering a recalculation.
    /// </summary>
    private void Reinforcement_PropertyChanged(object? sender, EventArgs e)
    {
        // A sender that is not a DirectionalReinforcementViewModel skips the membership check and
        // always recalculates.
        if (sender is DirectionalReinforcementViewModel layer && !WebReinforcementList.Contains(layer))
        {
            layer.PropertyChanged -= Reinforcement_PropertyChanged;
            return;
        }
        UpdateAutoReinforcementSpacings();
    }

    /// <summary>
    /// As in the rectangular section, every old item is unsubscribed, then every new item
    /// subscribed, whatever the action.
    /// </summary>
    private void ReinforcementList_CollectionChanged(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        // Recalculation runs before the subscription bookkeeping, so newly added web layers are
        // already positioned in this pass.
        UpdateAutoReinforcementSpacings();

        foreach (DirectionalReinforcementViewModel oldItem in e.OldItems ?? Array.Empty<DirectionalReinforcementViewModel>())
        {
            oldItem.PropertyChanged -= Reinforcement_PropertyChanged;
        }
        foreach (DirectionalReinforcementViewModel newItem in e.NewItems ?? Array.Empty<DirectionalReinforcementViewModel>())
        {
            newItem.PropertyChanged += Reinforcement_PropertyChanged;
        }
    }
}
