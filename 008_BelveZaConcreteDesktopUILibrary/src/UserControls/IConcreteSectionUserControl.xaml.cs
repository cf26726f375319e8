/*
 * Hosts a shape-specific input panel beside a canvas drawing of a concrete cross section, plus
 * small preview drawings on the shape buttons. SetModel stores the view model, records it as the
 * default for its shape, then builds or rebinds the matching input control and redraws. Edits
 * reported by the input control and clicks on a shape button both clear the neutral axis, redraw
 * and raise SectionModified. Global settings such as aggregate size, design code and bar names are
 * written into the per-shape defaults. SetModel must run before the control loads or resizes,
 * because every redraw reads Model and its getter throws while unset.
 */
using BelveZa.Concrete.DesktopUI.Library.Enums;
using BelveZa.Concrete.DesktopUI.Library.Models;
using BelveZa.Concrete.DesktopUI.Library.Models.ConcreteViewModels;
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.DesktopUI.Library.UIAddon;
using BelveZa.Concrete.DesktopUI.Library.UserControls.Concrete.Parametric;
using BelveZa.Concrete.Library.Enums;
using BelveZa.Concrete.Library.Services.ConcreteSectionChecker;

using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

using Canvas = System.Windows.Controls.Canvas;
using UserControl = System.Windows.Controls.UserControl;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls;

/// <summary>
/// A user control for inputting and visualizing concrete sections.
/// </summary>
public partial class IConcreteSectionUserControl : System.ComponentModel.INotifyPropertyChanged
{
    #region ViewModels
    ///<summary>Core Data</summary>
    private IConcreteViewModel? _model;

    /// <summary>
    /// Interface
    /// </summary>
    public IConcreteViewModel Model
    {
        // Throws instead of returning null, so any redraw before SetModel fails here with a
        // NullReferenceException.
        get => _model ?? throw new NullReferenceException("Model is not set");
        private set => _model = value;
    }

    /// <summary>
    /// Default RectangularConcreteViewModel
    /// </summary>
    private RectangularConcreteViewModel _defaultRectangularConcreteViewModel = new RectangularConcreteViewModel(
        0.6, 0.4, 0.03, 0.03, 0.03, 0.008, 0.2,
        new() { new(2, 0.02, 0.05, true) },
        new() { new(3, 0.02, 0.05, true) },
        StirrupsType.TwoLegged, "ϕ", 0.032, "ϕ", DesignCode.EuroCode, ReinforcementStandard.EN10080, ReinforcingSteelClass.Unknown);

    /// <summary>
    /// Default ColumnConcreteViewModel
    /// </summary>
    private ColumnConcreteViewModel _defaultColumnConcreteViewModel = new ColumnConcreteViewModel(
        0.3, 0.3, 0.03, 0.006, 0.2,
        new(0, 0.02), new(0, 0.02), new(4, 0.02),
        true, "ϕ", 0.032, "ϕ", ReinforcementStandard.EN10080, ReinforcingSteelClass.Unknown);

    /// <summary>
    /// Default CircularConcreteViewModel
    /// </summary>
    private CircularConcreteViewModel _defaultCircularConcreteViewModel = new CircularConcreteViewModel(
        0.3, 0.03, 0.006, 0.2, true, new(8, 0.012, 0.048, true), "ϕ", 0.032, "ϕ");

    /// <summary>
    /// Default TShapeConcreteViewModel
    /// </summary>
    private TShapeConcreteViewModel _defaultTShapeConcreteViewModel = new TShapeConcreteViewModel(
        1.0, 0.3, 0.2, 0.6, 0.03, 0.008, 0.2, true,
        new(0.008, 0.2, 0.05, true), new(0.008, 0.2, 0.05, true),
        new() { new(3, 0.02, 0.048, true, VerticalAlignment.Bottom), new(2, 0.02, 0.048, true, VerticalAlignment.Top) },
        0.032, "ϕ", "ϕ", DesignCode.EuroCode, ReinforcementStandard.EN10080, ReinforcingSteelClass.Unknown);

    /// <summary>
    /// Default WallConcreteViewModel
    /// </summary>
    private WallConcreteViewModel _defaultWallConcreteViewModel = new WallConcreteViewModel(
        0.2, 0.03, new(0.008, 0.2, 0.048, true), new(0.008, 0.2, 0.048, true), "ϕ");
    #endregion

    /// <summary>
    /// One drawing service instance renders both the main section canvas and all button preview
    /// canvases.
    /// </summary>
    private readonly DrawingServices _concreteDrawingServices = new();
    /// <summary>
    /// Rotation handed to the drawing service; only SetXNeutralAxis changes it, and no reset path
    /// returns it to zero.
    /// </summary>
    private double _rotation = 0;
    /// <summary>
    /// Raised after a shape switch through ChangeModel or after the input control reports an edit;
    /// a direct SetModel call does not raise it.
    /// </summary>
    public event EventHandler<EventArgs>? SectionModified;
    public IConcreteSectionUserControl()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Kept so its handler can be detached and so the same control can be rebound, rather than
    /// replaced, when the new model has the same shape.
    /// </summary>
    private ICrossSectionInputUserControl? CrossSectionInputUserControl { get; set; }

    public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

    public void SetModel(IConcreteViewModel model)
    {
        // Clears any neutral-axis position left from the previous section so the new model is not
        // drawn with it.
        _xNeutralAxis = 0;
        Model = model;
        // After this call Model and its shape's default are the same object, so a later click on
        // that shape's button returns this instance, and the Update* setters below edit the
        // section currently shown.
        OverrideDefaultViewModel(Model);
        SetCrossSectionInputUserControl();
    }

    /// <summary>
    /// The tooltip always lists every message, while the two red texts appear only when their
    /// message is non-empty.
    /// </summary>
    public void SetSectionChecks(IConcreteSectionChecker checker)
    {
        ((FrameworkElement)InfoTooltip).ToolTip = new TextBlockWithSubscript()
        {
            SubscriptText = checker.AllMessages,
        };

        // An empty error string collapses the red text, so a previous error disappears once the
        // checker reports none.
        if (checker.ErrorMessage.Length > 0)
        {
            RedErrorText.SubscriptText = checker.ErrorMessage;
            RedErrorText.Visibility = Visibility.Visible;
        }
        else
        {
            RedErrorText.Visibility = Visibility.Collapsed;
        }

        if (checker.CriticalErrorMessage.Length > 0)
        {
            CriticalRedErrorText.SubscriptText = checker.CriticalErrorMessage;
            CriticalRedErrorText.Visibility = Visibility.Visible;
        }
        else
        {
            CriticalRedErrorText.Visibility = Visibility.Collapsed;
        }
    }

    /// <summary>
    /// The wall default is not given the aggregate size here. If the current Model is one of the
    /// four defaults that are updated, the following redraw already reflects the new value.
    /// </summary>
    public void UpdatedAggregrateSize(double dg)
    {
        _defaultRectangularConcreteViewModel.dg = dg;
        _defaultColumnConcreteViewModel.dg = dg;
        _defaultCircularConcreteViewModel.dg = dg;
        _defaultTShapeConcreteViewModel.dg = dg;
        UpdateSectionDrawing();
    }

    /// <summary>
    /// Only the rectangular and T-shape defaults carry a design code in this control; the other
    /// shapes keep theirs unchanged.
    /// </summary>
    public void UpdateDesignCode(DesignCode designCode)
    {
        _defaultRectangularConcreteViewModel.DesignCode = designCode;
        _defaultTShapeConcreteViewModel.DesignCode = designCode;
        UpdateSectionDrawing();
    }

    /// <summary>
    /// Circular and wall defaults are left untouched; only the three shapes that receive a standard
    /// and steel class here are updated.
    /// </summary>
    public void UpdateStirrupStandard(ReinforcementStandard standard, ReinforcingSteelClass steelClass)
    {
        _defaultRectangularConcreteViewModel.StirrupStandard = standard;
        _defaultRectangularConcreteViewModel.StirrupSteelClass = steelClass;

        _defaultColumnConcreteViewModel.StirrupStandard = standard;
        _defaultColumnConcreteViewModel.StirrupSteelClass = steelClass;

        _defaultTShapeConcreteViewModel.StirrupStandard = standard;
        _defaultTShapeConcreteViewModel.StirrupSteelClass = steelClass;
        UpdateSectionDrawing();
    }

    /// <summary>
    /// The wall default receives no stirrup name, while all five defaults receive the longitudinal
    /// name in the next method.
    /// </summary>
    public void UpdateStirrupName(string stirrupName)
    {
        _defaultRectangularConcreteViewModel.StirrupName = stirrupName;
        _defaultColumnConcreteViewModel.StirrupName = stirrupName;
        _defaultCircularConcreteViewModel.StirrupName = stirrupName;
        _defaultTShapeConcreteViewModel.StirrupName = stirrupName;
        UpdateSectionDrawing();
    }

    public void UpdateLongitudinalReinforcementName(string longitudinalReinforcementName)
    {
        _defaultRectangularConcreteViewModel.LongitudinalReinforcementName = longitudinalReinforcementName;
        _defaultColumnConcreteViewModel.LongitudinalReinforcementName = longitudinalReinforcementName;
        _defaultCircularConcreteViewModel.LongitudinalReinforcementName = longitudinalReinforcementName;
        _defaultTShapeConcreteViewModel.LongitudinalReinforcementName = longitudinalReinforcementName;
        _defaultWallConcreteViewModel.LongitudinalReinforcementName = longitudinalReinforcementName;
        UpdateSectionDrawing();
    }
    /// <summary>
    /// Both positions start at zero. The first is reset to zero on every model change and input
    /// edit, while the lambda value keeps its last set value until SetXNeutralAxis is called again.
    /// </summary>
    private double _xNeutralAxis = 0;
    private double _xLambdaNeutralAxis = 0;

    /// <summary>
    /// Set Position of Neutral Axis for Drawing
    /// </summary>
    public void SetXNeutralAxis(double xNeutralAxis, double xLambdaNeutralAxis, double rotation)
    {
        // The three values are stored before drawing, so the redraw at the end uses all of them
        // together.
        _xNeutralAxis = xNeutralAxis;
        _xLambdaNeutralAxis = xLambdaNeutralAxis;
        _rotation = rotation;
        UpdateSectionDrawing();
    }

    /// <summary>
    /// Get Default ViewModels from Imports
    /// </summary>
    public void OverrideDefaultViewModel(IConcreteViewModel model)
    {
        // Matches on the runtime type. Unknown types fall through without effect here, although
        // SetCrossSectionInputUserControl throws for them.
        switch (model)
        {
            case RectangularConcreteViewModel viewModel:
                _defaultRectangularConcreteViewModel = viewModel;
                break;

            case ColumnConcreteViewModel viewModel:
                _defaultColumnConcreteViewModel = viewModel;
                break;

            case CircularConcreteViewModel viewModel:
                _defaultCircularConcreteViewModel = viewModel;
                break;

            case TShapeConcreteViewModel viewModel:
                _defaultTShapeConcreteViewModel = viewModel;
                break;

            case WallConcreteViewModel viewModel:
                _defaultWallConcreteViewModel = viewModel;
                break;

            default:
                break;
        }
    }


    /// <summary>
    /// Change Model by reinitializing it and reraising the SectionModified Event
    /// </summary>
    /// <exception cref="NotImplementedException"></exception>
    private void ChangeModel(IConcreteViewModel model)
    {
        // Compares runtime types, not instances, so clicking the button of the shape already shown
        // does nothing and raises no event.
        if (model.GetType() == Model.GetType())
            return;

        // SetModel runs before the event, so listeners already see the new Model and redrawn
        // section.
        SetModel(model);
        SectionModified?.Invoke(this, EventArgs.Empty);
    }


    /// <summary>
    /// Set the CrossSectionInputUserControl based on the ModelType and render the starting Drawing
    /// </summary>
    /// <exception cref="NotImplementedException"></exception>
    private void SetCrossSectionInputUserControl()
    {
        // Detaching first keeps exactly one subscription, because both branches below attach the
        // handler again.
        if (CrossSectionInputUserControl != null)
            CrossSectionInputUserControl.SectionModified -= CrossSectionInputUserControl_ConcreteChanged;

        // Repeats the reset from SetModel, so a neutral axis from the previous section is not
        // drawn with the new input control.
        _xNeutralAxis = 0;

        // A new input control is built on every call. When the shape is unchanged it is discarded
        // and the existing control is rebound instead.
        var crossSectionInputUserControl = Model switch
        {
            RectangularConcreteViewModel rectangularConcreteViewModel => (ICrossSectionInputUserControl)new RectangularConcreteUserControl(rectangularConcreteViewModel),
            ColumnConcreteViewModel columnConcreteViewModel => (ICrossSectionInputUserControl)new ColumnConcreteUserControl(columnConcreteViewModel),
            CircularConcreteViewModel circularConcreteViewModel => (ICrossSectionInputUserControl)new CircularConcreteUserControl(circularConcreteViewModel),
            TShapeConcreteViewModel tShapeConcreteViewModel => (ICrossSectionInputUserControl)new TshapeConcreteUserControl(tShapeConcreteViewModel),
            WallConcreteViewModel wallConcreteViewModel => (ICrossSectionInputUserControl)new WallConcreteUserControl(wallConcreteViewModel),
            _ => throw new NotImplementedException($"Not implemented {Model.GetType()}"),
        };

        // The control is swapped only on a first call or a shape change. Otherwise the existing
        // control is kept and rebound to the new model below.
        if (CrossSectionInputUserControl == null || CrossSectionInputUserControl.GetType() != crossSectionInputUserControl.GetType())
        {
            CrossSectionInputUserControl = crossSectionInputUserControl;
            CrossSectionInputUserControl.SectionModified += CrossSectionInputUserControl_ConcreteChanged;
            // Clearing before adding leaves only one input control in the dock panel.
            CrossSectionInputDockPanel.Children.Clear();
            CrossSectionInputDockPanel.Children.Add((UserControl)CrossSectionInputUserControl);
        }
        else
        {
            // Rebinds the existing control to the new model instance and restores the handler that
            // was detached at the top.
            CrossSectionInputUserControl.UpdateModelBinding(Model);
            CrossSectionInputUserControl.SectionModified += CrossSectionInputUserControl_ConcreteChanged;
        }

        // Draws the starting section for the newly set model.
        UpdateSectionDrawing();
    }

    /// <summary>
    /// Draws the main section and renders the button previews once the control has loaded.
    /// </summary>
    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
        UpdateSectionDrawing();
        SetImagesOnButtons();
    }
    /// <summary>
    /// Redraws on resize so the drawing is rendered again for the new size.
    /// </summary>
    private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        UpdateSectionDrawing();
    }
    private void UpdateSectionDrawing()
    {
        // Draws the current Model with the stored neutral-axis positions and rotation onto the
        // main canvas; it throws if Model is unset.
        _concreteDrawingServices.GetDrawing(ConcreteSectionDrawingCanvas, Model, true, _xNeutralAxis, _xLambdaNeutralAxis, _rotation);
    }

    private void SetImagesOnButtons()
    {
        // The previews use fixed sample values and fresh view models, so the button images ignore
        // the per-shape defaults and the global settings.
        double dimension = 0.5;
        double smallDimension = 0.4;
        double dr = 0.2;
        double cover = 0.03;
        double stirrupStandard = 0.032;
        double longitudinalStandard = 0.02;
        double spacing = 0.2;
        double dg = 0.008;
        string stirrupName = "ϕ";
        string longitudinalReinforcementName = "ϕ";

        _concreteDrawingServices.GetDrawing(RectangularSectionCanvas,
            new RectangularConcreteViewModel(
                dimension, smallDimension, cover, cover, cover, dg, spacing,
                [new(2, 0.02, 0.05, true)],
                [new(3, 0.02, 0.05, true)],
                StirrupsType.TwoLegged, longitudinalReinforcementName, 0.032, stirrupName, DesignCode.EuroCode, ReinforcementStandard.EN10080, ReinforcingSteelClass.Unknown),
                    ShowMeasurements: false,
                    showAxis: false,
                    showSmallBorderLinesForWall: false
                    );

        _concreteDrawingServices.GetDrawing(WallSectionCanvas,
            new WallConcreteViewModel(dr, cover,
                new ReinforcementLayerViewModel(0.006, 0.15, 0.05, true),
                new ReinforcementLayerViewModel(0.006, 0.15, 0.05, true), stirrupName),
                    ShowMeasurements: false,
                    showAxis: true,
                    showSmallBorderLinesForWall: false
                    );


        // The slab preview uses a WallConcreteViewModel built with the same values as the wall
        // preview above.
        _concreteDrawingServices.GetDrawing(SlabSectionCanvas,
            new WallConcreteViewModel(dr, cover,
                new ReinforcementLayerViewModel(0.006, 0.15, 0.05, true),
                new ReinforcementLayerViewModel(0.006, 0.15, 0.05, true), stirrupName),
                    ShowMeasurements: false,
                    showAxis: true,
                    showSmallBorderLinesForWall: false
                    );

        _concreteDrawingServices.GetDrawing(ColumnSectionCanvas,
            new ColumnConcreteViewModel(
                smallDimension, smallDimension, cover, dg, dr,
                new(0, longitudinalStandard), new(0, longitudinalStandard), new(4, longitudinalStandard),
                true, "ϕ", stirrupStandard, "ϕ", ReinforcementStandard.EN10080, ReinforcingSteelClass.Unknown),
                    ShowMeasurements: false,
                    showAxis: false,
                    showSmallBorderLinesForWall: false
                    );

        _concreteDrawingServices.GetDrawing(CircularSectionCanvas,
            new CircularConcreteViewModel(
                dimension, cover, dg, dr,
                true,
                new(7, longitudinalStandard, 0.05, true), longitudinalReinforcementName, stirrupStandard, "ϕ"),
                    ShowMeasurements: false,
                    showAxis: false,
                    showSmallBorderLinesForWall: false
                    );

        _concreteDrawingServices.GetDrawing(TShapeSectionCanvas,
            new TShapeConcreteViewModel(
                1, dr, dr,
                0.6, cover, dg, spacing, true,
                new(0.006, 0.15, 0.05, true), new(0.006, 0.15, 0.05, true),
                [new(3, longitudinalStandard, 0.05, true, VerticalAlignment.Bottom)],
                stirrupStandard, longitudinalReinforcementName, "ϕ", DesignCode.EuroCode, ReinforcementStandard.EN10080, ReinforcingSteelClass.Unknown),
                    ShowMeasurements: false,
                    showAxis: false,
                    showSmallBorderLinesForWall: false
                    );
    }

    /// <summary>
    /// Clearing keyboard focus on a panel click makes a text box being edited lose focus, which
    /// commits any WPF binding that updates on lost focus.
    /// </summary>
    private void Panel_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        Keyboard.ClearFocus();
    }

    /// <summary>
    /// An edit in the input control invalidates the neutral-axis position, so it is cleared, the
    /// section is redrawn and the change is passed on to listeners.
    /// </summary>
    private void CrossSectionInputUserControl_ConcreteChanged(object? sender, EventArgs e)
    {
        _xNeutralAxis = 0;
        UpdateSectionDrawing();
        SectionModified?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Each shape button switches to that shape's stored default, which may be an instance set
    /// earlier through SetModel rather than the built-in one.
    /// </summary>
    private void RectangularSection_Click(object? sender, RoutedEventArgs e) => ChangeModel(_defaultRectangularConcreteViewModel);
    private void ColumnSection_Click(object? sender, RoutedEventArgs e) => ChangeModel(_defaultColumnConcreteViewModel);
    private void CircularSection_Click(object? sender, RoutedEventArgs e) => ChangeModel(_defaultCircularConcreteViewModel);
    private void TShapeSection_Click(object? sender, RoutedEventArgs e) => ChangeModel(_defaultTShapeConcreteViewModel);
    private void WallSection_Click(object? sender, RoutedEventArgs e) => ChangeModel(_defaultWallConcreteViewModel);
}
