/*
 * Connects a rectangular cross-section editor view to a RectangularConcreteViewModel. Text
 * properties convert display-unit entries to SI values on the model. Top and bottom reinforcement
 * are edited in two data grids whose change events are forwarded as SectionModified. Concrete
 * cover can be edited as one combined value or as separate top, bottom and side values; the
 * control tracks which mode is active and initialises it from the model. Changes to dimensions,
 * covers and stirrup type or size first refresh both grids' bindings and then raise
 * SectionModified. UpdateModelBinding reloads the grids and re-announces the bound properties for
 * a new model.
 */
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.DesktopUI.Library.Enums;
using BelveZa.Concrete.DesktopUI.Library.Extensions;
using BelveZa.Concrete.DesktopUI.Library.Models.ConcreteViewModels;
using static BelveZa.Concrete.DesktopUI.Library.Services.UnitService;
using GarveZa.Library.Units.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.Concrete.Parametric
{
    /// <summary>
    /// Interaction logic for RectangularConcreteUserControl.xaml
    /// </summary>
    public partial class RectangularConcreteUserControl : UserControl, INotifyPropertyChanged, ICrossSectionInputUserControl
    {
        /// <summary>
        /// Replaced by UpdateModelBinding; the grids receive its reinforcement lists through
        /// SetReinforcement.
        /// </summary>
        private RectangularConcreteViewModel _model;
        /// <summary>
        /// View-only state that is not stored on the model; it is recomputed from the three covers
        /// whenever a model is loaded.
        /// </summary>
        private bool _isConcreteCoverIndividual;

        public RectangularConcreteUserControl(RectangularConcreteViewModel model)
        {
            _model = model;
            // InitializeComponent must run first because StirrupsComboBox and both reinforcement
            // grids are elements created by the XAML.
            InitializeComponent();

            StirrupsComboBox.ItemsSource = new List<StirrupsType>() { StirrupsType.None, StirrupsType.TwoLegged, StirrupsType.FourLegged };
            SetReinforcement();

            // Setting IsConcreteCoverIndividual based on model
            _isConcreteCoverIndividual = !(_model.TopCover == _model.BotCover && _model.TopCover == _model.SidesCover);
            OnPropertyChanged(nameof(IsConcreteCoverIndividual));
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        public event EventHandler<EventArgs>? SectionModified;

        // Geometry
        public string ConcreteHeight
        {
            get => UnitService.GeometryConverter.GetDisplayString(_model.Height).RemoveComma();
            // Same parse and convert steps as the other length fields. The grids are refreshed
            // before SectionModified, so listeners see updated grid bindings.
            set
            {
                if (value.TryParseToDouble(out double d))
                {
                    try
                    {
                        _model.Height = UnitService.GeometryConverter.GetSIValue(d);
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
                        UpdateAutoReinforcementSpacings();
                        SectionModified?.Invoke(this, EventArgs.Empty);
                    }
                    catch (Exception)
                    {
                        OnPropertyChanged(nameof(ConcreteWidth));
                    }
                }
            }
        }

        public bool IsConcreteCoverIndividual
        {
            get => _isConcreteCoverIndividual;
            // Switching to combined mode (value false) runs CombinedConcreteCover's setter with
            // its own getter value. That writes the smallest cover to all three sides: top 30,
            // bottom 25 and sides 40 become 25 each. All four cover properties are then announced
            // so the boxes of both modes show the result.
            set
            {
                _isConcreteCoverIndividual = value;
                OnPropertyChanged(nameof(IsConcreteCoverIndividual));

                if (!value)
                    CombinedConcreteCover = CombinedConcreteCover;

                OnPropertyChanged(nameof(CombinedConcreteCover));
                OnPropertyChanged(nameof(ConcreteTopCover));
                OnPropertyChanged(nameof(ConcreteBotCover));
                OnPropertyChanged(nameof(ConcreteSidesCover));
            }
        }

        //Combined Concrete cover
        public string CombinedConcreteCover // Sets the cover value to all 3 parameters - if combined is checked
        {
            // Shows the smallest of the three covers. In combined mode all three are normally
            // equal, so this is their shared value.
            get => UnitService.GeometryConverter.GetDisplayString(Math.Min(Math.Min(_model.TopCover, _model.BotCover), _model.SidesCover)).RemoveComma();
            set
            {
                if(value.TryParseToDouble(out double d))
                {
                    try
                    {
                        // The three assignments run in order, so an exception on a later one can
                        // leave earlier covers already changed.
                        _model.TopCover = UnitService.GeometryConverter.GetSIValue(d);
                        _model.BotCover = UnitService.GeometryConverter.GetSIValue(d);
                        _model.SidesCover = UnitService.GeometryConverter.GetSIValue(d);
                        UpdateAutoReinforcementSpacings();
                        SectionModified?.Invoke(this, EventArgs.Empty);
                    }
                    catch (Exception)
                    {
                        // Refreshes all four cover displays, not only this one, because a partly
                        // completed assignment may have changed some covers.
                        OnPropertyChanged(nameof(CombinedConcreteCover));
                        OnPropertyChanged(nameof(ConcreteTopCover));
                        OnPropertyChanged(nameof(ConcreteBotCover));
                        OnPropertyChanged(nameof(ConcreteSidesCover));
                    }
                }
            }
        }

        //Varying Concrete cover
        public string ConcreteTopCover
        {
            // Edits a single cover directly; the model keeps the three covers independent in
            // individual mode.
            get => UnitService.GeometryConverter.GetDisplayString(_model.TopCover).RemoveComma();
            set
            {
                if (value.TryParseToDouble(out double d))
                {
                    try
                    {
                        _model.TopCover = UnitService.GeometryConverter.GetSIValue(d);
                        UpdateAutoReinforcementSpacings();
                        SectionModified?.Invoke(this, EventArgs.Empty);
                    }
                    catch (Exception)
                    {
                        OnPropertyChanged(nameof(ConcreteTopCover));
                    }
                }
            }
        }

        public string ConcreteBotCover
        {
            get => UnitService.GeometryConverter.GetDisplayString(_model.BotCover).RemoveComma();
            set
            {
                if (value.TryParseToDouble(out double d))
                {
                    try
                    {
                        _model.BotCover = UnitService.GeometryConverter.GetSIValue(d);
                        UpdateAutoReinforcementSpacings();
                        SectionModified?.Invoke(this, EventArgs.Empty);
                    }
                    catch (Exception)
                    {
                        OnPropertyChanged(nameof(ConcreteBotCover));
                    }
                }
            }
        }

        public string ConcreteSidesCover
        {
            get => UnitService.GeometryConverter.GetDisplayString(_model.SidesCover).RemoveComma();
            set
            {
                if (value.TryParseToDouble(out double d))
                {
                    try
                    {
                        _model.SidesCover = UnitService.GeometryConverter.GetSIValue(d);
                        UpdateAutoReinforcementSpacings();
                        SectionModified?.Invoke(this, EventArgs.Empty);
                    }
                    catch (Exception)
                    {
                        OnPropertyChanged(nameof(ConcreteSidesCover));
                    }
                }
            }
        }

        // Stirrups
        public StirrupsType Stirrups
        {
            // Unlike the text fields there is no parsing or exception handling. AnyStirrupsInUse
            // is announced because it is derived from this value.
            get => _model.UseStirrups;
            set
            {
                _model.UseStirrups = value;
                UpdateAutoReinforcementSpacings();
                SectionModified?.Invoke(this, EventArgs.Empty);
                OnPropertyChanged(nameof(AnyStirrupsInUse));
            }
        }

        /// <summary>
        /// Has no backing field; it is true for TwoLegged and FourLegged and false for None.
        /// </summary>
        public bool AnyStirrupsInUse => Stirrups != StirrupsType.None;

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
                        // Unlike size and the other dimensions, a new spacing does not refresh the
                        // reinforcement grids.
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

        public IConcreteViewModel Model => _model;

        public string GeometryUnit => UnitService.GeometryConverter.DisplayUnit;
        public string StressUnit => UnitService.StressConverter.DisplayUnit;

        /// <summary>
        /// SetReinforcement runs first so the grids hold the new model's lists before the cover
        /// mode is recomputed with the same rule as the constructor and the properties are
        /// announced. Another model type throws ArgumentException and leaves the current model in
        /// place.
        /// </summary>
        void ICrossSectionInputUserControl.UpdateModelBinding(IConcreteViewModel model)
        {
            if (model is RectangularConcreteViewModel viewModel)
            {
                _model = viewModel;

                SetReinforcement();

                _isConcreteCoverIndividual = !(_model.TopCover == _model.BotCover && _model.TopCover == _model.SidesCover);
                OnPropertyChanged(nameof(IsConcreteCoverIndividual));

                OnPropertyChanged(nameof(ConcreteHeight));
                OnPropertyChanged(nameof(ConcreteWidth));
                OnPropertyChanged(nameof(CombinedConcreteCover));
                OnPropertyChanged(nameof(ConcreteTopCover));
                OnPropertyChanged(nameof(ConcreteBotCover));
                OnPropertyChanged(nameof(ConcreteSidesCover));
                OnPropertyChanged(nameof(Stirrups));
                OnPropertyChanged(nameof(AnyStirrupsInUse));
                OnPropertyChanged(nameof(Size));
                OnPropertyChanged(nameof(Spacing));
            }
            else throw new ArgumentException($"Invalid model type: {model.GetType()}");
        }

        private void SetReinforcement()
        {
            // Handlers are detached first so repeated calls from the constructor and
            // UpdateModelBinding never attach a second copy. Any ReinforcementChanged raised while
            // the lists are loaded is also not forwarded as SectionModified.
            TopReinforcementDataGrid.ReinforcementChanged -= ReinforcementDataGrid_DatagridChanged;
            BottomReinforcementDataGrid.ReinforcementChanged -= ReinforcementDataGrid_DatagridChanged;

            TopReinforcementDataGrid.SetReinforcementList(_model.ReinforcementTopList);
            BottomReinforcementDataGrid.SetReinforcementList(_model.ReinforcementBottomList);

            TopReinforcementDataGrid.ReinforcementChanged += ReinforcementDataGrid_DatagridChanged;
            BottomReinforcementDataGrid.ReinforcementChanged += ReinforcementDataGrid_DatagridChanged;
        }

        /// <summary>
        /// Called from every setter that changes height, width, a cover, stirrup type or stirrup
        /// size, before SectionModified is raised.
        /// </summary>
        private void UpdateAutoReinforcementSpacings()
        {
            TopReinforcementDataGrid.RefreshBindings();
            BottomReinforcementDataGrid.RefreshBindings();
        }

        private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Re-raises a grid edit with this control as the sender, so listeners see one source
        /// whichever grid changed.
        /// </summary>
        private void ReinforcementDataGrid_DatagridChanged(object? sender, EventArgs e)
        {
            SectionModified?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Clicking the panel background takes keyboard focus away from the active text box.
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
                    // Clears the logical focus inside the box's focus scope as well as keyboard
                    // focus, so the box is not left as the scope's focused element.
                    FocusManager.SetFocusedElement(FocusManager.GetFocusScope(textBox), null);
                    Keyboard.ClearFocus();
                }
            }
        }

        private void ValueBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Selects the whole text only when focus arrives while Tab is held, that is, by
            // keyboard navigation; focus gained by a mouse click leaves the caret where the user
            // clicked.
            if (Keyboard.PrimaryDevice.IsKeyDown(Key.Tab) && sender is TextBox textBox)
            {
                textBox.SelectAll();
            }
        }
    }
}
