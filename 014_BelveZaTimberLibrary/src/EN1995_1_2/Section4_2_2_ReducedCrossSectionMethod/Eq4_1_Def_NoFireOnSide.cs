/*
 * Stands for a side with no fire exposure. It uses the parameterless base constructor, does no
 * calculation, and reports an effective charring depth of zero.
 */
namespace BelveZa.Timber.Library.EN1995_1_2.Section4_2_2_ReducedCrossSectionMethod;

public class Eq4_1_Def_NoFireOnSide : Eq4_1Def
{
    #region Constructors

    protected internal Eq4_1_Def_NoFireOnSide() : base()
    {
    }

    #endregion

    #region Methods

    protected override void Calculate()
    {
    }
    #endregion

    #region Properties

    public override double d_ef { get => 0.0; }
    #endregion
}
