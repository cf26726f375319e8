/*
 * Holds a rectangular section's dimensions, covers, stirrup data and two ordered lists of
 * longitudinal layers, and keeps the position c of each layer whose cAuto is set in step with
 * them. Setters that change geometry, stirrup size, dg, stirrup use or design code, and any change
 * to either list or to a layer in it, run UpdateAutoReinforcementSpacings. That method stacks the
 * top list from TopCover and the bottom list from BotCover through the shared extension method.
 * The _allowUpdate flag keeps recalculation off until the constructor has assigned everything it
 * reads, and layer subscriptions follow list membership.
 */
using BelveZa.Concrete.DesktopUI.Library.Enums;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace BelveZa.Concrete.DesktopUI.Library.Models.ConcreteViewModels;

public class RectangularConcreteViewModel : IConcreteViewModel
{
    private DesignCode? _designCode;
    /// <summary>
    /// Stays false while the constructor sets properties, so their setters skip recalculation until
    /// the lists, dg and design code exist; once set to true it is never reset.
    /// </summary>
    private bool _allowUpdate = false;
    private readonly ConcreteSectionServices _concreteSectionServices = new();

    /// <summary>
    /// Unpacks the cover model into top, bottom and sides covers and passes everything else through
    /// unchanged; a null cover fails on the member access before the main constructor runs.
    /// </summary>
    public RectangularConcreteViewModel(double height, double width, ConcreteCoverModel cover, double stirrupSize, double stirrupSpacing, ObservableCollection<ReinforcementViewModel> reinforcementTopList, ObservableCollection<ReinforcementViewModel> reinforcementBottomList, StirrupsType useStirrups, string stirrupName, double dg, string longitudinalReinforcementName, DesignCode designCode, ReinforcementStandard stirrupStandard, ReinforcingSteelClass stirrupSteelClass, double? stirrupSize2 = default, double? stirrupSpacing2 = default)
    : this(height, width, cover.Top, cover.Bottom, cover.Sides, stirrupSize, stirrupSpacing, reinforcementTopList, reinforcementBottomList, useStirrups, stirrupName, dg, longitudinalReinforcementName, designCode, stirrupStandard, stirrupSteelClass, stirrupSize2, stirrupSpacing2)
    { }

    public RectangularConcreteViewModel(double height, double width, double topCover, double botCover, double sidesCover, double stirrupSize, double stirrupSpacing, ObservableCollection<ReinforcementViewModel> reinforcementTopList, ObservableCollection<ReinforcementViewModel> reinforcementBottomList, StirrupsType useStirrups, string stirrupName, double dg, string longitudinalReinforcementName, DesignCode designCode, ReinforcementStandard stirrupStandard, ReinforcingSteelClass stirrupSteelClass, double? stirrupSize2 = default, double? stirrupSpacing2 = default)
    {
        // Going through the property setters applies the range checks of those that have them,
        // while the recalculation each one requests is skipped because _allowUpdate is still
        // false.
        Height = height;
        Width = width;
        TopCover = topCover;
        BotCover = botCover;
        SidesCover = sidesCover;
        StirrupSize = stirrupSize;
        StirrupSpacing = stirrupSpacing;
        UseStirrups = useStirrups;

        StirrupName = stirrupName ?? throw new ArgumentNullException(nameof(stirrupName));
        ReinforcementTopList = reinforcementTopList ?? throw new ArgumentNullException(nameof(reinforcementTopList));
        ReinforcementBottomList = reinforcementBottomList ?? throw new ArgumentNullException(nameof(reinforcementBottomList));
        // Subscribing to the list and to every layer already in it means later adds, removals and
        // layer edits all reposition the auto layers.
        ReinforcementTopList.CollectionChanged += ReinforcementList_CollectionChanged;
        foreach (ReinforcementViewModel reinforcement in ReinforcementTopList)
        {
            reinforcement.PropertyChanged += Reinforcement_PropertyChanged;
        }
        ReinforcementBottomList.CollectionChanged += ReinforcementList_CollectionChanged;
        foreach (ReinforcementViewModel reinforcement in ReinforcementBottomList)
        {
            reinforcement.PropertyChanged += Reinforcement_PropertyChanged;
        }

        this.dg = dg;
        LongitudinalReinforcementName = longitudinalReinforcementName ?? throw new ArgumentNullException(nameof(longitudinalReinforcementName));
        _designCode = designCode ?? throw new ArgumentNullException(nameof(designCode));
        StirrupStandard = stirrupStandard;
        StirrupSteelClass = stirrupSteelClass;
        // Updating is enabled only here, once every input the recalculation reads has been
        // assigned, and is run once to place the initial layers.
        _allowUpdate = true;
        UpdateAutoReinforcementSpacings();

        // The second stirrup size and spacing are only stored and exposed; the recalculation never
        // reads them, so setting them after it changes no positions.
        _stirrupSize2 = stirrupSize2;
        _stirrupSpacing2 = stirrupSpacing2;
    }

    /// <summary>
    /// Each validated setter rejects NaN, zero, negative values and double.MaxValue before
    /// assigning, so a rejected value leaves the old one in place, then recalculates.
    /// </summary>
    public double Height { get => _height; internal set { if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentException($"{value} is not a valid input", nameof(Height)); _height = value; UpdateAutoReinforcementSpacings(); } }
    public double Width { get => _width; internal set { _width = value; UpdateAutoReinforcementSpacings(); } }
    public double TopCover { get => _topCover; internal set { if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentException($"{value} is not a valid input", nameof(TopCover)); _topCover = value; UpdateAutoReinforcementSpacings(); } }
    public double BotCover { get => _botCover; internal set { if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentException($"{value} is not a valid input", nameof(BotCover)); _botCover = value; UpdateAutoReinforcementSpacings(); } }
    public double SidesCover { get => _sidesCover; internal set { if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentException($"{value} is not a valid input", nameof(SidesCover)); _sidesCover = value; UpdateAutoReinforcementSpacings(); } }

    public double? StirrupSize2 { get => _stirrupSize2; }
    public double? StirrupSpacing2 { get => _stirrupSpacing2; }
    private double _height;
    private double _width;
    private double _topCover;
    private double _botCover;
    private double _sidesCover;
    private double _stirrupSize;

    public double StirrupSize { get => _stirrupSize; internal set { if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentException($"{value} is not a valid input", nameof(StirrupSize)); _stirrupSize = value; UpdateAutoReinforcementSpacings(); } }
    /// <summary>
    /// Stirrup spacing is validated but does not recalculate, because layer positions depend on
    /// stirrup size and not on spacing.
    /// </summary>
    public double StirrupSpacing { get => _stirrupSpacing; internal set { if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentException($"{value} is not a valid input", nameof(StirrupSpacing)); _stirrupSpacing = value; } }

    private double? _stirrupSize2;
    private double? _stirrupSpacing2;
    private double _stirrupSpacing;
    private StirrupsType _useStirrups;

    public string StirrupName { get => _stirrupName; internal set { if (value is null) throw new ArgumentNullException(nameof(StirrupName)); _stirrupName = value; } }
    /// <summary>
    /// Any value other than StirrupsType.None counts as using stirrups, which adds StirrupSize to
    /// each list's starting cover.
    /// </summary>
    public StirrupsType UseStirrups { get => _useStirrups; internal set { _useStirrups = value; UpdateAutoReinforcementSpacings(); } }
    public ObservableCollection<ReinforcementViewModel> ReinforcementTopList { get; }
    public ObservableCollection<ReinforcementViewModel> ReinforcementBottomList { get; }
    /// <summary>
    /// Passed to the section service's GetVerticalSpacing whenever two auto layers are stacked, so
    /// changing it repositions them.
    /// </summary>
    public double dg { get => _dg; set { if (double.IsNaN(value) || value <= 0 || value >= double.MaxValue) throw new ArgumentException($"{value} is not a valid input", nameof(dg)); _dg = value; UpdateAutoReinforcementSpacings(); } }
    private double _dg;

    /// <summary>
    /// The backing field is nullable only until the constructor assigns it; the setter rejects null
    /// and recalculates because the vertical spacing also depends on the design code.
    /// </summary>
    public DesignCode DesignCode { get => _designCode; set { _designCode = value ?? throw new ArgumentNullException(nameof(DesignCode)); UpdateAutoReinforcementSpacings(); } }

    /// <summary>
    /// Stirrup standard and steel class are plain stored values and do not trigger recalculation.
    /// </summary>
    public ReinforcementStandard StirrupStandard { get; set; }
    public ReinforcingSteelClass StirrupSteelClass { get; set; }

    private string _stirrupName;
    private string _longitudinalReinforcementName;

    public string LongitudinalReinforcementName { get => _longitudinalReinforcementName; internal set { if (value is null) throw new ArgumentNullException(nameof(_longitudinalReinforcementName)); _longitudinalReinforcementName = value; } }

    List<IReinforcementViewModel> IConcreteViewModel.GetAllReinforcementViewModels()
    {
        // Top layers come first, then bottom ones, each in list order; the result is a new list,
        // so changing it leaves both collections untouched.
        return ReinforcementTopList.ToList().Concat(ReinforcementBottomList.ToList()).Cast<IReinforcementViewModel>().ToList();
    }

    internal ConcreteCoverModel GetConcreteCover()
    {
        // Built in the same top, bottom, sides order that the first constructor unpacks.
        return new ConcreteCoverModel(TopCover, BotCover, SidesCover);
    }

    private void UpdateAutoReinforcementSpacings()
    {
        if (!_allowUpdate) return;
        // Each list is stacked independently from its own face cover; SidesCover and Width play no
        // part in positioning.
        UpdateAutoReinforcementSpacingInList(ReinforcementTopList, TopCover);
        UpdateAutoReinforcementSpacingInList(ReinforcementBottomList, BotCover);
    }

    private void UpdateAutoReinforcementSpacingInList(IEnumerable<ReinforcementViewModel> reinforcementList, double cover)
    {
        // Converts the stirrup type to the yes/no flag the extension expects and reads the current
        // stirrup size, dg and design code on every call.
        reinforcementList.UpdateAutoReinforcementSpacingInList(cover, UseStirrups != StirrupsType.None, StirrupSize, dg, DesignCode);
    }

    /// <summary>
    /// Any property change on a layer, including c itself, triggers a full recalculation. A layer
    /// that is no longer in either list (a Clear reports no old items to unsubscribe) is
    /// unsubscribed instead.
    /// </summary>
    private void Reinforcement_PropertyChanged(object? sender, EventArgs e)
    {
        if (sender is ReinforcementViewModel layer && !ReinforcementTopList.Contains(layer) && !ReinforcementBottomList.Contains(layer))
        {
            layer.PropertyChanged -= Reinforcement_PropertyChanged;
            return;
        }
        UpdateAutoReinforcementSpacings();
    }

    /// <summary>
    /// Every old item is unsubscribed, then every new item subscribed, whatever the action, so
    /// replaced, moved and multi-item changes stay in step.
    /// </summary>
    private void ReinforcementList_CollectionChanged(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        // Recalculation runs before the subscription bookkeeping; added items are already in the
        // list at this point, so they are positioned in the same pass.
        UpdateAutoReinforcementSpacings();

        // Null OldItems or NewItems, as a Reset gives, make the matching loop run zero times.
        foreach (ReinforcementViewModel oldItem in e.OldItems ?? Array.Empty<ReinforcementViewModel>())
        {
            oldItem.PropertyChanged -= Reinforcement_PropertyChanged;
        }
        foreach (ReinforcementViewModel newItem in e.NewItems ?? Array.Empty<ReinforcementViewModel>())
        {
            newItem.PropertyChanged += Reinforcement_PropertyChanged;
        }
    }
}
