namespace MiviZo.Steel.DesktopUI.Library.UserControls.ParametricSections {
    public partial class TaperedFlangeISectionUC : System.Windows.Controls.UserControl, IParametricSections {
        private MiviZo.Steel.Library.Models.Sections.TaperedFlangeISection section = new MiviZo.Steel.Library.Models.Sections.TaperedFlangeISection();
        private readonly MiviZo.Steel.DesktopUI.Library.Services.UnitService _unitService;

        public TaperedFlangeISectionUC(MiviZo.Steel.DesktopUI.Library.Services.UnitService unitService, MiviZo.Steel.Library.Models.Sections.TaperedFlangeISection model = null) {
            _unitService = unitService;
            if (model != null) {
                section = model;
            }
            var geometry = _unitService.GeometryConverter;
            h = geometry.CreateValueWithUnit(section.h);
            b = geometry.CreateValueWithUnit(section.b);
            tw = geometry.CreateValueWithUnit(section.tw);
            tf = geometry.CreateValueWithUnit(section.tf);
            r1 = geometry.CreateValueWithUnit(section.r1);
            r2 = geometry.CreateValueWithUnit(section.r2);
            b1 = geometry.CreateValueWithUnit(section.b1);
            sf = _unitService.SlopeConverter.CreateValueWithUnit(section.sf);
            AttachValueHandlers();
            InitializeComponent();
        }

        public event System.EventHandler<System.EventArgs> PropertiesChangedEvent;

        public MiviZo.Steel.Library.Models.Sections.ISection Section {
            get { return section; }
            set {
                if (value is MiviZo.Steel.Library.Models.Sections.TaperedFlangeISection newSection) {
                    section = newSection;
                    return;
                }
                throw new System.ArgumentException($"{value.Type} is not a valid section type for {GetType()}");
            }
        }

        public bool IsGeometryValid => section.IsGeometryValid;

        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> h { get; }
        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> b { get; }
        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> tw { get; }
        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> tf { get; }
        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> r1 { get; }
        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> r2 { get; }
        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> b1 { get; }
        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Number> sf { get; }

        public string GeometryUnit => _unitService.GeometryConverter.DisplayUnit;
        public string SlopeUnit => _unitService.SlopeConverter.DisplayUnit;

        private void AttachValueHandlers() {
            h.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            b.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            tw.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            tf.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            r1.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            r2.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            b1.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            sf.PropertiesChangedEvent += Value_PropertiesChangedEvent;
        }

        private void DetachValueHandlers() {
            h.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
            b.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
            tw.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
            tf.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
            r1.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
            r2.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
            b1.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
            sf.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
        }

        private void UpdateSection() {
            try {
                Section = new MiviZo.Steel.Library.Models.Sections.TaperedFlangeISection(h.GetSIValue(), b.GetSIValue(), tw.GetSIValue(), tf.GetSIValue(), r1.GetSIValue(), r2.GetSIValue(), b1.GetSIValue(), sf.GetSIValue(), "");
            } catch {
                // Invalid input: restore the fields from the last valid section without re-triggering updates.
                DetachValueHandlers();
                h.SetSIValue(section.h);
                b.SetSIValue(section.b);
                tw.SetSIValue(section.tw);
                tf.SetSIValue(section.tf);
                r1.SetSIValue(section.r1);
                r2.SetSIValue(section.r2);
                b1.SetSIValue(section.b1);
                sf.SetSIValue(section.sf);
                AttachValueHandlers();
            }
            PropertiesChangedEvent?.Invoke(this, System.EventArgs.Empty);
        }

        private void Value_PropertiesChangedEvent(object sender, System.EventArgs e) {
            UpdateSection();
        }
    }
}
