/*
 * Hosts the WPF control that lets a user pick a standard timber grade or define a custom material,
 * and returns the result as a TimberMaterial. Custom values live in SI units in _custom, while the
 * bound ValueWithUnit wrappers show them in the current unit service's display units. Edits flow
 * from a wrapper's PropertiesChangedEvent through ReadValues and IsValid into _custom; invalid
 * edits are undone by writing _custom back into the wrappers. The _isUpdating flag keeps
 * programmatic selection and value writes from re-entering these handlers. Unit-converter events
 * are attached only while the control is loaded.
 */
using BelveZa.Library.Extensions;
using BelveZa.Library.Services;
using BelveZa.Timber.DesktopUI.Library.Models;
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Models.Material;
using BelveZa.Timber.Library.Services;
using GarveZa.Library;
using GarveZa.Library.Units;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.Material
{
    public partial class TimberMaterialStrengthClassUC : UserControl, INotifyPropertyChanged
    {
        #region Constant
        /// <summary>Non-standard material name for user defined options</summary>
        public const string CustomName = "Custom";
        #endregion

        #region Private fields
        /// <summary>
        /// Supplies the list of standard materials for the grade box and the C24 grade, which is
        /// the initial selection and the fallback in GetTimberMaterial.
        /// </summary>
        private readonly TimberMaterialServices _timberServices = new();
        private IUnitService _unitService;
        /// <summary>
        /// Holds the custom material in SI units; it is replaced only by a clone or by a freshly
        /// read input that passed IsValid. Because its members are doubles and an enum, the
        /// MemberwiseClone copies used at the public boundary share no state with callers.
        /// </summary>
        private CustomTimberMaterialInput _custom = new();
        /// <summary>
        /// Set while selections or values are changed by code, so the selection and value handlers
        /// return early instead of reacting to those changes.
        /// </summary>
        private bool _isUpdating;
        private bool _showAxialStrengths = true;
        #endregion

        #region Constructor
        /// <summary>
        /// The order of steps matters here. The unit service must exist before CreateValues uses
        /// its converters. The value wrappers must exist before InitializeComponent wires up the
        /// XAML. The combo boxes only exist after InitializeComponent, so their item sources are
        /// assigned afterwards.
        /// </summary>
        public TimberMaterialStrengthClassUC()
        {
            _unitService = BelveZa.Library.Services.UnitService.Default;
            CreateValues();
            InitializeComponent();

            TimberGradeBox.ItemsSource = CreateTimberGradeOptionsView();
            TypeComboBox.ItemsSource = TypeOptions;

            Loaded += TimberMaterialStrengthClassUC_Loaded;
            Unloaded += TimberMaterialStrengthClassUC_Unloaded;

            // Select sets _isUpdating, so this initial selection raises no SelectionChanged.
            SelectStandard(_timberServices.C24.Name);
        }
        #endregion

        #region Events
        /// <summary>
        /// Raised after a user changes the grade, changes the type, or makes a valid value edit
        /// while Custom is selected; programmatic Select calls do not raise it.
        /// </summary>
        public event EventHandler<EventArgs>? SelectionChanged;

        public event PropertyChangedEventHandler? PropertyChanged;
        #endregion

        #region Properties
        /// <summary>
        /// Rebuilt by CreateTimberGradeOptionsView with one entry per standard material, followed
        /// by a single Custom entry.
        /// </summary>
        public List<TimberMaterialOption> TimberGradeOptions { get; } = [];

        public List<TimberTypeOption> TypeOptions { get; } =
        [
            new TimberTypeOption(MaterialType.SolidTimber),
            new TimberTypeOption(MaterialType.GluedLaminatedTimber),
            new TimberTypeOption(MaterialType.LVL),
        ];

        /// <summary>
        /// Reads the converter's current display unit. StressConverter_OnUnitsChanged re-notifies
        /// it while the control is loaded.
        /// </summary>
        public string StressUnit => _unitService.StressConverter.DisplayUnit;

        public string DensityUnit => _unitService.DensityConverter.DisplayUnit;

        /// <summary>Filters out tensile and compressive axial strengths (f<sub>t,0,k</sub> and f<sub>c,0,k</sub>).</summary>
        public bool ShowAxialStrengths
        {
            get => _showAxialStrengths;
            set
            {
                // No PropertyChanged is raised here. The flag instead changes which boxes are
                // visible and whether ToTimberMaterial receives axial strengths.
                _showAxialStrengths = value;
                UpdateVisibility();
            }
        }

        /// <summary>
        /// Null when nothing is selected or when the selected item is not a TimberMaterialOption.
        /// </summary>
        public TimberMaterialOption? SelectedOption => TimberGradeBox.SelectedItem as TimberMaterialOption;

        /// <summary>
        /// False when nothing is selected, so the standard path is taken in that case.
        /// </summary>
        public bool IsCustom => SelectedOption?.IsCustom ?? false;

        /// <summary>
        /// If not <see cref="IsCustom"/>, the selected <see cref="TimberMaterialOption.Name"/>,
        /// you can pass it into <see cref="SelectStandard(string)"/>
        /// if you want to reselect by name after <see cref="TimberGradeOptions"/> has been refreshed.
        /// </summary>
        public string? SelectedStandardName => IsCustom ? null : SelectedOption?.Name;

        #region Unit values

        #region Stress
        /// <summary>
        /// Stress wrappers also carry the moduli E0, E0k, G0 and G0k. All of these objects are
        /// replaced by CreateValues, so bindings only see new instances after a PropertyChanged
        /// notification.
        /// </summary>
        public ValueWithUnit<Stress> fmk { get; private set; }
        public ValueWithUnit<Stress> fmkEdge { get; private set; }
        public ValueWithUnit<Stress> fmkFlat { get; private set; }
        public ValueWithUnit<Stress> ft0k { get; private set; }
        public ValueWithUnit<Stress> fc0k { get; private set; }
        public ValueWithUnit<Stress> fvk { get; private set; }
        public ValueWithUnit<Stress> fvkEdge { get; private set; }
        public ValueWithUnit<Stress> fvkFlat { get; private set; }
        public ValueWithUnit<Stress> E0 { get; private set; }
        public ValueWithUnit<Stress> E0k { get; private set; }
        public ValueWithUnit<Stress> G0 { get; private set; }
        public ValueWithUnit<Stress> G0k { get; private set; }
        public ValueWithUnit<Density> rho_Mean { get; private set; }
        public ValueWithUnit<Density> rho_k { get; private set; }
        #endregion
        #endregion
        #endregion

        #region Public methods

        /// <summary>Not actually (mark) nullable.</summary>
        public TimberMaterial? GetTimberMaterial()
        {
            // Passing ShowAxialStrengths means hidden tensile and compressive strengths become NaN
            // in the result rather than the values kept in _custom.
            if (IsCustom)
                return _custom.ToTimberMaterial(ShowAxialStrengths);

            // Because IsCustom is already false here, SelectedStandardName is null only when
            // nothing is selected; C24 is returned in that case.
            return _timberServices.GetTimberMaterial(SelectedStandardName ?? _timberServices.C24.Name);
        }

        /// <summary>Changes the timber grade selection to existing timber material option.</summary>
        /// <exception cref="ArgumentException"/>
        public void SelectStandard(string name)
        {
            // The match ignores case and skips the custom entry, so SelectStandard("custom")
            // throws instead of selecting Custom.
            var option = TimberGradeOptions.FirstOrDefault(x => !x.IsCustom && string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));

            if (option == null)
                throw new ArgumentException($"'{name}' is not a standard timber grade", nameof(name));
            Select(option);
        }

        /// <summary>Changes the timber grade selection to the user timber material option and overrides custom input with provided one.</summary>
        public void SelectCustom(CustomTimberMaterialInput input)
        {
            // Cloning means later changes to the caller's object do not reach the control.
            // WriteValues updates the existing wrappers under _isUpdating, so no read-back occurs,
            // and RefreshValueBindings then notifies the bindings.
            _custom = input.Clone();
            WriteValues();
            RefreshValueBindings();

            // CreateTimberGradeOptionsView always appends a custom entry, so First finds one.
            Select(TimberGradeOptions.First(x => x.IsCustom));
        }

        public CustomTimberMaterialInput GetCustomInput() => _custom.Clone();

        /// <summary>
        /// Changes input and display units for each property-valued field in this control,
        /// and unsubscribes from the previous <see cref="IUnitService"/> events.
        /// </summary>
        public void SetUnitService(IUnitService unitService)
        {
            // The comparison is by reference, so passing the current service does nothing.
            if (unitService == _unitService) return;

            // The handlers are detached from the old converters before the field changes;
            // afterwards they could no longer be reached.
            UnsubscribeUnitEvents();
            _unitService = unitService;

            // Builds new wrappers from the SI values in _custom with the new converters, so the
            // stored magnitudes are kept and only their display changes.
            CreateValues();

            // Matches the Loaded/Unloaded pairing, so an unloaded control holds no handlers on the
            // new service.
            if (IsLoaded)
                SubscribeUnitEvents();

            // An empty property name tells WPF bindings that every property changed, which covers
            // the new wrappers and both unit strings.
            OnPropertyChanged(string.Empty);
        }
        #endregion

        #region Private methods
        /// <summary>selects a <see cref="TimberMaterialOption"/> and display some UI entries.</summary>
        private void Select(TimberMaterialOption option)
        {
            _isUpdating = true;
            TimberGradeBox.SelectedItem = option;
            // The type box follows _custom.Type even when a standard grade is selected.
            TypeComboBox.SelectedItem = TypeOptions.FirstOrDefault(x => x.Type == _custom.Type);

            _isUpdating = false;

            UpdateVisibility();
        }

        private ListCollectionView CreateTimberGradeOptionsView()
        {
            TimberGradeOptions.Clear();

            // The category is the material type's description, so standard grades are grouped by
            // type.
            TimberGradeOptions.AddRange(_timberServices.All.Select(x => new TimberMaterialOption(x.Name, x.Type.DescriptionString(), x)));
            // Uses "Custom" as both name and category, which places it in a group of its own. Its
            // null material is what makes IsCustom true.
            TimberGradeOptions.Add(new TimberMaterialOption(CustomName, CustomName, null));

            var cv = new ListCollectionView(TimberGradeOptions);
            // Grouping the view by Category produces the grouped headings in the grade box.
            cv.GroupDescriptions.Add(new PropertyGroupDescription(nameof(TimberMaterialOption.Category)));

            return cv;
        }

        #region Values
        /// <summary>Initializes the value properties from <see cref="_custom"/>.</summary>
        [MemberNotNull(
            nameof(fmk),
            nameof(fmkEdge),
            nameof(fmkFlat),
            nameof(ft0k),
            nameof(fc0k),
            nameof(fvk),
            nameof(fvkEdge),
            nameof(fvkFlat),
            nameof(E0),
            nameof(E0k),
            nameof(G0),
            nameof(G0k),
            nameof(rho_Mean),
            nameof(rho_k))]
        private void CreateValues()
        {
            // On the constructor's first call the wrappers are still null. GetValues then yields
            // nulls that match neither type pattern, so nothing is detached.
            UnsubscribeValueEvents();

            fmk = _unitService.StressConverter.CreateValueWithUnit(_custom.fmk);
            fmkEdge = _unitService.StressConverter.CreateValueWithUnit(_custom.fmkEdge);
            fmkFlat = _unitService.StressConverter.CreateValueWithUnit(_custom.fmkFlat);
            ft0k = _unitService.StressConverter.CreateValueWithUnit(_custom.ft0k);
            fc0k = _unitService.StressConverter.CreateValueWithUnit(_custom.fc0k);
            fvk = _unitService.StressConverter.CreateValueWithUnit(_custom.fvk);
            fvkEdge = _unitService.StressConverter.CreateValueWithUnit(_custom.fvkEdge);
            fvkFlat = _unitService.StressConverter.CreateValueWithUnit(_custom.fvkFlat);
            E0 = _unitService.StressConverter.CreateValueWithUnit(_custom.E0);
            E0k = _unitService.StressConverter.CreateValueWithUnit(_custom.E0k);
            G0 = _unitService.StressConverter.CreateValueWithUnit(_custom.G0);
            G0k = _unitService.StressConverter.CreateValueWithUnit(_custom.G0k);
            rho_Mean = _unitService.DensityConverter.CreateValueWithUnit(_custom.rho_Mean);
            rho_k = _unitService.DensityConverter.CreateValueWithUnit(_custom.rho_k);

            SubscribeValueEvents();
        }

        /// <summary>
        /// Typed as object because the list mixes ValueWithUnit of Stress and of Density, which
        /// share no generic type here.
        /// </summary>
        private IEnumerable<object> GetValues() =>
        [
            fmk,
            fmkEdge,
            fmkFlat,
            ft0k,
            fc0k,
            fvk,
            fvkEdge,
            fvkFlat,
            E0,
            E0k,
            G0,
            G0k,
            rho_Mean,
            rho_k,
        ];

        private void SubscribeValueEvents()
        {
            foreach (object v in GetValues())
            {
                if (v is ValueWithUnit<Stress> stressValue)
                    stressValue.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                else if (v is ValueWithUnit<Density> densityValue)
                    densityValue.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            }
        }

        private void UnsubscribeValueEvents()
        {
            foreach (object v in GetValues())
            {
                if (v is ValueWithUnit<Stress> stressValue)
                    stressValue.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                else if (v is ValueWithUnit<Density> densityValue)
                    densityValue.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
            }
        }
        #endregion

        private void SubscribeUnitEvents()
        {
            // Detaching first keeps a repeated Loaded from attaching the same handlers twice;
            // removing a handler that is not attached has no effect.
            UnsubscribeUnitEvents();
            _unitService.StressConverter.OnUnitsChanged += StressConverter_OnUnitsChanged;
            _unitService.DensityConverter.OnUnitsChanged += DensityConverter_OnUnitsChanged;
        }

        private void UnsubscribeUnitEvents()
        {
            _unitService.StressConverter.OnUnitsChanged -= StressConverter_OnUnitsChanged;
            _unitService.DensityConverter.OnUnitsChanged -= DensityConverter_OnUnitsChanged;
        }

        /// <summary>Write value box text entries into a <see cref="CustomTimberMaterialInput"/> and return it.</summary>
        private CustomTimberMaterialInput ReadValues()
        {
            // Type is copied from _custom because it is edited through TypeComboBox, not through a
            // value box. Every box is read back as an SI value.
            var customInput = new CustomTimberMaterialInput()
            {
                Type = _custom.Type,
                fmk = fmk.GetSIValue(),
                fmkEdge = fmkEdge.GetSIValue(),
                fmkFlat = fmkFlat.GetSIValue(),
                ft0k = ft0k.GetSIValue(),
                fc0k = fc0k.GetSIValue(),
                fvk = fvk.GetSIValue(),
                fvkEdge = fvkEdge.GetSIValue(),
                fvkFlat = fvkFlat.GetSIValue(),
                E0 = E0.GetSIValue(),
                E0k = E0k.GetSIValue(),
                G0 = G0.GetSIValue(),
                G0k = G0k.GetSIValue(),
                rho_Mean = rho_Mean.GetSIValue(),
                rho_k = rho_k.GetSIValue(),
            };

            return customInput;
        }

        /// <summary>Display value entries using the <see cref="_custom"/>.</summary>
        private void WriteValues()
        {
            // Suppresses Value_PropertiesChangedEvent for each SetSIValue, which would otherwise
            // read and validate a half-written set of values.
            _isUpdating = true;

            fmk.SetSIValue(_custom.fmk);
            fmkEdge.SetSIValue(_custom.fmkEdge);
            fmkFlat.SetSIValue(_custom.fmkFlat);
            ft0k.SetSIValue(_custom.ft0k);
            fc0k.SetSIValue(_custom.fc0k);
            fvk.SetSIValue(_custom.fvk);
            fvkEdge.SetSIValue(_custom.fvkEdge);
            fvkFlat.SetSIValue(_custom.fvkFlat);
            E0.SetSIValue(_custom.E0);
            E0k.SetSIValue(_custom.E0k);
            G0.SetSIValue(_custom.G0);
            G0k.SetSIValue(_custom.G0k);
            rho_Mean.SetSIValue(_custom.rho_Mean);
            rho_k.SetSIValue(_custom.rho_k);

            _isUpdating = false;
        }

        private void RefreshValueBindings()
        {
            OnPropertyChanged(nameof(fmk));
            OnPropertyChanged(nameof(fmkEdge));
            OnPropertyChanged(nameof(fmkFlat));
            OnPropertyChanged(nameof(ft0k));
            OnPropertyChanged(nameof(fc0k));
            OnPropertyChanged(nameof(fvk));
            OnPropertyChanged(nameof(fvkEdge));
            OnPropertyChanged(nameof(fvkFlat));
            OnPropertyChanged(nameof(E0));
            OnPropertyChanged(nameof(E0k));
            OnPropertyChanged(nameof(G0));
            OnPropertyChanged(nameof(G0k));
            OnPropertyChanged(nameof(rho_Mean));
            OnPropertyChanged(nameof(rho_k));
        }

        private void UpdateVisibility()
        {
            // Guards calls made before InitializeComponent has created the named elements.
            if (CustomGrid == null)
                return;

            CustomGrid.Visibility = IsCustom ? Visibility.Visible : Visibility.Collapsed;

            var type = _custom.Type;
            bool isLvl = type == MaterialType.LVL;

            // Stress display differs between other types (fmk) and LVL (fmkEdge and fmkFlat)
            SetVisibility(!isLvl, fmkLabel, fmkBox, fvkLabel, fvkBox);
            SetVisibility(isLvl, fmkEdgeLabel, fmkEdgeBox, fmkFlatLabel, fmkFlatBox, fvkEdgeLabel, fvkEdgeBox, fvkFlatLabel, fvkFlatBox);
            SetVisibility(ShowAxialStrengths, ft0kLabel, ft0kBox, fc0kLabel, fc0kBox);
            // The G0k box is shown only for types where TimberMaterial.UsesDeclaredG0k is true,
            // matching when ToTimberMaterial uses G0k.
            SetVisibility(TimberMaterial.UsesDeclaredG0k(_custom.Type), G0kLabel, G0kBox);
        }

        private static void SetVisibility(bool isVisible, params UIElement[] elements)
        {
            foreach (var el in elements)
                el.Visibility = isVisible ? Visibility.Visible : Visibility.Collapsed;
        }
        #endregion

        #region Events
        private void OnPropertyChanged([CallerMemberName] string? propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        private void TimberGradeBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignores selections made by Select and the transient null selection.
            if (_isUpdating || SelectedOption == null)
                return;

            UpdateVisibility();
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        private void TypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reselecting the current type is ignored, so a type's G0k default does not overwrite
            // a G0k the user has entered.
            if (_isUpdating
                || TypeComboBox.SelectedItem is not TimberTypeOption option
                || option.Type == _custom.Type)
                return;

            _custom.Type = option.Type;

            // Switching to a declared-G0k type resets G0k to that type's default; for example, LVL
            // gives 400e6 Pa. Other types leave G0k as it is, just hidden. SelectionChanged is
            // raised even when a standard grade is selected.
            if (TimberMaterial.UsesDeclaredG0k(option.Type))
            {
                _custom.G0k = CustomTimberMaterialInput.GetDefaultG0k(option.Type);
                WriteValues();
                RefreshValueBindings();
            }

            UpdateVisibility();
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        private void Value_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            if (_isUpdating) return;

            // IsValid checks all fourteen values, including ones hidden for the current type. A
            // zero, negative or non-finite entry in any box rejects the whole edit.
            var newCustom = ReadValues();
            if (!newCustom.IsValid())
            {
                // Restores the last valid values without triggering this handler again. The
                // binding refresh is queued on the dispatcher, so it runs after the current event
                // handling finishes.
                WriteValues();
                Dispatcher.BeginInvoke(RefreshValueBindings);
                return;
            }

            _custom = newCustom;

            // Edits are kept in _custom even while a standard grade is selected, but they are only
            // reported when Custom is the active choice.
            if (IsCustom)
                SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Units may have changed while the control was unloaded and unsubscribed, so both unit
        /// strings are re-notified after reattaching.
        /// </summary>
        private void TimberMaterialStrengthClassUC_Loaded(object sender, RoutedEventArgs e)
        {
            SubscribeUnitEvents();
            OnPropertyChanged(nameof(StressUnit));
            OnPropertyChanged(nameof(DensityUnit));
        }

        private void TimberMaterialStrengthClassUC_Unloaded(object sender, RoutedEventArgs e) => UnsubscribeUnitEvents();

        private void StressConverter_OnUnitsChanged(object? sender, EventArgs e) => OnPropertyChanged(nameof(StressUnit));
        private void DensityConverter_OnUnitsChanged(object? sender, EventArgs e) => OnPropertyChanged(nameof(DensityUnit));
        #endregion
    }

    /// <summary>
    /// Grade box entry. A null Material marks the user-defined option, and Category drives grouping
    /// in the grade view.
    /// </summary>
    public class TimberMaterialOption
    {
        #region Constructor
        public TimberMaterialOption(string name, string category, TimberMaterial? material)
        {
            Name = name;
            Category = category;
            Material = material;
        }
        #endregion

        #region Properties
        public string Name { get; }
        public string Category { get; }
        public TimberMaterial? Material { get; }
        public bool IsCustom => Material == null;
        #endregion

        #region ToString
        public override string ToString() => Name;
        #endregion
    }

    /// <summary>
    /// Type box entry whose display name comes from the material type's description string.
    /// </summary>
    public class TimberTypeOption
    {
        public TimberTypeOption(MaterialType type)
        {
            Type = type;
            Name = type.DescriptionString();
        }

        public MaterialType Type { get; }
        public string Name { get; }

        public override string ToString() => Name;
    }
}
