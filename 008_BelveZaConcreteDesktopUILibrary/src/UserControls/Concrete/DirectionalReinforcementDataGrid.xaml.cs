/*
 * Shows directional reinforcement rows in a data grid bound to a collection supplied by the
 * caller. Each deletion or committed row edit is reported through ReinforcementChanged, and
 * afterwards the grid's ItemsSource is cleared and reassigned so the rows redraw from the
 * collection. Typing on the c column starts an edit, and the c text box then gets focus with its
 * text selected.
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
    /// Interaction logic for DirectionalReinforcementDataGrid.xaml
    /// </summary>
    public partial class DirectionalReinforcementDataGrid : UserControl, INotifyPropertyChanged
    {
        #region Fields

        #endregion

        #region Constructor

        public DirectionalReinforcementDataGrid()
        {
            InitializeComponent();
        }
        #endregion

        #region Properties

        /// <summary>
        /// SetReinforcementList replaces this collection as a whole, so deletions remove items from
        /// the caller's own collection.
        /// </summary>
        public ICollection<DirectionalReinforcementViewModel> ReinforcementList { get; private set; } = new List<DirectionalReinforcementViewModel>();

        #endregion

        #region Events

        /// <summary>
        /// Raised after a row is deleted or a row edit commits, and before the grid is rebound.
        /// </summary>
        internal event EventHandler<EventArgs> ReinforcementChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Built from the current display unit on every read, e.g. a display unit "mm" gives "Size
        /// [mm]".
        /// </summary>
        public string SizeHeader => "Size [" + UnitService.GeometryConverter.DisplayUnit + "]";
        public string cHeader => "c [" + UnitService.GeometryConverter.DisplayUnit + "]";

        #endregion

        #region Internal methods

        internal void SetReinforcementList(ICollection<DirectionalReinforcementViewModel> reinforcementList)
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
            // Setting ItemsSource to null first forces the grid to regenerate its rows, because
            // assigning the same collection again would not, and a plain list sends no change
            // notifications.
            TheDataGrid.ItemsSource = null;
            TheDataGrid.ItemsSource = ReinforcementList;
        }

        private void DeleteButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (sender is Button button && button.DataContext is DirectionalReinforcementViewModel gridItem)
            {
                // Any pending cell edit is committed before the row's item leaves the list.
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
                // CommitEdit commits the row and would raise RowEditEnding again, so the handler
                // is detached to avoid re-entering itself and is reattached afterwards.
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
                    // The template's text box is found by its name so it can take focus with all
                    // its text selected, and the typed value then replaces the old one.
                    ContentPresenter contentPresenter = e.Column.GetCellContent(e.Row) as ContentPresenter;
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
                // Only digits, letters and minus keys start an edit, and only on the c column; the
                // key event is passed to BeginEdit so the edit starts from that keystroke.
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
            // The headers are set on load so they show the unit in force when the control appears.
            CColumn.Header = cHeader;
            SizeColumn.Header = SizeHeader;
        }

        #endregion
    }
}
