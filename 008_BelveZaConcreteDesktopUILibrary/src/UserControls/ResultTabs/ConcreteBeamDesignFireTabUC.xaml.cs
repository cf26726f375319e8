/*
 * Shows fire-design results for a concrete beam: a parameters panel built from the damaged-zone
 * calculator, one equation control per calculation result, and a heat map of the section. SetModel
 * is the entry point. It stores the helper model and the section in two fields, rebuilds both
 * stacks, and then draws the heat map. UpdateHeat, the load handler, SetTestFire and the button
 * handler all read from those same fields. Until both fields are non-null, the heat map stays
 * hidden and the button does nothing.
 */
using BelveZa.Concrete.DesktopUI.Library.Models.ConcreteViewModels;
using BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.Fire;
using BelveZa.Concrete.DesktopUI.Library.UserControls.HeatMap;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithStirrups;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexB_SimplifiedMethods;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexD_ShearAndTorsion;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexD_ShearAndTorsion.WithoutStirrups;
using BelveZa.Concrete.Library.EN1992_1_2.AnnexD_ShearAndTorsion.WithStirrups;
using BelveZa.Concrete.Library.EN1992_1_2.AxialForce;
using BelveZa.Concrete.Library.EN1992_1_2.Helpers;
using BelveZa.Concrete.Library.Models;
using BelveZa.Library.Models;
using LoadCombination = BelveZa.Library.Models.LoadCombination;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.ResultTabs
{
    /// <summary>
    /// Interaction logic for ConcreteBeamDesignFireTabUC.xaml
    /// </summary>
    public partial class ConcreteBeamDesignFireTabUC : UserControl
    {
        /// <summary>
        /// Calculation helper that supplies the damaged-zone calculator and the AnnexA data drawn
        /// on the heat map; it stays null until SetModel receives one.
        /// </summary>
        private ReducedConcreteSectionHelpers? _model;
        /// <summary>
        /// Section drawn on the heat map; the map is shown, and the separate window opens, only
        /// when both this field and _model are set.
        /// </summary>
        private IConcreteViewModel? _concreteSection;
        public ConcreteBeamDesignFireTabUC()
        {
            InitializeComponent();
            // Hidden at start so an empty heat map is not shown before SetModel supplies a model
            // and a section.
            HeatMapStackPanel.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Set the internal model for the viewer.
        /// </summary>
        /// <param name="model">Internally calculated helper</param>
        /// <param name="concreteSection">User selected concrete section</param>
        public void SetModel(IEnumerable<(IConcreteCalculation calculation, LoadCombination loadCombinations)>? resultDetails, ReducedConcreteSectionHelpers? model, IConcreteViewModel? concreteSection)
        {
            _model = model;
            _concreteSection = concreteSection;
            // Every call rebuilds the tab from scratch by emptying both stacks and hiding the heat
            // map, so results from an earlier call never remain beside new ones.
            CalsculationStack.Children.Clear();
            HeatMapStackPanel.Visibility = Visibility.Hidden;
            ParametersStack.Children.Clear();
            // The parameters panel is skipped when no model is given, which leaves that stack
            // empty.
            if (_model is not null)
                ParametersStack.Children.Add(new FireParametersEquationUC(_model.DamagedZonesCalculator));
            SetEquations(resultDetails);
            // Runs last so the heat map becomes visible again only when the new model and section
            // are both non-null.
            UpdateHeat();
        }

        /// <summary>
        /// Set heat from FireTest
        /// </summary>
        public void SetTestFire(IConcreteViewModel viewModel)
        {
            // Draws the heat map for the given view model instead of the stored section; neither
            // _concreteSection nor the panel's visibility is changed, so the map can stay hidden.
            if (_model is not null)
            {
                HeatMapCanvasUC.SetHeatMap(_model!.AnnexA, viewModel, false, false);
            }
        }

        /// <summary>
        /// Adds one control per result in input order; a null sequence adds nothing, and SetModel
        /// has already cleared the stack.
        /// </summary>
        private void SetEquations(IEnumerable<(IConcreteCalculation calculation, LoadCombination loadCombinations)>? resultDetails)
        {
            if (resultDetails is null)
                return;

            foreach (var item in resultDetails)
            {
                // A result that was not calculated always gets an error box, whatever its type.
                if (item.calculation.Calculated)
                {
                    // Cases are tested top to bottom and the first matching type wins, so each
                    // biaxial fire type listed above a related base type gets its own control.
                    // Moving a broader type above a narrower one changes which control is built,
                    // and the compiler rejects a case that an earlier case already covers.
                    switch (item.calculation)
                    {
                        case Section6_2_2_WithoutStirrups_BiaxialShear_Fire biwoFire:
                            CalsculationStack.Children.Add(new FireBiaxialShearEquationWithoutStirrupsUC(biwoFire, item.loadCombinations));
                            break;
                        case Section6_2_2_WithoutStirrups_Fire_Base wo:
                            CalsculationStack.Children.Add(new UserControls.Equations.ULS.ShearEquationWithoutStirrupsBaseUC(wo, item.loadCombinations));
                            break;
                        case Section6_2_3_WithStirrups_BiaxialShear_Fire biwFire:
                            CalsculationStack.Children.Add(new FireBiaxialShearEquationWithStirrupUC(biwFire, item.loadCombinations));
                            break;

                        case Section6_2_3_WithStirrups_Fire_Base w:
                            CalsculationStack.Children.Add(new UserControls.Equations.ULS.ShearEquationWithStirrupBaseUC(w, item.loadCombinations));
                            break;
                        case Section6_2_3_WithStirrupsConcrete_BiaxialShear_Fire lb:
                            CalsculationStack.Children.Add(new FireBiaxialShearEquationWithStirrupConcreteUC(lb, item.loadCombinations));
                            break;
                        case Section6_2_3_WithStirrupsConcrete_BiaxialShear lbb:
                            CalsculationStack.Children.Add(new UserControls.Equations.ULS.BiaxialShearEquationWithStirrupConcreteUC(lbb, item.loadCombinations));
                            break;
                        case Section6_2_3_WithStirrupsConcrete_Fire_Base lb:
                            CalsculationStack.Children.Add(new UserControls.Equations.ULS.ShearEquationWithStirrupConcreteBaseUC(lb, item.loadCombinations));
                            break;
                        case FigureB_2_BiaxialBendingAndAxialForce b2:
                            CalsculationStack.Children.Add(new UserControls.Equations.ULS.BiaxialBendingAndAxialForceEquationUC(b2, item.loadCombinations));
                            break;
                        case FigureB_2_BiaxialBendingAndAxialForce_5_8_9 b2_5:
                            CalsculationStack.Children.Add(new UserControls.Equations.ULS.BiaxialBendingAndAxialForce5_8_9EquationUC(b2_5, item.loadCombinations));
                            break;
                        case CompressionCalculation_Fire lb:
                            CalsculationStack.Children.Add(new UserControls.Equations.ULS.CompressionCalculatorEquationUC(lb, item.loadCombinations));
                            break;
                        case TensionCalculation_Fire lb:
                            CalsculationStack.Children.Add(new UserControls.Equations.ULS.TensionCalculationEquationUC(lb, item.loadCombinations));
                            break;
                        case Section6_3_TorsionStirrups_Fire lb:
                            CalsculationStack.Children.Add(new FireTorsionStirrupsEquationUC(lb, item.loadCombinations));
                            break;
                        case Section6_3_TorsionLongitudinal_Fire lb:
                            CalsculationStack.Children.Add(new FireTorsionLongitudinalEquationUC(lb, item.loadCombinations)); break;
                        case Section6_3_CombinedTorsionShearStirrup_Fire lb:
                            // The cast passes lb to the shared ULS control typed as the non-fire
                            // combined torsion-shear calculation; the next case does the same for
                            // the concrete variant.
                            CalsculationStack.Children.Add(new UserControls.Equations.ULS.CombinedTorsionShearEquationUC((Section6_3_CombinedTorsionShearStirrup)lb, item.loadCombinations)); break;
                        case Section6_3_CombinedTorsionShearStirrupConcrete_Fire lb:
                            CalsculationStack.Children.Add(new UserControls.Equations.ULS.CombinedTorsionShearEquationUC((Section6_3_CombinedTorsionShearStirrupConcrete)lb, item.loadCombinations)); break;
                        case Section6_3_CombinedTorsionBending_Fire lb:
                            CalsculationStack.Children.Add(new FireCombinedTorsionBendingEquationUC(lb, item.loadCombinations));
                            break;
                        // A calculated type that is not listed above still appears, through a
                        // generic fallback control.
                        default:
                            CalsculationStack.Children.Add(new UserControls.Equations.DefaultFallBackUC(item.calculation));
                            break;
                    }
                }
                else
                {
                    CalsculationStack.Children.Add(new UserControls.Equations.CalculationErrorBoxUC(item.calculation));
                }
            }
        }
        /// <summary>
        /// Does nothing when either field is null, so the panel stays hidden as SetModel left it.
        /// </summary>
        private void UpdateHeat()
        {
            if (_concreteSection is not null && _model is not null)
            {
                HeatMapCanvasUC.SetHeatMap(_model.AnnexA, _concreteSection, false, false);
                HeatMapStackPanel.Visibility = Visibility.Visible;
            }
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Repeats the draw from the stored fields when the control loads; if no model or
            // section has been set yet, this does nothing.
            UpdateHeat();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (_model is not null && _concreteSection is not null)
            {
                // Opens a separate non-modal window with the same AnnexA data and section; each
                // click creates a new window.
                new HeatMapCanvasWindow(_model!.AnnexA, _concreteSection!).Show();
            }
        }
    }
}
