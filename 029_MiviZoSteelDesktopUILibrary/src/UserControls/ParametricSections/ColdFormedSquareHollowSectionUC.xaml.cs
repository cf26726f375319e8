/*
 * Edits a cold-formed square hollow section through three unit-aware length fields, h, t and ri,
 * each created from the section's values. Any field change rebuilds the section from the SI
 * values. When the section constructor throws, the fields are set back to the last accepted
 * section with the change handler detached. PropertiesChangedEvent is raised either way.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.Library.Models.Sections;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace MiviZo.Steel.DesktopUI.Library.UserControls.ParametricSections
{
    /// <summary>
    /// Interaction logic for ColdFormedSquareHollowSectionUC.xaml
    /// </summary>
    public partial class ColdFormedSquareHollowSectionUC : UserControl, IParametricSections
    {
        private readonly UnitService _unitService;

        /// <summary>
        /// _Section is set by its field initializer before this body runs, so without a model the
        /// fields start from a default square section.
        /// </summary>
        public ColdFormedSquareHollowSectionUC(UnitService unitService, ColdFormedSquareHollowSection model = null)
        {
            _unitService = unitService;
            if (model != null)
                _Section = model;


            h = _unitService.GeometryConverter.CreateValueWithUnit(_Section.h);
            t = _unitService.GeometryConverter.CreateValueWithUnit(_Section.t);
            ri = _unitService.GeometryConverter.CreateValueWithUnit(_Section.ri);

            h.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            t.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            ri.PropertiesChangedEvent += Value_PropertiesChangedEvent;

            InitializeComponent();
        }

        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        private ColdFormedSquareHollowSection _Section = new();
        /// <summary>
        /// Accepts only ColdFormedSquareHollowSection; any other section type throws
        /// ArgumentException and leaves the current section in place.
        /// </summary>
        public ISection Section
        {
            get { return _Section; }
            set
            {
                if (value is ColdFormedSquareHollowSection s)
                    _Section = s;
                else
                    throw new ArgumentException($"{value.Type} is not a valid section type for {GetType()}");
            }
        }

        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> h { get; }

        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> t { get; }

        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> ri { get; }

        public string GeometryUnit => _unitService.GeometryConverter.DisplayUnit;

        private void UpdateSection()
        {
            try
            {
                // The constructor is the only check made here on the three values together; a
                // throw sends control to the restore below.
                Section = new ColdFormedSquareHollowSection(h.GetSIValue(), t.GetSIValue(), ri.GetSIValue());
            }
            catch
            {
                // Detaching first keeps the three SetSIValue restores from calling UpdateSection
                // again.
                h.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                t.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                ri.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                h.SetSIValue(_Section.h);
                t.SetSIValue(_Section.t);
                ri.SetSIValue(_Section.ri);
                h.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                t.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                ri.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            }
            // Listeners are notified after a rejected edit too, once the fields hold the restored
            // values.
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// All three fields route here, so each edit runs one full rebuild attempt.
        /// </summary>
        private void Value_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            UpdateSection();
        }
    }
}
