using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using BelveZa.Timber.DesktopUI.Library.Comparer;
using BelveZa.Timber.DesktopUI.Library.Drawings.Settings;
using BelveZa.Timber.DesktopUI.Library.Enums;
using BelveZa.Timber.DesktopUI.Library.Extensions;
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Models.TimberSection;
using BelveZa.Timber.Library.Services;
using ZenraTor.WPF.Library.EventArguments;
using Grid = System.Windows.Controls.Grid;
using SectionDataGridViewModel = ZenraTor.WPF.Library.Models.SectionDataGridViewModel;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.TimberDesignSectionTab;

/// <summary>
/// Interaction logic for TimberDesignSectionTabUC.xaml
/// </summary>
public partial class TimberDesignSectionTabUC : INotifyPropertyChanged
{
    #region Static properties

    public static readonly DependencyProperty ButtonOrientationProperty = DependencyProperty.Register(
        nameof(ButtonOrientation),
        typeof(System.Windows.Controls.Orientation),
        typeof(TimberDesignSectionTabUC),
        new PropertyMetadata(System.Windows.Controls.Orientation.Horizontal, OnButtonOrientationChanged));


    #endregion
    #region Properties

    /// <summary>
    ///     Service class calculating everything about timber
    /// </summary>
    private readonly TimberSectionServices _timberService = new();

    private TimberSectionOption _selectedSectionTypeOption;

    public ITimberSection? SelectedSection { get; set; }
    public ITimberTaperedSection? SelectedTaperedSection { get; set; }

    /// <summary>
    ///     Sets what section type that the user initially want to work with.
    ///     That type will be displayed as default in the parametric section.
    /// </summary>
    public Type? SelectedSectionType { get; set; }

    /// <summary>
    ///     Tells whether the standard seections is being diaplyed or the user has chosen to display the parametric sections
    /// </summary>
    private bool _displayStandardSections;

    public bool DisplayStandardSections
    {
        get => _displayStandardSections;
        set
        {
            _displayStandardSections = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Sets whether the buttons for choosing section types should be horizontal or vertical
    /// </summary>
    public System.Windows.Controls.Orientation ButtonOrientation
    {
        get => (System.Windows.Controls.Orientation)GetValue(ButtonOrientationProperty);
        set => SetValue(ButtonOrientationProperty, value);
    }

    #endregion

    /// <summary>
    /// Cache for section-data-grid last used calc-key
    /// </summary>
    private double _lastRhoMean = double.NaN;
    private List<string> _lastResultHeader;
    private DesignCode _lastDesignCode;

    public TimberDesignSectionTabUC()
    {
        InitializeComponent();

        // Rectangular is the default parametric shape until a group button or SetModel changes it.
        SelectedSectionType = typeof(RectangularTimberSection);

        ParametricSectionUserControl.SectionChangedEvent += _SectionChangedEvent;
        StandardSectionsUserControl.SectionChangedEvent += _SectionChangedEvent;
        StandardSectionsUserControl.CalculateResultEvent += _CalculateResultEvent;
    }

    /// <summary>
    ///     Informs system that a property has been changed
    /// </summary>
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    ///     Raised if a section has been changed
    /// </summary>
    public event EventHandler<SectionChangedEventArgs>? SectionChangedEvent;

    /// <summary>
    ///     Raised when a user wants the standard sections in the over and under to be recalculated
    /// </summary>
    public event EventHandler<CalculateStandardSectionResultEventArgs>? CalculateResultEvent;

    #region Public Methods

    /// <summary>
    ///     Initalize this control with a section and material
    /// </summary>
    /// <param name="selectedSection">The activ section</param>
    /// <param name="materialType">Activ material</param>
    /// <param name="rho_Mean">Used in dataGridOver/Under</param>
    /// <param name="designCode">Used in dataGridOver/Under</param>
    public void SetModel(ITimberSection selectedSection, MaterialType materialType, double rho_Mean,
        DesignCode designCode)
    {
        SelectedSection = selectedSection;
        SelectedSectionType = selectedSection.GetType();
        // Only one of SelectedSection and SelectedTaperedSection is kept non-null by SetModel.
        SelectedTaperedSection = null;
        // This runs before the parametric control is set, so the standard grid matches the new
        // rho_Mean and design code before any view switch.
        EnsureSectionsUpToDate(rho_Mean, designCode);
        ParametricSectionUserControl.SetParametricSection(selectedSection.GetType(), materialType,
            selectedSection);
        UpdateSectionGroupingButtonPanelVisual();

        // If neither radio button is checked, Planed becomes the default, so the Solid button
        // always has a sub-type to filter on. A first solid material below checks Saw cut instead.
        if (SawCutSectionRadioButton.IsChecked == false)
        {
            PlanedSectionRadioButton.IsChecked = true;
        }

        // The material decides the starting group only while no option has been chosen yet. After
        // that, a later SetModel keeps whatever group the user picked.
        if (_selectedSectionTypeOption == TimberSectionOption.Unknown)
        {
            if (materialType == MaterialType.SolidTimber)
            {
                SetSelectedSectionType(TimberSectionOption.SawCut);
                UpdateSectionGroupingButtonPanelVisual();
                SetSolidSectionTypeVisibility(true);
            }
            else if (materialType == MaterialType.LVL)
            {
                SetSelectedSectionType(TimberSectionOption.LVL);
                SetSolidSectionTypeVisibility(false);
            }
            else
            {
                SetSelectedSectionType(TimberSectionOption.Glulam);
                SetSolidSectionTypeVisibility(false);
            }

            SetToStandardSections();
        }
    }

    /// <summary>
    ///     Initalize this control with a section and material
    /// </summary>
    /// <param name="selectedSection">The activ section</param>
    /// <param name="materialType">Activ material</param>
    /// <param name="rho_Mean">Used in dataGridOver/Under</param>
    /// <param name="designCode">Used in dataGridOver/Under</param>
    public void SetModel(ITimberTaperedSection selectedSection, MaterialType materialType, double rho_Mean,
        DesignCode designCode)
    {
        SelectedTaperedSection = selectedSection;
        SelectedSectionType = selectedSection.GetType();
        // Clearing the plain section keeps only the tapered one active, which mirrors the other
        // SetModel overload.
        SelectedSection = null;
        EnsureSectionsUpToDate(rho_Mean, designCode);
        ParametricSectionUserControl.SetParametricSection(selectedSection.GetType(), materialType,
            selectedSection);
        UpdateSectionGroupingButtonPanelVisual();

        if (SawCutSectionRadioButton.IsChecked == false)
        {
            PlanedSectionRadioButton.IsChecked = true;
        }

        if (_selectedSectionTypeOption == TimberSectionOption.Unknown)
        {
            if (materialType == MaterialType.SolidTimber)
            {
                SetSelectedSectionType(TimberSectionOption.SawCut);
                UpdateSectionGroupingButtonPanelVisual();
                SetSolidSectionTypeVisibility(true);
            }
            else if (materialType == MaterialType.LVL)
            {
                SetSelectedSectionType(TimberSectionOption.LVL);
                SetSolidSectionTypeVisibility(false);
            }
            else
            {
                SetSelectedSectionType(TimberSectionOption.Glulam);
                SetSolidSectionTypeVisibility(false);
            }

            SetToStandardSections();
        }
    }

    /// <summary>
    /// Sets the headwers to be used in the SectionGridControls
    /// </summary>
    /// <param name="resultHeader"></param>
    public void SetStandardSectionsResultHeader(List<string> resultHeader)
    {
        // The header is cached so that UpdateAllSections can apply it again after the grid is
        // rebuilt.
        _lastResultHeader = resultHeader;
        StandardSectionsUserControl.SetResultHeader(resultHeader);
    }

    /// <summary>
    /// Clears all data from the section datagrids
    /// </summary>
    public void ClearSectionResults()
    {
        StandardSectionsUserControl.ClearSectionResults();
    }

    /// <summary>
    /// Used by the <see cref="DesignMemberWindowVm"/> and <see cref="DesignSpanConfigWindowVm"/> when they need
    /// to reload the datagrid
    /// </summary>
    /// <param name="rho_Mean">What rho_mean that the calculations should be based on</param>
    /// <param name="designCode">What standard the calculations should use</param>
    public void UpdateAllSections(double rho_Mean, DesignCode designCode)
    {
        // Unlike EnsureSectionsUpToDate, this always rebuilds the grid, even when rho_Mean and
        // design code are unchanged.
        StandardSectionsUserControl.SetUpConstructor(GetSectionDataGridViewModels(rho_Mean, designCode), UnitService.GeometryConverter,
            UnitService.AreaConverter, UnitService.SelfWeightConverter);
        _lastRhoMean = rho_Mean;
        _lastDesignCode = designCode;
        // The last result header is applied again because SetUpConstructor rebuilds the grid.
        if (_lastResultHeader != null) StandardSectionsUserControl.SetResultHeader(_lastResultHeader);
    }

    /// <summary>
    ///     Used to display calculation warnings in the upper right window
    /// </summary>
    /// <param name="calculationWarnings"></param>
    public void SetCalculationWarnings(IEnumerable<string> calculationWarnings)
    {
        // The tooltip is cleared first so a single warning never keeps a tooltip left over from an
        // earlier call with several warnings.
        WarningText.ToolTip = null;
        
        if (calculationWarnings != null && calculationWarnings.Any())
        {
            if (calculationWarnings.Count() > 1)
            {
                // The first warning is shown as the text; the tooltip holds only the second and
                // later warnings, one per line. With three warnings the tooltip reads "w2\nw3".
                var tooltip = calculationWarnings.Skip(1).First();

                foreach (var warning in calculationWarnings.Skip(2))
                {
                    tooltip = $"{tooltip}\n{warning}";
                }

                WarningText.ToolTip = new ZenraTor.WPF.Library.UserControls.TextBlockWithSubscript()
                {
                    Text = tooltip
                };
            }
            
            WarningText.Text = calculationWarnings.First();
            WarningText.Visibility = System.Windows.Visibility.Visible;
        }
        else WarningText.Visibility = System.Windows.Visibility.Collapsed;
    }

    /// <summary>
    ///     If the current selected radio-button don't match the activ TimberSectionOption, then update it
    /// </summary>
    public void UpdateSectionGroupingButtonPanelVisual()
    {
        if (_selectedSectionTypeOption == TimberSectionOption.SawCut) SawCutSectionRadioButton.IsChecked = true;
        else if (_selectedSectionTypeOption == TimberSectionOption.Planed) PlanedSectionRadioButton.IsChecked = true;
    }

    /// <summary>
    /// A member is a tapered profile, so the user must have access to Linear and curved sections
    /// </summary>
    public void DisplayTaperedOptions()
    {
        ParametricSectionUserControl.DisplayTaperedOptions();
    }

    #endregion

    #region Private methods
    
    /// <summary>
    /// Checks if the last-seen rho_Mean and DesignCode are the same as the current one. This method is
    /// only used when a user is switching from parametric to standard view, and the standard one
    /// has not been calculation for a given timber class/design-code.
    /// </summary>
    /// <param name="rho_Mean"></param>
    /// <param name="designCode"></param>
    private void EnsureSectionsUpToDate(double rho_Mean, DesignCode designCode)
    {
        // When rho_Mean and design code are unchanged, the grid rows are kept and only the results
        // are cleared, so the grid is not rebuilt. The NaN start value never equals any rho_Mean,
        // so the first call always builds the grid.
        if (rho_Mean == _lastRhoMean && _lastDesignCode == designCode)
        {
            StandardSectionsUserControl.ClearSectionResults();
            return;
        }

        StandardSectionsUserControl.SetUpConstructor(GetSectionDataGridViewModels(rho_Mean, designCode), UnitService.GeometryConverter,
            UnitService.AreaConverter, UnitService.SelfWeightConverter);
        _lastRhoMean = rho_Mean;
        _lastDesignCode = designCode;
    }

    /// <summary>
    ///     Gets a list of basic sections, formatted for display
    /// </summary>
    /// <param name="rho_Mean">Used in dataGridOver/Under</param>
    /// <param name="designCode">Used in dataGridOver/Under</param>
    /// <returns></returns>
    private List<SectionDataGridViewModel> GetSectionDataGridViewModels(double rho_Mean, DesignCode designCode)
    {
        var list = new List<SectionDataGridViewModel>();
        // All four tables are loaded every time. Only the glulam and LVL tables depend on the
        // design code, while all four depend on rho_Mean through the self-weight.
        list.AddRange(GetSectionDataGridViewModels(_timberService.GetAllGlulamSections(designCode), TimberSectionOption.Glulam.ToString(), rho_Mean));
        list.AddRange(GetSectionDataGridViewModels(_timberService.GetAllSawCutSolidSections(), TimberSectionOption.SawCut.ToString(), rho_Mean));
        list.AddRange(GetSectionDataGridViewModels(_timberService.GetAllPlanedSolidSections(), TimberSectionOption.Planed.ToString(), rho_Mean));
        list.AddRange(GetSectionDataGridViewModels(_timberService.GetAllLvlSections(designCode), TimberSectionOption.LVL.ToString(), rho_Mean));

        // Rows are ordered by width using the custom comparer, then by height, then by area, so
        // sections of equal width from all four tables end up next to each other.
        list = list.OrderBy(x => x, new SectionDataGridViewModelWidthComparer())
            .ThenBy(item2 => item2.Height)
            .ThenBy(item3 => item3.A).ToList();
        return list;
    }

    /// <summary>
    ///     Gets a list of TimberSections. Used to display standard sections
    /// </summary>
    /// <param name="timberSections">The different sections to use</param>
    /// <param name="timberSectionOption">The material type</param>
    /// <param name="rho_Mean">Used in dataGridOver/Under</param>
    /// <returns></returns>
    private List<SectionDataGridViewModel> GetSectionDataGridViewModels(IEnumerable<ITimberSection> timberSections,
        string timberSectionOption, double rho_Mean)
    {
        var list = new List<SectionDataGridViewModel>();
        foreach (var timberSection in timberSections)
            list.Add(new SectionDataGridViewModel(timberSection, timberSection.Name,
                UnitService.AreaConverter.GetDisplayDouble(timberSection.A),
                UnitService.SelfWeightConverter.GetDisplayDouble(timberSection.A * rho_Mean), UnitService.GeometryConverter.GetDisplayDouble(timberSection.Depth),
                timberSectionOption));

        return list;
    }

    /// <summary>
    ///     Makes the buttons for selecting Solid, Glulam and LVL display a selected section on a canvas.
    ///     That canvas does not show measurment
    /// </summary>
    private void SetImagesOnButtons()
    {
        var drawSectionService = new DrawSectionSettings() { FontSize = 14, ShowAxis = false, ShowMeasurements = false};

        // These sizes are in metres, given in millimetres divided by 1000. For example, 100 /
        // 1000d is 0.1 m.
        var rectSolid = new RectangularTimberSection(100 / 1000d, 200 / 1000d, null);
        var rectGlulam = new RectangularTimberSection(185 / 1000d, 600 / 1000d, null);
        rectSolid.DrawSection(SolidCanvas, drawSectionService, MaterialType.SolidTimber);
        rectGlulam.DrawSection(GlulamCanvas, drawSectionService, MaterialType.GluedLaminatedTimber);

        var rectLvl = new RectangularTimberSection(63 / 1000d, 200 / 1000d, null);
        rectLvl.DrawSection(LVLCanvas, drawSectionService, MaterialType.LVL);

        var circSolid = new CircularTimberSection(100 / 1000d);
        circSolid.DrawSection(CircularCanvas, drawSectionService, MaterialType.SolidTimber);
    }

    /// <summary>
    ///     Changes the display ffrom PolyParametric to StandardSections. Also change the button to standard-section
    /// </summary>
    private void SetToStandardSections()
    {
        ParametricSectionUserControl.Visibility = Visibility.Collapsed;
        StandardSectionsUserControl.Visibility = Visibility.Visible;
        ToggleParametricSectionButton.IsEnabled = true;

        DisplayStandardSections = true;

        switch (_selectedSectionTypeOption)
        {
            case TimberSectionOption.Glulam:
                SetSolidSectionTypeVisibility(false);
                break;
            case TimberSectionOption.LVL:
                SetSolidSectionTypeVisibility(false);
                break;
            case TimberSectionOption.SawCut:
                SetSolidSectionTypeVisibility(true);
                break;
            case TimberSectionOption.Planed:
                SetSolidSectionTypeVisibility(true);
                break;
            default:
                new Exception("Unknown TimberSectionOption");
                break;
        }
    }

    /// <summary>
    ///     Changes the display from StandardSectionsUserControl to ParametricStandardSections. Also changes the button
    ///     to ParametricStandardSections
    /// </summary>
    private void SetToParametricSections(ITimberSection? section = null)
    {
        // When no section is passed in, the currently selected section is shown in the parametric
        // editor.
        section ??= SelectedSection;

        // The toggle back to standard sections is disabled while the standard grid has no selected
        // section.
        if (StandardSectionsUserControl.SelectedSections.Count() == 0)
            ToggleParametricSectionButton.IsEnabled = false;
        else
            ToggleParametricSectionButton.IsEnabled = true;
        StandardSectionsUserControl.Visibility = Visibility.Collapsed;
        ParametricSectionUserControl.Visibility = Visibility.Visible;
        SetSolidSectionTypeVisibility(false);

        // Detaching the Unchecked handler while DisplayStandardSections goes false stops the
        // toggle binding from calling SetToParametricSections again, which would recurse into this
        // method.
        ToggleParametricSectionButton.Unchecked -= ParametricSectionButton_Click;
        DisplayStandardSections = false;
        ToggleParametricSectionButton.Unchecked += ParametricSectionButton_Click;

        // Circular maps to Solid material, and Unknown maps to Unknown material.
        ParametricSectionUserControl.SetParametricSection(SelectedSectionType, GetMaterialType(_selectedSectionTypeOption), section);
    }

    /// <summary>
    ///     Gets the material from what section is being chosen
    /// </summary>
    /// <param name="timberSectionOption"></param>
    /// <returns></returns>
    private MaterialType GetMaterialType(TimberSectionOption timberSectionOption)
    {
        switch (timberSectionOption)
        {
            case TimberSectionOption.Unknown:
            case TimberSectionOption.All:
                return MaterialType.Unknown;
            case TimberSectionOption.Glulam:
                return MaterialType.GluedLaminatedTimber;
            case TimberSectionOption.Solid:
            case TimberSectionOption.SawCut:
            case TimberSectionOption.Planed:
            case TimberSectionOption.Circular:
                return MaterialType.SolidTimber;
            case TimberSectionOption.LVL:
                return MaterialType.LVL;
            default:
                return MaterialType.Unknown;
        }
    }

    /// <summary>
    ///     Displays both radio-buttons for Planed and SawCut depending on the boolean
    /// </summary>
    /// <param name="visible"></param>
    private void SetSolidSectionTypeVisibility(bool visible)
    {
        if (visible)
        {
            SawCutSectionRadioButton.Visibility = Visibility.Visible;
            PlanedSectionRadioButton.Visibility = Visibility.Visible;
        }
        else
        {
            // Hidden rather than Collapsed keeps the space the radio buttons take up, so the
            // layout does not shift when they appear.
            SawCutSectionRadioButton.Visibility = Visibility.Hidden;
            PlanedSectionRadioButton.Visibility = Visibility.Hidden;
        }
    }

    /// <summary>
    ///     Changes the activ TimberSectionOption, unless it already has the activ option
    /// </summary>
    /// <param name="newOption">The new option</param>
    private void SetSelectedSectionType(TimberSectionOption newOption)
    {
        // The filter and the button colours are updated only when the option really changes.
        // Repeating the same option does nothing.
        if (newOption != _selectedSectionTypeOption)
        {
            _selectedSectionTypeOption = newOption;
            // The filter string is the enum name. It matches the option string that each grid row
            // got in GetSectionDataGridViewModels.
            StandardSectionsUserControl.SetSectionTypeFilter(_selectedSectionTypeOption.ToString());

            SetButtonToSelected();
        }
    }

    private void StandardSectionButton_Click(object sender, RoutedEventArgs e)
    {
        SetToStandardSections();
    }

    private void ParametricSectionButton_Click(object sender, RoutedEventArgs e)
    {
        SetToParametricSections();
    }

    private void SectionGroupButton_Click(object sender, RoutedEventArgs e)
    {
        if (sender is System.Windows.Controls.Button button)
        {
            if (button == ButtonGlulam)
            {
                SetSelectedSectionType(TimberSectionOption.Glulam);
                SetSolidSectionTypeVisibility(false);
                SelectedSectionType = typeof(RectangularTimberSection);
                SetToStandardSections();
            }
            else if (button == ButtonSolid)
            {
                SetSolidSectionTypeVisibility(true);

                // Check what is chosen?
                if (SawCutSectionRadioButton.IsChecked.GetValueOrDefault()) SetSelectedSectionType(TimberSectionOption.SawCut);
                else if (PlanedSectionRadioButton.IsChecked.GetValueOrDefault()) SetSelectedSectionType(TimberSectionOption.Planed);

                SelectedSectionType = typeof(RectangularTimberSection);
                SetToStandardSections();
            }
            else if (button == ButtonLVL)
            {
                SetSelectedSectionType(TimberSectionOption.LVL);
                SetSolidSectionTypeVisibility(false);

                SelectedSectionType = typeof(RectangularTimberSection);
                SetToStandardSections();
            }
            else if (button == ButtonCircular)
            {
                SetSelectedSectionType(TimberSectionOption.Circular);
                SetSolidSectionTypeVisibility(false);

                SelectedSectionType = typeof(CircularTimberSection);
                // The circular group has no standard table, so it always opens the parametric
                // editor, starting with a section of diameter 0.1.
                SetToParametricSections(new CircularTimberSection(0.1));
            }
        }
    }

    /// <summary>
    ///     Colors the button according tho what is selected
    /// </summary>
    private void SetButtonToSelected()
    {
        System.Windows.Controls.Button activatedButton;
        System.Windows.Controls.Canvas activatedCanvas;
        // Every child of Sections must be a Button, otherwise the cast in this loop throws.
        foreach (System.Windows.Controls.Button button in Sections.Children)
            button.Background = System.Windows.SystemColors.ControlLightBrush;

        SolidCanvas.Background = System.Windows.Media.Brushes.White;
        GlulamCanvas.Background = System.Windows.Media.Brushes.White;
        LVLCanvas.Background = System.Windows.Media.Brushes.White;
        CircularCanvas.Background = System.Windows.Media.Brushes.White;

        if (_selectedSectionTypeOption == TimberSectionOption.Glulam)
        {
            activatedButton = ButtonGlulam;
            activatedCanvas = GlulamCanvas;
        }
        else if (_selectedSectionTypeOption == TimberSectionOption.LVL)
        {
            activatedButton = ButtonLVL;
            activatedCanvas = LVLCanvas;
        }
        else if (_selectedSectionTypeOption == TimberSectionOption.Circular)
        {
            activatedButton = ButtonCircular;
            activatedCanvas = CircularCanvas;
        }
        else
        {
            activatedButton = ButtonSolid;
            activatedCanvas = SolidCanvas;
        }

        activatedButton.Background = System.Windows.SystemColors.HighlightBrush;
        activatedCanvas.Background = new System.Windows.Media.SolidColorBrush(
            System.Windows.Media.Color.FromRgb(188, 221, 238));
    }

    private void SectionTypeRadioButton_Click(object sender, RoutedEventArgs e)
    {
        // Check what is chosen?
        if (SawCutSectionRadioButton.IsChecked.GetValueOrDefault())
            SetSelectedSectionType(TimberSectionOption.SawCut);
        else if (PlanedSectionRadioButton.IsChecked.GetValueOrDefault())
            SetSelectedSectionType(TimberSectionOption.Planed);
        SetToStandardSections();
    }

    private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        // The button images are redrawn on every resize, and each redraw builds new sections.
        SetImagesOnButtons();
    }

    /// <summary>
    ///     Event handled: If a section is being changed in either ParametricSectionControl or StandardSectionsControl
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void _SectionChangedEvent(object? sender, SectionChangedEventArgs e)
    {
        // The plain section type is checked first. Any type other than these two throws.
        if (e.SelectedSection is ITimberSection section)
        {
            SelectedSection = section;
            SectionChangedEvent?.Invoke(this, e);
        }
        else if (e.SelectedSection is ITimberTaperedSection taperedSection)
        {
            SelectedTaperedSection = taperedSection;
            SectionChangedEvent?.Invoke(this, e);
        }
        else throw new NotImplementedException($"{e.SelectedSection.GetType()} is not implemented");
    }

    private void _CalculateResultEvent(object? sender, CalculateStandardSectionResultEventArgs e)
    {
        // This assumes a subscriber is attached. With no subscriber the call throws.
        CalculateResultEvent!.Invoke(this, e);
    }

    private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
    
    private static void OnButtonOrientationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is TimberDesignSectionTabUC usercontrol)
        {
            usercontrol.UpdateButtonPanelLayout();
        }
    }
    
    private void UpdateButtonPanelLayout()
    {
        // Sections is checked for null in case the property changes before InitializeComponent has
        // created the named elements.
        if (Sections != null)
        {
            Sections.Orientation = ButtonOrientation;
        }
        
        // In vertical mode the buttons fill column 0 across both rows, and the option area moves
        // to column 1. In horizontal mode the buttons fill row 0 across both columns.
        if (ButtonOrientation == System.Windows.Controls.Orientation.Vertical)
        {
            Grid.SetRow(ButtomScroll, 0);
            Grid.SetRowSpan(ButtomScroll, 2);
            Grid.SetColumn(ButtomScroll, 0);
            Grid.SetColumnSpan(ButtomScroll, 1);
            
            Grid.SetRow(UpSectionCategoryStack, 0);
            Grid.SetRowSpan(UpSectionCategoryStack, 2);
            Grid.SetColumn(UpSectionCategoryStack, 1);
            Grid.SetColumnSpan(UpSectionCategoryStack, 1);

            ButtomScroll.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Auto;
            ButtomScroll.HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Disabled;
        }
        else
        {
            Grid.SetRow(ButtomScroll, 0);
            Grid.SetRowSpan(ButtomScroll, 1);
            Grid.SetColumn(ButtomScroll, 0);
            Grid.SetColumnSpan(ButtomScroll, 2);
            
            Grid.SetRow(UpSectionCategoryStack, 1);
            Grid.SetRowSpan(UpSectionCategoryStack, 1);
            Grid.SetColumn(UpSectionCategoryStack, 0);
            Grid.SetColumnSpan(UpSectionCategoryStack, 2);

            ButtomScroll.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Disabled;
            ButtomScroll.HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Auto;
        }
        
        // The option grid and the parametric canvas size follow the same orientation as the
        // section buttons.
        ChangeButtonOrientation(ButtonOrientation);
    }

    private void ChangeButtonOrientation(System.Windows.Controls.Orientation orientation)
    {
        if (orientation == System.Windows.Controls.Orientation.Vertical)
        {
            Grid.SetRow(OptionButtonsGrid, 2);
            Grid.SetRowSpan(OptionButtonsGrid, 2);
            Grid.SetColumn(OptionButtonsGrid, 0);
            Grid.SetColumnSpan(OptionButtonsGrid, 1);

            Grid.SetRow(SectionGroupingButtonPanel, 1);
            SectionGroupingButtonPanel.Orientation = System.Windows.Controls.Orientation.Vertical;
            SectionGroupingButtonPanel.Margin = new Thickness(3, -8, 0, 5);

            Grid.SetRow(ParametricButtonPanel, 0);
            Grid.SetColumn(ParametricButtonPanel, 0);
            // In vertical mode the canvas is 200 wide, and in horizontal mode it is 250.
            ParametricSectionUserControl.ChangeCanvasSize(200, new Thickness(0,5,0,0));
        }
        else
        {
            Grid.SetRow(OptionButtonsGrid, 1);
            Grid.SetRowSpan(OptionButtonsGrid, 1);
            Grid.SetColumn(OptionButtonsGrid, 1);
            Grid.SetColumnSpan(OptionButtonsGrid, 2);
            
            Grid.SetRow(SectionGroupingButtonPanel, 0);
            SectionGroupingButtonPanel.Orientation = System.Windows.Controls.Orientation.Horizontal;
            SectionGroupingButtonPanel.Margin = new Thickness(0,10,5,5);

            Grid.SetRow(ParametricButtonPanel, 0);
            Grid.SetColumn(ParametricButtonPanel, 1);
            ParametricSectionUserControl.ChangeCanvasSize(250, new Thickness(0));
        }


    }
    #endregion
}
