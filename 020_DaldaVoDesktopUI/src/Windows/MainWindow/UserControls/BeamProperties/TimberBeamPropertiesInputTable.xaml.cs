/*
 * A WPF user control shows one timber member's section and material in a single-row data grid,
 * backed by a row view model that writes accepted edits into a TimberColumnProperties object. The
 * control builds that row from its Beam property and rebinds the grid when it is constructed and
 * whenever Update is called. The row view model checks section names against the timber sections
 * of the current design code, and offers the timber grades grouped by category. The advanced
 * button clones the shared model from StateService and opens a column design window on the clone,
 * replacing the shared model only when the dialog returns true.
 */
using DaldaVo.DesktopUI.Extensions;
using DaldaVo.DesktopUI.Services;
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Models.Materials.Timber;
using DaldaVo.Library.Services;
using BelveZa.Timber.Library.Models.TimberSection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DaldaVo.DesktopUI.Windows.MainWindow.UserControls.BeamProperties
{
    /// <summary>
    /// Interaction logic for TimberBeamPropertiesInputTable.xaml
    /// </summary>
    public partial class TimberBeamPropertiesInputTable : UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        private readonly StateService _stateService = StateService.GetInstance();
        /// <summary>
        /// The row's model; Update rebuilds the row from whatever object Beam holds at that moment,
        /// and the row's edits are written into it.
        /// </summary>
        internal TimberColumnProperties Beam { get; set; } = new TimberColumnProperties();
        internal List<TimberBeamPropertyViewModel> TimberBeams { get; set; } = [];

        public TimberBeamPropertiesInputTable()
        {
            InitializeComponent();
            SetTimberBeams();
            ResetBinding();
        }

        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

        public void Update()
        {
            SetTimberBeams();
            ResetBinding();
        }

        /// <summary>
        /// Clearing ItemsSource first makes the grid drop its current rows and read the list again,
        /// even if it is handed the same list instance.
        /// </summary>
        private void ResetBinding()
        {
            DataGridTimberBeams.ItemsSource = null;
            DataGridTimberBeams.ItemsSource = TimberBeams;
        }
        /// <summary>
        /// The grid always holds exactly one row wrapping Beam; a new list is created so the list
        /// the grid was bound to is not changed under it.
        /// </summary>
        private void SetTimberBeams()
        {
            TimberBeams = [];
            TimberBeamPropertyViewModel model = new(Beam);
            TimberBeams.Add(model);
        }
        private void AdvancedButton_Click(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource is Button button)
            {
                // The grid's new-item placeholder row has a DataContext whose text is this marker,
                // so clicks on that row are ignored.
                if (button.DataContext.ToString() == "{DataGrid.NewItemPlaceholder}")
                {
                    return;
                }

                if (button.DataContext is TimberBeamPropertyViewModel timberMemberPropertyViewModel)
                {
                    // Commits the pending row edit so typed values reach the model before the
                    // shared state is cloned.
                    DataGridTimberBeams.CommitEdit(DataGridEditingUnit.Row, true);
                    Cursor = Cursors.Wait;

                    // The dialog works on a clone, so cancelling it leaves the shared model
                    // unchanged.
                    Library.Models.DaldaVoModel daldaVoModel = (Library.Models.DaldaVoModel)_stateService.Model.Clone();

                    Windows.ColumnDesign.ColumnDesignWindow columnSectionWindow = new(daldaVoModel, Enums.ColumnDesignTabOptions.SectionTab)
                    {
                        Owner = Window.GetWindow(this)
                    };

                    // ShowDialog returns a nullable bool; GetValueOrDefault turns null into false,
                    // so only an explicit true replaces the shared model.
                    if (columnSectionWindow.ShowDialog().GetValueOrDefault())
                    {
                        _stateService.Model = columnSectionWindow.Model;
                    }

                    Cursor = Cursors.Arrow;
                }
            }
        }

        private void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        private void DataGridTimberBeams_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (sender is DataGrid dataGrid)
            {
                // temporarily disable this event handler since call dataGrid.CommitEdit() will trigger this event again
                dataGrid.RowEditEnding -= DataGridTimberBeams_RowEditEnding;
                dataGrid.CommitEdit();
                dataGrid.RowEditEnding += DataGridTimberBeams_RowEditEnding;

                // Redraws the rows so each cell shows what the view model actually kept, for
                // example the old section after a rejected name.
                dataGrid.Items.Refresh();
            }
        }

    }

    internal class TimberBeamPropertyViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        private string? _section;
        private TimberMaterialViewModel? _material;

        /// <summary>
        /// Wraps a fresh TimberColumnProperties.
        /// </summary>
        public TimberBeamPropertyViewModel() : this(new TimberColumnProperties()) { }

        private readonly TimberService _timberService = TimberService.GetInstance();
        private readonly StateService _stateService = StateService.GetInstance();
        /// <summary>
        /// This initial value is replaced by the model passed to the constructor.
        /// </summary>
        private readonly TimberColumnProperties _model = new();

        public TimberBeamPropertyViewModel(TimberColumnProperties model)
        {
            _model = model;
            // IsEdited starts true here, and nothing in this class sets it back to false.
            IsEdited = true;
            LoadFromModel();
            // On a unit change the fields are reloaded from the model, which raises change notices
            // for both columns.
            UnitService.XAxesConverter.OnUnitsChanged += Unit_OnUnitsChanged;
            UnitService.DistributedForceConverter.OnUnitsChanged += Unit_OnUnitsChanged;
        }

        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

        public string? Section
        {
            get { return _section; }
            set
            {
                // Null or invalid names are not stored, yet the change notice still fires so the
                // binding reads the getter again and the cell reverts; typing an unknown name
                // leaves the previous section in place.
                if (value != null && _timberService.IsValidTimberSection(value, _stateService.Model.DesignSettings.DesignCode.GetTimberDesignCode()))
                {
                    _section = value!;
                    _model.SectionName = value!;
                    IsEdited = true;
                }
                OnPropertyChanged();
            }
        }

        public TimberMaterialViewModel? Material
        {
            get { return _material; }
            set
            {
                // Unlike Section, the wrapper is always stored, even when it is null; the model is
                // only updated when a grade is present.
                _material = value;

                if (value != null && value.Base != null)
                {
                    _model.TimberGrade = value.Base;
                    IsEdited = true;
                }
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Computed again on every read, so the list follows the design code currently set in the
        /// shared model.
        /// </summary>
        public List<string> SectionOptions => [.. _timberService.GetStandardSections(_stateService.Model.DesignSettings.DesignCode.GetTimberDesignCode()).Select(item => item.Name)];
        public List<TimberMaterialViewModel> MaterialListOptions => [.. StandardTimberGrade.GetAll().Select(x => new TimberMaterialViewModel(x.Name, x.Type.ToString(), x))];
        public System.Windows.Data.ListCollectionView MaterialOptions
        {
            get
            {
                // Groups the options by each wrapper's Category text; a new view and new wrappers
                // are made on each read.
                System.Windows.Data.ListCollectionView view = new(MaterialListOptions);
                view.GroupDescriptions.Add(new System.Windows.Data.PropertyGroupDescription("Category"));
                return view;
            }
        }
        internal bool IsEdited
        {
            get; private set;
        }

        /// <summary>
        /// Writes the backing fields directly, skipping the setters, so no section check runs and
        /// the model is not written to.
        /// </summary>
        internal void LoadFromModel()
        {
            _section = _model.SectionName;
            _material = new(_model.TimberGrade);
            OnPropertyChanged(nameof(Section));
            OnPropertyChanged(nameof(Material));
        }

        private void Unit_OnUnitsChanged(object? sender, EventArgs e)
        {
            LoadFromModel();
        }

        private void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }

    public class TimberMaterialViewModel
    {
        public TimberMaterialViewModel(string name, string category, TimberGrade @base)
        {
            Name = name;
            Category = category;
            Base = @base;
        }
        public TimberMaterialViewModel(TimberGrade timberGrade)
        {
            Name = timberGrade.Name;
            // A standard grade is grouped under its Type text; any other grade is grouped as
            // "Custom".
            Category = timberGrade is StandardTimberGrade standardTimberGrade ? standardTimberGrade.Type.ToString() : "Custom";
            Base = timberGrade;
        }

        public string Name { get; set; }
        public string Category { get; set; }
        public TimberGrade Base { get; set; }

        /// <summary>
        /// The options are new wrappers on each read, so the grid's combo box finds the row's
        /// material among them by its grade.
        /// </summary>
        public override bool Equals(object? obj) => obj is TimberMaterialViewModel other && other.Base == Base;

        /// <summary>
        /// Hashes by the grade so that wrappers which are equal under Equals also share a hash
        /// code.
        /// </summary>
        public override int GetHashCode() => Base.GetHashCode();

        /// <summary>
        /// The combo box shows the grade's name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
