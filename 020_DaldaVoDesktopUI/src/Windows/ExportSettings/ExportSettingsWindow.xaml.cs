/*
 * Lets the user edit documentation export settings through a view model wrapped around the
 * DocumentationSettings passed in, and export a PDF or RTF report from them. Data point locations
 * are edited in a separate list of row view models. SaveDataPoint writes that list back into the
 * view model sorted and deduplicated, and UpdateDataPoint rebuilds the list from the view model,
 * so code that replaces the view model or ends an edit calls one of them and then ResetBinding.
 * Every property change reported by the view model records an undo state, and undo or redo swaps a
 * whole view model back in through the IUndoRedoable members.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DaldaVo.DesktopUI.Services;
using DaldaVo.Library.Models.Settings;
using DaldaVo.Library.Services;
using DaldaVo.DesktopUI.Services.UndoRedo;
using Microsoft.Win32;

namespace DaldaVo.DesktopUI.Windows.ExportSettings;

/// <summary>
/// Interaction logic for ExportSettingsWindow.xaml
/// </summary>
public partial class ExportSettingsWindow : Window, INotifyPropertyChanged, IUndoRedoable<DocumentationSettingsViewModel>
{
    /// <summary>
    /// Takes snapshots of Model through this window's IUndoRedoable members; it is created after
    /// Model exists, since its first snapshot reads it.
    /// </summary>
    private readonly UndoRedoService<ExportSettingsWindow, DocumentationSettingsViewModel> _undoRedoService;
    private readonly StateService _stateService = StateService.GetInstance();
    private readonly DaldaVoTrackingService _trackingSerivice = DaldaVoTrackingService.GetInstance();
    private readonly PDFDocumentationService _documentationService = new PDFDocumentationService();
    
    public DocumentationSettingsViewModel Model { get; set; } = new();

    public ExportSettingsWindow(DocumentationSettings model)
    {
        // Model wraps the settings passed in; Save_Click and printing push edits back into them
        // through UpdateModel.
        Model = new DocumentationSettingsViewModel(model);
        // DataPoints must exist before ResetBinding hands it to the grid.
        UpdateDataPoint();
        DataContext = Model;
        InitializeComponent();
        // Runs after InitializeComponent because it sets the named container and grid controls.
        ResetBinding();
        Model.PropertiesChangedEvent += Model_PropertiesChangedEvent;
        _undoRedoService = new(this);
        // Records the starting state so the first edit can be undone.
        _undoRedoService.SetStateForUndoRedo();
    }

    public event PropertyChangedEventHandler? PropertyChanged;
    
    public string XTitle => $"x [{UnitService.XAxesConverter.DisplayUnit}]";

    /// <summary>
    /// It is either true or false if all are true or false
    /// </summary>
    public bool? ShowCalculationDetails
    {
        // Three-state value for the master checkbox: true when all four flags are set, false when
        // none are, and null for any mix, such as only ULS on.
        get =>
            Model.ShowCalculationDetailsFire && Model.ShowCalculationDetailsSLS && Model.ShowCalculationDetailsULS
            && Model.ShowCalculationDetailsALS ? true : 
            !Model.ShowCalculationDetailsFire && !Model.ShowCalculationDetailsSLS && !Model.ShowCalculationDetailsULS 
            && !Model.ShowCalculationDetailsALS ? false : null;

        set
        {
            // Null, the indeterminate checkbox state, clears all four flags.
            var eValue = value ?? false;
            Model.ShowCalculationDetailsFire = eValue;
            Model.ShowCalculationDetailsSLS = eValue;
            Model.ShowCalculationDetailsULS = eValue;
            Model.ShowCalculationDetailsALS = eValue;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Editable copy of Model.DataPoints shown in the grid in display units; it only reaches Model
    /// when SaveDataPoint runs.
    /// </summary>
    private List<DataPointViewModel> DataPoints { get; set; }

    private void ResetBinding()
    {
        // Setting null first forces the bindings to re-read, since assigning the same object again
        // would not refresh the controls.
        AdvancedContainer.DataContext = null;
        AdvancedContainer.DataContext = Model;
        DataPointsList.ItemsSource = null;
        DataPointsList.ItemsSource = DataPoints;
    }

    #region CHANGABLE LIST FUNCTIONS
    // USE THIS WHEN REMOVING DATA POINTS FROM THE LIST
    private void DeleteButton_Click(object sender, RoutedEventArgs e)
    {
        if (sender is Button { DataContext: DataPointViewModel dataPoint })
        {
            // Commits any pending cell edit so the removal and the save work on finished values.
            DataPointsList.CommitEdit();
            DataPoints.Remove(dataPoint);
            
            SaveDataPoint();
            
            ResetBinding();
        }
    }
    
    private void Header_Click(object sender, RoutedEventArgs e)
    {
        // The dialog gets a copy of the view model, so cancelling it leaves Model untouched.
        DocumentationHeaderSettingsWindow optionWindow = new(new DocumentationSettingsViewModel(Model))
        {
            Owner = this
        };

        if (optionWindow.ShowDialog() == true)
        {
            var documentationSettings = Model.Model;

            Model = optionWindow.Model;

            // The dialog's view model takes over but is pointed back at the original settings
            // object, so later saves still write into the one this window was opened with.
            Model.Model = documentationSettings;

            DataPoints = new List<DataPointViewModel>();
            foreach (var dataPoint in Model.DataPoints)
            {
                DataPoints.Add(new DataPointViewModel(dataPoint.Location));
            }
            
            ResetBinding();
            // Undo redo
            _undoRedoService.SetStateForUndoRedo();
            // The new view model needs its own subscription, or its edits would stop recording
            // undo states.
            Model.PropertiesChangedEvent += Model_PropertiesChangedEvent;
        }
    }
    #endregion
    
    #region Functions
    private void SaveDataPoint()
    {
        List<DataPoint> dataPoints = new List<DataPoint>();
        
        // Rows are ordered by their displayed value and stored as SI values, so entries 3, 1, 2
        // are saved as 1, 2, 3.
        var orderedList = DataPoints.OrderBy(item => item.DataPoint.Value);
        
        foreach (var dataPoint in orderedList)
        {
            dataPoints.Add(new DataPoint
            {
                Location = dataPoint.DataPoint.GetSIValue()
            });
        }
        
        // Distinct drops locations that are equal under DataPoint's equality before the list
        // replaces Model.DataPoints.
        Model.DataPoints = new List<DataPoint>(dataPoints.Distinct().ToList());
    }
    
    private void UpdateDataPoint()
    {
        DataPoints = new List<DataPointViewModel>();
        foreach (var dataPoint in Model.DataPoints)
        {
            DataPoints.Add(new DataPointViewModel(dataPoint.Location));
        }
    }
    #endregion

    #region Save and Cancel
    private async void PrintPDFButton_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            // The suggested name holds the output type and the current date as yyMMdd; the
            // extension and filter follow Model.PDFOutput.
            var saveDialog = new SaveFileDialog
            {
                Title = $"Save {Model.OutputType} documentation",
                FileName = $"Column_documentation_{Model.OutputType}_{DateTime.Now:yyMMdd}", DefaultExt = Model.PDFOutput ? ".pdf" : ".rtf",
                Filter = Model.PDFOutput ? "PDF-File (.pdf)|*.pdf" : "Rich Text Format (.rtf)|*.rtf"
            };
            if (saveDialog.ShowDialog() == true)
            {
                // The report is made from the model, so the settings shown here are written into
                // it first.
                SaveDataPoint();
                Model.UpdateModel();
                bool created = await _stateService.PrintPDF_API(saveDialog.FileName, _documentationService);

                // Unchecks toggle buttons and closes popups under the parent element once the
                // export returns, whether or not a file was created.
                _cleanUI();
                // Usage is tracked only for a created file and only when the data policy was not
                // declined.
                if (created && _stateService!.RegistryInstance!.DataPolicyDeclined == false)
                {
                    _ = _trackingSerivice.TrackImportEvent();
                }
            }

            void _cleanUI()
            {
                GridSelectChildElements.GetChildGridElements(Parent, new List<Type>
                {
                    typeof(ToggleButton),
                    typeof(Popup)
                }).ForEach(item =>
                {
                    if (item is ToggleButton toggleButton)
                    {
                        if (toggleButton.IsChecked == true)
                        {
                            toggleButton.IsChecked = false;
                        }
                    }

                    if (item is Popup popup)
                    {
                        if (popup.IsOpen == true){
                            popup.IsOpen = false;
                        }
                    }
                });
            }
        }
        catch (Exception ex)
        {
            // As this is an async void handler, failures are caught here; they are tracked under
            // the same data policy rule and shown in full to the user.
            if (_stateService!.RegistryInstance!.DataPolicyDeclined == false)
            {
                _trackingSerivice.TrackException(ex);
            }

            MessageBox.Show(ex.ToString());
        }
    }

    private void CheckBox_Click(object sender, RoutedEventArgs e)
    {
        // The master checkbox gets no change notification when a single flag changes, so every
        // checkbox target is re-read after any click.
        ShowCalculationDetailsCheckBox.GetBindingExpression(ToggleButton.IsCheckedProperty)?.UpdateTarget();
        ShowCalculationDetailsULSCheckBox.GetBindingExpression(ToggleButton.IsCheckedProperty)?.UpdateTarget();
        ShowCalculationDetailsSLSCheckBox.GetBindingExpression(ToggleButton.IsCheckedProperty)?.UpdateTarget();
        ShowCalculationDetailsALSCheckBox.GetBindingExpression(ToggleButton.IsCheckedProperty)?.UpdateTarget();
        ShowCalculationDetailsFireCheckBox.GetBindingExpression(ToggleButton.IsCheckedProperty)?.UpdateTarget();
    }

    private void Save_Click(object sender, RoutedEventArgs e)
    {
        // Writes the rows and the view model values into the settings before DialogResult tells
        // the caller to use them.
        SaveDataPoint();
        Model.UpdateModel();
        DialogResult = true;
        Close();
    }
    
    private void Cancel_Click(object sender, RoutedEventArgs e)
    {
        // The passed-in settings are written only on save or print, so closing here keeps them as
        // they were.
        Close();
    }
    #endregion

    #region Datagrid
    private void DataGridDoubles_RowEditEnding(object? sender, DataGridRowEditEndingEventArgs e)
    {
        // Retrieve the edited items from the DataGrid
        if (sender is DataGrid dataGrid)
        {
            // CommitEdit would raise RowEditEnding again, so the handler is detached around it to
            // avoid re-entering.
            dataGrid.RowEditEnding -= DataGridDoubles_RowEditEnding;
            dataGrid.CommitEdit();
            dataGrid.RowEditEnding += DataGridDoubles_RowEditEnding;
            
            // Only data point rows are saved back into Model; the grid is refreshed and rebound
            // either way.
            if (e.Row.Item is DataPointViewModel dataPointViewModel)
            {
                SaveDataPoint();
            }

            dataGrid.Items.Refresh();
        }

        ResetBinding();
    }
    
    private void DataGridDoubles_AddingNewItem(object sender, AddingNewItemEventArgs e)
    {
        // Commits the current edit before a new row is added, then rebinds so the grid shows the
        // list as stored.
        DataPointsList.CommitEdit();
  
        ResetBinding();
    }
    #endregion

    #region UndoRedo
    /// <summary>
    /// Each property change reported by the view model records a new undo state.
    /// </summary>
    private void Model_PropertiesChangedEvent(object? sender, EventArgs e) =>
        _undoRedoService.SetStateForUndoRedo();

    /// <summary>
    /// Undo and redo move one recorded state at a time.
    /// </summary>
    private void Undo_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) => _undoRedoService.Undo(1);

    private void Redo_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e) => _undoRedoService.Redo(1);

    private void OnPropertyChanged([CallerMemberName] string? propertyName = null) =>
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

    DocumentationSettingsViewModel IUndoRedoable<DocumentationSettingsViewModel>.GetUndoRedoModel()
    {
        return Model;
    }

    void IUndoRedoable<DocumentationSettingsViewModel>.SetUndoRedoModel(DocumentationSettingsViewModel? model)
    {
        // A restored view model needs its rows rebuilt from it and the change subscription
        // attached again.
        Model = model;
        UpdateDataPoint();
        ResetBinding();
        Model.PropertiesChangedEvent += Model_PropertiesChangedEvent;
    }

    #endregion
}
