using System.Collections.ObjectModel;
using System.Windows.Controls;
using DaldaVo.Library.Models;

namespace DaldaVo.DesktopUI.Windows.LoadCombinations.UserControls
{
    /// <summary>
    /// The load cases of the model with their load groups; every committed edit, added or deleted
    /// row raises PropertiesChangedEvent.
    /// </summary>
    public partial class LoadCasesInputTable : UserControl
    {
        private List<LoadGroupViewModel> _loadGroups = [];

        public LoadCasesInputTable()
        {
            InitializeComponent();
        }

        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        internal ObservableCollection<LoadCaseRowViewModel> LoadCases { get; private set; } = [];

        internal void SetLoadCases(DaldaVoModel model)
        {
            LoadCases.CollectionChanged -= LoadCases_CollectionChanged;
            _loadGroups = LoadGroupViewModel.GetLoadGroupViewModels(model.DesignSettings, model.LoadCases);
            LoadCases = new(model.LoadCases.Select(loadCase => new LoadCaseRowViewModel(loadCase, _loadGroups.FirstOrDefault(item => item.LoadGroup == loadCase.LoadGroup))));
            foreach (var row in LoadCases)
                row.Rows = LoadCases;
            LoadCases.CollectionChanged += LoadCases_CollectionChanged;

            LoadGroupColumn.ItemsSource = _loadGroups;
            LoadCasesDataGrid.ItemsSource = LoadCases;
        }

        /// <summary>
        /// The self weight column shows while any material is shown.
        /// </summary>
        internal void SetVisibilitySettings(bool showSteel, bool showTimber, bool showConcrete)
        {
            SelfWeightColumn.Visibility = showSteel || showTimber || showConcrete ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }

        private void LoadCases_CollectionChanged(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // A new row gets the first load group, so it always belongs to one, and the first
            // "Load case N" that no other row holds.
            if (e.NewItems != null)
                foreach (LoadCaseRowViewModel row in e.NewItems)
                {
                    row.LoadGroup ??= _loadGroups.FirstOrDefault();
                    row.Rows = LoadCases;
                    row.Name = Enumerable.Range(1, LoadCases.Count).Select(n => $"Load case {n}").First(name => !row.IsNameTaken(name));
                }

            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
                PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        private void LoadCasesDataGrid_RowEditEnding(object? sender, DataGridRowEditEndingEventArgs e)
        {
            if (e.EditAction != DataGridEditAction.Commit) return;

            // The row is committed first, so the handlers read the edited values.
            LoadCasesDataGrid.RowEditEnding -= LoadCasesDataGrid_RowEditEnding;
            LoadCasesDataGrid.CommitEdit();
            LoadCasesDataGrid.RowEditEnding += LoadCasesDataGrid_RowEditEnding;
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
