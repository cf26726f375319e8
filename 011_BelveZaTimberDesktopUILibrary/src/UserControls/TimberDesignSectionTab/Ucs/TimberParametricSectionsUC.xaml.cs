/*
 * Hosts one parametric section editor, draws its current section on TimberSectionCanvas and passes
 * the chosen section on through SectionChangedEvent. SetParametricSection builds the editor for
 * the requested type. SetUserControl then places it in ParametricISectionStack, draws it and
 * subscribes to its changes; each later change redraws and updates the tapered drawing options.
 * Once DisplayTaperedOptions is called, the flag stays set, so editors created afterwards also
 * show the h1 field. The three DrawTapered properties form one choice among the start, end and
 * side views of a tapered section.
 */
using BelveZa.Timber.DesktopUI.Library.Drawings.Settings;
using BelveZa.Timber.DesktopUI.Library.Extensions;
using BelveZa.Timber.DesktopUI.Library.UserControls.TimberDesignSectionTab.Ucs.ParametricSections;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Models.TimberSection;
using ZenraTor.WPF.Library.EventArguments;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.TimberDesignSectionTab.Ucs
{
    /// <summary>
    /// Interaction logic for TimberParametricSectionsUC.xaml
    /// </summary>
    public partial class TimberParametricSectionsUC : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;
        public event EventHandler<SectionChangedEventArgs>? SectionChangedEvent;

        /// <summary>
        /// Axis and measurements are switched on for every drawing.
        /// </summary>
        private DrawSectionSettings _drawSettings;

        private bool _displayTaperedOptions = false;

        private bool _drawTaperedSide = false;
        private bool _drawTaperedStart = true;
        private bool _drawTaperedEnd = false;

        private IParametricSections? UserControl { get; set; }
        private MaterialType MaterialType { get; set; }

        private ITimberSection? Section => UserControl?.Section;
        private ITimberTaperedSection? TaperedSection => UserControl?.TaperedSection;

        /// <summary>
        /// Any assignment selects this view and clears the other two, then notifies all three
        /// properties so that bound controls stay in step.
        /// </summary>
        public bool DrawTaperedSide
        {
            get { return _drawTaperedSide; }
            set
            {
                _drawTaperedSide = true;
                _drawTaperedStart = false;
                _drawTaperedEnd = false;
                OnPropertyChanged(nameof(DrawTaperedSide));
                OnPropertyChanged(nameof(DrawTaperedStart));
                OnPropertyChanged(nameof(DrawTaperedEnd));
            }
        }
        public bool DrawTaperedStart
        {
            get { return _drawTaperedStart; }
            set
            {
                _drawTaperedSide = false;
                _drawTaperedStart = true;
                _drawTaperedEnd = false;
                OnPropertyChanged(nameof(DrawTaperedSide));
                OnPropertyChanged(nameof(DrawTaperedStart));
                OnPropertyChanged(nameof(DrawTaperedEnd));
            }
        }
        public bool DrawTaperedEnd
        {
            get { return _drawTaperedEnd; }
            set
            {
                _drawTaperedSide = false;
                _drawTaperedStart = false;
                _drawTaperedEnd = true;
                OnPropertyChanged(nameof(DrawTaperedSide));
                OnPropertyChanged(nameof(DrawTaperedStart));
                OnPropertyChanged(nameof(DrawTaperedEnd));
            }
        }

        public TimberParametricSectionsUC()
        {
            InitializeComponent();
            _drawSettings = new DrawSectionSettings { ShowAxis = true, ShowMeasurements = true };
        }

        /// <summary>
        /// A section whose runtime type is not exactly sectionType is dropped, so the editor starts
        /// from defaults. For example, a CircularTimberSection passed with RectangularTimberSection
        /// as the type gives a 0.1 by 0.1 rectangle. Since the switch compares Type.Name, only the
        /// simple class name matters, and unmatched names fall back to the rectangular editor.
        /// </summary>
        public void SetParametricSection(Type sectionType, MaterialType materialType, ITimberSection? section = null)
        {
            MaterialType = materialType;

            if (section?.GetType() != sectionType)
            {
                section = null;
            }

            UserControl = sectionType.Name switch
            {
                nameof(RectangularTimberSection) => new RectangularTimberSectionUC((RectangularTimberSection?)section),
                nameof(CircularTimberSection) => new CircularTimberSectionUC((CircularTimberSection?)section),
                _ => new RectangularTimberSectionUC()
            };

            SetUserControl();

            SetParametricValidInfoBox();
        }
        /// <summary>
        /// Follows the same flow for tapered sections. Only RectangularTimberTaperedSection has an
        /// editor, which opens with the end height in h1.
        /// </summary>
        public void SetParametricSection(Type sectionType, MaterialType materialType, ITimberTaperedSection? section = null)
        {

            MaterialType = materialType;

            if (section?.GetType() != sectionType)
            {
                section = null;
            }

            UserControl = sectionType.Name switch
            {
                nameof(RectangularTimberTaperedSection) => new RectangularTimberSectionUC((RectangularTimberTaperedSection?)section),
                _ => new RectangularTimberSectionUC()
            };

            SetUserControl();

            SetParametricValidInfoBox();
        }

        /// <summary>
        /// Height and width get the same value, which keeps the drawing area square.
        /// </summary>
        public void ChangeCanvasSize(double newSize, Thickness margin)
        {
            TimberSectionCanvasViewbox.Height = newSize;
            TimberSectionCanvasViewbox.Width = newSize;
            TimberSectionCanvasViewbox.Margin = margin;

        }
        /// <summary>
        /// The flag is set even when no editor exists yet, so SetUserControl applies it to the next
        /// one.
        /// </summary>
        internal void DisplayTaperedOptions()
        {
            _displayTaperedOptions = true;
            if (UserControl == null) return;
            UserControl.DisplayTaperedOptions();
        }

        private void UserControl_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            SetParametricValidInfoBox();
            UpdateDrawing();
            SetTaperedParametricDrawSettingsVisibility();
        }

        private void UpdateDrawing()
        {
            if (UserControl == null) return;

            // A tapered section takes precedence over the plain section and is drawn in whichever
            // of the three views is selected.
            if(TaperedSection != null) DrawTaperedSection();
            else Section.DrawSection(TimberSectionCanvas, _drawSettings, MaterialType);
        }
        private void DrawTaperedSection()
        {
            if(TaperedSection != null)
            {
                if (_drawTaperedStart)
                    TaperedSection.GetSection(0).DrawSection(TimberSectionCanvas, _drawSettings, MaterialType);
                else if (_drawTaperedEnd)
                    TaperedSection.GetSection(1).DrawSection(TimberSectionCanvas, _drawSettings, MaterialType);
                else if (_drawTaperedSide)
                    TaperedSection.DrawTaperedTimberSectionSide(TimberSectionCanvas, _drawSettings, MaterialType);
            }
        }

        private void SetUserControl()
        {
            // This must be called after UserControl is assigned, as both SetParametricSection
            // overloads do.
            if (UserControl == null) throw new Exception("UserControl must be set");

            // Removing the handler before adding it keeps it attached at most once. The first
            // drawing happens before subscribing, and the tapered options are applied after that.
            UserControl.PropertiesChangedEvent -= UserControl_PropertiesChangedEvent;
            ParametricISectionStack.Children.Clear();
            ParametricISectionStack.Children.Add((UIElement)UserControl);
            UpdateDrawing();
            UserControl.PropertiesChangedEvent += UserControl_PropertiesChangedEvent;
            if (_displayTaperedOptions)
                UserControl.DisplayTaperedOptions();

            SetTaperedParametricDrawSettingsVisibility();
        }

        private void SetTaperedParametricDrawSettingsVisibility()
        {
            // The start/end/side choice appears only when tapered options are enabled and the
            // editor currently has a tapered section, which means h1 holds a value.
            if (_displayTaperedOptions && TaperedSection != null) TaperedDrawSettings.Visibility = Visibility.Visible;
            else TaperedDrawSettings.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Redraws the tapered section in the view selected by the draw flags.
        /// </summary>
        private void TaperedDrawSettingsButton_Checked(object sender, RoutedEventArgs e)
        {
            DrawTaperedSection();
        }

        /// <summary>
        /// Hides the error message and enables the select button each time it runs, both after
        /// every section change and after every new editor.
        /// </summary>
        private void SetParametricValidInfoBox()
        {
            ErrorMessage.Visibility = Visibility.Collapsed;
            SelectParametricISectionButton.IsEnabled = true;
        }
        /// <summary>
        /// Sends the tapered section when one exists; otherwise it sends the plain section.
        /// </summary>
        private void SelectParametricISectionButton_Click(object sender, RoutedEventArgs e)
        {
            if (TaperedSection != null)
                SectionChangedEvent?.Invoke(this, new SectionChangedEventArgs(TaperedSection));
            else
                SectionChangedEvent?.Invoke(this, new SectionChangedEventArgs(Section));
        }
        /// <summary>
        /// Redraws the section whenever the control is resized.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateDrawing();
        }

        private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
