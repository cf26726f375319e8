/*
 * Connects a column cross-section editor view to a ColumnConcreteViewModel held in _model. Each
 * bound text property shows a model length as a display-unit string and writes typed numbers back
 * in SI units. Reinforcement count and size strings go to the model unparsed. Each accepted edit
 * raises SectionModified. If conversion or assignment throws, PropertyChanged for that property
 * makes the view re-read the model and drop the rejected text. UpdateModelBinding swaps in another
 * column model and re-announces every bound property.
 */
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.DesktopUI.Library.Extensions;
using BelveZa.Concrete.DesktopUI.Library.Models.ConcreteViewModels;
using static BelveZa.Concrete.DesktopUI.Library.Services.UnitService;
using GarveZa.Library.Units.Extensions;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Concrete.Parametric
{
    /// <summary>
    /// Interaction logic for ColumnConcreteUserControl.xaml
    /// </summary>
    public partial class ColumnConcreteUserControl : UserControl, INotifyPropertyChanged, ICrossSectionInputUserControl
    {
        /// <summary>
        /// The only store of section data; every property getter and setter goes through it, and
        /// UpdateModelBinding replaces it.
        /// </summary>
        private ColumnConcreteViewModel _model;

        /// <summary>
        /// _model is assigned before InitializeComponent, so any getter reached while the XAML
        /// loads already finds a model instead of null.
        /// </summary>
        public ColumnConcreteUserControl(ColumnConcreteViewModel model)
        {
            _model = model;
            InitializeComponent();
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Carries no detail of what changed; listeners must read Model again. It is raised only
        /// after a model assignment has succeeded.
        /// </summary>
        public event EventHandler<EventArgs>? SectionModified;

        // Geometry
        public string ConcreteHeight
        {
            get => UnitService.GeometryConverter.GetDisplayString(_model.Height).RemoveComma();
            // Text that TryParseToDouble rejects is ignored: the model is not touched, no event
            // fires and the view keeps the typed text. A parsed number is read in display units
            // and converted with GetSIValue before it is stored.
            set
            {
                if (value.TryParseToDouble(out double d))
                {
                    try
                    {
                        _model.Height = UnitService.GeometryConverter.GetSIValue(d);
                        SectionModified?.Invoke(this, EventArgs.Empty);
                    }
                    catch (Exception)
                    {
                        // Raising PropertyChanged makes a bound view call the getter again, so the
                        // box shows the model's current height in place of the rejected entry;
                        // SectionModified is not raised.
                        OnPropertyChanged(nameof(ConcreteHeight));
                    }
                }
            }
        }

        /// <summary>
        /// Same parse, convert, store and notify steps as ConcreteHeight, applied to the width.
        /// </summary>
        public string ConcreteWidth
        {
            get => UnitService.GeometryConverter.GetDisplayString(_model.Width).RemoveComma();
            set
            {
                if (value.TryParseToDouble(out double d))
                {
                    try
                    {
                        _model.Width = UnitService.GeometryConverter.GetSIValue(d);
                        SectionModified?.Invoke(this, EventArgs.Empty);
                    }
                    catch (Exception)
                    {
                        OnPropertyChanged(nameof(ConcreteWidth));
                    }
                }
            }
        }

        // ConcreteCover
        public string ConcreteCover
        {
            // A single cover value for the column; the rectangular editor splits this into top,
            // bottom and side covers.
            get => UnitService.GeometryConverter.GetDisplayString(_model.Cover).RemoveComma();
            set
            {
                if (value.TryParseToDouble(out double d))
                {
                    try
                    {
                        _model.Cover = UnitService.GeometryConverter.GetSIValue(d);
                        SectionModified?.Invoke(this, EventArgs.Empty);
                    }
                    catch (Exception)
                    {
                        OnPropertyChanged(nameof(ConcreteCover));
                    }
                }
            }
        }

        // Stirrups
        public bool Stirrups
        {
            // No parsing or exception handling; every assignment raises SectionModified, even when
            // the value does not change.
            get => _model.UseStirrups;
            set
            {
                _model.UseStirrups = value;
                SectionModified?.Invoke(this, EventArgs.Empty);
            }
        }

        // Size
        public string Size
        {
            get => UnitService.GeometryConverter.GetDisplayString(_model.StirrupSize).RemoveComma();
            set
            {
                if (value.TryParseToDouble(out double d))
                {
                    try
                    {
                        _model.StirrupSize = UnitService.GeometryConverter.GetSIValue(d);
                        SectionModified?.Invoke(this, EventArgs.Empty);
                    }
                    catch (Exception)
                    {
                        OnPropertyChanged(nameof(Size));
                    }
                }
            }
        }

        // Spacing
        public string Spacing
        {
            get => UnitService.GeometryConverter.GetDisplayString(_model.StirrupSpacing).RemoveComma();
            set
            {
                if (value.TryParseToDouble(out double d))
                {
                    try
                    {
                        _model.StirrupSpacing = UnitService.GeometryConverter.GetSIValue(d);
                        SectionModified?.Invoke(this, EventArgs.Empty);
                    }
                    catch (Exception)
                    {
                        OnPropertyChanged(nameof(Spacing));
                    }
                }
            }
        }

        // ReinforcementTopBottom
        public string TopBotnValue
        {
            // The raw text is handed to the model unparsed, so the model decides what is valid;
            // any exception it throws reverts the view through the catch below.
            get => _model.ReinforcementTopBottom.nValue;
            set
            {
                try
                {
                    _model.ReinforcementTopBottom.nValue = value;
                    SectionModified?.Invoke(this, EventArgs.Empty);
                }
                catch (Exception)
                {
                    OnPropertyChanged(nameof(TopBotnValue));
                }
            }
        }

        /// <summary>
        /// Follows the TopBotnValue pattern for the bar size of the top and bottom group.
        /// </summary>
        public string TopBotSizeValue
        {
            get => _model.ReinforcementTopBottom.SizeValue;
            set
            {
                try
                {
                    _model.ReinforcementTopBottom.SizeValue = value;
                    SectionModified?.Invoke(this, EventArgs.Empty);
                }
                catch (Exception)
                {
                    OnPropertyChanged(nameof(TopBotSizeValue));
                }
            }
        }

        // ReinforcementSides
        public string SidesnValue
        {
            // Same pass-through as TopBotnValue, for the side bar group.
            get => _model.ReinforcementSides.nValue;
            set
            {
                try
                {
                    _model.ReinforcementSides.nValue = value;
                    SectionModified?.Invoke(this, EventArgs.Empty);
                }
                catch (Exception)
                {
                    OnPropertyChanged(nameof(SidesnValue));
                }
            }
        }

        public string SidesSizeValue
        {
            get => _model.ReinforcementSides.SizeValue;
            set
            {
                try
                {
                    _model.ReinforcementSides.SizeValue = value;
                    SectionModified?.Invoke(this, EventArgs.Empty);
                }
                catch (Exception)
                {
                    OnPropertyChanged(nameof(SidesSizeValue));
                }
            }
        }

        // ReinforcementCorners
        public string CornersnValue
        {
            // Same pass-through as TopBotnValue, for the corner bar group.
            get => _model.ReinforcementCorners.nValue;
            set
            {
                try
                {
                    _model.ReinforcementCorners.nValue = value;
                    SectionModified?.Invoke(this, EventArgs.Empty);
                }
                catch (Exception)
                {
                    OnPropertyChanged(nameof(CornersnValue));
                }
            }
        }

        public string CornersSizeValue
        {
            get => _model.ReinforcementCorners.SizeValue;
            set
            {
                try
                {
                    _model.ReinforcementCorners.SizeValue = value;
                    SectionModified?.Invoke(this, EventArgs.Empty);
                }
                catch (Exception)
                {
                    OnPropertyChanged(nameof(CornersSizeValue));
                }
            }
        }

        /// <summary>
        /// Returns whichever model UpdateModelBinding installed last, typed as the shared
        /// interface.
        /// </summary>
        public IConcreteViewModel Model => _model;

        /// <summary>
        /// Read from UnitService on each access; UpdateModelBinding does not raise change notices
        /// for these two.
        /// </summary>
        public string GeometryUnit => UnitService.GeometryConverter.DisplayUnit;
        public string StressUnit => UnitService.StressConverter.DisplayUnit;

        /// <summary>
        /// After _model is replaced, each bound property is announced so the view reads values from
        /// the new model. Editing events are not raised here, so loading a model does not report
        /// SectionModified. Any other model type throws ArgumentException and leaves the current
        /// model in place.
        /// </summary>
        void ICrossSectionInputUserControl.UpdateModelBinding(IConcreteViewModel model)
        {
            if (model is ColumnConcreteViewModel viewModel)
            {
                _model = viewModel;
                OnPropertyChanged(nameof(ConcreteHeight));
                OnPropertyChanged(nameof(ConcreteWidth));
                OnPropertyChanged(nameof(ConcreteCover));
                OnPropertyChanged(nameof(Stirrups));
                OnPropertyChanged(nameof(Size));
                OnPropertyChanged(nameof(Spacing));
                OnPropertyChanged(nameof(TopBotnValue));
                OnPropertyChanged(nameof(TopBotSizeValue));
                OnPropertyChanged(nameof(SidesnValue));
                OnPropertyChanged(nameof(SidesSizeValue));
                OnPropertyChanged(nameof(CornersnValue));
                OnPropertyChanged(nameof(CornersSizeValue));
            }
            else throw new ArgumentException($"Invalid model type: {model.GetType()}");
        }

        /// <summary>
        /// CallerMemberName fills in the calling property's name when no name is passed.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Clicking the panel background takes keyboard focus away from whichever text box had it.
        /// </summary>
        private void Panel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Keyboard.ClearFocus();
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter || e.Key == Key.Enter)
            {
                if (sender is TextBox textBox)
                {
                    // Clears the logical focus inside the text box's focus scope as well as
                    // keyboard focus, so the box does not stay recorded as the scope's focused
                    // element.
                    FocusManager.SetFocusedElement(FocusManager.GetFocusScope(textBox), null);
                    Keyboard.ClearFocus();
                }
            }
        }
    }
}
