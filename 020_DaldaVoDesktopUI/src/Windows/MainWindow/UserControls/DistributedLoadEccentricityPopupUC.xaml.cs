/*
 * Popup editor for the strong- and weak-axis normal-load eccentricities of one distributed load
 * row. Show builds the control, puts it in a Popup at the mouse position, hooks Escape on the
 * owning window and opens it; the hook is removed when the popup closes. The control edits draft
 * values in the geometry display unit and writes them to the row in SI only on OK. Cancel, Escape
 * or a click outside close it without writing. On OK, each TextBoxWithUnit's inner ValueBox text
 * is read through reflection into the drafts, so the drafts hold what is on screen at that moment.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using DaldaVo.DesktopUI.Services;
using ZenraTor.WPF.Library.UserControls;
using GarveZa.Library;
using GarveZa.Library.Units;

namespace DaldaVo.DesktopUI.Windows.MainWindow.UserControls
{
    public partial class DistributedLoadEccentricityPopupUC : UserControl
    {
        /// <summary>
        /// ValueBox is looked up once per type, as a property and as a field, public or not; either
        /// lookup may be null, and ReadBoxIntoDraft tries the property first.
        /// </summary>
        private static readonly PropertyInfo? _valueBoxProperty =
            typeof(TextBoxWithUnit).GetProperty(
                "ValueBox",
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        private static readonly FieldInfo? _valueBoxField =
            typeof(TextBoxWithUnit).GetField(
                "ValueBox",
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        /// <summary>
        /// The row being edited; it is written only in OkButton_Click.
        /// </summary>
        private readonly DistributedLoadRowViewModel _distributedLoad;
        private Popup? _popup;
        private Window? _ownerWindow;

        public static void Show(DistributedLoadRowViewModel distributedLoad, UIElement senderButton)
        {
            var popupContent = new DistributedLoadEccentricityPopupUC(distributedLoad);
            // GetWindow may return null, and then Escape is not handled; StaysOpen = false still
            // closes the popup on an outside click.
            var ownerWindow = Window.GetWindow(senderButton);
            var popup = new Popup
            {
                Child = popupContent,
                PlacementTarget = senderButton,
                Placement = PlacementMode.Mouse,
                StaysOpen = false,
                AllowsTransparency = true,
            };

            // The constructor is private and takes only the row, so the popup and window are
            // attached here, before the popup opens.
            popupContent._popup = popup;
            popupContent._ownerWindow = ownerWindow;

            if (ownerWindow is not null)
                ownerWindow.PreviewKeyDown += popupContent.OwnerWindow_PreviewKeyDown;
            // Closed fires however the popup closes, so the window handler is always removed.
            popup.Closed += popupContent.Popup_Closed;

            popup.IsOpen = true;
        }

        private DistributedLoadEccentricityPopupUC(DistributedLoadRowViewModel distributedLoad)
        {
            _distributedLoad = distributedLoad;
            DataContext = distributedLoad;

            // The drafts are get-only and raise no change notification, so they are filled from
            // the row's SI values before InitializeComponent.
            DraftStrongAxisEccentricity = UnitService.GeometryConverter.CreateValueWithUnit(
                distributedLoad.NormalloadStrongAxisEccentricity.GetSIValue());
            DraftWeakAxisEccentricity = UnitService.GeometryConverter.CreateValueWithUnit(
                distributedLoad.NormalloadWeakAxisEccentricity.GetSIValue());

            InitializeComponent();
        }

        public string GeometryUnitText => UnitService.GeometryConverter.DisplayUnit;

        public ValueWithUnit<Lenght> DraftStrongAxisEccentricity { get; }

        public ValueWithUnit<Lenght> DraftWeakAxisEccentricity { get; }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            // Both boxes are read before anything is written, so the row gets both axes from the
            // same OK press.
            ReadBoxIntoDraft(StrongAxisEccentricityBox, DraftStrongAxisEccentricity);
            ReadBoxIntoDraft(WeakAxisEccentricityBox, DraftWeakAxisEccentricity);

            _distributedLoad.NormalloadStrongAxisEccentricity.SetSIValue(DraftStrongAxisEccentricity.GetSIValue());
            _distributedLoad.NormalloadWeakAxisEccentricity.SetSIValue(DraftWeakAxisEccentricity.GetSIValue());

            if (_popup is not null)
                _popup.IsOpen = false;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            if (_popup is not null)
                _popup.IsOpen = false;
        }

        /// <summary>
        /// Generic over the unit enum so any ValueWithUnit draft can be filled from a box.
        /// </summary>
        private static void ReadBoxIntoDraft<T>(TextBoxWithUnit? box, ValueWithUnit<T> draft) where T : Enum
        {
            var valueBox = _valueBoxProperty?.GetValue(box) ?? _valueBoxField?.GetValue(box);
            // If neither lookup yields a TextBox, the draft keeps its previous value.
            if (valueBox is not TextBox textBox)
                return;

            // Setting Value from text parses it. Invalid text throws FormatException or
            // ArgumentException, which are swallowed. The draft then keeps its old value, and OK
            // writes that unchanged value for that axis.
            try
            {
                draft.Value = textBox.Text;
            }
            catch (Exception ex) when (ex is FormatException or ArgumentException)
            {
            }
        }

        private void OwnerWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the popup like Cancel, without writing to the row.
            if (e.Key == Key.Escape && _popup is not null)
                _popup.IsOpen = false;
        }

        private void Popup_Closed(object? sender, EventArgs e)
        {
            // Without this, the window would keep a reference to the closed popup's control and
            // still route Escape to it.
            if (_ownerWindow is not null)
                _ownerWindow.PreviewKeyDown -= OwnerWindow_PreviewKeyDown;
        }
    }
}
