/*
 * Edits a circular concrete section held in a view model. Geometry getters turn the stored SI
 * values into display-unit strings with commas removed. Setters parse the text, convert it back to
 * SI and write it to the model. Each accepted change raises SectionModified, while a value the
 * model rejects by throwing raises PropertyChanged instead, so the binding re-reads and shows the
 * stored value. UpdateModelBinding swaps in another circular model and re-notifies every bound
 * property.
 */
using System.Windows.Controls;
using System.Windows.Input;
using BelveZa.Concrete.DesktopUI.Library.Extensions;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System;
using BelveZa.Concrete.DesktopUI.Library.Models.ConcreteViewModels;
using BelveZa.Concrete.DesktopUI.Library.Services;
using GarveZa.Library.Units.Extensions;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Concrete.Parametric
{
    /// <summary>
    /// Interaction logic for CircularConcreteUserControl.xaml
    /// </summary>
    public partial class CircularConcreteUserControl : UserControl, INotifyPropertyChanged, ICrossSectionInputUserControl
    {
        #region Fields

        /// <summary>
        /// UpdateModelBinding replaces this field, and every property reads and writes through
        /// whichever instance is current.
        /// </summary>
        private CircularConcreteViewModel _model;

        #endregion

        #region Constructor

        public CircularConcreteUserControl(CircularConcreteViewModel model)
        {
            _model = model;
            InitializeComponent();
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler<EventArgs> SectionModified;

        #endregion

        #region Properties

        public string ConcreteDiameter
        {
            // Converts the SI diameter to the display unit and strips commas from the formatted
            // string.
            get => UnitService.GeometryConverter.GetDisplayString(_model.Diameter, false).RemoveComma();
            set
            {
                // Text that does not parse is ignored and raises no event; if the model setter
                // throws, re-raising PropertyChanged makes the text box show the stored diameter
                // again.
                if (value.TryParseToDouble(out double diameter))
                {
                    try
                    {
                        // For example, 300 typed with a display unit of millimetres is stored as
                        // 0.3 when the SI length unit is metres.
                        _model.Diameter = UnitService.GeometryConverter.GetSIValue(diameter);

                        SectionModified?.Invoke(this, EventArgs.Empty);
                    }
                    catch (Exception)
                    {
                        OnPropertyChanged(nameof(ConcreteDiameter));
                    }
                }
            }
        }

        public string ConcreteCover
        {
            get => UnitService.GeometryConverter.GetDisplayString(_model.Cover, false).RemoveComma();
            set
            {
                if (value.TryParseToDouble(out double cover))
                {
                    try
                    {
                        // Follows the same parse, convert and revert pattern as the diameter.
                        _model.Cover = UnitService.GeometryConverter.GetSIValue(cover);

                        SectionModified?.Invoke(this, EventArgs.Empty);
                    }
                    catch (Exception)
                    {
                        OnPropertyChanged(nameof(ConcreteCover));
                    }
                }
            }
        }

        public bool Stirrups
        {
            get => _model.UseStirrups;
            set
            {
                // There is no check here: the value goes straight to the model, and
                // SectionModified follows.
                _model.UseStirrups = value;
                SectionModified?.Invoke(this, EventArgs.Empty);
            }
        }

        public string Size
        {
            get => UnitService.GeometryConverter.GetDisplayString(_model.StirrupSize, false).RemoveComma();
            set
            {
                if (value.TryParseToDouble(out double size))
                {
                    try
                    {
                        // Stirrup size is stored in SI units like the other geometry values, and a
                        // rejected value reverts the display.
                        _model.StirrupSize = UnitService.GeometryConverter.GetSIValue(size);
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
            get => UnitService.GeometryConverter.GetDisplayString(_model.StirrupSpacing, false).RemoveComma();
            set
            {
                if (value.TryParseToDouble(out double spacing))
                {
                    try
                    {
                        // Spacing follows the same pattern, so text that does not parse leaves the
                        // model untouched.
                        _model.StirrupSpacing = UnitService.GeometryConverter.GetSIValue(spacing);
                        SectionModified?.Invoke(this, EventArgs.Empty);
                    }
                    catch (Exception)
                    {
                        OnPropertyChanged(nameof(Spacing));
                    }
                }
            }
        }

        public string nValue
        {
            get => _model.LongReinforcement.nValue;
            set
            {

                // Unlike the geometry setters, text that does not parse also raises
                // PropertyChanged, so the stored count is shown again.
                if (int.TryParse(value, out int intValue))
                {
                    try
                    {
                        // Counts below 4 are rejected: "3" throws here and is caught below, while
                        // "4" is accepted.
                        if (!(!double.IsNaN(intValue) && intValue >= 4) || intValue >= double.MaxValue)
                        {
                            throw new ArgumentOutOfRangeException(nameof(nValue), $"'{value}' is not a valid input for {nameof(nValue)}");
                        }
                        // The raw text is stored rather than intValue, so "06" stays "06" in the
                        // model even though it parsed as 6.
                        _model.LongReinforcement.nValue = value;
                        SectionModified?.Invoke(this, EventArgs.Empty);
                    }
                    catch (Exception)
                    {
                        OnPropertyChanged(nameof(nValue));
                    }
                }
                else
                {
                    OnPropertyChanged(nameof(nValue));
                }
            }
        }

        public string SizeValue
        {
            get => _model.LongReinforcement.SizeValue;
            set
            {
                try
                {
                    // The size string goes to the model without parsing, so any check belongs to
                    // the model, and an exception from it reverts the display.
                    _model.LongReinforcement.SizeValue = value;

                    SectionModified?.Invoke(this, EventArgs.Empty);
                }
                catch (Exception)
                {
                    OnPropertyChanged(nameof(SizeValue));
                }
            }
        }

        /// <summary>
        /// Returns the current model, which changes after UpdateModelBinding.
        /// </summary>
        public IConcreteViewModel Model => _model;

        public string GeometryUnit => UnitService.GeometryConverter.DisplayUnit;
        public string StressUnit => UnitService.StressConverter.DisplayUnit;


        #endregion


        #region Internal methods
        void ICrossSectionInputUserControl.UpdateModelBinding(IConcreteViewModel model)
        {
            // Every bound property is re-notified so the view reads each value from the new model.
            if (model is CircularConcreteViewModel circularModel)
            {
                _model = circularModel;
                OnPropertyChanged(nameof(ConcreteDiameter));
                OnPropertyChanged(nameof(ConcreteCover));
                OnPropertyChanged(nameof(Stirrups));
                OnPropertyChanged(nameof(Size));
                OnPropertyChanged(nameof(Spacing));
                OnPropertyChanged(nameof(nValue));
                OnPropertyChanged(nameof(SizeValue));
            }
            else
            {
                // A model of any other type is refused, and the current model stays in place.
                throw new ArgumentException($"Invalid model type: {model.GetType()}");
            }
        }

        #endregion

        #region Private methods
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void panel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking the panel background takes keyboard focus away from any text box.
            Keyboard.ClearFocus();
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter || e.Key == Key.Return)
            {
                if (sender is TextBox textBox)
                {
                    // Enter clears both the focus scope's focused element and keyboard focus, so
                    // the text box loses focus; with WPF's default TextBox binding, losing focus
                    // is what writes the typed text to the property.
                    FocusManager.SetFocusedElement(FocusManager.GetFocusScope(textBox), null);
                    Keyboard.ClearFocus();
                }
            }
        }

        #endregion
    }
}
