/*
 * Builds the list of result panels for one design tab. SetModel empties the stack panel
 * CalsculationStack, then SetEquations appends one user control per calculation, in the order the
 * pairs arrive. The concrete calculation type picks which equation control is created, and that
 * control gets the calculation together with its load combination. Calculations whose Calculated
 * flag is false get an error box instead, so every input pair yields exactly one child.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using BelveZa.Concrete.DesktopUI.Library.UserControls.Equations;
using BelveZa.Concrete.DesktopUI.Library.UserControls.Equations.ULS;
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_1_BendingAndAxialForce;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithoutStirrups;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_2_Shear.Biaxial.WithStirrups;
using BelveZa.Concrete.Library.EN1992_1_1.Section6_3_Torsion;
using BelveZa.Concrete.Library.EN1992_1_1.AxialForce;
using BelveZa.Library.Models;
using LoadCombination = BelveZa.Library.Models.LoadCombination;

namespace BelveZa.Concrete.DesktopUI.Library.UserControls.ResultTabs;
public partial class ConcreteBeamDesignALSTabUC : UserControl
{
	public ConcreteBeamDesignALSTabUC()
	{
		InitializeComponent();
	}

	/// <summary>
	/// Replaces rather than appends: the clear runs first, so calling this again with new results
	/// leaves no panels from the previous call. Passing null just leaves the stack empty.
	/// </summary>
	public void SetModel(IEnumerable<(IConcreteCalculation, LoadCombination)> resultDetails)
	{
		CalsculationStack.Children.Clear();
		SetEquations(resultDetails);
	}

	private void SetEquations(IEnumerable<(IConcreteCalculation, LoadCombination)> resultDetails)
	{
		if (resultDetails is null) return;

		foreach ((IConcreteCalculation calc, LoadCombination ULSload) in resultDetails)
		{
			// Only a calculation marked as calculated is rendered as equations. Any other one is
			// shown through CalculationErrorBoxUC, which receives the calculation but not the load
			// combination.
			if (calc.Calculated)
			{
				// Type patterns are tested top to bottom and the first match wins, so if a listed
				// type derives from one listed earlier, the earlier case takes it; keep this in
				// mind when reordering or adding cases.
				switch (calc)
				{
					case Section6_2_2_WithoutStirrups_Base UCShear:
						CalsculationStack.Children.Add(new ShearEquationWithoutStirrupsBaseUC(UCShear, ULSload));
						break;
					case Section6_2_2_WithoutStirrups_BiaxialShear BiaxialShear:
						CalsculationStack.Children.Add(new BiaxialShearEquationWithoutStirrupsUC(BiaxialShear, ULSload));
						break;

					case Section6_2_3_WithStirrups_Base Stirrups:
						CalsculationStack.Children.Add(new ShearEquationWithStirrupBaseUC(Stirrups, ULSload));
						break;

					case Section6_2_3_WithStirrups_BiaxialShear BiaxialShear:
						CalsculationStack.Children.Add(new BiaxialShearEquationWithStirrupUC(BiaxialShear, ULSload));
						break;

					case Section6_2_3_WithStirrupsConcrete_Base StirrupsConcrete:
						CalsculationStack.Children.Add(new ShearEquationWithStirrupConcreteBaseUC(StirrupsConcrete, ULSload));
						break;

					case Section6_2_3_WithStirrupsConcrete_BiaxialShear BiaxialShear:
						CalsculationStack.Children.Add(new BiaxialShearEquationWithStirrupConcreteUC(BiaxialShear, ULSload));
						break;

					case Section6_3_TorsionStirrups TorStir:
						CalsculationStack.Children.Add(new TorsionStirrupsEquationUC(TorStir, ULSload));
						break;

					case Section6_3_TorsionLongitudinal TorLong:
						CalsculationStack.Children.Add(new TorsionLongitudinalEquationUC(TorLong, ULSload));
						break;

					case Section6_3_CombinedTorsionShearStirrup CombTorsionShear:
						CalsculationStack.Children.Add(new CombinedTorsionShearEquationUC(CombTorsionShear, ULSload));
						break;

					// Both combined torsion and shear variants are handed to the same
					// CombinedTorsionShearEquationUC.
					case Section6_3_CombinedTorsionShearStirrupConcrete CombTorsionShear:
						CalsculationStack.Children.Add(new CombinedTorsionShearEquationUC(CombTorsionShear, ULSload));
						break;

					case Section6_3_CombinedTorsionBending CombTorsionBending:
						CalsculationStack.Children.Add(new CombinedTorsionBendingEquationUC(CombTorsionBending, ULSload));
						break;

					case BiaxialBendingAndAxialForce BiaxialBending:
						CalsculationStack.Children.Add(new BiaxialBendingAndAxialForceEquationUC(BiaxialBending, ULSload));
						break;

					case BiaxialBendingAndAxialForce_5_8_9 BiaxialBending:
						CalsculationStack.Children.Add(new BiaxialBendingAndAxialForce5_8_9EquationUC(BiaxialBending, ULSload));
						break;

					case BiaxialBendingAndAxialForceMinimumCapacity BiaxialMin:
						CalsculationStack.Children.Add(new BiaxialBendingAndAxialForceMinimumCapacityUC(BiaxialMin, ULSload));
						break;

					case TensionCalculation Tension:
						CalsculationStack.Children.Add(new TensionCalculationEquationUC(Tension, ULSload));
						break;

					case CompressionCalculation Compression:
						CalsculationStack.Children.Add(new CompressionCalculatorEquationUC(Compression, ULSload));
						break;

					// Any calculated type not listed above still gets a panel, built from the
					// calculation alone without its load combination.
					default:
						CalsculationStack.Children.Add(new DefaultFallBackUC(calc));
						break;
				}
			}
			else
			{
				CalsculationStack.Children.Add(new CalculationErrorBoxUC(calc));
			}
		}
	}
}
