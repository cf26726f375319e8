/*
 * Hosts an editing window for a model's load cases and its four sets of load combinations (ULS,
 * SLS, ALS and fire), each shown in its own input table and tab. The constructor loads the model
 * into the left menu, the load-case control and the tables, then listens to their change events.
 * Each model or row change rebuilds the model's cases and combinations from the rows and records
 * an undo/redo snapshot. The _disableUndoRedo flag mutes that handler while the window itself
 * writes the model, loads a template or restores a snapshot. Generation turns the load-case rows
 * into load groups for a combination generator, converts its results back into model combinations,
 * keeps only those not already present, and appends them to the matching tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DaldaVo.DesktopUI.Windows.LoadCombinations.UserControls;
using DaldaVo.Library.Models;
using DaldaVo.DesktopUI.Windows.LoadCombinations.UserControls.LoadCombinations;
using System.Windows.Controls;
using DaldaVo.DesktopUI.Enums;
using DaldaVo.DesktopUI.Services;
using DaldaVo.Library.Models.LoadCombinations;
using DaldaVo.Library.Models.LoadCases;
using DaldaVo.Library.Models.ColumnProperties;
using System.Windows.Ink;
using DaldaVo.Library.Services;
using DaldaVo.DesktopUI.Services.UndoRedo;

namespace DaldaVo.DesktopUI.Windows.LoadCombinations;

/// <summary>
/// Interaction logic for LoadCombinationsWindow.xaml
/// </summary>
public partial class LoadCombinationsWindow : Window, IUndoRedoable<DaldaVoModel>
{
    /// <summary>
    /// Created at the end of the constructor because it takes this window; it reads and replaces
    /// the model through the IUndoRedoable members below.
    /// </summary>
    private readonly UndoRedoService<LoadCombinationsWindow, DaldaVoModel> _undoRedoService;
    /// <summary>
    /// Supplies the last saved file path, used as the save dialog's starting folder, and writes
    /// load-combination templates.
    /// </summary>
    private readonly StateService _stateService = StateService.GetInstance();
    /// <summary>
    /// True while the window rewrites the model or refills its controls, so _PropertiesChangedEvent
    /// neither writes back nor records a snapshot; every method that sets it resets it to false
    /// afterwards, including Load_Click's failure path.
    /// </summary>
    private bool _disableUndoRedo = false;

    /// <summary>
    /// The order matters: the controls are filled before the material flag, start tab and handlers
    /// are set, and the undo service comes last so its first snapshot holds the model as opened.
    /// With no second argument, the window opens on the ULS tab.
    /// </summary>
    internal LoadCombinationsWindow(DaldaVoModel model, LoadCombinationType loadCombinationType = LoadCombinationType.UltimateLimitState)
    {
        InitializeComponent();

        Model = model;

        SetModel();

        // The runtime type of the column properties sets one of the three material flags; any
        // other type leaves all three false.
        switch (model.ColumnProperties)
        {
            case SteelColumnProperties:
                LeftMenuUserControl.ShowSteel = true;
                break;
            case ConcreteColumnProperties:
                LeftMenuUserControl.ShowConcrete = true;
                break;

            case TimberColumnProperties:
                LeftMenuUserControl.ShowTimber = true;
                break;
        }

        SetStartTab(loadCombinationType);

        LoadCasesUC.PropertiesChangedEvent += LoadCasesUC_PropertiesChangedEvent;

        LeftMenuUserControl.PropertiesChangedEvent += LeftMenuUserControl_PropertiesChangedEvent;
        // Called once by hand so the tables and the load-case control start with the visibility
        // that matches the flag just set; the handler ignores its arguments.
        LeftMenuUserControl_PropertiesChangedEvent(null, null);

        PolyLoadCombinationUC.GenerateButtonClickedEvent += PolyLoadCombinationUC_GenerateButtonClickedEvent;

        _undoRedoService = new UndoRedoService<LoadCombinationsWindow, DaldaVoModel>(this);
        // Records the starting state, so the first undo returns to the model as it was opened.
        _undoRedoService.SetStateForUndoRedo();
    }

    /// <summary>
    /// Replaced as a whole only by SetUndoRedoModel; Load_Click changes the existing instance in
    /// place through LoadTemplate.
    /// </summary>
    internal DaldaVoModel Model { get; private set; }

    /// <summary>
    /// Pushes Model into every child control; the load-case control is filled first because the
    /// four tables are built from its rows.
    /// </summary>
    private void SetModel()
    {
        LeftMenuUserControl.SetModel(Model);
        LoadCasesUC.SetLoadCases(Model);

        if (LoadCasesUC.LoadCases == null)
            throw new Exception("LoadCasesUC not initialized");

        // A list copy is passed so all four tables start from the same set of case rows.
        var loadCases = LoadCasesUC.LoadCases?.ToList() ?? [];

        ULSLoadCombinationsInputTable.SetULSLoadCombinations(Model, loadCases);
        SLSLoadCombinationsInputTable.SetSLSLoadCombinations(Model, loadCases);
        ALSLoadCombinationsInputTable.SetALSLoadCombinations(Model, loadCases);
        FireLoadCombinationsInputTable.SetFireLoadCombinations(Model, loadCases);

        // SetModel runs again on undo/redo and template load, so each handler is removed before
        // it is added again.
        Model.PropertiesChangedEvent -= _PropertiesChangedEvent;
        Model.PropertiesChangedEvent += _PropertiesChangedEvent;

        ULSLoadCombinationsInputTable.RowPropertiesChangedEvent -= _PropertiesChangedEvent;
        SLSLoadCombinationsInputTable.RowPropertiesChangedEvent -= _PropertiesChangedEvent;
        ALSLoadCombinationsInputTable.RowPropertiesChangedEvent -= _PropertiesChangedEvent;
        FireLoadCombinationsInputTable.RowPropertiesChangedEvent -= _PropertiesChangedEvent;
        ULSLoadCombinationsInputTable.RowPropertiesChangedEvent += _PropertiesChangedEvent;
        SLSLoadCombinationsInputTable.RowPropertiesChangedEvent += _PropertiesChangedEvent;
        ALSLoadCombinationsInputTable.RowPropertiesChangedEvent += _PropertiesChangedEvent;
        FireLoadCombinationsInputTable.RowPropertiesChangedEvent += _PropertiesChangedEvent;
    }

    /// <summary>
    /// Shared by the model's event and the four tables' row events; outside the window's own
    /// writes, each change is copied into the model and then snapshotted, so the snapshot holds the
    /// rebuilt model.
    /// </summary>
    private void _PropertiesChangedEvent(object? sender, EventArgs e)
    {
        if (!_disableUndoRedo)
        {
            AddChangeToModel();
            _undoRedoService.SetStateForUndoRedo();
        }
    }

    /// <summary>
    /// Selects the tab matching the requested combination type; a value not listed leaves the XAML
    /// default selection.
    /// </summary>
    private void SetStartTab(LoadCombinationType loadCombinationType)
    {
        switch (loadCombinationType)
        {
            case LoadCombinationType.UltimateLimitState:
                ULSTab.IsSelected = true;
                break;
            case LoadCombinationType.ServiceabilityLimitState:
                SLSTab.IsSelected = true;
                break;
            case LoadCombinationType.ALS:
                ALSTab.IsSelected = true;
                break;
            case LoadCombinationType.Fire:
                FireTab.IsSelected = true;
                break;
        }
    }

    /// <summary>
    /// Passes the current case rows to every table so that each table's combinations can follow
    /// cases being added, renamed or removed.
    /// </summary>
    private void LoadCasesUC_PropertiesChangedEvent(object? sender, EventArgs e)
    {
        var rowViewModels = LoadCasesUC.LoadCases.ToList();

        ULSLoadCombinationsInputTable.UpdateULSLoadCombinationsForLoadCases(rowViewModels);
        SLSLoadCombinationsInputTable.UpdateSLSLoadCombinationsForLoadCases(rowViewModels);
        ALSLoadCombinationsInputTable.UpdateALSLoadCombinationsForLoadCases(rowViewModels);
        FireLoadCombinationsInputTable.UpdateFireLoadCombinationsForLoadCases(rowViewModels);

    }

    /// <summary>
    /// Closes without setting DialogResult; edits already copied into Model by the change handler
    /// are not undone here.
    /// </summary>
    private void CancelButton_Click(object sender, RoutedEventArgs e)
    {
        Close();
    }

    /// <summary>
    /// DialogResult is set to true for the caller, and the model handler is detached before the
    /// final rebuild so that rebuild triggers no further handling from it.
    /// </summary>
    private void SaveButton_Click(object sender, RoutedEventArgs e)
    {
        DialogResult = true;
        
        Model.PropertiesChangedEvent -= _PropertiesChangedEvent;
        AddChangeToModel();
        Close();
    }

    /// <summary>
    /// Rebuilds the model from the window's rows: every case row and combination row yields a fresh
    /// object, and every collection is replaced rather than edited in place. The flag stays on
    /// throughout, so change events raised by these assignments do not re-enter this method.
    /// </summary>
    private void AddChangeToModel()
    {
        _disableUndoRedo = true;

        // The model's collection lets go of its load cases before the rows write their names:
        // it throws when two of its cases share a name on the way, as when one row takes the name
        // another row leaves or a deleted row had. The rows' names differ, so the new one takes them.
        Model.LoadCases.Clear();
        var loadCases = new List<LoadCase>();
        foreach (var loadCaseRow in LoadCasesUC.LoadCases.ToList())
        {
            loadCases.Add(loadCaseRow.GetUpdatedLoadCase());
        }

        // The new collection is built from the full list at once, so it only ever sees the final
        // set of names.
        Model.LoadCases = new LoadCaseCollection(loadCases);
        Model.ULSLoadCombinations = new(GetEnumerableLoadCombinations(ULSLoadCombinationsInputTable.LoadCombinations.ToList()));
        Model.SLSLoadCombinations = new(GetEnumerableSLSLoadCombinations(SLSLoadCombinationsInputTable.LoadCombinations.ToList()));
        Model.ALSLoadCombinations = new(GetEnumerableLoadCombinations(ALSLoadCombinationsInputTable.LoadCombinations.ToList()));
        Model.FireLoadCombinations = new(GetEnumerableLoadCombinations(FireLoadCombinationsInputTable.LoadCombinations.ToList()));

        _disableUndoRedo = false;
    }

    /// <summary>
    /// Only a Yes answer clears anything; No and Cancel both leave the tables as they are. The
    /// emptied tables are then written straight into the model.
    /// </summary>
    private void DeleteAllLoadCombination_Click(object sender, RoutedEventArgs e)
    {
        var result = MessageBox.Show("Are you sure you want to delete all load combinations?", "Delete all", MessageBoxButton.YesNoCancel, MessageBoxImage.None);
        if (result == MessageBoxResult.Yes)
        {
            ULSLoadCombinationsInputTable.DeleteAllLoadCombinations();
            SLSLoadCombinationsInputTable.DeleteAllLoadCombinations();
            ALSLoadCombinationsInputTable.DeleteAllLoadCombinations();
            FireLoadCombinationsInputTable.DeleteAllLoadCombinations();

            AddChangeToModel();
        }
    }

    /// <summary>
    /// Converts rows to model combinations in table order; used for ULS, ALS and fire, while SLS
    /// rows need their own method because they produce a different type.
    /// </summary>
    private IEnumerable<LoadCombination> GetEnumerableLoadCombinations(IEnumerable<LoadCombinationRowViewModel> rowViewModels)
    {
        var loadCombinations = new List<LoadCombination>();
        foreach (var loadCombinationRow in rowViewModels)
        {
            loadCombinations.Add(loadCombinationRow.GetUpdatedLoadCombination());
        }
        return loadCombinations;
    }

    private IEnumerable<SLSLoadCombination> GetEnumerableSLSLoadCombinations(IEnumerable<SLSLoadCombinationRowViewModel> rowViewModels)
    {
        var loadCombinations = new List<SLSLoadCombination>();
        foreach (var loadCombinationRow in rowViewModels)
        {
            loadCombinations.Add(loadCombinationRow.GetUpdatedSLSLoadCombination());
        }
        return loadCombinations;
    }

    /// <summary>
    /// Saves Model as it was last rebuilt from the rows. Any exception from writing is shown as a
    /// message and the window stays open.
    /// </summary>
    private void SaveAs_Click(object sender, RoutedEventArgs e)
    {

        var saveFileDialog = new Microsoft.Win32.SaveFileDialog()
        {
            Filter = $"DaldaVo Model (*{DataAccessService.FileExtension})|*{DataAccessService.FileExtension}*",
            FileName = "DaldaVo Load Combination Template",
            FilterIndex = 1,
            DefaultExt = DataAccessService.FileExtension,
            AddExtension = true,
            RestoreDirectory = true,
            InitialDirectory = System.IO.Path.GetDirectoryName(_stateService.SavedFilePath)
        };

        if (saveFileDialog.ShowDialog() == true)
        {
            try
            {
                _stateService.SaveLoadCombinationsTemplate(Model, saveFileDialog.FileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }

    /// <summary>
    /// Reads a whole model file but hands it to LoadTemplate on the current Model, then refills
    /// every control from it. With the flag on, the refill neither writes back nor snapshots; this
    /// step adds no undo entry itself.
    /// </summary>
    private void Load_Click(object sender, RoutedEventArgs e)
    {
        var openFileDialog = new Microsoft.Win32.OpenFileDialog()
        {
            Filter = $"DaldaVo Model (*{DataAccessService.FileExtension})|*{DataAccessService.FileExtension}*",
        };

        if (openFileDialog.ShowDialog() == true)
        {
            try
            {
                _disableUndoRedo = true;

                var model = DataAccessService.LoadModelFromFile(openFileDialog.FileName);
                Model.LoadTemplate(model);
                SetModel();

                _disableUndoRedo = false;
            }
            catch
            {
                _disableUndoRedo = false;
                MessageBox.Show("File could not be opened, make sure have have the latest version of DaldaVo installed.");
            }
        }
    }

    /// <summary>
    /// Clicking the empty grid moves keyboard focus onto it and away from whichever input control
    /// had it.
    /// </summary>
    private void grid1_MouseDown(object sender, MouseButtonEventArgs e)
    {
        grid1.Focus();
    }

    /// <summary>
    /// Each Undo or Redo command moves one step through the service's snapshots.
    /// </summary>
    private void Undo_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        _undoRedoService.Undo(1);
    }

    private void Redo_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        _undoRedoService.Redo(1);
    }

    #region UndoRedo

    /// <summary>
    /// Gives the service the live Model; how a snapshot is taken from it is up to the service.
    /// </summary>
    DaldaVoModel IUndoRedoable<DaldaVoModel>.GetUndoRedoModel()
    {
        return Model;
    }

    /// <summary>
    /// The handler comes off the old model before the swap; SetModel then attaches it to the
    /// restored model and refills all controls from it. The flag stops that refill from writing
    /// back or recording a new snapshot over the one being restored.
    /// </summary>
    void IUndoRedoable<DaldaVoModel>.SetUndoRedoModel(DaldaVoModel model)
    {
        _disableUndoRedo = true;

        Model.PropertiesChangedEvent -= _PropertiesChangedEvent;
        Model = model;

        SetModel();

        _disableUndoRedo = false;
    }

    #endregion UndoRedo

    /// <summary>
    /// Applies the left menu's three material flags to all four tables and to the load-case
    /// control.
    /// </summary>
    private void LeftMenuUserControl_PropertiesChangedEvent(object? sender, EventArgs e)
    {
        SLSLoadCombinationsInputTable.SetVisibilitySettings(LeftMenuUserControl.ShowSteel, LeftMenuUserControl.ShowTimber, LeftMenuUserControl.ShowConcrete);
        ULSLoadCombinationsInputTable.SetVisibilitySettings(LeftMenuUserControl.ShowSteel, LeftMenuUserControl.ShowTimber, LeftMenuUserControl.ShowConcrete);
        ALSLoadCombinationsInputTable.SetVisibilitySettings(LeftMenuUserControl.ShowSteel, LeftMenuUserControl.ShowTimber, LeftMenuUserControl.ShowConcrete);
        FireLoadCombinationsInputTable.SetVisibilitySettings(LeftMenuUserControl.ShowSteel, LeftMenuUserControl.ShowTimber, LeftMenuUserControl.ShowConcrete);
        LoadCasesUC.SetVisibilitySettings(LeftMenuUserControl.ShowSteel, LeftMenuUserControl.ShowTimber, LeftMenuUserControl.ShowConcrete);
    }

    private void PolyLoadCombinationUC_GenerateButtonClickedEvent(object? sender, EventArgs e)
    {
        GenerateLoadCombinations();
    }

    /// <summary>
    /// Writes the rows to the model first so Model.LoadCases holds the names GetLoadGroupFactors
    /// looks up and the model's combination lists match the tables for the duplicate check. After
    /// the new rows are added, the model is written again.
    /// </summary>
    private void GenerateLoadCombinations()
    {
        AddChangeToModel();

        var loadGroups = GetLoadGroups().ToList();
        // GetLoadGroups returns no groups when there are no load-case rows, so nothing is
        // generated.
        if (!loadGroups.Any())
            return;

        var loadCombinationGenerator = LeftMenuUserControl.LoadCombinationSettingsUC.GetLoadCombinationGenerator(
            loadGroups,
            PolyLoadCombinationUC.IncludeLoadDurationCheckboxIsChecked,
            PolyLoadCombinationUC.IncludeFavorableDeadLoadCheckboxIsChecked);

        var loadCombinations = PolyLoadCombinationUC.GetLoadCombination(loadCombinationGenerator);

        // Generated results are sorted by type: ULS takes 6.10a and 6.10b, SLS the three SLS
        // types, ALS the plain and seismic kinds, and the fire table ALSFire; a type outside these
        // lists goes to no table.
        var newULSCombinations = loadCombinations
            .Where(x => x.Type == MeltaZo.Library.Enums.LoadCombinationType.ULS610a ||
                        x.Type == MeltaZo.Library.Enums.LoadCombinationType.ULS610b);

        var newSLSCombinations = loadCombinations
            .Where(x => x.Type == MeltaZo.Library.Enums.LoadCombinationType.SLSCharacteristic ||
                        x.Type == MeltaZo.Library.Enums.LoadCombinationType.SLSFrequent ||
                        x.Type == MeltaZo.Library.Enums.LoadCombinationType.SLSQuasiPermanent);

        var newALSCombinations = loadCombinations
            .Where(x => x.Type == MeltaZo.Library.Enums.LoadCombinationType.ALS ||
                        x.Type == MeltaZo.Library.Enums.LoadCombinationType.ALSSeismic);

        var newFIRECombinations = loadCombinations
            .Where(x => x.Type == MeltaZo.Library.Enums.LoadCombinationType.ALSFire);


        // Runs before the rows are added, so the tab switch depends only on which sets received
        // generated results, even if every result later proves a duplicate.
        UpdateTabFromGenerate(
                newULSCombinations.Any(),
                newSLSCombinations.Any(),
                newALSCombinations.Any(),
                newFIRECombinations.Any());

        // Each set is compared with the model's current list, which the rebuild at the top filled
        // from the tables.
        ULSLoadCombinationsInputTable.AddNewULSLoadCombinations(GetOnlyNewLoadCombination(newULSCombinations, Model.ULSLoadCombinations));
        SLSLoadCombinationsInputTable.AddNewSLSLoadCombinations(GetOnlyNewSLSLoadCombination(newSLSCombinations, Model.SLSLoadCombinations));
        ALSLoadCombinationsInputTable.AddNewALSLoadCombinations(GetOnlyNewLoadCombination(newALSCombinations, Model.ALSLoadCombinations));
        FireLoadCombinationsInputTable.AddNewFireLoadCombinations(GetOnlyNewLoadCombination(newFIRECombinations, Model.FireLoadCombinations));

        AddChangeToModel();
    }

    /// <summary>
    /// Keeps a generated combination only if it matches none in the model and none already kept in
    /// this call, so a run that yields the same combination twice adds it once. Names play no part
    /// in the match.
    /// </summary>
    private IEnumerable<SLSLoadCombination> GetOnlyNewSLSLoadCombination(IEnumerable<MeltaZo.Library.Models.LoadCombination> newLoads, IEnumerable<SLSLoadCombination> oldLoadCombinations)
    {
        var result = new List<SLSLoadCombination>();
        foreach (var item in newLoads)
        {
            var newItem = GetSLSLoadCombination(item);

            if (CheckIfLoadCasesAndFactorsIsNew(oldLoadCombinations, newItem) && CheckIfLoadCasesAndFactorsIsNew(result, newItem))
            {
                result.Add(newItem);
            }
        }
        return result;
    }
    /// <summary>
    /// Same filter as the SLS version, for the plain combination type.
    /// </summary>
    private IEnumerable<LoadCombination> GetOnlyNewLoadCombination(IEnumerable<MeltaZo.Library.Models.LoadCombination> newLoads, IEnumerable<LoadCombination> oldLoadCombinations)
    {
        var result = new List<LoadCombination>();
        foreach (var item in newLoads)
        {
            var newItem = GetLoadCombination(item);

            if (CheckIfLoadCasesAndFactorsIsNew(oldLoadCombinations, newItem) && CheckIfLoadCasesAndFactorsIsNew(result, newItem))
            {
                result.Add(newItem);
            }
        }
        return result;
    }

    /// <summary>
    /// Two combinations match when every case-factor pair in each has a pair with the same case and
    /// exactly the same factor in the other, so order and repeats do not matter. Example:
    /// {(G,1.35),(Q,1.5)} matches {(Q,1.5),(G,1.35)} but not {(G,1.2),(Q,1.5)}. Returns true when
    /// nothing matches, including for an empty old list.
    /// </summary>
    private bool CheckIfLoadCasesAndFactorsIsNew(IEnumerable<LoadCombination> oldLoadCombinations, LoadCombination newItem)
    {
        return !oldLoadCombinations.Any(
                           item => newItem.LoadCasesAndFactors.All(
                               item2 => item.LoadCasesAndFactors.Any(
                                   item3 => item3.LoadCase == item2.LoadCase &&
                                            item3.Factor == item2.Factor)) &&
                                            item.LoadCasesAndFactors.All(
                               item2 => newItem.LoadCasesAndFactors.Any(
                                   item3 => item3.LoadCase == item2.LoadCase &&
                                        item3.Factor == item2.Factor)));
    }

    /// <summary>
    /// The generator's description becomes the combination name; its group factors become one pair
    /// per load case in each group.
    /// </summary>
    private LoadCombination GetLoadCombination(MeltaZo.Library.Models.LoadCombination loadCombination)
    {
        return new LoadCombination()
        {
            Name = loadCombination.Description,
            LoadCasesAndFactors = new(GetLoadGroupFactors(loadCombination.LoadGroupFactors)),
            LoadDuration = GetLoadDuration(loadCombination.LoadDuration)
        };
    }

    /// <summary>
    /// Same conversion as GetLoadCombination, building the SLS type instead.
    /// </summary>
    private SLSLoadCombination GetSLSLoadCombination(MeltaZo.Library.Models.LoadCombination loadCombination)
    {
        return new SLSLoadCombination()
        {
            Name = loadCombination.Description,
            LoadCasesAndFactors = new(GetLoadGroupFactors(loadCombination.LoadGroupFactors)),
            LoadDuration = GetLoadDuration(loadCombination.LoadDuration),
        };
    }

    /// <summary>
    /// Each group factor expands into one pair per case in its group, each case looked up by name
    /// in Model.LoadCases; a name that is missing throws. Factors are rounded to 8 decimals, so
    /// 1.3500000000001 becomes 1.35 and compares equal in the duplicate check.
    /// </summary>
    private IEnumerable<LoadCaseAndFactor> GetLoadGroupFactors(IEnumerable<MeltaZo.Library.Models.LoadGroupFactor> loadGroupFactor)
    {
        List<LoadCaseAndFactor> loadCaseAndFactors = [];
        foreach (var item in loadGroupFactor)
        {
            foreach (var item1 in item.LoadGroup.LoadCases)
            {
                var loadCase = Model.LoadCases.FirstOrDefault(x => x.Name == item1.Name) ?? throw new Exception("LoadCase not found: " + item1.Name);
                loadCaseAndFactors.Add(new(loadCase, Math.Round(item.Factor, 8)));
            }
        }

        return loadCaseAndFactors;
    }

    /// <summary>
    /// Builds one generator group for each distinct LoadGroup among the case rows, carrying only
    /// case names. Psi values and load duration are passed only for LiveLoadCategoryH groups and
    /// null for every other group; only PermanentLoad groups are marked to combine with favourable
    /// dead load.
    /// </summary>
    private IEnumerable<MeltaZo.Library.Models.LoadGroup> GetLoadGroups()
    {
        List<MeltaZo.Library.Models.LoadGroup> loadGroups = [];

        foreach (var item in LoadCasesUC.LoadCases.GroupBy(x => x.LoadGroup))
        {
            var newLoadCaseList = new List<MeltaZo.Library.Models.LoadCase>();
            foreach (var item1 in item)
                newLoadCaseList.Add(new MeltaZo.Library.Models.LoadCase(item1.Name));

            loadGroups.Add(new MeltaZo.Library.Models.LoadGroup(item.Key.Name,
                                                                            newLoadCaseList,
                                                                               item.Key.LoadGroupType == Library.Models.Enums.LoadGroupType.LiveLoadCategoryH ? item.Key.Psi0.GetSIValue() : null,
                                                                               item.Key.LoadGroupType == Library.Models.Enums.LoadGroupType.LiveLoadCategoryH ? item.Key.Psi1.GetSIValue() : null,
                                                                               item.Key.LoadGroupType == Library.Models.Enums.LoadGroupType.LiveLoadCategoryH ? item.Key.Psi2.GetSIValue() : null,
                                                                               combineWithFavorableDeadLoad: item.Key.LoadGroupType == Library.Models.Enums.LoadGroupType.PermanentLoad,
                                                                               DaldaVo.Library.Adapters.PolyLoadCombinationAdopter.GetLoadCaseType(item.Key.LoadGroupType),
                                                                               item.Key.LoadGroupType == Library.Models.Enums.LoadGroupType.LiveLoadCategoryH ? item.Key.GetLoadDuration() : null
                                                                            ));
        }
        return loadGroups;
    }

    /// <summary>
    /// When nothing is generated, or the selected tab receives new results, the selection stays.
    /// Otherwise the first tab in the order ULS, SLS, ALS, fire that receives results is selected.
    /// </summary>
    private void UpdateTabFromGenerate(bool generatingULS, bool generatingSLS, bool generatingALS, bool generatingFire)
    {
        if (!generatingULS && !generatingSLS && !generatingALS && !generatingFire)
            return;

        if (ULSTab.IsSelected && !generatingULS)
        {
            if (generatingSLS)
            {
                SLSTab.IsSelected = true;
            }
            else if (generatingALS)
            {
                ALSTab.IsSelected = true;
            }
            else if (generatingFire)
            {
                FireTab.IsSelected = true;
            }
            else
            {
                throw new Exception("Unknown generating event");
            }
        }
        else if (SLSTab.IsSelected && !generatingSLS)
        {
            if (generatingULS)
            {
                ULSTab.IsSelected = true;
            }
            else if (generatingALS)
            {
                ALSTab.IsSelected = true;
            }
            else if (generatingFire)
            {
                FireTab.IsSelected = true;
            }
            else
            {
                throw new Exception("Unknown generating event");
            }
        }
        else if (ALSTab.IsSelected && !generatingALS)
        {
            if (generatingULS)
            {
                ULSTab.IsSelected = true;
            }
            else if (generatingSLS)
            {
                SLSTab.IsSelected = true;
            }
            else if (generatingFire)
            {
                FireTab.IsSelected = true;
            }
            else
            {
                throw new Exception("Unknown generating event");
            }
        }
        else if (FireTab.IsSelected && !generatingFire)
        {
            if (generatingULS)
            {
                ULSTab.IsSelected = true;
            }
            else if (generatingSLS)
            {
                SLSTab.IsSelected = true;
            }
            else if (generatingALS)
            {
                ALSTab.IsSelected = true;
            }
            else
            {
                throw new Exception("Unknown generating event");
            }
        }
    }

    /// <summary>
    /// Maps the generator's load durations onto the model's enum: LongTerms becomes LongTerm and
    /// null passes through unchanged.
    /// </summary>
    public Library.Models.Enums.LoadDuration? GetLoadDuration(MeltaZo.Library.Enums.LoadDuration? duration)
    {
        return duration switch
        {
            MeltaZo.Library.Enums.LoadDuration.Permanent => Library.Models.Enums.LoadDuration.Permanent,
            MeltaZo.Library.Enums.LoadDuration.LongTerms => Library.Models.Enums.LoadDuration.LongTerm,
            MeltaZo.Library.Enums.LoadDuration.MediumTerm => Library.Models.Enums.LoadDuration.MediumTerm,
            MeltaZo.Library.Enums.LoadDuration.ShortTerm => Library.Models.Enums.LoadDuration.ShortTerm,
            MeltaZo.Library.Enums.LoadDuration.Instantaneous => Library.Models.Enums.LoadDuration.Instantaneous,
            null => null,
            _ => throw new NotImplementedException($"{duration.GetType()} is not implementet"),
        };
    }
}
