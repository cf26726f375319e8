/*
 * Looks up Beta_n for a timber material from a fixed list keyed by MaterialType. Only solid
 * timber, glued laminated timber and LVL have entries. Every other type, including the board types
 * listed by name, throws NotImplementedException.
 */
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Models.Material;
using System;
using System.Collections.Generic;

namespace BelveZa.Timber.Library.EN1995_1_2.Section3_MaterialProperties
{
    /// <summary>
    /// Table 3.1 - Notional charring rates
    /// </summary>
    public class Table3_1_CharringRates
    {
        public string TableNo { get; } = "Table 3.1";
        /// <summary>
        /// Glued laminated timber and LVL share one value. GetBeta_n relies on each handled type
        /// having an entry here, since Find returns the first match.
        /// </summary>
        public List<(MaterialType, double)> TableValues { get; } = new List<(MaterialType, double)>()
        {
            (MaterialType.SolidTimber, 1.3333333333333333e-5),
            (MaterialType.GluedLaminatedTimber, 1.1666666666666666e-5),
            (MaterialType.LVL, 1.1666666666666666e-5),
        };

        public double GetBeta_n(TimberMaterial material)
        {
            switch (material.Type)
            {
                case MaterialType.SolidTimber:
                case MaterialType.GluedLaminatedTimber:
                case MaterialType.LVL:
                    (MaterialType type, double beta_n)  = TableValues.Find(item => item.Item1 == material.Type);
                    return beta_n;

                case MaterialType.Plywood:
                case MaterialType.ParticleBoard:
                case MaterialType.FibreboardHard:
                case MaterialType.FibreboardMedium:
                case MaterialType.FibreboardMDF:
                default:
                    throw new NotImplementedException("Material type is not implemented for kdef values - " + material.Type.ToString());
            }
        }
    }
}
