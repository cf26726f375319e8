/*
 * Shows reinforcement rows in a data grid bound to a collection supplied by the caller, and
 * signals each deletion or committed row edit through ReinforcementChanged. After every change the
 * grid's ItemsSource is cleared and reassigned so the rows redraw. Typing on the c column starts
 * an edit, and the c text box then gets focus with its text selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Input;
using BelveZa.Concrete.DesktopUI.Library.Extensions;
using BelveZa.Concrete.DesktopUI.Library.Models;
using BelveZa.Concrete.DesktopUI.Library.Services;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Concrete
{
    /// <summary>
    /// Interaction logic for ReinforcementDataGrid.xaml
    /// </summary>
    public partial class ReinforcementDataGrid : UserControl, INotifyPropertyChanged
    {
        #region Fields

        #endregion

        #region Constructor

        public ReinforcementDataGrid()
        {
            InitializeComponent();
        }
        #endregion

        #region Properties

        /// <summary>
        /// SetReinforcementList swaps this reference, and deletions then remove items from that
        /// same collection.
        /// </summary>
        public ICollection<ReinforcementViewModel> ReinforcementList { get; private set; } = new List<ReinforcementViewModel>();


        #endregion

        #region Events

        /// <summary>
        /// Raised once per deleted row or committed row edit, before the grid is rebound.
        /// </summary>
        internal event EventHandler<EventArgs> ReinforcementChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Read anew each time, so the header follows the unit service's current display unit, e.g.
        /// "c [mm]".
        /// </summary>
        public string SizeHeader => "Size [" + UnitService.GeometryConverter.DisplayUnit + "]";
        public string cHeader => "c [" + UnitService.GeometryConverter.DisplayUnit + "]";

        #endregion

        #region Internal methods

        internal void SetReinforcementList(ICollection<ReinforcementViewModel> reinforcementList)
        {
            ReinforcementList = reinforcementList;
            ResetBinding();
        }

        internal void RefreshBindings()
        {
            ResetBinding();
        }

        #endregion

        #region Private methods
        
        private void ResetBinding()
        {
            // Clearing ItemsSource before reassigning it makes the grid rebuild its rows;
            // reassigning the same collection alone would not refresh it.
            TheDataGrid.ItemsSource = null;
            TheDataGrid.ItemsSource = ReinforcementList;
        }

        private void DeleteButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (sender is Button button && button.DataContext is ReinforcementViewModel gridItem)
            {
                // Commits any pending cell edit before the item is removed.
                TheDataGrid.CommitEdit();

                if (gridItem != null)
                {
                    ReinforcementList.Remove(gridItem);
                }

                ReinforcementChanged?.Invoke(this, EventArgs.Empty);
                ResetBinding();
            }
        }

        private void ReinforcementDataGrid_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (e.EditAction == DataGridEditAction.Commit && sender is DataGrid dataGrid)
            {
                // The row commit inside CommitEdit raises RowEditEnding again, so the handler is
                // unhooked while it runs and rehooked afterwards to prevent recursion.
                dataGrid.RowEditEnding -= ReinforcementDataGrid_RowEditEnding;

                dataGrid.CommitEdit();
                ReinforcementChanged?.Invoke(this, EventArgs.Empty);

                dataGrid.RowEditEnding += ReinforcementDataGrid_RowEditEnding;
                ResetBinding();
            }
        }

        private void DataGrid_PreparingCellForEdit(object sender, DataGridPreparingCellForEditEventArgs e)
        {
            if (e.Column is DataGridTemplateColumn templateColumn)
            {
                if (CColumn == templateColumn)
                {
                    ContentPresenter contentPresenter = e.Column.GetCellContent(e.Row) as ContentPresenter;
                    // Looks up the template's text box by name, then focuses it and selects its
                    // text so typing overwrites the value.
                    TextBox textBox = contentPresenter?.ContentTemplate.FindName("cTextBox", contentPresenter) as TextBox;
                    textBox?.Focus();
                    textBox?.SelectAll();
                }
            }
        }

        private void DataGrid_KeyDown(object sender, KeyEventArgs e)
        {
            if (sender is DataGrid dataGrid)
            {
                // Digits, letters and minus keys on a c cell begin an edit, and the key event goes
                // to BeginEdit so the edit starts from that keystroke.
                if ((e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || (e.Key >= Key.A && e.Key <= Key.Z) || e.Key == Key.OemMinus || e.Key == Key.Subtract)
                {
                    if (e.OriginalSource is DataGridCell cell)
                    {
                        if (CColumn == cell.Column)
                        {
                            dataGrid.BeginEdit(e);
                        }
                    }
                }
            }
        }

        private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // The headers are set when the control loads, taking the display unit current at that
            // moment.
            CColumn.Header = cHeader;
            SizeColumn.Header = SizeHeader;
        }

        #endregion
    }
}
