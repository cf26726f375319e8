/*
 * Looks up the KFI factor by consequences class: CC1 gives 0.9, CC2 gives 1.0 and CC3 gives 1.1.
 */
using MeltaZo.Library.Enums;
using System;
using System.Collections.Generic;

namespace MeltaZo.Library.Eurocode1990
{
    internal class TableB_3Model
    {
        internal TableB_3Model(ConsequencesClass consequencesClass, double kfi)
        {
            ConsequencesClass = consequencesClass;
            KFI = kfi;

        }

        internal ConsequencesClass ConsequencesClass { get; }
        internal double KFI { get; }
    }

    public class TableB_3_KFIFactor
    {


        /// <summary>
        /// Filled once per instance by the constructor; each class appears once, so Find's first
        /// match is the only match.
        /// </summary>
        private List<TableB_3Model> Content { get; set; } = new List<TableB_3Model>();

        public TableB_3_KFIFactor()
        {
            Content.Add(new TableB_3Model(ConsequencesClass.CC1, 0.9));
            Content.Add(new TableB_3Model(ConsequencesClass.CC2, 1.0));
            Content.Add(new TableB_3Model(ConsequencesClass.CC3, 1.1));
        }

        /// <summary>
        /// ConsequencesClass.Unknown has no row and throws ArgumentException, as does any undefined
        /// cast value.
        /// </summary>
        public double GetKFIValue(ConsequencesClass consequencesClass)
        {
            return (Content.Find(item => item.ConsequencesClass == consequencesClass) ?? throw new ArgumentException()).KFI;
        }
    }
}
