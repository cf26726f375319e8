/*
 * A WPF user control that edits a model's design settings: the design code, a rebar-in-compression
 * option, an exposure flag, and dimensionless partial factors for steel, timber and concrete plus
 * cot theta. SetModel must run first, because most members read the stored model and throw when it
 * is missing; it also copies the stored factors into the ValueWithUnit editors exposed for
 * binding. Each editor reports edits through its PropertiesChangedEvent to a handler that writes
 * the SI value into DesignSettings, and puts the stored value back if the write fails. Changing
 * the design code resets the model's defaults, refreshes every editor and raises
 * DesignCodeChangedEvent. UpdateProperties then re-notifies all bound members at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BelveZa.Timber.DesktopUI.Library.UserControls.Equations.Tooltips;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.Enums;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace DaldaVo.DesktopUI.UserControls
{
    /// <summary>
    /// Interaction logic for DesignSettingsUC.xaml
    /// </summary>
    public partial class DesignSettingsUC : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Raised by OnPropertyChanged so that bindings re-read a property; UpdateProperties raises
        /// it for every bound member in one pass.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The model whose DesignSettings every editor and property mirrors. It stays null until
        /// SetModel runs, and until then the DesignCode and UseRebarsInCompression accessors,
        /// UpdateGammaValuesFromModel and every factor handler throw.
        /// </summary>
        private DaldaVoModel _model = null;

        /// <summary>
        /// Raised only by the UseRebarsInCompression setter; factor edits write to the model
        /// without raising it.
        /// </summary>
        public event EventHandler<EventArgs> SettingChangedEvent;

        /// <summary>
        /// Raised at the end of the DesignCode setter, after the model defaults are reset and the
        /// editors refreshed, so listeners already see the new factors.
        /// </summary>
        public event EventHandler<EventArgs> DesignCodeChangedEvent;

        /// <summary>
        /// Each factor editor is created once, is dimensionless (Number.Decimals) and holds 1 until
        /// SetModel copies the stored value in. The instances are never replaced, so the ".Value"
        /// bindings stay attached and only the values change, through SetSIValue.
        /// </summary>
        public GarveZa.Library.ValueWithUnit<Number> GammaM0 { get; } = new UnitConverter<Number>() { SelectedUnit = new UnitSettings<Number>() { DefaultUnit = Number.Decimals } }.CreateValueWithUnit(1);

        /// <summary>
        /// Stored in DesignSettings.SteelGammaM1; like every editor below, this one instance is
        /// kept for the control's lifetime.
        /// </summary>
        public GarveZa.Library.ValueWithUnit<Number> GammaM1 { get; } = new UnitConverter<Number>() { SelectedUnit = new UnitSettings<Number>() { DefaultUnit = Number.Decimals } }.CreateValueWithUnit(1);

        public GarveZa.Library.ValueWithUnit<Number> GammaMFi { get; } = new UnitConverter<Number>() { SelectedUnit = new UnitSettings<Number>() { DefaultUnit = Number.Decimals } }.CreateValueWithUnit(1);

        public GarveZa.Library.ValueWithUnit<Number> GammaMGlued { get; } = new UnitConverter<Number>() { SelectedUnit = new UnitSettings<Number>() { DefaultUnit = Number.Decimals } }.CreateValueWithUnit(1);

        public GarveZa.Library.ValueWithUnit<Number> GammaMSolid { get; } = new UnitConverter<Number>() { SelectedUnit = new UnitSettings<Number>() { DefaultUnit = Number.Decimals } }.CreateValueWithUnit(1);

        public GarveZa.Library.ValueWithUnit<Number> GammaMLVL { get; } = new UnitConverter<Number>() { SelectedUnit = new UnitSettings<Number>() { DefaultUnit = Number.Decimals } }.CreateValueWithUnit(1);


        /// <summary>
        /// Stored in TimberGammaMFireALS, separate from GammaMFi, which holds the steel value
        /// SteelGammaMFireALS.
        /// </summary>
        public GarveZa.Library.ValueWithUnit<Number> TimberGammaMFi { get; } =new UnitConverter<Number>() { SelectedUnit = new UnitSettings<Number>() { DefaultUnit = Number.Decimals } }.CreateValueWithUnit(1);


        public GarveZa.Library.ValueWithUnit<Number> GammaC { get; } = new UnitConverter<Number>() { SelectedUnit = new UnitSettings<Number>() { DefaultUnit = Number.Decimals } }.CreateValueWithUnit(1);
        
        public GarveZa.Library.ValueWithUnit<Number> GammaCE { get; } = new UnitConverter<Number>() { SelectedUnit = new UnitSettings<Number>() { DefaultUnit = Number.Decimals } }.CreateValueWithUnit(1);

        public GarveZa.Library.ValueWithUnit<Number> GammaCTension { get; } = new UnitConverter<Number>() { SelectedUnit = new UnitSettings<Number>() { DefaultUnit = Number.Decimals } }.CreateValueWithUnit(1);
        
        public GarveZa.Library.ValueWithUnit<Number> GammaS { get; } = new UnitConverter<Number>() { SelectedUnit = new UnitSettings<Number>() { DefaultUnit = Number.Decimals } }.CreateValueWithUnit(1);

        /// <summary>
        /// GammaCALS and GammaCFi store ConcreteGammaCALS and ConcreteGammaCFire, but GammaCFireALS
        /// writes the same text into both, so one field can set the pair.
        /// </summary>
        public GarveZa.Library.ValueWithUnit<Number> GammaCALS { get; } = new UnitConverter<Number>() { SelectedUnit = new UnitSettings<Number>() { DefaultUnit = Number.Decimals } }.CreateValueWithUnit(1);

        public GarveZa.Library.ValueWithUnit<Number> GammaCFi { get; } = new UnitConverter<Number>() { SelectedUnit = new UnitSettings<Number>() { DefaultUnit = Number.Decimals } }.CreateValueWithUnit(1);

        public GarveZa.Library.ValueWithUnit<Number> GammaSFi { get; } = new UnitConverter<Number>() { SelectedUnit = new UnitSettings<Number>() { DefaultUnit = Number.Decimals } }.CreateValueWithUnit(1);

        public GarveZa.Library.ValueWithUnit<Number> GammaCEFi { get; } = new UnitConverter<Number>() { SelectedUnit = new UnitSettings<Number>() { DefaultUnit = Number.Decimals } }.CreateValueWithUnit(1);

        /// <summary>
        /// Dimensionless like the partial factors and stored in DesignSettings.CotTheta.
        /// </summary>
        public GarveZa.Library.ValueWithUnit<Number> CotTheta { get; } = new UnitConverter<Number>() { SelectedUnit = new UnitSettings<Number>() { DefaultUnit = Number.Decimals } }.CreateValueWithUnit(1);

        public DesignSettingsUC()
        {
            InitializeComponent();
            // Lists every value of the enum in declaration order, so a new member appears in the
            // combo box without a change here.
            UseRebarsInCompressionComboBox.ItemsSource = Enum.GetValues(typeof(UseRebarsInCompressionOptions)).Cast<UseRebarsInCompressionOptions>();
            // Only these three codes are offered for selection.
            DesignCodeComboBox.ItemsSource = new List<DesignCode>() { DesignCode.Eurocode, DesignCode.EurocodeDKNA, DesignCode.EurocodeSSNA };
            // The tooltip text is fixed, so it is set once here rather than on each refresh.
            SetToolTip();


            // Subscribed once for the control's lifetime; each handler detaches itself only while
            // it runs. Because the handlers throw while _model is null, editing a factor before
            // SetModel fails.
            GammaM0.PropertiesChangedEvent += GammaM0_PropertiesChangedEvent;
            GammaM1.PropertiesChangedEvent += GammaM1_PropertiesChangedEvent;
            GammaMFi.PropertiesChangedEvent += GammaMFi_PropertiesChangedEvent;
            GammaMGlued.PropertiesChangedEvent += GammaMGlued_PropertiesChangedEvent;
            GammaMSolid.PropertiesChangedEvent += GammaMSolid_PropertiesChangedEvent;
            GammaMLVL.PropertiesChangedEvent += GammaMLVL_PropertiesChangedEvent;

            TimberGammaMFi.PropertiesChangedEvent += TimberGammaMFi_PropertiesChangedEvent;
            CotTheta.PropertiesChangedEvent += CotTheta_PropertiesChangedEvent;
            GammaSFi.PropertiesChangedEvent += GammaSFi_PropertiesChangedEvent;
            GammaCEFi.PropertiesChangedEvent += GammaCEFi_PropertiesChangedEvent;
            GammaCALS.PropertiesChangedEvent += GammaCALS_PropertiesChangedEvent;
            GammaCFi.PropertiesChangedEvent += GammaCFi_PropertiesChangedEvent;
            GammaS.PropertiesChangedEvent += GammaS_PropertiesChangedEvent;
            GammaC.PropertiesChangedEvent += GammaC_PropertiesChangedEvent;
            GammaCE.PropertiesChangedEvent += GammaCE_PropertiesChangedEvent;
            GammaCTension.PropertiesChangedEvent += GammaCTension_PropertiesChangedEvent;
        }

        public DesignCode DesignCode
        {
            // Throws instead of returning a default when no model is set, so SetModel must come
            // first.
            get => _model is null ? throw new Exception($"{nameof(_model)} is null") : _model.DesignSettings.DesignCode;
            set
            {
                // A null code is rejected before the model is touched, which leaves the settings
                // unchanged.
                if (value is null) throw new ArgumentNullException(nameof(DesignCode));
                if (_model is null) throw new Exception($"{nameof(_model)} is null");
                _model.DesignSettings.DesignCode = value;
                // Order matters: the code is stored before SetDesignCodeDefaults runs, the editors
                // then copy the model's factors, and only after that are listeners told.
                _model.DesignSettings.SetDesignCodeDefaults();
                UpdateGammaValuesFromModel();
                DesignCodeChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public string SteelTitle
        {
            // Reads DesignCode, so it throws until SetModel has run; the ?. only covers a null
            // code stored in the settings, which gives "Steel - ".
            get => $"Steel - {DesignCode?.SteelDesignCodeDescription}";
        }
        public string TimberTitle
        {
            get => $"Timber - {DesignCode?.TimberDesignCodeDescription}";
        }
        public bool FullyOrPartiallyExposedToPrecipitationAndSolarRadiation
        {
            // There is no _model check here, so with no model set this fails with a
            // NullReferenceException; its setter raises PropertyChanged but not
            // SettingChangedEvent.
            get => _model.DesignSettings.ExposedToPrecipitationAndSolarRadiation;
            set
            {
                _model.DesignSettings.ExposedToPrecipitationAndSolarRadiation = value;
                OnPropertyChanged(nameof(FullyOrPartiallyExposedToPrecipitationAndSolarRadiation));
            }
        }
        public string ConcreteTitle
        {
            get => $"Concrete - {DesignCode?.ConcreteDesignCodeDescription}";
        }
        /// <summary>
        /// Mirrors GammaCFi's text, and setting it copies the text into both GammaCFi and
        /// GammaCALS. For example, entering "1.2" puts 1.2 in both editors, whose handlers then
        /// store ConcreteGammaCFire and ConcreteGammaCALS if those editors raise
        /// PropertiesChangedEvent.
        /// </summary>
        public string GammaCFireALS { get => GammaCFi.Value!; set { GammaCFi.Value = value; GammaCALS.Value = value; OnPropertyChanged(nameof(GammaCFireALS)); } }
        public UseRebarsInCompressionOptions UseRebarsInCompression
        {
            get => _model is null ? throw new Exception($"{nameof(_model)} is null") : _model.DesignSettings.UseRebarsInCompression;
            set
            {
                // The setter writes straight to the model, then notifies bindings and
                // SettingChangedEvent listeners.
                if (_model is null) throw new Exception($"{nameof(_model)} is null");
                _model.DesignSettings.UseRebarsInCompression = value;
                OnPropertyChanged(nameof(UseRebarsInCompression));
                SettingChangedEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        internal void SetModel(DaldaVoModel Model)
        {
            // Only the reference is stored, so the control then reads and writes this model's
            // DesignSettings directly. A null Model is stored first and then makes
            // UpdateGammaValuesFromModel throw. Neither DesignCodeChangedEvent nor
            // SettingChangedEvent is raised.
            _model = Model;
            UpdateGammaValuesFromModel();
        }
        /// <summary>
        /// Collapsed rather than Hidden, so a hidden material group takes no layout space; for
        /// example, (true, false, true) shows the steel and concrete grids and removes the timber
        /// grid.
        /// </summary>
        internal void SetVisibilitySettings(bool showSteel, bool showTimber, bool showConcrete)
        {
            if (showSteel) SteelGrid.Visibility = Visibility.Visible;
            else SteelGrid.Visibility = Visibility.Collapsed;
            if (showConcrete) ConcreteGrid.Visibility = Visibility.Visible;
            else ConcreteGrid.Visibility = Visibility.Collapsed;
            if (showTimber) TimberGrid.Visibility =Visibility.Visible;
            else TimberGrid.Visibility = Visibility.Collapsed;
        }

        internal void UpdateBinding()
        {
            // Only re-raises PropertyChanged; it does not copy factors from the model into the
            // editors, so after the model's factors change elsewhere, SetModel is the call that
            // refreshes them.
            UpdateProperties();
        }
        private void UpdateGammaValuesFromModel()
        {
            // Fails fast when no model is set.
            if (_model is null) throw new Exception($"{nameof(_model)} is null");
            // Each editor is paired with one DesignSettings member, and the handlers below write
            // back to the same members, so any change to a pairing must be made in both places.
            GammaM0.SetSIValue(_model.DesignSettings.SteelGammaM0);
            GammaM1.SetSIValue(_model.DesignSettings.SteelGammaM1);
            GammaMFi.SetSIValue(_model.DesignSettings.SteelGammaMFireALS);
            GammaMGlued.SetSIValue(_model.DesignSettings.TimberGammaMGlulam);
            GammaMSolid.SetSIValue(_model.DesignSettings.TimberGammaMSolid);
            GammaMLVL.SetSIValue(_model.DesignSettings.TimberGammaMLVL);

            TimberGammaMFi.SetSIValue(_model.DesignSettings.TimberGammaMFireALS);

            GammaCTension.SetSIValue(_model.DesignSettings.ConcreteGammaCTension);
            GammaCE.SetSIValue(_model.DesignSettings.ConcreteGammaCE);
            GammaC.SetSIValue(_model.DesignSettings.ConcreteGammaC);
            GammaS.SetSIValue(_model.DesignSettings.ConcreteGammaS);
            GammaCALS.SetSIValue(_model.DesignSettings.ConcreteGammaCALS);
            GammaCFi.SetSIValue(_model.DesignSettings.ConcreteGammaCFire);
            GammaSFi.SetSIValue(_model.DesignSettings.ConcreteGammaSFireALS);
            GammaCEFi.SetSIValue(_model.DesignSettings.ConcreteGammaCEFireALS);
            CotTheta.SetSIValue(_model.DesignSettings.CotTheta);
            // Bindings are notified only after all editors hold their new values, so titles and
            // factors refresh together.
            UpdateProperties();
        }

        private void SetToolTip()
        {
            // Builds a SimpleToolTip with a reference heading and a body text and shows it on
            // InfoTooltip1.
            InfoTooltip1.ToolTip = new SimpleToolTip("SS/EN 1995-1-1 6.1.7(2)", $"For glued laminated timber and solid timber fully or partially exposed to precipitation and solar radiation, kcr = 0.67 should be used.\nFor other glued laminated timber and solid timber kcr = min(3.0/fvk;1.0) should be used when the effect of cracks is considered.");
        }

        /// <summary>
        /// Raised for each listed member so WPF re-reads it.
        /// FullyOrPartiallyExposedToPrecipitationAndSolarRadiation and GammaCFireALS are in this
        /// list as well.
        /// </summary>
        private void UpdateProperties()
        {
            OnPropertyChanged(nameof(DesignCode));

            OnPropertyChanged(nameof(GammaM0));
            OnPropertyChanged(nameof(GammaM1));
            OnPropertyChanged(nameof(GammaMFi));
            OnPropertyChanged(nameof(GammaMGlued));
            OnPropertyChanged(nameof(GammaMSolid));
            OnPropertyChanged(nameof(GammaMLVL));

            OnPropertyChanged(nameof(TimberGammaMFi));

            // The titles derive from DesignCode and raise nothing on their own, so they must be
            // listed here to change together with the code.
            OnPropertyChanged(nameof(SteelTitle));
            OnPropertyChanged(nameof(TimberTitle));
            OnPropertyChanged(nameof(ConcreteTitle));

            OnPropertyChanged(nameof(GammaC));
            OnPropertyChanged(nameof(GammaCTension));
            OnPropertyChanged(nameof(GammaCE));
            OnPropertyChanged(nameof(GammaS));
            OnPropertyChanged(nameof(GammaCALS));
            OnPropertyChanged(nameof(GammaCFi));
            OnPropertyChanged(nameof(GammaSFi));
            OnPropertyChanged(nameof(GammaCEFi));
            OnPropertyChanged(nameof(CotTheta));
            OnPropertyChanged(nameof(UseRebarsInCompression));
            OnPropertyChanged(nameof(GammaCFireALS));
            OnPropertyChanged(nameof(FullyOrPartiallyExposedToPrecipitationAndSolarRadiation));
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter ends editing by taking focus away from the box.
            if (e.Key == Key.Enter || e.Key == Key.Return)
            {
                if (sender is TextBox textBox)
                {
                    // Clearing both the logical focus in the scope and the keyboard focus makes
                    // the TextBox lose focus; a binding that updates on lost focus, which is the
                    // default for TextBox.Text, then pushes the typed text to its source.
                    FocusManager.SetFocusedElement(FocusManager.GetFocusScope(textBox), null);
                    Keyboard.ClearFocus();
                }
            }
        }
        /// <summary>
        /// CallerMemberName fills in the caller's name when no argument is given; every call in
        /// this control passes nameof explicitly.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Writes the edited value to SteelGammaMFireALS. Every handler below follows this same
        /// pattern for its own editor and setting.
        /// </summary>
        private void GammaMFi_PropertiesChangedEvent(object sender, EventArgs e)
        {
            if (_model is null) throw new Exception($"{nameof(_model)} is null");
            // Detaching first means that any PropertiesChangedEvent raised while the handler runs,
            // such as one from the SetSIValue in the catch, does not re-enter it.
            GammaMFi.PropertiesChangedEvent -= GammaMFi_PropertiesChangedEvent;
            try
            {
                // GetSIValue or the model setter may throw for input it cannot take, and the catch
                // below handles both cases.
                _model.DesignSettings.SteelGammaMFireALS = GammaMFi.GetSIValue();
            }
            catch (Exception)
            {
                // The editor is reset to the value still stored in the model, and the exception is
                // not passed on to the caller.
                GammaMFi.SetSIValue(_model.DesignSettings.SteelGammaMFireALS);
            }
            // Re-attached so that the next edit is handled again.
            GammaMFi.PropertiesChangedEvent += GammaMFi_PropertiesChangedEvent;
        }

        /// <summary>
        /// Same pattern, storing GammaM1 in SteelGammaM1.
        /// </summary>
        private void GammaM1_PropertiesChangedEvent(object sender, EventArgs e)
        {
            if (_model is null) throw new Exception($"{nameof(_model)} is null");
            GammaM1.PropertiesChangedEvent -= GammaM1_PropertiesChangedEvent;
            try
            {
                _model.DesignSettings.SteelGammaM1 = GammaM1.GetSIValue();
            }
            catch (Exception)
            {
                GammaM1.SetSIValue(_model.DesignSettings.SteelGammaM1);
            }
            GammaM1.PropertiesChangedEvent += GammaM1_PropertiesChangedEvent;
        }

        /// <summary>
        /// Same pattern, storing GammaM0 in SteelGammaM0.
        /// </summary>
        private void GammaM0_PropertiesChangedEvent(object sender, EventArgs e)
        {
            if (_model is null) throw new Exception($"{nameof(_model)} is null");
            GammaM0.PropertiesChangedEvent -= GammaM0_PropertiesChangedEvent;
            try
            {
                _model.DesignSettings.SteelGammaM0 = GammaM0.GetSIValue();
            }
            catch (Exception)
            {
                GammaM0.SetSIValue(_model.DesignSettings.SteelGammaM0);
            }
            GammaM0.PropertiesChangedEvent += GammaM0_PropertiesChangedEvent;
        }

        /// <summary>
        /// Same pattern; GammaMGlued is stored in TimberGammaMGlulam.
        /// </summary>
        private void GammaMGlued_PropertiesChangedEvent(object sender, EventArgs e)
        {
            if (_model is null) throw new Exception($"{nameof(_model)} is null");
            GammaMGlued.PropertiesChangedEvent -= GammaMGlued_PropertiesChangedEvent;
            try
            {
                _model.DesignSettings.TimberGammaMGlulam = GammaMGlued.GetSIValue();
            }
            catch (Exception)
            {
                GammaMGlued.SetSIValue(_model.DesignSettings.TimberGammaMGlulam);
            }
            GammaMGlued.PropertiesChangedEvent += GammaMGlued_PropertiesChangedEvent;
        }

        /// <summary>
        /// Same pattern, storing GammaMLVL in TimberGammaMLVL.
        /// </summary>
        private void GammaMLVL_PropertiesChangedEvent(object sender, System.EventArgs e)
        {
            if (_model is null) throw new Exception($"{nameof(_model)} is null");
            GammaMLVL.PropertiesChangedEvent -= GammaMLVL_PropertiesChangedEvent;
            try
            {
                _model.DesignSettings.TimberGammaMLVL = GammaMLVL.GetSIValue();
            }
            catch (Exception)
            {
                GammaMLVL.SetSIValue(_model.DesignSettings.TimberGammaMLVL);
            }
            GammaMLVL.PropertiesChangedEvent += GammaMLVL_PropertiesChangedEvent;
        }

        /// <summary>
        /// Same pattern, storing GammaMSolid in TimberGammaMSolid.
        /// </summary>
        private void GammaMSolid_PropertiesChangedEvent(object sender, EventArgs e)
        {
            if (_model is null) throw new Exception($"{nameof(_model)} is null");
            GammaMSolid.PropertiesChangedEvent -= GammaMSolid_PropertiesChangedEvent;
            try
            {
                _model.DesignSettings.TimberGammaMSolid = GammaMSolid.GetSIValue();
            }
            catch (Exception)
            {
                GammaMSolid.SetSIValue(_model.DesignSettings.TimberGammaMSolid);
            }
            GammaMSolid.PropertiesChangedEvent += GammaMSolid_PropertiesChangedEvent;
        }

        /// <summary>
        /// Same pattern, storing TimberGammaMFi in TimberGammaMFireALS, apart from the steel value
        /// kept by GammaMFi.
        /// </summary>
        private void TimberGammaMFi_PropertiesChangedEvent(object sender, EventArgs e)
        {
            if (_model is null) throw new Exception($"{nameof(_model)} is null");
            TimberGammaMFi.PropertiesChangedEvent -= TimberGammaMFi_PropertiesChangedEvent;
            try
            {
                _model.DesignSettings.TimberGammaMFireALS = TimberGammaMFi.GetSIValue();
            }
            catch (Exception)
            {
                TimberGammaMFi.SetSIValue(_model.DesignSettings.TimberGammaMFireALS);
            }
            TimberGammaMFi.PropertiesChangedEvent += TimberGammaMFi_PropertiesChangedEvent;
        }

        /// <summary>
        /// Same pattern, storing GammaC in ConcreteGammaC.
        /// </summary>
        private void GammaC_PropertiesChangedEvent(object sender, EventArgs e)
        {
            if (_model is null) throw new Exception($"{nameof(_model)} is null");
            GammaC.PropertiesChangedEvent -= GammaC_PropertiesChangedEvent;
            try
            {
                _model.DesignSettings.ConcreteGammaC = GammaC.GetSIValue();
            }
            catch (Exception)
            {
                GammaC.SetSIValue(_model.DesignSettings.ConcreteGammaC);
            }
            GammaC.PropertiesChangedEvent += GammaC_PropertiesChangedEvent;
        }

        /// <summary>
        /// Same pattern, storing GammaCE in ConcreteGammaCE.
        /// </summary>
        private void GammaCE_PropertiesChangedEvent(object sender, EventArgs e)
        {
            if (_model is null) throw new Exception($"{nameof(_model)} is null");
            GammaCE.PropertiesChangedEvent -= GammaCE_PropertiesChangedEvent;
            try
            {
                _model.DesignSettings.ConcreteGammaCE = GammaCE.GetSIValue();
            }
            catch (Exception)
            {
                GammaCE.SetSIValue(_model.DesignSettings.ConcreteGammaCE);
            }
            GammaCE.PropertiesChangedEvent += GammaCE_PropertiesChangedEvent;
        }

        /// <summary>
        /// Same pattern, storing GammaS in ConcreteGammaS.
        /// </summary>
        private void GammaS_PropertiesChangedEvent(object sender, EventArgs e)
        {
            if (_model is null) throw new Exception($"{nameof(_model)} is null");
            GammaS.PropertiesChangedEvent -= GammaS_PropertiesChangedEvent;
            try
            {
                _model.DesignSettings.ConcreteGammaS = GammaS.GetSIValue();
            }
            catch (Exception)
            {
                GammaS.SetSIValue(_model.DesignSettings.ConcreteGammaS);
            }
            GammaS.PropertiesChangedEvent += GammaS_PropertiesChangedEvent;
        }

        /// <summary>
        /// Same pattern, storing GammaCALS in ConcreteGammaCALS; it is also reached when
        /// GammaCFireALS sets this editor, if that raises PropertiesChangedEvent.
        /// </summary>
        private void GammaCALS_PropertiesChangedEvent(object sender, EventArgs e)
        {
            if (_model is null) throw new Exception($"{nameof(_model)} is null");
            GammaCALS.PropertiesChangedEvent -= GammaCALS_PropertiesChangedEvent;
            try
            {
                _model.DesignSettings.ConcreteGammaCALS = GammaCALS.GetSIValue();
            }
            catch (Exception)
            {
                GammaCALS.SetSIValue(_model.DesignSettings.ConcreteGammaCALS);
            }
            GammaCALS.PropertiesChangedEvent += GammaCALS_PropertiesChangedEvent;
        } 
        
        /// <summary>
        /// Same pattern, storing GammaCFi in ConcreteGammaCFire; GammaCFireALS reads its text back
        /// from this editor.
        /// </summary>
        private void GammaCFi_PropertiesChangedEvent(object sender, EventArgs e)
        {
            if (_model is null) throw new Exception($"{nameof(_model)} is null");
            GammaCFi.PropertiesChangedEvent -= GammaCFi_PropertiesChangedEvent;
            try
            {
                _model.DesignSettings.ConcreteGammaCFire = GammaCFi.GetSIValue();
            }
            catch (Exception)
            {
                GammaCFi.SetSIValue(_model.DesignSettings.ConcreteGammaCFire);
            }
            GammaCFi.PropertiesChangedEvent += GammaCFi_PropertiesChangedEvent;
        }

        /// <summary>
        /// Same pattern, storing GammaSFi in ConcreteGammaSFireALS.
        /// </summary>
        private void GammaSFi_PropertiesChangedEvent(object sender, EventArgs e)
        {
            if (_model is null) throw new Exception($"{nameof(_model)} is null");
            GammaSFi.PropertiesChangedEvent -= GammaSFi_PropertiesChangedEvent;
            try
            {
                _model.DesignSettings.ConcreteGammaSFireALS = GammaSFi.GetSIValue();
            }
            catch (Exception)
            {
                GammaSFi.SetSIValue(_model.DesignSettings.ConcreteGammaSFireALS);
            }
            GammaSFi.PropertiesChangedEvent += GammaSFi_PropertiesChangedEvent;
        }

        /// <summary>
        /// Same pattern, storing GammaCEFi in ConcreteGammaCEFireALS.
        /// </summary>
        private void GammaCEFi_PropertiesChangedEvent(object sender, EventArgs e)
        {
            if (_model is null) throw new Exception($"{nameof(_model)} is null");
            GammaCEFi.PropertiesChangedEvent -= GammaCEFi_PropertiesChangedEvent;
            try
            {
                _model.DesignSettings.ConcreteGammaCEFireALS = GammaCEFi.GetSIValue();
            }
            catch (Exception)
            {
                GammaCEFi.SetSIValue(_model.DesignSettings.ConcreteGammaCEFireALS);
            }
            GammaCEFi.PropertiesChangedEvent += GammaCEFi_PropertiesChangedEvent;
        }

        /// <summary>
        /// Same pattern, storing CotTheta in DesignSettings.CotTheta.
        /// </summary>
        private void CotTheta_PropertiesChangedEvent(object sender, EventArgs e)
        {
            if (_model is null) throw new Exception($"{nameof(_model)} is null");
            CotTheta.PropertiesChangedEvent -= CotTheta_PropertiesChangedEvent;
            try
            {
                _model.DesignSettings.CotTheta = CotTheta.GetSIValue();
            }
            catch (Exception)
            {
                CotTheta.SetSIValue(_model.DesignSettings.CotTheta);
            }
            CotTheta.PropertiesChangedEvent += CotTheta_PropertiesChangedEvent;
        }

        /// <summary>
        /// Same pattern, storing GammaCTension in ConcreteGammaCTension.
        /// </summary>
        private void GammaCTension_PropertiesChangedEvent(object sender, EventArgs e)
        {
            if (_model is null) throw new Exception($"{nameof(_model)} is null");
            GammaCTension.PropertiesChangedEvent -= GammaCTension_PropertiesChangedEvent;
            try
            {
                _model.DesignSettings.ConcreteGammaCTension = GammaCTension.GetSIValue();
            }
            catch (Exception)
            {
                GammaCTension.SetSIValue(_model.DesignSettings.ConcreteGammaCTension);
            }
            GammaCTension.PropertiesChangedEvent += GammaCTension_PropertiesChangedEvent;

        }
    }
}
