/*
 * A WPF user control that holds a standard-section picker and a parametric-section editor in the
 * same grid cell and shows one at a time. It re-raises the children's section, tapered-section,
 * optimise and calculate events to its own subscribers. Callers pass the allowed section types to
 * SetSectionTypeFilter, which stores them. The control then switches to the standard view when the
 * shared steel service holds a matching standard section, and to the parametric view otherwise.
 * The parametric path builds a default section by reflection from the first selected type, using
 * the current double-section spacing when one is set. SelectedSectionTypes must hold at least one
 * type before any parametric switch, or an exception is thrown.
 */
using MiviZo.Steel.DesktopUI.Library.EventArguments;
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.Library.Models.Sections;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace MiviZo.Steel.DesktopUI.Library.UserControls.SectionCategory
{
    public partial class BaseSectionCategoryUC : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Shared service whose StandardSections catalogue is searched by SetSections and
        /// SetSectionTypeFilter.
        /// </summary>
        protected readonly SteelService _steelService = SteelService.GetInstance();
        /// <summary>
        /// Reference read from Current once, when the control is built; every later parametric
        /// switch reads Spacing from this same object.
        /// </summary>
        private DoubleSectionSpacingContext _doubleSectionSpacing = DoubleSectionSpacingContext.Current;

        /// <summary>
        /// Null until a filter or the property is assigned; both SetToParametricSections overloads
        /// throw while it is null or empty.
        /// </summary>
        private IEnumerable<Type>? _selectedSectionTypes;

        private bool _displayStandardSections;

        /// <summary>
        /// Subscribes forwarding handlers to the child controls. Both children's
        /// SectionChangedEvent feed the same outgoing event, and the original sender is passed
        /// through so subscribers can tell them apart.
        /// </summary>
        public BaseSectionCategoryUC()
        {
            InitializeComponent();

            // Wire up user controls event handlers
            ParametricSectionUserControl.SectionChangedEvent += _SectionChangedEvent;
            ParametricSectionUserControl.TaperedSectionChangedEvent += _TaperedSectionChangedEvent;
            ParametricSectionUserControl.OpitimizeResultEvent += _OpitimizeResultEvent;

            StandardSectionsUserControl.CalculateResultEvent += StandardSectionsUserControl_CalculateResultEvent;
            StandardSectionsUserControl.SectionChangedEvent += _SectionChangedEvent;
        }

        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

        public event EventHandler<SectionChangedEventArgs>? SectionChangedEvent;

        public event EventHandler<TaperedSectionChangedEventArgs>? TaperedSectionChangedEvent;

        public event EventHandler<FindOptimiseSectionEventArgs>? OpitimizeResultEvent;

        public event EventHandler<CalculateStandardSectionResultEventArgs>? CalculateResultEvent;

        public IEnumerable<Type> SelectedSectionTypes
        {
            get => _selectedSectionTypes;
            // The setter rejects null, but the getter still returns null until the first
            // assignment.
            set => _selectedSectionTypes = value ?? throw new ArgumentNullException(nameof(SelectedSectionTypes));
        }

        public bool DisplayStandardSections
        {
            get => _displayStandardSections;
            // Raises PropertyChanged on every assignment, even when the value is unchanged.
            set
            {
                _displayStandardSections = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Both children receive the same UnitService instance.
        /// </summary>
        public void SetUnitService(UnitService unitService)
        {
            ParametricSectionUserControl.SetUnitService(unitService);
            StandardSectionsUserControl.SetUnitService(unitService);
        }

        public void SetResultHeader(List<string> resultHeader)
        {
            StandardSectionsUserControl.SetResultHeader(resultHeader);
        }

        public void ClearSectionResults()
        {
            StandardSectionsUserControl.ClearSectionResults();
        }

        public void ChangeButtonOrientation(Orientation orientation)
        {
            // Vertical puts the buttons in column 0 across rows 0–1 and both section controls in
            // column 1 across rows 0–2, with a 210 canvas, a top margin of 3 and the optimise
            // button hidden. Any other orientation puts the buttons across row 0 and the section
            // controls across row 2, with a 250 canvas. Both section controls always share one
            // cell, so only their visibility decides which one shows.
            if (orientation == Orientation.Vertical)
            {
                // buttons
                Grid.SetRow(ButtonPanel, 0);
                Grid.SetRowSpan(ButtonPanel, 2);
                Grid.SetColumn(ButtonPanel, 0);
                Grid.SetColumnSpan(ButtonPanel, 1);

                // standard section control
                Grid.SetRow(StandardSectionsUserControl, 0);
                Grid.SetRowSpan(StandardSectionsUserControl, 3);
                Grid.SetColumn(StandardSectionsUserControl, 1);
                Grid.SetColumnSpan(StandardSectionsUserControl, 1);

                // parametric section control
                Grid.SetRow(ParametricSectionUserControl, 0);
                Grid.SetRowSpan(ParametricSectionUserControl, 3);
                Grid.SetColumn(ParametricSectionUserControl, 1);
                Grid.SetColumnSpan(ParametricSectionUserControl, 1);

                ParametricSectionUserControl.ChangeCanvasSize(210, new(0, 3, 0, 0));
                ParametricSectionUserControl.OptimizeParametricISectionButton.Visibility = Visibility.Collapsed;
            }
            else
            {
                // buttons
                Grid.SetRow(ButtonPanel, 0);
                Grid.SetRowSpan(ButtonPanel, 1);
                Grid.SetColumn(ButtonPanel, 0);
                Grid.SetColumnSpan(ButtonPanel, 2);

                // standard section control
                Grid.SetRow(StandardSectionsUserControl, 2);
                Grid.SetRowSpan(StandardSectionsUserControl, 1);
                Grid.SetColumn(StandardSectionsUserControl, 0);
                Grid.SetColumnSpan(StandardSectionsUserControl, 2);

                // parametric section control
                Grid.SetRow(ParametricSectionUserControl, 2);
                Grid.SetRowSpan(ParametricSectionUserControl, 1);
                Grid.SetColumn(ParametricSectionUserControl, 0);
                Grid.SetColumnSpan(ParametricSectionUserControl, 2);

                ParametricSectionUserControl.ChangeCanvasSize(250, new(0));
                ParametricSectionUserControl.OptimizeParametricISectionButton.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// A null tooltip leaves any earlier tooltip in place. A null or empty warningText hides
        /// the whole dock.
        /// </summary>
        public void SetWarningText(string warningText, string warningTooltipText = null)
        {
            WarningText.Text = warningText;

            if (warningTooltipText != null)
            {
                WarningDock.ToolTip = new ZenraTor.WPF.Library.UserControls.TextBlockWithSubscript() { Text = warningTooltipText };
            }

            WarningDock.Visibility = string.IsNullOrEmpty(warningText) ? Visibility.Collapsed : Visibility.Visible;
        }

        internal void DisplayTaperedOptions()
        {
            ParametricSectionUserControl.DisplayTaperedOptions();
        }

        /// <summary>
        /// Keeps catalogue sections whose runtime type is equivalent to one of sectionTypes;
        /// subclasses of a listed type do not match. If nothing matches, the child's current list
        /// is left unchanged.
        /// </summary>
        internal void SetSections(IEnumerable<Type> sectionTypes)
        {
            // Where is lazy, so the filter runs again for Any and for each enumeration inside the
            // child.
            var sections = _steelService.StandardSections.Where(item =>
            {
                return sectionTypes.Any(item2 => item2.IsEquivalentTo(item.GetType()));
            });

            if (sections.Any())
            {
                StandardSectionsUserControl.SetSections(sections);
            }
        }

        /// <summary>
        /// Sets the section type to use as filter and displays the UI control which eventually
        /// matches with the section type.
        /// </summary>
        /// <param name="sectionType">Type to use as section filter.</param>
        internal void SetSectionTypeFilter(Type sectionType)
        {
            // Wraps the single type so both overloads share one path.
            SetSectionTypeFilter(new[] { sectionType });
        }

        internal void SetSectionTypeFilter(IEnumerable<Type> sectionTypes)
        {
            // Stores the types as given, including DoubleSection types; only the standard-section
            // filter below is reduced to base types.
            SelectedSectionTypes = sectionTypes;

            // set filter for standard sections
            var selectedStandardTypes = sectionTypes.Select(GetSingleSectionType);

            var showStandardSections = _steelService.StandardSections.Any(item =>
            {
                return selectedStandardTypes.Any(SelectedSectionType => item.GetType().IsEquivalentTo(SelectedSectionType));
            });

            // True when at least one catalogue item's runtime type equals a mapped type.
            if (showStandardSections)
            {
                StandardSectionsUserControl.SetSectionTypeFilter(selectedStandardTypes);
                SetToStandardSections();
            }

            // set filter for parametric sections
            else
            {
                // Always passes true in this branch, because no standard section exists for the
                // filter, so ToggleParametricSectionButton is disabled.
                SetToParametricSections(disableStandardSectionButton: !showStandardSections);
            }
        }

        /// <summary>
        /// Re-enables the toggle without checking SelectedSectionTypes.
        /// </summary>
        internal void SetToStandardSections()
        {
            ParametricSectionUserControl.Visibility = Visibility.Collapsed;
            StandardSectionsUserControl.Visibility = Visibility.Visible;

            ToggleParametricSectionButton.IsEnabled = true;
            DisplayStandardSections = true;
        }

        /// <summary>
        /// When no section is given, a default is built from the first selected type.
        /// Activator.CreateInstance needs a public parameterless constructor. If the type is
        /// neither ISection nor ITaperedSection, section stays null and null is passed to the
        /// child.
        /// </summary>
        internal void SetToParametricSections(ISection? section = null, bool? disableStandardSectionButton = null)
        {
            if (SelectedSectionTypes == null || !SelectedSectionTypes.Any())
            {
                throw new Exception("SelectedSectionType must be set");
            }

            if (section == null)
            {
                var type = SelectedSectionTypes.First();
                if (typeof(ISection).IsAssignableFrom(type))
                {
                    var sectionBase = (ISection)Activator.CreateInstance(type);
                    // For a double section with a spacing set, the code looks for a (base type,
                    // double) constructor. It feeds that constructor the default instance's
                    // BaseSection and the spacing in SI units. Without such a constructor, the
                    // default instance is used as is.
                    if (sectionBase is DoubleSection doubleSection && _doubleSectionSpacing.Spacing != null)
                    {
                        var spacingValueSI = _doubleSectionSpacing.Spacing.GetSIValue();
                        Type baseSectionType = doubleSection.BaseSection.GetType();

                        var dsctor = type.GetConstructor(new[] { baseSectionType, typeof(double) });
                        if (dsctor != null)
                        {
                            section = (ISection)dsctor.Invoke(new object[] { doubleSection.BaseSection, spacingValueSI });
                        }
                        else
                        {
                            section = sectionBase;
                        }
                    }
                    else
                    {
                        section = sectionBase;
                    }
                }
                else if (typeof(ITaperedSection).IsAssignableFrom(type))
                {
                    // A tapered type is handed to the ITaperedSection overload with the same flag,
                    // and this method stops here.
                    SetToParametricSections((ITaperedSection)Activator.CreateInstance(type), disableStandardSectionButton);
                    return;
                }
            }

            // A null flag leaves IsEnabled as it was; only an explicit true or false changes it.
            if (disableStandardSectionButton == true)
            {
                ToggleParametricSectionButton.IsEnabled = false;
            }
            else if (disableStandardSectionButton == false)
            {
                ToggleParametricSectionButton.IsEnabled = true;
            }

            StandardSectionsUserControl.Visibility = Visibility.Collapsed;
            ParametricSectionUserControl.Visibility = Visibility.Visible;

            // The Unchecked handler is detached while DisplayStandardSections is set to false and
            // reattached afterwards. An Unchecked raised by this change therefore cannot call back
            // into SetToParametricSections and rebuild a default section.
            ToggleParametricSectionButton.Unchecked -= ParametricSectionButton_Click;
            DisplayStandardSections = false;
            ToggleParametricSectionButton.Unchecked += ParametricSectionButton_Click;


            // Passes the first selected type together with the section, which may still be null.
            ParametricSectionUserControl.SetParametricSection(SelectedSectionTypes.First(), section);

        }

        /// <summary>
        /// Takes the tapered section as given without building a default, then applies the same
        /// toggle, visibility and handler steps as the ISection overload.
        /// </summary>
        internal void SetToParametricSections(ITaperedSection section, bool? disableStandardSectionButton = null)
        {
            if (SelectedSectionTypes == null || !SelectedSectionTypes.Any())
            {
                throw new Exception("SelectedSectionType must be set");
            }

            if (disableStandardSectionButton == true)
            {
                ToggleParametricSectionButton.IsEnabled = false;
            }
            else if (disableStandardSectionButton == false)
            {
                ToggleParametricSectionButton.IsEnabled = true;
            }

            StandardSectionsUserControl.Visibility = Visibility.Collapsed;
            ParametricSectionUserControl.Visibility = Visibility.Visible;

            ToggleParametricSectionButton.Unchecked -= ParametricSectionButton_Click;
            DisplayStandardSections = false;
            ToggleParametricSectionButton.Unchecked += ParametricSectionButton_Click;

            ParametricSectionUserControl.SetParametricSection(SelectedSectionTypes.First(), section);
        }

        /// <summary>
        /// Forwards only while the standard view is active; otherwise the call does nothing.
        /// </summary>
        internal void MarkSelectedSectionIfValid(ISection section)
        {
            if (DisplayStandardSections)
            {
                StandardSectionsUserControl.MarkSelectedSectionIfValid(section);
            }
        }

        /// <summary>
        /// Return the base section type of a DoubleSection, otherwise return the type
        /// itself.
        /// </summary>
        /// <param name="type">Section type to get single type from.</param>
        /// <returns>Single element type.</returns>
        private static Type GetSingleSectionType(Type type)
        {
            // Types that are not DoubleSection, or not derived from it, are returned unchanged.
            if (!typeof(DoubleSection).IsAssignableFrom(type))
            {
                return type;
            }

            // DeclaredOnly means BaseSection must be declared on this exact type. If it is only
            // inherited from a base class, the lookup returns null and the double type itself is
            // returned.
            return type.GetProperty("BaseSection", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)?.PropertyType ?? type;
        }

        private void StandardSectionButton_Click(object sender, RoutedEventArgs e)
        {
            SetToStandardSections();
        }

        /// <summary>
        /// Guards only against null; an empty SelectedSectionTypes still makes
        /// SetToParametricSections throw.
        /// </summary>
        private void ParametricSectionButton_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedSectionTypes != null)
            {
                SetToParametricSections();
            }
        }

        /// <summary>
        /// CallerMemberName fills in the calling property's name, for example
        /// "DisplayStandardSections".
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Re-raises with the child's sender rather than this control.
        /// </summary>
        private void StandardSectionsUserControl_CalculateResultEvent(object? sender, CalculateStandardSectionResultEventArgs e)
        {
            CalculateResultEvent?.Invoke(sender, e);
        }

        /// <summary>
        /// Shared by both children, so the sender identifies which one changed.
        /// </summary>
        private void _SectionChangedEvent(object? sender, SectionChangedEventArgs e)
        {
            SectionChangedEvent?.Invoke(sender, e);
        }

        /// <summary>
        /// Only the parametric child raises tapered changes.
        /// </summary>
        private void _TaperedSectionChangedEvent(object? sender, TaperedSectionChangedEventArgs e)
        {
            TaperedSectionChangedEvent?.Invoke(sender, e);
        }

        /// <summary>
        /// Only the parametric child raises optimise results.
        /// </summary>
        private void _OpitimizeResultEvent(object? sender, FindOptimiseSectionEventArgs e)
        {
            OpitimizeResultEvent?.Invoke(sender, e);
        }
    }
}
