/*
 * Base for material design settings. It holds only the design code, unvalidated.
 */
using DaldaVo.Solver.Enums;

namespace DaldaVo.Solver.Models.Settings
{
    public class DesignSettings
    {
        public DesignSettings(DesignCode designCode)
        {
            DesignCode = designCode;
        }

        public DesignCode DesignCode { get; }
    }
}
