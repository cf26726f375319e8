/*
 * Hosts the main window and keeps it in step with the shared StateService. The constructor
 * subscribes to the service's new-model, property-change, calculation and display-menu events.
 * Each of them leads to UpdateView, which refreshes the title, the error list, the section display
 * and both column canvases. The file commands ask before dropping unsaved changes and report load
 * or save failures in a message box. The design windows get a cloned model, and the window writes
 * their model back only when the dialog returns true.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DaldaVo.DesktopUI.Enums;
using DaldaVo.DesktopUI.Services;
using DaldaVo.DesktopUI.Services.GraphicsConverters;
using DaldaVo.DesktopUI.Windows.ColumnDesign;
using DaldaVo.DesktopUI.Windows.ExportSettings;
using DaldaVo.DesktopUI.Windows.LoadCombinations;
using DaldaVo.DesktopUI.Windows.Optimize;
using DaldaVo.Graphics.Library.Models;
using DaldaVo.Graphics.Library.Models.InputModels;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.LoadCases;
using DaldaVo.Library.Models.LoadCombinations;
using DaldaVo.Library.Services;
using GarveZa.Library;
using GarveZa.Library.Units;
using Microsoft.Win32;

namespace DaldaVo.DesktopUI.Windows.MainWindow;

/// <summary>
/// The program's window: the model input on the left, the column graphics and the section in the
/// middle, and the commands and design windows in the menu. Every change goes through the
/// StateService, which recalculates the model.
/// </summary>
public partial class MainWindow : Window
{
    /// <summary>
    /// All three services are shared instances from GetInstance, so other windows see the same
    /// model, license and recent-file state.
    /// </summary>
    private readonly StateService _stateService = StateService.GetInstance();
    private readonly LicenseService _licenseService = LicenseService.GetInstance();
    private readonly RecentFileService _recentFileService = RecentFileService.GetInstance();

    public MainWindow()
    {
        InitializeComponent();
        RecentFilesMenu.ItemsSource = _recentFileService.RecentFiles;

        _licenseService.ConfigureLicenseWarningWindow(this);
        _licenseService.ConfigureUserMenu(UserMenu);

        _stateService.NewModelEvent += (s, e) => UpdateView();
        _stateService.PropertiesChangedEvent += (s, e) => UpdateView();
        _stateService.ModelCalculatedEvent += (s, e) => UpdateView();
        // A null ErrorMessage means the calculation succeeded, so the status line reads
        // "Calculated" and the view is redrawn with the new result.
        _stateService.CalculatingStartedEvent += (s, e) => StatusText.Text = "Calculating...";
        _stateService.CalculatingEndedEvent += (s, e) =>
        {
            StatusText.Text = _stateService.ErrorMessage ?? "Calculated";
            UpdateView();
        };
        DisplayMenu.SelectedLoadChanged += (s, e) => UpdateView();
        DisplayMenu.PropertyChanged += (s, e) => UpdateView();
        // A size change on the strong-axis canvas redraws both canvases. The weak-axis canvas has
        // no size handler of its own.
        StrongAxisCanvas.SizeChanged += (s, e) => UpdateGraphics();
        SectionDisplay.SizeChanged += (s, e) => SectionDisplay.Update();

        // Draws once at start so the window shows the initial model before any event fires.
        UpdateView();
    }

    /// <summary>
    /// The title is the file name, then " *" when there are unsaved changes, then " - DaldaVo".
    /// </summary>
    private void UpdateView()
    {
        DaldaVoModel model = _stateService.Model;
        Title = $"{_stateService.GetFileName()}{(_stateService.IsSaved() ? string.Empty : " *")} - DaldaVo";
        ErrorMessageUserControl.SetModel(model, _stateService.Result);
        SectionDisplay.SetModel(model, DisplayMenu.SelectedLoadCaseOrCombination?.Base);
        UpdateGraphics();
    }

    private void UpdateGraphics()
    {
        DrawColumn(StrongAxisCanvas, ColumnAxisType.StrongAxis, "Strong axis");
        DrawColumn(WeakAxisCanvas, ColumnAxisType.WeakAxis, "Weak axis");
    }

    /// <summary>
    /// Draws the column about one axis: its supports, the loads of the load case shown (of the
    /// load cases in the combination shown, or of every load case), the self-weight, and, once
    /// there is a result, the reactions or the sectional force chosen in the display menu.
    /// </summary>
    private void DrawColumn(DaldaVoCanvas canvas, ColumnAxisType axis, string title)
    {
        DaldaVoModel model = _stateService.Model;
        object? selectedLoad = DisplayMenu.SelectedLoadCaseOrCombination?.Base;
        // A combination contributes the load cases listed in its factors, and nothing selected
        // means every load case of the model is drawn.
        List<LoadCase> loadCases = selectedLoad switch
        {
            LoadCase loadCase => [loadCase],
            LoadCombination loadCombination => loadCombination.LoadCasesAndFactors.Select(item => item.LoadCase).ToList(),
            _ => model.LoadCases.ToList(),
        };

        canvas.Add(new ColumnElementInput(model.GetMinLocation(), model.GetMaxLocation()));
        SupportsConverter.ConvertToGraphicsSupports(model.Supports, axis).ForEach(canvas.Add);
        PointLoadConverter.ConvertToGraphicsPointLoads(loadCases.SelectMany(item => item.PointLoads), loadCases.SelectMany(item => item.NormalPointLoads), axis).ForEach(canvas.Add);
        MomentLoadConverter.ConvertToGraphicsPointMomentLoads(loadCases.SelectMany(item => item.PointLoads), axis).ForEach(canvas.Add);
        DistributedLoadConverter.ConvertToGraphicsDistributedLoads(loadCases.SelectMany(item => item.DistributedLoads), axis).ForEach(canvas.Add);

        // Results are drawn only after a calculation has produced one. The reactions option draws
        // reactions, and any other option draws the chosen sectional force.
        if (_stateService.Result != null)
        {
            if (DisplayMenu.SelectedCanvasDisplayOption == CanvasDisplayOptions.Reactions)
                ReactionsConverter.ConvertToGraphicsReactions(_stateService.Result, selectedLoad!, DisplayMenu.SelectedResultType, DisplayMenu.SelectedCanvasDisplayOption, axis).ForEach(canvas.Add);
            else
                canvas.Add(SectionalForcesConverter.ConvertToGraphicsSectionalForces(_stateService.Result, selectedLoad!, DisplayMenu.SelectedResultType, DisplayMenu.SelectedCanvasDisplayOption, axis));
        }

        // The unit-service converters are cast to their typed forms so the canvas can label forces
        // and moments in the chosen units.
        canvas.UpdateCanvas(drawSelfWeightLine: SelfWeightConverter.ShowSelfWeight(selectedLoad!, model.LoadCases),
            distributedForceConverter: (UnitConverter<ForcePerUnitLength>)UnitService.DistributedForceConverter,
            forceConverter: (UnitConverter<Force>)UnitService.ForceConverter,
            bendingMomentConverter: (UnitConverter<BendingMoment>)UnitService.BendingMomentConverter);
        // The title's size follows the canvas height, and a font size of 0 is refused.
        if (canvas.ActualHeight > 0)
            canvas.AddTitle(title);
    }

    #region File commands

    /// <summary>
    /// Asks whether unsaved changes may be dropped; true when there are none.
    /// </summary>
    private bool ConfirmDiscardChanges()
    {
        // With no unsaved changes the user is not asked.
        if (_stateService.IsSaved()) return true;
        return MessageBox.Show(this, "The model has unsaved changes. Continue without saving?", "DaldaVo", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes;
    }

    private void New_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        if (ConfirmDiscardChanges())
        {
            _stateService.NewModel();
            UpdateView();
        }
    }

    /// <summary>
    /// The user is asked about unsaved changes before the file dialog opens, so cancelling that
    /// question shows no dialog.
    /// </summary>
    private void Open_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        if (!ConfirmDiscardChanges()) return;

        OpenFileDialog dialog = new() { Filter = $"DaldaVo Model (*{DataAccessService.FileExtension})|*{DataAccessService.FileExtension}" };
        if (dialog.ShowDialog(this) == true)
            OpenFile(dialog.FileName);
    }

    /// <summary>
    /// The handler sits on the parent menu, so the clicked entry comes from OriginalSource. The
    /// question is asked only after the click matches a recent-file entry.
    /// </summary>
    private void RecentFilesMenu_Click(object sender, RoutedEventArgs e)
    {
        if ((e.OriginalSource as MenuItem)?.DataContext is RecentFileModel recentFile && ConfirmDiscardChanges())
            OpenFile(recentFile.FilePath);
    }

    /// <summary>
    /// A failed load is shown to the user instead of thrown, and the view is refreshed either way.
    /// </summary>
    private void OpenFile(string path)
    {
        try
        {
            _stateService.LoadModelFromFile(path);
        }
        catch (Exception ex)
        {
            MessageBox.Show(this, $"Could not open {path}.\n\n{ex.Message}", "DaldaVo", MessageBoxButton.OK, MessageBoxImage.Error);
        }
        UpdateView();
    }

    /// <summary>
    /// A model never saved goes to Save As. Otherwise null is passed and the target path is left to
    /// the StateService.
    /// </summary>
    private void Save_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        if (_stateService.SavedFilePath == null)
            SaveAs();
        else
            SaveFile(null);
    }

    private void SaveAs_Executed(object sender, ExecutedRoutedEventArgs e) => SaveAs();

    /// <summary>
    /// Returns false when the dialog is cancelled. Because of the &amp;&amp; short-circuit,
    /// SaveFile runs only after the user chooses a file.
    /// </summary>
    private bool SaveAs()
    {
        SaveFileDialog dialog = new()
        {
            Filter = $"DaldaVo Model (*{DataAccessService.FileExtension})|*{DataAccessService.FileExtension}",
            DefaultExt = DataAccessService.FileExtension,
            FileName = _stateService.GetFileName(),
        };
        return dialog.ShowDialog(this) == true && SaveFile(dialog.FileName);
    }

    /// <summary>
    /// Returns false and skips the refresh when saving throws, which lets SaveAs report the failure
    /// to its caller.
    /// </summary>
    private bool SaveFile(string? path)
    {
        try
        {
            _stateService.SaveModelToFile(path);
        }
        catch (Exception ex)
        {
            MessageBox.Show(this, $"Could not save the model.\n\n{ex.Message}", "DaldaVo", MessageBoxButton.OK, MessageBoxImage.Error);
            return false;
        }
        UpdateView();
        return true;
    }

    private void Undo_Executed(object sender, ExecutedRoutedEventArgs e) => _stateService.Undo();

    private void Redo_Executed(object sender, ExecutedRoutedEventArgs e) => _stateService.Redo();

    /// <summary>
    /// Close raises Closing, so exiting from the menu also asks about unsaved changes.
    /// </summary>
    private void Exit_Click(object sender, RoutedEventArgs e) => Close();

    /// <summary>
    /// Answering No cancels the close and keeps the window open.
    /// </summary>
    private void Window_Closing(object sender, CancelEventArgs e)
    {
        e.Cancel = !ConfirmDiscardChanges();
    }

    #endregion

    #region Windows

    /// <summary>
    /// The design windows edit a clone; the model is replaced only when one closes with OK.
    /// </summary>
    private void LoadCombinations_Click(object sender, RoutedEventArgs e)
    {
        LoadCombinationsWindow window = new((DaldaVoModel)_stateService.Model.Clone()) { Owner = this };
        if (window.ShowDialog() == true)
            _stateService.Model = window.Model;
    }

    private void ColumnDesign_Click(object sender, RoutedEventArgs e)
    {
        // Opens the column design window on its section tab.
        ColumnDesignWindow window = new((DaldaVoModel)_stateService.Model.Clone(), ColumnDesignTabOptions.SectionTab) { Owner = this };
        if (window.ShowDialog() == true)
            _stateService.Model = window.Model;
    }

    private void OptimizeConcreteSection_Click(object sender, RoutedEventArgs e)
    {
        OptimizeConcreteSectionWindow window = new((DaldaVoModel)_stateService.Model.Clone()) { Owner = this };
        if (window.ShowDialog() == true)
            _stateService.Model = window.Model;
    }

    private void ExportSettings_Click(object sender, RoutedEventArgs e)
    {
        // Receives the model's own DocumentationSettings object rather than a clone, and the
        // dialog result is not checked.
        ExportSettingsWindow window = new(_stateService.Model.DocumentationSettings) { Owner = this };
        window.ShowDialog();
    }

    #endregion
}
