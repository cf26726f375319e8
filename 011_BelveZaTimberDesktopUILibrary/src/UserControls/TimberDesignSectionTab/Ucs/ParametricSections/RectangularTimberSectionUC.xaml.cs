/*
 * Edits a rectangular timber section, and optionally a tapered one, through width, height and a
 * second height h1. When h1 holds no value, the section is not tapered. Any change to the three
 * values runs UpdateSection, which rebuilds Section and, if h1 has a value, TaperedSection, then
 * raises PropertiesChangedEvent. A failed rebuild restores the fields from the last accepted
 * section. While h1 is disabled, its box mirrors the height, kept current by
 * H_PropertiesChangedEvent.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using ZenraTor.WPF.Library;
using ZenraTor.WPF.Library.UserControls;
using GarveZa.Library;
using GarveZa.Library.Units;
using BelveZa.Timber.DesktopUI.Library.Services;
using BelveZa.Timber.Library.Models.TimberSection;

namespace BelveZa.Timber.DesktopUI.Library.UserControls.TimberDesignSectionTab.Ucs.ParametricSections
{
    /// <summary>
    /// Interaction logic for RectangularTimberSectionUC.xaml
    /// </summary>
    public partial class RectangularTimberSectionUC : UserControl, IParametricSections
    {
        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        /// <summary>
        /// Without this constructor, a call with no argument would match both single-argument
        /// constructors, because both default their parameter to null. It uses the plain-section
        /// path with a 0.1 by 0.1 model.
        /// </summary>
        public RectangularTimberSectionUC() : this(new RectangularTimberSection(0.1, 0.1))
        {
        }

        private RectangularTimberSection section = new RectangularTimberSection(0.1, 0.1);
        private RectangularTimberTaperedSection? _taperedSection = null;
        public ITimberSection Section
        {
            get => section;
            set
            {
                if (value is RectangularTimberSection t)
                {
                    section = t;
                }
                else
                    throw new ArgumentException($"{value} is not a valid section type for {GetType()}");
            }
        }

        /// <summary>
        /// Accepts a RectangularTimberTaperedSection or null; any other tapered type throws
        /// ArgumentException.
        /// </summary>
        public ITimberTaperedSection? TaperedSection
        {
            get => _taperedSection;
            set
            {
                if(value is RectangularTimberTaperedSection t)
                    _taperedSection = t;
                else if(value == null)
                    _taperedSection = null;
                else
                    throw new ArgumentException($"{value} is not a valid section type for {GetType()}");
            }
        }

        public ValueWithUnit<Lenght> SectionWidth { get; }
        public ValueWithUnit<Lenght> SectionHeight { get; }
        public NullableValueWithUnit<Lenght> SectionHeight1 { get; }

        /// <summary>
        /// While h1 is disabled, the box shows h, so it reads as an untapered section; writes
        /// always go to SectionHeight1.
        /// </summary>
        public string h1DisplayValue
        {
            get
            {
                if (h1Enabled) return SectionHeight1.Value;
                else return SectionHeight.Value;
            }
            set
            {
                SectionHeight1.Value = value;
            }
        }
        /// <summary>
        /// Enabled means SectionHeight1 holds an SI value. Enabling copies h, so the section starts
        /// untapered (h = 0.3 gives h1 = 0.3), and disabling clears it. The binding refresh
        /// switches the box between its own value and the mirrored h before the sections are
        /// rebuilt.
        /// </summary>
        public bool h1Enabled
        {
            get => SectionHeight1.GetSIValue().HasValue;
            set 
            {
                if (value)
                {
                    SectionHeight1.SetSIValue(SectionHeight.GetSIValue());
                }
                else
                {
                    SectionHeight1.SetSIValue(null);
                }

                h1Control.GetBindingExpression(DeactivatableTextBoxWithUnit.ValueTextProperty).UpdateTarget();
                UpdateSection();
            }
        }
        public string GeometryUnit => UnitService.GeometryConverter.DisplayUnit;
        public RectangularTimberSectionUC(RectangularTimberSection? model = null)
        {
            if (model != null)
            {
                section = model;
            }

            SectionWidth = UnitService.GeometryConverter.CreateValueWithUnit(section.Width);
            SectionHeight = UnitService.GeometryConverter.CreateValueWithUnit(section.Height);
            // h1 starts empty, so a plain section opens with tapering switched off.
            SectionHeight1 = UnitService.GeometryConverter.CreateNullableValueWithUnit(null);

            SectionWidth.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            SectionHeight.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            // Height has two handlers: one rebuilds the sections, and the other keeps the mirrored
            // h1 box in step.
            SectionHeight.PropertiesChangedEvent += H_PropertiesChangedEvent;
            SectionHeight1.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            // InitializeComponent runs after the values exist so that the XAML bindings can find
            // them.
            InitializeComponent();
        }
        /// <summary>
        /// The plain section takes the model's width and start height, and h1 takes its end height.
        /// SectionHeight1 always gets a value here (the end height, or 0 without a model), so
        /// h1Enabled starts true. Without a model, the fields start at 0 in SI while section keeps
        /// 0.1 by 0.1.
        /// </summary>
        public RectangularTimberSectionUC(RectangularTimberTaperedSection? model = null)
        {
            if (model != null)
            {
                _taperedSection = model;
                section = new RectangularTimberSection(model.Width, model.StartHeight);
            }

            SectionWidth = UnitService.GeometryConverter.CreateValueWithUnit(_taperedSection?.Width ?? 0);
            SectionHeight = UnitService.GeometryConverter.CreateValueWithUnit(_taperedSection?.StartHeight ?? 0);
            SectionHeight1 = UnitService.GeometryConverter.CreateNullableValueWithUnit(_taperedSection?.EndHeight ?? 0);

            SectionWidth.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            SectionHeight.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            SectionHeight.PropertiesChangedEvent += H_PropertiesChangedEvent;
            SectionHeight1.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            InitializeComponent();
        }

        public void DisplayTaperedOptions()
        {
            h1Title.Visibility = Visibility.Visible;
            h1Control.Visibility = Visibility.Visible;
        }

        private void UpdateSection()
        {
            try
            {
                // Section is assigned before TaperedSection. If only the tapered constructor
                // throws, the rollback reads the already updated Section, so width and h keep the
                // edited values and TaperedSection keeps its previous one.
                Section = new RectangularTimberSection(SectionWidth.GetSIValue(), SectionHeight.GetSIValue());
                if (h1Enabled)
                    TaperedSection = new RectangularTimberTaperedSection(SectionWidth.GetSIValue(), SectionHeight.GetSIValue(), SectionHeight1.GetSIValue() ?? SectionHeight.GetSIValue());
                else TaperedSection = null;
            }
            catch
            {
                // All four subscriptions are removed so that the values set during the rollback,
                // if they raise events, neither re-enter UpdateSection nor refresh the h1 box.
                SectionWidth.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                SectionHeight.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                SectionHeight.PropertiesChangedEvent -= H_PropertiesChangedEvent;
                SectionHeight1.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                SectionWidth.SetSIValue(section.Width);
                SectionHeight.SetSIValue(section.Height);
                // Reverting sets an enabled h1 to the last h, leaving an untapered value; a disabled
                // h1 stays off.
                SectionHeight1.SetSIValue(h1Enabled ? section.Height : (double?)null);
                SectionWidth.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                SectionHeight.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                SectionHeight.PropertiesChangedEvent += H_PropertiesChangedEvent;
                SectionHeight1.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            }

            // This is raised whether the rebuild succeeded or was rolled back.
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        private void Value_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            UpdateSection();
        }
        private void H_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            // Only a disabled h1 mirrors h, so only then does its box need refreshing; an enabled
            // h1 keeps its own value.
            if(!h1Enabled)
                h1Control.GetBindingExpression(DeactivatableTextBoxWithUnit.ValueTextProperty).UpdateTarget();
        }
    }
}
