/*
 * Shows a model's ALS load combinations as editable rows in a data grid, with one factor column
 * per load case. SetALSLoadCombinations must run first, because it stores the model and load-case
 * list that later calls, the collection handler and the name check all read. Each path that
 * changes rows or load cases ends in ResetBinding, which rebuilds the column headers from
 * load-case names and rebinds the grid. Row deletes and committed row edits raise
 * RowPropertiesChangedEvent. A committed Name edit that clashes with another combination in the
 * model gets a "(n)" suffix.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MeltaZo.Library;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.LoadCases;
using DaldaVo.Library.Models.LoadCombinations;
using DaldaVo.Library.Models.Materials;
using ZenraTor.WPF.Library.UserControls.DataGrid;

namespace DaldaVo.DesktopUI.Windows.LoadCombinations.UserControls.LoadCombinations
{
    /// <summary>
    /// Interaction logic for ALSLoadCombinationsInputTable.xaml
    /// </summary>
    public partial class ALSLoadCombinationsInputTable : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Raised after a row is deleted or a row edit is committed.
        /// </summary>
        public event EventHandler<EventArgs> RowPropertiesChangedEvent;

        /// <summary>
        /// Supplies both the factor list of each row and the grid's column headers.
        /// </summary>
        List<LoadCaseRowViewModel> _loadCases = new List<LoadCaseRowViewModel>();
        internal ObservableCollection<LoadCombinationRowViewModel> LoadCombinations { get; set; }
        /// <summary>
        /// Null until SetALSLoadCombinations runs; AddNewALSLoadCombinations, the collection
        /// handler and the name check read it without a null check.
        /// </summary>
        DaldaVoModel _model;

        public ALSLoadCombinationsInputTable()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The ULS and fire tables are this table on their own type and model list.
        /// </summary>
        private protected virtual Enums.LoadCombinationType CombinationType => Enums.LoadCombinationType.ALS;

        private protected virtual IEnumerable<LoadCombination> GetModelLoadCombinations(DaldaVoModel model) => model.ALSLoadCombinations;

        /// <summary>
        /// A new list is built on each read, so the six options always come in this order.
        /// </summary>
        public List<LoadDurationForView> LoadDurationOptions
        {
            get
            {
                return new List<LoadDurationForView> { LoadDurationForView.Auto, LoadDurationForView.Instantaneous, LoadDurationForView.ShortTerm, LoadDurationForView.MediumTerm, LoadDurationForView.LongTerm, LoadDurationForView.Permanent };
            }
        }

        internal void SetALSLoadCombinations(DaldaVoModel model, List<LoadCaseRowViewModel> loadCases)
        {
            // Unhooks the old collection so the one being discarded no longer calls the handler.
            if(LoadCombinations != null)
                LoadCombinations.CollectionChanged -= ALSLoadCombinations_CollectionChanged;
            LoadCombinations = new ObservableCollection<LoadCombinationRowViewModel>();
            _loadCases = loadCases;
            _model = model;
            foreach (var loadCombination in GetModelLoadCombinations(model))
            {
                // The collection handler is not attached yet, so these rows rely on the
                // constructor to get the load cases and design settings.
                LoadCombinations.Add(new LoadCombinationRowViewModel(loadCombination, _loadCases, _model.DesignSettings) { Type = CombinationType });
            }
            ResetBinding(); 
            // Attached after filling, so only rows added later, such as through the grid, go
            // through the handler.
            LoadCombinations.CollectionChanged += ALSLoadCombinations_CollectionChanged;
        }

        internal void UpdateALSLoadCombinationsForLoadCases(List<LoadCaseRowViewModel> loadCases)
        {
            _loadCases = loadCases;
            // Every row in this collection is created with this table's type, so the filter keeps all of them;
            // each row is refitted to the new load-case list.
            foreach (var combination in LoadCombinations.Where(item => item.Type == CombinationType))
            {
                combination.UpdateLoadCaseAndFactors(loadCases);
            }
            // Rebinding refreshes the headers, which may now name different load cases.
            ResetBinding();
        }

        internal void AddNewALSLoadCombinations(IEnumerable<LoadCombination> newLoadCombinations)
        {
            // Empty input returns before the grid is touched.
            if (!newLoadCombinations.Any()) return;
            // A new collection made here never gets the handler detached first, and building rows
            // still needs _model from SetALSLoadCombinations.
            if (LoadCombinations == null)
                LoadCombinations = new ObservableCollection<LoadCombinationRowViewModel>();
            // Detached during the loop so rows already built with settings and factors are not
            // updated a second time.
            LoadCombinations.CollectionChanged -= ALSLoadCombinations_CollectionChanged;
            foreach (var loadCombination in newLoadCombinations)
            {
                LoadCombinations.Add(new LoadCombinationRowViewModel(loadCombination, _loadCases, _model.DesignSettings) { Type = CombinationType });
            }
            ResetBinding();
            LoadCombinations.CollectionChanged += ALSLoadCombinations_CollectionChanged;
        }

        internal void DeleteAllLoadCombinations()
        {
            // Clear raises a Reset rather than an Add, so the collection handler does nothing and
            // no change event is raised.
            LoadCombinations.Clear();
        }

        /// <summary>
        /// Concrete controls the imperfection column and timber controls the load-duration column.
        /// </summary>
        internal void SetVisibilitySettings(bool showSteel, bool showTimber, bool showConcrete)
        {
            if (showConcrete)
            {
                ImperfectionColumn.Visibility = Visibility.Visible;
            }
            else
            {
                ImperfectionColumn.Visibility = Visibility.Collapsed;
            }
            if (showTimber)
            {
                LoadDurationDataColumn.Visibility = Visibility.Visible;
            }
            else
            {
                LoadDurationDataColumn.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// ItemsSource is cleared before the headers change and set again afterwards, so the rows
        /// are rebound against the new header list.
        /// </summary>
        private void ResetBinding()
        {
            ALSLoadCombinationsDataGrid.ItemsSource = null;
            SetHeader();
            ALSLoadCombinationsDataGrid.ItemsSource = LoadCombinations;
        }

        /// <summary>
        /// Only Add actions are handled; removals and resets pass through unchanged.
        /// </summary>
        private void ALSLoadCombinations_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Rows added through the grid get the design settings, this table's type and one factor per
            // current load case.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (LoadCombinationRowViewModel rowViewModel in e.NewItems)
                {
                    rowViewModel.DesignSettings = _model.DesignSettings;
                    rowViewModel.Type = CombinationType;
                    rowViewModel.UpdateLoadCaseAndFactors(_loadCases);
                }
            }
        }

        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            Button deleteButton = sender as Button;
            // If the sender is not a Button or its row context is not a row view model, nothing is
            // removed and no event is raised.
            var model = deleteButton?.DataContext as LoadCombinationRowViewModel;

            if (model != null)
            {
                LoadCombinations.Remove(model);
                RowPropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }
        
        private void LoadCombinationsDataGrid_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            DataGrid dataGrid = sender as DataGrid;
            if (dataGrid is not null)
            {
                LoadCombinationRowViewModel item = e.Row.Item as LoadCombinationRowViewModel;
                if(item != null) item.HasBeenEdit = true;

                // CommitEdit raises RowEditEnding again, so the handler is detached around the
                // call to keep it from re-entering itself.
                dataGrid.RowEditEnding -= LoadCombinationsDataGrid_RowEditEnding;
                dataGrid.CommitEdit();
                dataGrid.RowEditEnding += LoadCombinationsDataGrid_RowEditEnding;

                // Redraws every row so values the view model changed on commit show up.
                dataGrid.Items.Refresh();

                RowPropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        private void LoadCombinationsDataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            // An exact type match, so a grid derived from this type is ignored.
            if (sender.GetType() == typeof(ZenraTor.WPF.Library.UserControls.LoadCombinationDataGrid.LoadCombinationDataGrid))
            {
                if (e.EditAction == DataGridEditAction.Commit)
                {
                    var dataGrid = (ZenraTor.WPF.Library.UserControls.LoadCombinationDataGrid.LoadCombinationDataGrid)sender;
                    // Only the column whose header text is exactly "Name" is checked for
                    // duplicates.
                    if (((DataGridCell)e.EditingElement.Parent).Column.Header.ToString() == "Name")
                    {
                        if (((DataGridCell)e.EditingElement.Parent).Content.GetType() == typeof(System.Windows.Controls.TextBox) && e.Row.Item is LoadCombinationRowViewModel viewModel)
                        {

                            var newName = ((System.Windows.Controls.TextBox)((DataGridCell)e.EditingElement.Parent).Content).Text;
                            // Empty text falls back to the row's current name.
                            if (newName == "")
                            {
                                newName = viewModel.Name;
                            }
                            // The check covers every combination in the model, not just this
                            // table, and skips the row's own Model so keeping a name is no clash.
                            // Example: if "C1" and "C1(1)" are both taken, the loop stops at 2 and
                            // the text becomes "C1(2)".
                            int copyId = 1;
                            if (newName != null && _model.GetAllLoadCombinations().Any(item => item.Name == newName && item != viewModel.Model))
                            {
                                while (_model.GetAllLoadCombinations().Any(item => item.Name == newName + $"({copyId})" && item != viewModel.Model))
                                {
                                    copyId++;
                                }
                                newName = newName + $"({copyId})";
                            }

                            ((System.Windows.Controls.TextBox)((DataGridCell)e.EditingElement.Parent).Content).Text = newName;
                        }
                    }
                }
            }
        }

        private void SetHeader()
        {
            ObservableCollection<string> columnHeaders = new ObservableCollection<string>();
            // Header order follows _loadCases, and Distinct drops entries the view model's
            // equality treats as the same.
            foreach (var loadCase in _loadCases.Distinct())
            {
                columnHeaders.Add(loadCase.Name);
            }
            ALSLoadCombinationsDataGrid.ColumnHeaders = columnHeaders;
        }

        /// <summary>
        /// Focusing first lets SelectAll highlight the whole text on a click.
        /// </summary>
        private void TextBox_MouseUp(object sender, MouseButtonEventArgs e)
        {
            ((TextBox)sender).Focus();
            ((TextBox)sender).SelectAll();
        }

        /// <summary>
        /// Rebinds as soon as the grid starts adding a new row.
        /// </summary>
        private void LoadCombinationsDataGrid_AddingNewItem(object sender, AddingNewItemEventArgs e)
        {
            ResetBinding();
        }

        /// <summary>
        /// Rebinds on every visibility change, both showing and hiding.
        /// </summary>
        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ResetBinding();
        }
    }
}
