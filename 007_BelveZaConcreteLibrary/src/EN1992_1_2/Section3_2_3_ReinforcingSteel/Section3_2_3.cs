/*
 * Thin wrapper that returns Table 3.2a's K2 as the fsy ratio and its K3 as the E ratio at a given
 * temperature; both methods are virtual, so a subclass can replace the table lookup.
 */
using BelveZa.Concrete.Library.Enums;

namespace BelveZa.Concrete.Library.EN1992_1_2.Section3_2_3_ReinforcingSteel
{
    public class Section3_2_3
    {
        private readonly Table3_2a_ReinforcingReductionFactor _table3_2A = new Table3_2a_ReinforcingReductionFactor();


        public virtual double Get_fsyRatio(double temp, ReinforceingSteelType reinforceingSteelType)
        {
            return _table3_2A.Get_fsyRatio(temp, reinforceingSteelType);

        }


        public virtual double Get_ERatio(double temp, ReinforceingSteelType reinforceingSteelType)
        {
            return _table3_2A.Get_ERatio(temp, reinforceingSteelType);
        }

    }
}
