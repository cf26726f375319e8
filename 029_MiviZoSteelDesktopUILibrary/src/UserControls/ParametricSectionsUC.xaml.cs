/*
 * Hosts an editor for one section type, picked at runtime from a section type, and draws the
 * edited section on BeamSectionCanvas. It raises events when the user accepts or optimizes the
 * section. SetUnitService must run before either SetParametricSection overload, because both throw
 * while no unit service is set. Each overload builds an editor, and SetUserControl then puts it in
 * ParametricISectionStack, draws it and subscribes to its PropertiesChangedEvent. After that,
 * every edit refreshes the validity message, the drawing and the tapered settings visibility. For
 * tapered sections, three flags that exclude each other choose whether the start, end or side view
 * is drawn.
 */
using MiviZo.Steel.DesktopUI.Library.EventArguments;
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.DesktopUI.Library.UserControls.ParametricSections;
using MiviZo.Steel.DesktopUI.Library.Windows;
using MiviZo.Steel.DesktopUI.Library.Windows.OptimizeSection;
using MiviZo.Steel.DesktopUI.Library.Windows.OptimizeSection.UC;
using MiviZo.Steel.Library.Models.Sections;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace MiviZo.Steel.DesktopUI.Library.UserControls
{
    /// <summary>
    /// Interaction logic for ParametricSectionsUC.xaml
    /// </summary>
    public partial class ParametricSectionsUC : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Stays null until SetUnitService runs, and both SetParametricSection overloads throw
        /// while it is null.
        /// </summary>
        private UnitService? _unitService;

        /// <summary>
        /// Set by DisplayTaperedOptions and never cleared here. SetUserControl passes it on to each
        /// new editor, and the tapered draw settings are shown only when it is set and
        /// TaperedSection is non-null.
        /// </summary>
        private bool _displayTaperedOptions;
        /// <summary>
        /// These three flags act as a radio group with the start view selected at first.
        /// DrawTaperedSection checks them in the order start, end, side.
        /// </summary>
        private bool _drawTaperedSide;
        private bool _drawTaperedStart = true;
        private bool _drawTaperedEnd;

        public bool DrawTaperedSide
        {
            get { return _drawTaperedSide; }
            // The assigned value is ignored, so any assignment, even false, selects the side view
            // and clears the other two flags. All three names are raised so that bound controls
            // stay consistent. Redrawing is left to TaperedDrawSettingsButton_Checked.
            set
            {
                _drawTaperedSide = true;
                _drawTaperedStart = false;
                _drawTaperedEnd = false;

                OnPropertyChanged("DrawTaperedSide");
                OnPropertyChanged("DrawTaperedStart");
                OnPropertyChanged("DrawTaperedEnd");
            }
        }

        public bool DrawTaperedStart
        {
            get { return _drawTaperedStart; }
            // As with DrawTaperedSide, any assignment selects the start view and clears the
            // others.
            set
            {
                _drawTaperedSide = false;
                _drawTaperedStart = true;
                _drawTaperedEnd = false;
                OnPropertyChanged("DrawTaperedSide");
                OnPropertyChanged("DrawTaperedStart");
                OnPropertyChanged("DrawTaperedEnd");
            }
        }

        public bool DrawTaperedEnd
        {
            get { return _drawTaperedEnd; }
            // Any assignment selects the end view and clears the others.
            set
            {
                _drawTaperedSide = false;
                _drawTaperedStart = false;
                _drawTaperedEnd = true;
                OnPropertyChanged("DrawTaperedSide");
                OnPropertyChanged("DrawTaperedStart");
                OnPropertyChanged("DrawTaperedEnd");
            }
        }

        /// <summary>
        /// Holds the current editor, which is null until a SetParametricSection overload runs.
        /// Section reads it without a null check, so Section must only be read once an editor is
        /// set. TaperedSection uses a null-conditional and yields null instead.
        /// </summary>
        private IParametricSections UserControl { get; set; } = null!;
        private ISection Section { get => UserControl.Section; }
        /// <summary>
        /// Non-null only when the editor exposes a tapered section. UpdateDrawing and the select
        /// button use this to choose between the tapered path and the plain path.
        /// </summary>
        private ITaperedSection? TaperedSection { get => UserControl?.TaperedSection; }

        public event PropertyChangedEventHandler? PropertyChanged;
        public event EventHandler<SectionChangedEventArgs>? SectionChangedEvent;
        public event EventHandler<TaperedSectionChangedEventArgs>? TaperedSectionChangedEvent;
        /// <summary>
        /// Passes on the results that the optimize dialog raises while it is open.
        /// </summary>
        public event EventHandler<FindOptimiseSectionEventArgs>? OpitimizeResultEvent;


        public ParametricSectionsUC()
        {
            InitializeComponent();

            // These canvas options are set once, so every later drawing shows axis, shear center
            // and measurements.
            BeamSectionCanvas.ShowAxis = true;
            BeamSectionCanvas.ShowShearCenter = true;
            BeamSectionCanvas.ShowMeasurements = true;
        }

        public void SetParametricSection(Type sectionType, ISection? section = null)
        {
            if (_unitService == null) throw new Exception("UnitService must be set");
            // A section whose runtime type differs from sectionType is dropped, so the editor
            // starts from null rather than from a mismatched object. For example, a WeldedISection
            // passed with typeof(FlatBar) produces a FlatBarUC built with null.
            if (section?.GetType() != sectionType) section = null;

            // Matches on the simple type name only. Any name not listed falls through to the
            // default editor.
            switch (sectionType.Name)
            {
                case "ParallelFlangeISection":
                    UserControl = new ParallelFlangeISectionUC(_unitService, section as ParallelFlangeISection);
                    break;
                case "WeldedISection":
                    UserControl = new WeldedISectionUC(_unitService, section as WeldedISection);
                    break;

                case "TaperedFlangeISection":
                    UserControl = new TaperedFlangeISectionUC(_unitService, section as TaperedFlangeISection);
                    break;

                case "HotRolledParallelFlangeChannel":
                    UserControl = new HotRolledParallelFlangeChannelUC(_unitService, section as HotRolledParallelFlangeChannel);
                    break;

                case "ColdFormedParallelFlangeChannel":
                    UserControl = new ColdFormedParallelFlangeChannelUC(_unitService, section as ColdFormedParallelFlangeChannel);
                    break;

                case "WeldedChannel":
                    UserControl = new WeldedChannelUC(_unitService, section as WeldedChannel);
                    break;

                case "TaperedFlangeChannel":
                    UserControl = new TaperedFlangeChannelUC(_unitService, section as TaperedFlangeChannel);
                    break;

                case "TaperedTSection":
                    UserControl = new TaperedTSectionUC(_unitService, section as TaperedTSection);
                    break;

                case "WeldedTSection":
                    UserControl = new WeldedTSectionUC(_unitService, section as WeldedTSection);
                    break;

                case "HotRolledEqualLegAngle":
                    UserControl = new HotRolledEqualLegAngleUC(_unitService, section as HotRolledEqualLegAngle);
                    break;

                case "HotRolledAngle":
                    UserControl = new HotRolledAngleUC(_unitService, section as HotRolledAngle);
                    break;

                case "ColdFormedAngle":
                    UserControl = new ColdFormedAngleUC(_unitService, section as ColdFormedAngle);
                    break;

                case "WeldedAngle":
                    UserControl = new WeldedAngleUC(_unitService, section as WeldedAngle);
                    break;

                case "HotRolledRectangularHollowSection":
                    UserControl = new HotRolledRectangularHollowSectionUC(_unitService, section as HotRolledRectangularHollowSection);
                    break;

                case "ColdFormedRectangularHollowSection":
                    UserControl = new ColdFormedRectangularHollowSectionUC(_unitService, section as ColdFormedRectangularHollowSection);
                    break;

                case "WeldedRectangularHollowSection":
                    UserControl = new WeldedRectangularHollowSectionUC(_unitService, section as WeldedRectangularHollowSection);
                    break;

                case "HotRolledSquareHollowSection":
                    UserControl = new HotRolledSquareHollowSectionUC(_unitService, section as HotRolledSquareHollowSection);
                    break;

                case "ColdFormedSquareHollowSection":
                    UserControl = new ColdFormedSquareHollowSectionUC(_unitService, section as ColdFormedSquareHollowSection);
                    break;

                case "WeldedSquareHollowSection":
                    UserControl = new WeldedSquareHollowSectionUC(_unitService, section as WeldedSquareHollowSection);
                    break;

                case "HotRolledCircularHollowSection":
                    UserControl = new HotRolledCircularHollowSectionUC(_unitService, section as HotRolledCircularHollowSection);
                    break;

                case "FlatBar":
                    UserControl = new FlatBarUC(_unitService, section as FlatBar);
                    break;

                case "RoundBar":
                    UserControl = new RoundBarUC(_unitService, section as RoundBar);
                    break;

                case "WeldedSinglySymmetricISection":
                    UserControl = new WeldedSinglySymmetricISectionUC(_unitService, section as WeldedSinglySymmetricISection);
                    break;

                case "HSQSection":
                    UserControl = new HSQSectionUC(_unitService, section as HSQSection);
                    break;

                case "HSQHSection":
                    UserControl = new HSQHSectionUC(_unitService, section as HSQHSection);
                    break;

                case "DoubleWeldedAngle":
                    UserControl = new DoubleWeldedAngleUC(_unitService, section as DoubleWeldedAngle);
                    break;

                case "DoubleHotRolledAngle":
                    UserControl = new DoubleHotRolledAngleUC(_unitService, section as DoubleHotRolledAngle);
                    break;

                case "DoubleHotRolledEqualLegAngle":
                    UserControl = new DoubleHotRolledEqualLegAngleUC(_unitService, section as DoubleHotRolledEqualLegAngle);
                    break;

                case "DoubleWeldedChannel":
                    UserControl = new DoubleWeldedChannelUC(_unitService, section as DoubleWeldedChannel);
                    break;

                case "DoubleHotRolledParallelFlangeChannel":
                    UserControl = new DoubleHotRolledParallelFlangeChannelUC(_unitService, section as DoubleHotRolledParallelFlangeChannel);
                    break;

                case "DoubleTaperedFlangeChannel":
                    UserControl = new DoubleTaperedFlangeChannelUC(_unitService, section as DoubleTaperedFlangeChannel);
                    break;

                // Unknown type names get an empty ParallelFlangeISectionUC, so UserControl is
                // never left unset after this switch.
                default:
                    UserControl = new ParallelFlangeISectionUC(_unitService, null);
                    break;
            }

            SetUserControl();
            SetParametricValidInfoBox();
        }

        /// <summary>
        /// Only two tapered type names have their own case. Both pass the tapered section to
        /// WeldedISectionUC or WeldedSinglySymmetricISectionUC.
        /// </summary>
        public void SetParametricSection(Type sectionType, ITaperedSection? section = null)
        {
            if (_unitService == null) throw new Exception("UnitService must be set");
            // Applies the same rule as the other overload: a section whose runtime type does not
            // match sectionType is replaced by null.
            if (section?.GetType() != sectionType) section = null;
            switch (sectionType.Name)
            {
                case "TaperedWeldedISection":
                    UserControl = new WeldedISectionUC(_unitService, section as TaperedWeldedISection);
                    break;

                case "TaperedWeldedSinglySymmetricISection":
                    UserControl = new WeldedSinglySymmetricISectionUC(_unitService, section as TaperedWeldedSinglySymmetricISection);
                    break;

                default:
                    UserControl = new ParallelFlangeISectionUC(_unitService, null);
                    break;
            }

            SetUserControl();
            SetParametricValidInfoBox();
        }


        /// <summary>
        /// Sizes the canvas as a square. UpdateLayout applies the new size before the redraw, and
        /// the redraw is skipped while no editor exists because UpdateDrawing reads Section.
        /// </summary>
        public void ChangeCanvasSize(double newSize, Thickness margin)
        {
            BeamSectionCanvas.Height = newSize;
            BeamSectionCanvas.Width = newSize;
            BeamSectionCanvas.Margin = margin;
            BeamSectionCanvas.UpdateLayout();

            if (UserControl != null)
            {
                UpdateDrawing();
            }
        }

        /// <summary>
        /// Also hands the service to the canvas, so this must run before any SetParametricSection
        /// call.
        /// </summary>
        internal void SetUnitService(UnitService unitService)
        {
            _unitService = unitService;
            BeamSectionCanvas.SetUnitService(_unitService);
        }

        internal void DisplayTaperedOptions()
        {
            // The flag is stored even when no editor exists yet, so SetUserControl can apply it to
            // the editor created later.
            _displayTaperedOptions = true;
            if (UserControl == null) return;

            UserControl.DisplayTaperedOptions();
        }

        /// <summary>
        /// Runs on each editor property change. Validity is updated first, then the drawing, then
        /// the visibility of the tapered settings.
        /// </summary>
        private void UserControl_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            SetParametricValidInfoBox();
            UpdateDrawing();
            SetTaperedParametricDrawSettingsVisibility();
        }

        private void UpdateDrawing()
        {
            // A tapered section takes precedence over the plain Section.
            if (TaperedSection != null)
            {
                DrawTaperedSection();
            }
            else
            {
                BeamSectionCanvas.DrawSteelSection(Section);
            }
        }

        /// <summary>
        /// Draws the start section, the end section or the side view, depending on which flag is
        /// set. Start is checked first, and nothing is drawn when TaperedSection is null.
        /// </summary>
        private void DrawTaperedSection()
        {
            if (TaperedSection != null)
            {
                if (_drawTaperedStart)
                {
                    BeamSectionCanvas.DrawSteelSection(TaperedSection.StartSection);
                }
                else if (_drawTaperedEnd)
                {
                    BeamSectionCanvas.DrawSteelSection(TaperedSection.EndSection);
                }
                else if (_drawTaperedSide)
                {
                    BeamSectionCanvas.DrawTaperedSteelSectionSide(TaperedSection);
                }
            }
        }

        private void SetUserControl()
        {
            // Unsubscribing before subscribing keeps the handler from being attached twice to the
            // same editor. The first draw happens before the subscription, so it is not triggered
            // through the event.
            if (UserControl == null) throw new Exception("UserControl must be set");
            UserControl.PropertiesChangedEvent -= UserControl_PropertiesChangedEvent;
            ParametricISectionStack.Children.Clear();
            // The cast is to the WPF UserControl type, so the editor object must derive from it
            // for the cast to succeed.
            ParametricISectionStack.Children.Add((UserControl)UserControl);
            UpdateDrawing();
            UserControl.PropertiesChangedEvent += UserControl_PropertiesChangedEvent;

            if (_displayTaperedOptions)
            {
                UserControl.DisplayTaperedOptions();
            }

            SetTaperedParametricDrawSettingsVisibility();
        }

        private void SetTaperedParametricDrawSettingsVisibility()
        {
            // The tapered settings are shown only when tapered options were requested and the
            // current editor holds a tapered section.
            if (_displayTaperedOptions && TaperedSection != null)
            {
                TaperedDrawSettings.Visibility = Visibility.Visible;
            }
            else
            {
                TaperedDrawSettings.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Redraws using whichever draw flag is currently set.
        /// </summary>
        private void TaperedDrawSettingsButton_Checked(object sender, RoutedEventArgs e)
        {
            DrawTaperedSection();
        }

        /// <summary>
        /// Invalid geometry disables the select button and shows the error message, so an invalid
        /// section cannot be passed on through SelectParametricISectionButton_Click.
        /// </summary>
        private void SetParametricValidInfoBox()
        {
            if (Section.IsGeometryValid)
            {
                ErrorMessage.Visibility = Visibility.Collapsed;
                SelectParametricISectionButton.IsEnabled = true;
            }
            else
            {
                SelectParametricISectionButton.IsEnabled = false;
                ErrorMessage.Visibility = Visibility.Visible;
            }
        }

        private void SelectParametricISectionButton_Click(object sender, RoutedEventArgs e)
        {
            // Exactly one of the two events fires, and the tapered one wins when a tapered section
            // exists.
            if (TaperedSection != null)
            {
                TaperedSectionChangedEvent?.Invoke(this, new TaperedSectionChangedEventArgs(TaperedSection));
            }
            else
            {
                SectionChangedEvent?.Invoke(this, new SectionChangedEventArgs(Section));
            }
        }

        private void Optimize_Click(object sender, RoutedEventArgs e)
        {
            // Opens a modal optimize dialog owned by this control's window, and optimize results
            // are relayed while it is open. On OK, the returned section rebuilds the editor
            // through its runtime type, and then SectionChangedEvent reports the new Section.
            var editSectionWindow = new OptimizeSectionWindow(Section, _unitService)
            {
                Owner = Window.GetWindow(this)
            };
            editSectionWindow.OptimiseEvent += OptimizeSectionWindow_OptimiseEvent;

            if (editSectionWindow.ShowDialog() == true)
            {
                var editedSection = editSectionWindow.Section;
                SetParametricSection(editedSection.GetType(), editedSection);
                SectionChangedEvent?.Invoke(this, new SectionChangedEventArgs(Section));
            }
        }

        private void OptimizeSectionWindow_OptimiseEvent(object? sender, FindOptimiseSectionEventArgs e)
        {
            // Passes the dialog on as sender, not this control.
            OpitimizeResultEvent?.Invoke(sender, e);
        }

        /// <summary>
        /// CallerMemberName fills in the caller's name when no name is given. The tapered setters
        /// pass explicit names because they also notify the properties next to them.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
