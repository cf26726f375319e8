namespace MiviZo.Steel.DesktopUI.Library.UserControls.ParametricSections {
    public partial class RoundBarUC : System.Windows.Controls.UserControl, IParametricSections {
        private MiviZo.Steel.Library.Models.Sections.RoundBar section = new MiviZo.Steel.Library.Models.Sections.RoundBar();
        private readonly MiviZo.Steel.DesktopUI.Library.Services.UnitService _unitService;

        public RoundBarUC(MiviZo.Steel.DesktopUI.Library.Services.UnitService unitService, MiviZo.Steel.Library.Models.Sections.RoundBar model = null) {
            _unitService = unitService;
            if (model != null) {
                section = model;
            }
            d = _unitService.GeometryConverter.CreateValueWithUnit(section.d);
            d.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            InitializeComponent();
        }

        public event System.EventHandler<System.EventArgs> PropertiesChangedEvent;

        public MiviZo.Steel.Library.Models.Sections.ISection Section {
            get { return section; }
            set {
                if (value is MiviZo.Steel.Library.Models.Sections.RoundBar newSection) {
                    section = newSection;
                    return;
                }
                throw new System.ArgumentException($"{value.Type} is not a valid section type for {GetType()}");
            }
        }

        public GarveZa.Library.ValueWithUnit<GarveZa.Library.Units.Lenght> d { get; }

        public string GeometryUnit => _unitService.GeometryConverter.DisplayUnit;

        private void UpdateSection() {
            try {
                Section = new MiviZo.Steel.Library.Models.Sections.RoundBar(d.GetSIValue(), "");
            } catch {
                // Invalid input: restore the field from the last valid section without re-triggering updates.
                d.PropertiesChangedEvent -= Value_PropertiesChangedEvent;
                d.SetSIValue(section.d);
                d.PropertiesChangedEvent += Value_PropertiesChangedEvent;
            }
            PropertiesChangedEvent?.Invoke(this, System.EventArgs.Empty);
        }

        private void Value_PropertiesChangedEvent(object sender, System.EventArgs e) {
            UpdateSection();
        }
    }
}
