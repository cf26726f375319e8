/*
 * Exposes solver and concrete calculation settings in a debug window as bindable properties that
 * read and write the settings classes' members directly, so edits take effect in that shared state
 * at once and there is no save step. The text fields parse their input and keep the stored value
 * when the text can't be parsed. The checkbox and enum properties pass values straight through.
 */
using DaldaVo.DesktopUI.Extensions;
using DaldaVo.Solver.Settings;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using BelveZa.Concrete.BendingMomentCapacity.Library;
using BelveZa.Concrete.Library;
using BelveZa.Concrete.Library.NationalAnnex.DKNA.EN1992_1_2.AnnexA_Temperature;
using BelveZa.Concrete.Library.Services;

namespace DaldaVo.DesktopUI.Windows.DebugWindows;

/// <summary>
/// Interaction logic for ConcreteSettingsDebugWindow.xaml
/// </summary>
public partial class ConcreteSettingsDebugWindow : Window, INotifyPropertyChanged
{
    

    public event PropertyChangedEventHandler? PropertyChanged;

    public ConcreteSettingsDebugWindow()
    {
        InitializeComponent();
        // An empty property name tells WPF bindings that every property changed, so all fields
        // load the current settings once the XAML has been built.
        OnPropertyChanged(string.Empty);
    }

    public bool UseEffectiveStressInReinforcement
    {
        get => CalculationSettings.UseEffectiveStressInReinforcement;
        set => CalculationSettings.UseEffectiveStressInReinforcement = value;
    }

    public bool TensionStiffeningIsAllowed
    {
        get => ConcreteBeamStiffnessServices.TensionStiffeningIsAllowed; 
        set => ConcreteBeamStiffnessServices.TensionStiffeningIsAllowed = value;
    }

    public string NumberOfTemperatureZonesInEachDirection
    {
        get => RectangularSectionTemperatureCalculator.NumberOfTemperatureZonesInEachDirection?.ToString() ?? "";
        // Text that parses sets the zone count, empty text clears it to null, and any other text
        // is ignored; the notification at the end makes the box re-read the stored value, so
        // typing "abc" over 4 shows 4 again.
        set
        {
            if (value.PolyTryParseToDouble(out var val))
            {
                RectangularSectionTemperatureCalculator.NumberOfTemperatureZonesInEachDirection = val;
            }
            else if (string.IsNullOrEmpty(value))
            {
                RectangularSectionTemperatureCalculator.NumberOfTemperatureZonesInEachDirection = null;
            }

            OnPropertyChanged();
        }
    }

    public ThermalExpansionType ThermalExpansionType
    {
        get => SolverSettings.ThermalExpansionType;
        set => SolverSettings.ThermalExpansionType = value;
    }

    /// <summary>
    /// A new list is built on each read; it fixes the three choices offered and their order.
    /// </summary>
    public List<ThermalExpansionType> ThermalExpansionTypeOptions =>
        [ThermalExpansionType.Default, ThermalExpansionType.FullyRestraigned, ThermalExpansionType.Unrestraigned];

    public string NumberOfElements
    {
        get => SolverSettings.NumberOfElements.ToString() ?? "";
        set
        {
            // Only whole numbers are accepted: "12" stores 12, while "4.5" parses but fails the
            // integer check and leaves the count unchanged.
            if (value.PolyTryParseToDouble(out var val) && double.IsInteger(val))
            {
                SolverSettings.NumberOfElements = (int)val;
            }
            else if (string.IsNullOrEmpty(value))
            {
                // Empty text stores zero here, unlike the zone count, which is cleared to null.
                SolverSettings.NumberOfElements = 0;
            }

            OnPropertyChanged();
        }
    }

    public bool IncludePreFire
    {
        get => SolverSettings.IncludePreFire;
        set => SolverSettings.IncludePreFire = value;
    }

    public StiffnessCalculationType StiffnessCalculationType
    {
        get => SolverSettings.StiffnessCalculationType;
        set => SolverSettings.StiffnessCalculationType = value;
    }

    public List<StiffnessCalculationType> StiffnessCalculationTypeOptions =>
        [StiffnessCalculationType.ELS_Tensionstiffening_Reductionfactor_IncludesModulusOfElasticity,
            StiffnessCalculationType.ELS_Tensionstiffening_Reductionfactor_EpsilonDependence, StiffnessCalculationType.ELS_Tensionstiffening_Reductionfactor_ExcludesModulusOfElasticity];

    public bool IncludeShringkage
    {
        get => SolverSettings.IncludeShringkage;
        set => SolverSettings.IncludeShringkage = value;
    }
    public bool IncludeImperfectionInDirectionOfLoad
    {
        get => SolverSettings.IncludeImperfectionInDirectionOfLoad;
        set => SolverSettings.IncludeImperfectionInDirectionOfLoad = value;
    }

    

/// <summary>
/// CallerMemberName supplies the calling property's name, so the setters call this without
/// arguments.
/// </summary>
private void OnPropertyChanged([CallerMemberName] string? propertyName = null) =>
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

    /// <summary>
    /// Settings changes are already applied, so this only closes the window.
    /// </summary>
    private void CancelButton_Click(object sender, RoutedEventArgs e)
    {
        Close();
    }
}
