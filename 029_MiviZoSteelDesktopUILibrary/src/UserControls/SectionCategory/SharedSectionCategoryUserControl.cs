using MiviZo.Steel.DesktopUI.Library.EventArguments;
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.Library.Models;
using MiviZo.Steel.Library.Models.Sections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace MiviZo.Steel.DesktopUI.Library.UserControls.SectionCategory
{
    /// <summary>
    /// Abstract base class for section category UserControls that provides shared functionality for section selection, display and calulcation.
    /// Provides common functionality, as well as an interface from implementing UserControls for the consumer.
    /// An implementing UserControl is a UserControl that has its own set of custom sections that can be assigned to the Parametric SectionUC.
    /// ParametricSectionUC already has most of the basic functionality for how to display a section ParameterUserControl containing a section
    /// of the type of the assigned section model, and then use that parameter UserControl to calculate geometry and dependent parameters of
    /// the section, set the section model to the results and display and send the resulting section to the consumer of that Control.
    /// BaseSectionUC provides the remaining functionality for list of user selected sections, and calculated standard sections with the
    /// ability to assign a section to any of either of the two ParametricSectionUCs.
    /// 
    /// This abstract class provides the shared public interface used by the consumer to set, read and clean sections.
    /// To limit the impact addading new section categories to this application, the public method to get the Section have also been created here.
    /// This means that adding new UserControl sections should not have to implement a GetSection() method, but instead subscribe to
    /// eventhandlers provided in this baseclass.
    /// </summary>
    public abstract class SharedSectionCategoryUserControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Null until SetUnitService is called, so GeometryUnit falls back to an empty string
        /// before then.
        /// </summary>
        protected UnitService _unitService;
        /// <summary>
        /// Set once any section type radio button has been checked, so the loaded default selection
        /// does not overwrite a section already set by the consumer.
        /// </summary>
        protected bool _IsSelectedSat;
        
        protected readonly SteelService _steelService = SteelService.GetInstance();
        protected Thickness _verticalButtomDockMargin = new(3, 30 , 0, 5);
        protected Thickness _defaultButtomDockMargin = new(0, 10, 5, 5);

        internal abstract BaseSectionCategoryUC SharedBaseSectionUC { get; }
        internal abstract IEnumerable<Type> TypeOptionList { get; }
        /// <summary>
        /// Spacing lives in a shared context rather than in this control, so every reader of
        /// Spacing sees the same value object.
        /// </summary>
        private DoubleSectionSpacingContext _doubleSectionSpacing = DoubleSectionSpacingContext.Current;

        public abstract void SetUpDefaultSections();
        public abstract void SetDefaultSelectedSectionTypeRadioButton();
        public abstract IEnumerable<Type> GetRelevantTypeOptionList(Type type);
        public abstract void ChangeButtonOrientation(Orientation orientation);
        protected abstract void SetSelectedSectionTypeRadioButton(Type sectionType);

        protected SharedSectionCategoryUserControl()
        {
            // Event wiring waits for Loaded because SharedBaseSectionUC is provided by the derived
            // class and is only usable after its InitializeComponent has run.
            Loaded += SharedSectionCategoryUserControl_Loaded;
        }

        public event PropertyChangedEventHandler? PropertyChanged;
        public event EventHandler<SectionChangedEventArgs>? SectionChangedEvent;
        public event EventHandler<TaperedSectionChangedEventArgs>? TaperedSectionChangedEvent;
        public event EventHandler<FindOptimiseSectionEventArgs>? OpitimizeResultEvent;
        public event EventHandler<CalculateStandardSectionResultEventArgs>? CalculateResultEvent;

        /// <summary>
        /// Gets Geometry unit
        /// </summary>
        public string GeometryUnit => _unitService?.GeometryConverter?.DisplayUnit ?? string.Empty;
        
        /// <summary>
        /// Setting this does not raise PropertyChanged, so bindings to
        /// DoubleSectionsSpacingVisibility are not refreshed by it.
        /// </summary>
        public bool UseDoubleSections { get; set; } = false;

        /// <summary>
        /// Hidden rather than Collapsed keeps the spacing field's layout space reserved when it is
        /// not shown.
        /// </summary>
        public Visibility DoubleSectionsSpacingVisibility => UseDoubleSections ? Visibility.Visible : Visibility.Hidden; 

        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> Spacing
        {
            get => _doubleSectionSpacing.Spacing; 
            protected set => _doubleSectionSpacing.Spacing = value;
        }


        /// <summary>
        /// Investigates if the provided Type of a section is assignable to any of the section models used by the UserControl.
        /// This is needed because the ParametricSectionUCs has their own EventHandler and the section models are not the same.
        /// It is provided to make finding the source of a eventhandler easier.
        /// </summary>
        public bool IsUCForType(Type type) => TypeOptionList.Any(item => item.IsEquivalentTo(type));

        /// <summary>
        /// Allows for the geometry unit to be changed.
        /// </summary>
        public virtual void SetUnitService(UnitService unitService)
        {
            _unitService = unitService;
            SharedBaseSectionUC.SetUnitService(unitService);
            OnPropertyChanged(nameof(GeometryUnit));
        }

        /// <summary>
        /// Sets the header for the calculated standard section table.
        /// </summary>
        public void SetResultHeader(List<string> resultHeader) => SharedBaseSectionUC.SetResultHeader(resultHeader);

        /// <summary>
        /// Sets the warning text and tooltip on the warning image.
        /// </summary>
        public void SetWarningText(string warningText, string? warningTooltipText = null) => SharedBaseSectionUC.SetWarningText(warningText, warningTooltipText);

        /// <summary>
        /// Clears all UI objects assinged with sections used in the calcualtion procedure, like the ComboBox and Tables.
        /// </summary>
        public void ClearSectionResults() => SharedBaseSectionUC.ClearSectionResults();

        /// <summary>
        /// Assigns a default list of sections to the BaseSectionUC.
        /// If no default sections are provided, then the default StandardSectionUC and CustomSectionUC will display no sections.
        /// Because custom sections and calculated standard sections can be displayed in their own Parameter ListViews,
        /// without the need of clicking the BaseSectionUC buttons, this method is not required.
        /// </summary>
        public void UpdateDefaultSections()
        {
            // The filter is reapplied with the current selection so that resetting the section
            // list does not widen what is displayed.
            SharedBaseSectionUC.SetSections(TypeOptionList);
            SharedBaseSectionUC.SetSectionTypeFilter(SharedBaseSectionUC.SelectedSectionTypes);
        }

        /// <summary>
        /// Sets the selected section, checks what type of section the section is, and displayes the corresponding StandardSectionUC.
        /// If the section is not found in the Steel SteelCatalogSectionList, then it is not a standard section, 
        /// and therefore the corresponding CustomSectionUC is selected with the corresponding section parameters added there.
        /// If you know in advance that the section is a standard section, it is better to assign the SelectedSection by suppling an index
        /// to the StandardSectionUC, because that will prevent many unnecessary sections being added to the SectionParameterList in the CustomSectionUC.
        /// </summary>
        public void SetSelectedSection(ISection section)
        {
            // A double section turns double mode on, and a single section turns it off.
            if (section is DoubleSection _section)
            {
                UseDoubleSections = true;
                // Spacing is given in SI units; the null-conditional skips it when the shared
                // context holds no spacing.
                Spacing?.SetSIValue(_section.Spacing);
                UpdateDoubleSectionCanvas(_section.GetType());
            }
            else
            {
                UseDoubleSections = false;
            }

            // The radio button is set before the filter so that _IsSelectedSat is already true if
            // Loaded fires afterwards.
            SetSelectedSectionTypeRadioButton(section.GetType());
            // GetRelevantTypeOptionList may throw for a type this control does not handle, so
            // callers should check IsUCForType first.
            SharedBaseSectionUC.SetSectionTypeFilter(GetRelevantTypeOptionList(section.GetType()));
            
            // A section counts as standard only by an exact name match against the steel service's
            // section options.
            if (IsStandardSection(section.Name))
            {
                SharedBaseSectionUC.SetToStandardSections();
            }
            else
            {
                SharedBaseSectionUC.SetToParametricSections(section);
            }


        }

        /// <summary>
        /// The tapered overload never enters double mode, because tapered sections are not paired
        /// here.
        /// </summary>
        public virtual void SetSelectedSection(ITaperedSection section)
        {
            SetSelectedSectionTypeRadioButton(section.GetType());
            SharedBaseSectionUC.SetSectionTypeFilter(GetRelevantTypeOptionList(section.GetType()));

            if (IsStandardSection(section.Name))
            {
                SharedBaseSectionUC.SetToStandardSections();
            }
            else
            {
                SharedBaseSectionUC.SetToParametricSections(section);
            }
        }

        internal virtual void DisplayDoubleSectionOptions() { }

        /// <summary>
        /// Displays the tapered section options in the BaseSectionUC
        /// </summary>
        internal void DisplayTaperedOptions() => SharedBaseSectionUC.DisplayTaperedOptions();

        /// <summary>
        /// Investigates if the made selection in the CustomSectionUC menu is the same as the valid sections provided in the parameter fields of the CustomSectionUC,
        /// and if they are assigns the selection to the CustomSectionUCs ParametricSectionUC.
        /// If no selection is assigned in the SectionListBox, then the SelectedIndex of the ListBox is set to 0 of the item (if it is one).
        /// This is purposly done when invoked by OnListViewParameterChanged and CustomSectionTabItemSelectionChanged events
        /// by setting isListBoxItemAdded to true, to remove any dublicates caused by the OnListViewParameterChanged with isForced = false event
        /// caused by updating described above.
        /// </summary>
        internal void MarkSelectedSectionIfValid(ISection section) => SharedBaseSectionUC.MarkSelectedSectionIfValid(section);

        protected bool IsStandardSection(string sectionName) => _steelService.SectionOptions.Contains(sectionName);

        protected virtual void UpdateDoubleSectionCanvas(Type type) { }

        private void StandardSectionsUserControl_CalculateResultEvent(object sender, CalculateStandardSectionResultEventArgs e)
        {
            CalculateResultEvent?.Invoke(sender, e);
        }

        private void _SectionChangedEvent(object sender, SectionChangedEventArgs e)
        {
            // While double mode is on, single sections coming from the base control are wrapped
            // using the current SI spacing, so the consumer receives the paired section. With no
            // spacing set, the single section is passed on unchanged.
            if(UseDoubleSections && e.SelectedSection is not DoubleSection && _doubleSectionSpacing.Spacing is not null)
            {
                // For example, a WeldedChannel with a spacing of 0.01 in SI is sent on as a
                // DoubleWeldedChannel at that spacing.
                SectionChangedEvent?.Invoke(sender, new(ConvertSectionToDoubleSection(e.SelectedSection, _doubleSectionSpacing.Spacing.GetSIValue())));       
            }
            else
            {
                SectionChangedEvent?.Invoke(sender, e);
            }
        }

        private void _TaperedSectionChangedEvent(object sender, TaperedSectionChangedEventArgs e)
        {
            TaperedSectionChangedEvent?.Invoke(sender, e);
        }

        private void _OpitimizeResultEvent(object sender, FindOptimiseSectionEventArgs e)
        {
            OpitimizeResultEvent?.Invoke(sender, e);
        }

        /// <summary>
        /// Exclusively invoked here to make sure only one subscription is made to the events.
        /// IF called multiple times it is because you have forgotten to unsubscribe to the event.
        /// </summary>
        private void SharedSectionCategoryUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            SharedBaseSectionUC.SectionChangedEvent += _SectionChangedEvent;
            SharedBaseSectionUC.TaperedSectionChangedEvent += _TaperedSectionChangedEvent;
            SharedBaseSectionUC.OpitimizeResultEvent += _OpitimizeResultEvent;
            SharedBaseSectionUC.CalculateResultEvent += StandardSectionsUserControl_CalculateResultEvent;
            // The handler unsubscribes itself, because Loaded can fire again when the control is
            // re-parented and would otherwise add duplicate subscriptions.
            Loaded -= SharedSectionCategoryUserControl_Loaded;
            // This runs last so that the default type is chosen only after the event forwarding is
            // in place.
            SetDefaultSelectedSectionTypeRadioButton();
        }

        /// <summary>
        /// Types with no double counterpart fall through and are returned as they are, so the
        /// result may still be a single section.
        /// </summary>
        private static ISection ConvertSectionToDoubleSection(ISection section, double spacing)
        {
            return section switch
            {
                HotRolledParallelFlangeChannel _section => new DoubleHotRolledParallelFlangeChannel(_section, spacing),
                TaperedFlangeChannel _taperedSection => new DoubleTaperedFlangeChannel(_taperedSection, spacing),
                HotRolledAngle _angle => new DoubleHotRolledAngle(_angle, spacing),
                HotRolledEqualLegAngle _angle => new DoubleHotRolledEqualLegAngle(_angle, spacing),
                WeldedAngle _angle => new DoubleWeldedAngle(_angle, spacing),
                WeldedChannel _channel => new DoubleWeldedChannel(_channel, spacing),
                _ => section
            };
        }

        protected void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new(propertyName));
        }
    }
}
