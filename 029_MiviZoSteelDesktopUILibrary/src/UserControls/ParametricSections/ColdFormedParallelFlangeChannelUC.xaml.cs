/*
 * Keeps a ColdFormedParallelFlangeChannel model in step with the four length fields h, b, t and
 * ri, each shown in the geometry display unit. A change to any field rebuilds the model from all
 * four SI values. When the model's constructor throws, the fields are rolled back to the last
 * accepted model. PropertiesChangedEvent is then raised either way.
 */
using MiviZo.Steel.DesktopUI.Library.Services;
using MiviZo.Steel.Library.Models.Sections;
using GarveZa.Library;
using GarveZa.Library.Units;
using System.Windows.Controls;

namespace MiviZo.Steel.DesktopUI.Library.UserControls.ParametricSections
{
    /// <summary>
    /// Interaction logic for ColdFormedParallelFlangeChannelUC.xaml
    /// </summary>
    public partial class ColdFormedParallelFlangeChannelUC : UserControl, IParametricSections
    {
        public event EventHandler<EventArgs>? PropertiesChangedEvent;

        /// <summary>
        /// Assigned in the constructor to the given model or to a new default one, so it is set
        /// before the fields are created from it.
        /// </summary>
        private ColdFormedParallelFlangeChannel _Section;

        public ISection Section
        {
            get { return _Section; }
            set
            {
                // Any section that is not a ColdFormedParallelFlangeChannel is rejected with an
                // ArgumentException.
                if (value is ColdFormedParallelFlangeChannel _section)
                {
                    _Section = _section;
                }
                else
                {
                    throw new ArgumentException($"{value.Type} is not a valid section type for {GetType()}");
                }
            }
        }

        public ValueWithUnit<Lenght> h { get; }

        public ValueWithUnit<Lenght> b { get; }

        public ValueWithUnit<Lenght> t { get; }

        public ValueWithUnit<Lenght> ri { get; }

        public string GeometryUnit => _unitService.GeometryConverter.DisplayUnit;


        private readonly UnitService _unitService;

        public ColdFormedParallelFlangeChannelUC(UnitService unitService, ColdFormedParallelFlangeChannel? model = null)
        {
            _unitService = unitService;


            if (model is not null)
            {
                _Section = model;
            }
            else
            {
                _Section = new();
            }

            // The fields take their starting SI values from _Section before InitializeComponent
            // loads the markup.
            h = _unitService.GeometryConverter.CreateValueWithUnit(_Section.h);
            b = _unitService.GeometryConverter.CreateValueWithUnit(_Section.b);
            t = _unitService.GeometryConverter.CreateValueWithUnit(_Section.t);
            ri = _unitService.GeometryConverter.CreateValueWithUnit(_Section.ri);


            h.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            b.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            t.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            ri.PropertiesChangedEvent += Value_PropertiesChangedEvent;

            InitializeComponent();
        }

        private void UpdateSection()
        {
            try
            {
                // On success this replaces _Section; on a throw _Section stays as the last valid
                // model.
                Section = new ColdFormedParallelFlangeChannel(h.GetSIValue(), b.GetSIValue(), t.GetSIValue(), ri.GetSIValue());
            }
            catch
            {
                // Unsubscribing first keeps the rollback writes below from re-entering
                // UpdateSection through the change events.
                h.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                b.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                t.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                ri.PropertiesChangedEvent -= Value_PropertiesChangedEvent;

                h.SetSIValue(_Section.h);
                b.SetSIValue(_Section.b);
                t.SetSIValue(_Section.t);
                ri.SetSIValue(_Section.ri);

                h.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                b.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                t.PropertiesChangedEvent += Value_PropertiesChangedEvent;
                ri.PropertiesChangedEvent += Value_PropertiesChangedEvent;

            }

            // Raised whether the edit was kept or rolled back.
            PropertiesChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        private void Value_PropertiesChangedEvent(object? sender, EventArgs e)
        {
            UpdateSection();
        }
    }
}
