/*
 * Provides a WPF input control for a T-shaped concrete cross-section, presenting a
 * TShapeConcreteViewModel to data binding through string and bool properties. Geometry and stirrup
 * setters parse the typed text, convert it from the display unit to SI through
 * UnitService.GeometryConverter, store it on the model, refresh the web reinforcement grid and
 * raise SectionModified. When the conversion or the model assignment throws, the setter raises
 * PropertyChanged for its own property so the binding re-reads the model and the text reverts.
 * Flange reinforcement values are passed to the layer view models as raw strings, with an optional
 * second layer that exists only while FlangeReinforcement2 is non-null. UpdateModelBinding swaps
 * the model, rewires the web grid through SetReinforcement and re-announces every bound property.
 */
using BelveZa.Concrete.DesktopUI.Library.Extensions;
using BelveZa.Concrete.DesktopUI.Library.Models;
using BelveZa.Concrete.DesktopUI.Library.Models.ConcreteViewModels;
using BelveZa.Concrete.DesktopUI.Library.Services;
using GarveZa.Library.Units.Extensions;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Concrete.Parametric
{
    public partial class TshapeConcreteUserControl : UserControl, INotifyPropertyChanged, ICrossSectionInputUserControl
    {
        #region Variables
        /// <summary>
        /// Read by every getter on each call, so replacing it in UpdateModelBinding takes effect as
        /// soon as PropertyChanged is raised.
        /// </summary>
        private TShapeConcreteViewModel _model;

        #endregion Variables
        #region Constructors
        public TshapeConcreteUserControl(TShapeConcreteViewModel model)
        {
            _model = model;
            InitializeComponent();
            // SetReinforcement needs both the assigned _model and the WebReinforcementDataGrid
            // created by InitializeComponent, so it runs last.
            SetReinforcement();
        }

        #endregion Constructors
        #region Events
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised after each successful edit of geometry, stirrups or flange layers, and whenever
        /// the web grid reports a change; not raised when input fails to parse or the model throws.
        /// </summary>
        public event EventHandler<EventArgs> SectionModified;
        #endregion Events
        #region Properties
        public string ConcreteWidthFlange
        {
            get
            {
                // The model holds SI values; the getter converts to the display unit and passes
                // the text through RemoveComma before it reaches the binding.
                return UnitService.GeometryConverter.GetDisplayString(_model.WidthFlange).RemoveComma();
            }
            set
            {
                // Text that does not parse is dropped silently: the model is untouched, no event
                // fires and PropertyChanged is not raised, so the box keeps the typed text.
                if (value.TryParseToDouble(out double doubleValue))
                {
                    try
                    {
                        _model.WidthFlange = UnitService.GeometryConverter.GetSIValue(doubleValue);
                        // The grid is refreshed before SectionModified so listeners see a section
                        // whose web reinforcement bindings already reflect the new geometry.
                        UpdateAutoReinforcementSpacings();
                        SectionModified?.Invoke(this, EventArgs.Empty);
                    }
                    catch (Exception)
                    {
                        // Re-raising PropertyChanged makes the binding call the getter again, so
                        // the box shows the value the model still holds rather than the rejected
                        // input.
                        OnPropertyChanged(nameof(ConcreteWidthFlange));
                    }
                }
            }
        }

        public string ConcreteWidthWeb
        {
            get
            {
                return UnitService.GeometryConverter.GetDisplayString(_model.WidthWeb).RemoveComma();
            }
            set
            {
                if (value.TryParseToDouble(out double doubleValue))
                {
                    try
                    {
                        _model.WidthWeb = UnitService.GeometryConverter.GetSIValue(doubleValue);
                        UpdateAutoReinforcementSpacings();
                        SectionModified?.Invoke(this, EventArgs.Empty);
                    }
                    catch (Exception)
                    {
                        OnPropertyChanged(nameof(ConcreteWidthWeb));
                    }
                }
            }
        }

        public string ConcreteThicknessFlange
        {
            get
            {
                return UnitService.GeometryConverter.GetDisplayString(_model.ThicknessFlange).RemoveComma();
            }
            set
            {
                if (value.TryParseToDouble(out double doubleValue))
                {
                    try
                    {
                        _model.ThicknessFlange = UnitService.GeometryConverter.GetSIValue(doubleValue);
                        UpdateAutoReinforcementSpacings();
                        SectionModified?.Invoke(this, EventArgs.Empty);
                    }
                    catch (Exception)
                    {
                        OnPropertyChanged(nameof(ConcreteThicknessFlange));
                    }
                }
            }
        }

        public string ConcreteHeight
        {
            get
            {
                return UnitService.GeometryConverter.GetDisplayString(_model.Height).RemoveComma();
            }
            set
            {
                if (value.TryParseToDouble(out double doubleValue))
                {
                    try
                    {
                        _model.Height = UnitService.GeometryConverter.GetSIValue(doubleValue);
                        UpdateAutoReinforcementSpacings();
                        SectionModified?.Invoke(this, EventArgs.Empty);
                    }
                    catch (Exception)
                    {
                        OnPropertyChanged(nameof(ConcreteHeight));
                    }
                }
            }
        }
        public string ConcreteCover
        {
            get
            {
                return UnitService.GeometryConverter.GetDisplayString(_model.Cover).RemoveComma();
            }
            set
            {
                if (value.TryParseToDouble(out double doubleValue))
                {
                    try
                    {
                        _model.Cover = UnitService.GeometryConverter.GetSIValue(doubleValue);
                        UpdateAutoReinforcementSpacings();
                        SectionModified?.Invoke(this, EventArgs.Empty);
                    }
                    catch (Exception)
                    {
                        OnPropertyChanged(nameof(ConcreteCover));
                    }
                }
            }
        }
        /// <summary>
        /// No parsing or exception handling here; the bool is written straight to the model and
        /// always followed by a grid refresh and SectionModified.
        /// </summary>
        public bool Stirrups
        {
            get
            {
                return _model.UseStirrups;
            }
            set
            {
                _model.UseStirrups = value;
                UpdateAutoReinforcementSpacings();
                SectionModified?.Invoke(this, EventArgs.Empty);
            }
        }

        public string Size
        {
            get
            {
                return UnitService.GeometryConverter.GetDisplayString(_model.StirrupSize).RemoveComma();
            }
            set
            {
                if (value.TryParseToDouble(out double doubleValue))
                {
                    try
                    {
                        _model.StirrupSize = UnitService.GeometryConverter.GetSIValue(doubleValue);
                        UpdateAutoReinforcementSpacings();
                        SectionModified?.Invoke(this, EventArgs.Empty);
                    }
                    catch (Exception)
                    {
                        OnPropertyChanged(nameof(Size));
                    }
                }
            }
        }
        public string Spacing
        {
            get
            {
                return UnitService.GeometryConverter.GetDisplayString(_model.StirrupSpacing).RemoveComma();
            }
            set
            {
                if (value.TryParseToDouble(out double doubleValue))
                {
                    try
                    {
                        // Unlike the other geometry setters, a stirrup spacing change does not
                        // call UpdateAutoReinforcementSpacings.
                        _model.StirrupSpacing = UnitService.GeometryConverter.GetSIValue(doubleValue);
                        SectionModified?.Invoke(this, EventArgs.Empty);
                    }
                    catch (Exception)
                    {
                        OnPropertyChanged(nameof(Spacing));
                    }
                }
            }
        }
        public string FirstSpacingValue
        {
            get
            {
                // The getter dereferences FlangeReinforcement1 without a null check, so the model
                // must always carry a first flange layer; no unit conversion happens here, the
                // layer returns its own string.
                return _model.FlangeReinforcement1.SpacingValue;
            }
            set
            {
                // The parse only validates the text; the raw string, not dbl, is stored on the
                // layer.
                if (value.TryParseToDouble(out double dbl))
                {
                    try
                    {
                        _model.FlangeReinforcement1.SpacingValue = value;
                        SectionModified?.Invoke(this, EventArgs.Empty);
                    }
                    catch (Exception)
                    {
                        OnPropertyChanged(nameof(FirstSpacingValue));
                    }
                }
                else
                {
                    // Unlike the geometry setters, unparsable spacing text triggers a re-read,
                    // reverting the box to the layer's current value.
                    OnPropertyChanged(nameof(FirstSpacingValue));
                }
            }
        }
        public string FirstSizeValue
        {
            get
            {
                return _model.FlangeReinforcement1.SizeValue;
            }
            set
            {
                // No parse pre-check here; any string goes to the layer, and only an exception
                // from the layer reverts the box.
                try
                {
                    _model.FlangeReinforcement1.SizeValue = value;
                    // FirstCDisplayValue has no setter of its own, so it is re-read explicitly
                    // after the size changes.
                    OnPropertyChanged(nameof(FirstCDisplayValue));
                    SectionModified?.Invoke(this, EventArgs.Empty);
                }
                catch (Exception)
                {
                    OnPropertyChanged(nameof(FirstCDisplayValue));
                    OnPropertyChanged(nameof(FirstSizeValue));
                }
            }
        }
        /// <summary>
        /// Read-only; its binding updates only through the explicit OnPropertyChanged calls in the
        /// size, c and second-layer setters.
        /// </summary>
        public string FirstCDisplayValue
        {
            get
            {
                return _model.FlangeReinforcement1.cDisplayValue;
            }
        }
        public string FirstCValue
        {
            get
            {
                return _model.FlangeReinforcement1.cValue;
            }
            set
            {
                try
                {
                    _model.FlangeReinforcement1.cValue = value;
                    SectionModified?.Invoke(this, EventArgs.Empty);
                    // Here SectionModified is raised before the display refresh, the reverse of
                    // the order used in FirstSizeValue.
                    OnPropertyChanged(nameof(FirstCDisplayValue));
                }
                catch (Exception)
                {
                    OnPropertyChanged(nameof(FirstCValue));
                }
            }
        }
        public bool SecondReinforcementBool
        {
            get
            {
                // A null FlangeReinforcement2 is the only marker of an absent second layer.
                return _model.FlangeReinforcement2 != null;
            }
            set
            {
                // Switching on while a second layer already exists keeps it unchanged; switching
                // on from null builds a new layer from the first layer's Size, Spacing, c and
                // cAuto, so a layer that was switched off and on again starts as a copy of the
                // first rather than with its earlier values.
                if (value == true && _model.FlangeReinforcement2 == null)
                {
                    var firstReinforcement = _model.FlangeReinforcement1;
                    _model.FlangeReinforcement2 = new ReinforcementLayerViewModel(firstReinforcement.Size, firstReinforcement.Spacing, firstReinforcement.c, firstReinforcement.cAuto);
                }
                else if (value == false)
                {
                    _model.FlangeReinforcement2 = null;
                }
                // SectionModified and every notification below fire on each set, even when the
                // value did not change the model, such as true with a second layer already
                // present.
                SectionModified?.Invoke(this, EventArgs.Empty);
                OnPropertyChanged(nameof(SecondReinforcementBool));
                OnPropertyChanged(nameof(SecondSpacingValue));
                OnPropertyChanged(nameof(SecondSizeValue));
                OnPropertyChanged(nameof(SecondCDisplayValue));
                // The first layer's c display is re-read as well whenever the second layer is
                // added or removed.
                OnPropertyChanged(nameof(FirstCDisplayValue));
                OnPropertyChanged(nameof(SecondCValue));
            }
        }
        public string SecondSpacingValue
        {
            get
            {
                // An empty string stands for no second layer, so bound boxes show blank text.
                return _model.FlangeReinforcement2?.SpacingValue ?? "";
            }
            set
            {
                if (value.TryParseToDouble(out double dbl))
                {
                    try
                    {
                        // Throwing inside the try routes the missing-layer case into the same
                        // catch, which reverts the box to the getter's empty string.
                        if (_model.FlangeReinforcement2 == null)
                            throw new InvalidOperationException("Not allowed to modify second wall reinforcement without a reinforcement.");
                        _model.FlangeReinforcement2.SpacingValue = value;
                        SectionModified?.Invoke(this, EventArgs.Empty);
                    }
                    catch (Exception)
                    {
                        OnPropertyChanged(nameof(SecondSpacingValue));
                    }
                }
                else
                {
                    OnPropertyChanged(nameof(SecondSpacingValue));
                }
            }
        }
        public string SecondSizeValue
        {
            get
            {
                return _model.FlangeReinforcement2?.SizeValue ?? "";
            }
            set
            {
                try
                {
                    // With no second layer, the catch below re-reads both the c display and the
                    // size, so each shows an empty string again.
                    if (_model.FlangeReinforcement2 == null)
                        throw new InvalidOperationException("Not allowed to modify second wall reinforcement without a reinforcement.");
                    _model.FlangeReinforcement2.SizeValue = value;
                    OnPropertyChanged(nameof(SecondCDisplayValue));
                    SectionModified?.Invoke(this, EventArgs.Empty);
                }
                catch (Exception)
                {
                    OnPropertyChanged(nameof(SecondCDisplayValue));
                    OnPropertyChanged(nameof(SecondSizeValue));
                }
            }
        }
        public string SecondCDisplayValue
        {
            get
            {
                return _model.FlangeReinforcement2?.cDisplayValue ?? "";
            }
        }
        public string SecondCValue
        {
            get
            {
                return _model.FlangeReinforcement2?.cValue ?? "";
            }
            set
            {
                try
                {
                    if (_model.FlangeReinforcement2 == null)
                        throw new InvalidOperationException("Not allowed to modify second wall reinforcement without a reinforcement.");
                    _model.FlangeReinforcement2.cValue = value;
                    SectionModified?.Invoke(this, EventArgs.Empty);
                    OnPropertyChanged(nameof(SecondCDisplayValue));
                }
                catch (Exception)
                {
                    OnPropertyChanged(nameof(SecondCValue));
                }
            }
        }
        /// <summary>
        /// Exposes the current model through the interface; after UpdateModelBinding it returns the
        /// new instance.
        /// </summary>
        public IConcreteViewModel Model => _model;
        
        public string GeometryUnit
        {
            get { return UnitService.GeometryConverter.DisplayUnit; }
        }

        public string StressUnit
        {
            get { return UnitService.StressConverter.DisplayUnit; }
        }

        /// <summary>
        /// Explicit implementation, reachable only through an ICrossSectionInputUserControl
        /// reference; any model that is not a TShapeConcreteViewModel is rejected with
        /// ArgumentException and leaves the current model in place.
        /// </summary>
        void ICrossSectionInputUserControl.UpdateModelBinding(IConcreteViewModel model)
        {
            if (model is TShapeConcreteViewModel tShapeConcreteViewModel)
            {
                _model = tShapeConcreteViewModel;
                SetReinforcement();

                // Each bound property is listed by hand, so a new bound property must be added
                // here or it keeps showing the old model's value; GeometryUnit and StressUnit are
                // not re-raised.
                OnPropertyChanged(nameof(ConcreteWidthFlange));
                OnPropertyChanged(nameof(ConcreteWidthWeb));
                OnPropertyChanged(nameof(ConcreteThicknessFlange));
                OnPropertyChanged(nameof(ConcreteHeight));
                OnPropertyChanged(nameof(ConcreteCover));
                OnPropertyChanged(nameof(Stirrups));
                OnPropertyChanged(nameof(Size));
                OnPropertyChanged(nameof(Spacing));
                OnPropertyChanged(nameof(FirstSpacingValue));
                OnPropertyChanged(nameof(FirstSizeValue));
                OnPropertyChanged(nameof(FirstCDisplayValue));
                OnPropertyChanged(nameof(FirstCValue));
                OnPropertyChanged(nameof(SecondReinforcementBool));
                OnPropertyChanged(nameof(SecondSpacingValue));
                OnPropertyChanged(nameof(SecondSizeValue));
                OnPropertyChanged(nameof(SecondCDisplayValue));
                OnPropertyChanged(nameof(SecondCValue));
            }
            else
            {
                throw new ArgumentException($"Invalid model type: {model.GetType()}");
            }
        }

        private void SetReinforcement()
        {
            // Detaching first keeps exactly one handler attached across the constructor and
            // repeated UpdateModelBinding calls, and any ReinforcementChanged the grid raises
            // while loading the list does not reach SectionModified.
            WebReinforcementDataGrid.ReinforcementChanged -= ReinforcementDataGrid_DatagridChanged;
            WebReinforcementDataGrid.SetReinforcementList(_model.WebReinforcementList);
            WebReinforcementDataGrid.ReinforcementChanged += ReinforcementDataGrid_DatagridChanged;
        }
        private void UpdateAutoReinforcementSpacings()
        {
            // Only refreshes the grid's bindings; any spacing recalculation is left to the grid
            // and the bound data.
            WebReinforcementDataGrid.RefreshBindings();
        }
        #endregion Properties
        #region Methods
        /// <summary>
        /// The CallerMemberName default goes unused in this class, since every call passes nameof
        /// explicitly.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion Methods
        #region Event Handlers
        private void ReinforcementDataGrid_DatagridChanged(object sender, EventArgs e)
        {
            SectionModified?.Invoke(this, EventArgs.Empty);
        }
        private void panel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clearing keyboard focus makes a focused text box lose focus, which commits its text
            // when the binding updates on focus loss.
            Keyboard.ClearFocus();
        }
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter || e.Key == Key.Enter)
            {
                if (sender is TextBox textBox)
                {
                    // Clearing the scope's logical focus as well as keyboard focus makes the box
                    // give up focus, so Enter commits the typed value the same way clicking away
                    // does.
                    FocusManager.SetFocusedElement(FocusManager.GetFocusScope(textBox), null);
                    Keyboard.ClearFocus();
                }
            }
        }
        private void CTextBoxWithUnit_GotFocus(object sender, RoutedEventArgs e)
        {
            // One handler serves both c boxes and tells them apart by reference; the overlay for
            // the box being edited is collapsed so the typed value is visible.
            if (sender == FirstCTextBoxWithUnit) FirstCOverlay.Visibility = Visibility.Collapsed;
            if (sender == SecondCTextBoxWithUnit) SecondCOverlay.Visibility = Visibility.Collapsed;
        }
        private void CTextBoxWithUnit_LostFocus(object sender, RoutedEventArgs e)
        {
            // On focus loss the overlay is shown again over the matching c box.
            if (sender == FirstCTextBoxWithUnit) FirstCOverlay.Visibility = Visibility.Visible;
            if (sender == SecondCTextBoxWithUnit) SecondCOverlay.Visibility = Visibility.Visible;
        }
        #endregion Event Handlers
    }
}
