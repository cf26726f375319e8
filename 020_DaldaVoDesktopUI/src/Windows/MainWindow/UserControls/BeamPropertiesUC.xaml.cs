/*
 * Keeps a tab control of steel, concrete and timber column editors in step with the
 * ColumnProperties of the shared StateService model. On construction and on each new-model event,
 * the model's current object goes to the editor of its type, and that editor's tab is selected.
 * When the user switches tabs, the object held by the editor behind the new tab becomes the
 * model's ColumnProperties. The tab handler is detached while tabs are set from the model, so
 * selecting from code never writes back.
 */
using System.ComponentModel;
using System.Windows.Controls;
using DaldaVo.DesktopUI.Services;
using DaldaVo.Library.Models.ColumnProperties;

namespace DaldaVo.DesktopUI.Windows.MainWindow.UserControls
{
    public partial class BeamPropertiesUC : UserControl, INotifyPropertyChanged
    {
        private readonly StateService _stateService = StateService.GetInstance();

        public BeamPropertiesUC()
        {
            InitializeComponent();
            // Update runs after InitializeComponent because it uses the named XAML elements, which
            // exist only after that call.
            Update();

            // Every new model goes through Update again, so the tabs and editors follow the loaded
            // model.
            _stateService.NewModelEvent += FileService_NewModelEvent;
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        public void Update()
        {
            // SetBeamProperties runs first so the steel and timber refreshes below use the Beam
            // just assigned; the concrete editor only gets its Beam.
            SetBeamProperties();
            SteelBeamData.Update();
            TimberBeamData.Update();
        }

        private void SetBeamProperties()
        {
            // Selecting a tab from code would fire TabControl_SelectionChanged and write an
            // editor's Beam into the model, so the handler is off until the switch is done.
            BeamTab.SelectionChanged -= TabControl_SelectionChanged;
            switch (_stateService.Model.ColumnProperties)
            {
                case SteelColumnProperties s:
                    SteelBeamData.Beam = s;
                    SteelTab.IsSelected = true;
                    break;

                case ConcreteColumnProperties c:
                    ConcreteBeamData.Beam = c;
                    ConcreteTab.IsSelected = true;
                    break;

                case TimberColumnProperties t:
                    TimberBeamData.Beam = t;
                    TimberTab.IsSelected = true;
                    break;

                // Any other type leaves the editors and the selected tab as they were.
                default:
                    break;
            }
            BeamTab.SelectionChanged += TabControl_SelectionChanged;
        }

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged is routed, so changes in nested selectors can bubble up here; only
            // events whose source is a TabControl are handled.
            var tabControl = e.OriginalSource as TabControl;
            if (tabControl != null)
            {
                if (tabControl.SelectedItem == SteelTab)
                {
                    // The model takes whatever object this editor holds, so switching back to a
                    // tab restores the object that editor kept.
                    _stateService.Model.ColumnProperties = SteelBeamData.Beam;
                    SteelBeamData.Update();
                }
                else if (tabControl.SelectedItem == TimberTab)
                {
                    _stateService.Model.ColumnProperties = TimberBeamData.Beam;
                    TimberBeamData.Update();
                }
                else if (tabControl.SelectedItem == ConcreteTab)
                {
                    _stateService.Model.ColumnProperties = ConcreteBeamData.Beam;
                }
            }
        }

        private void FileService_NewModelEvent(object? sender, EventArgs e)
        {
            Update();
        }
    }
}
