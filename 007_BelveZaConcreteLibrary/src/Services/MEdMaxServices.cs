 /*
  * Finds the peak moment about one axis by following the moments in a sequence of sectional forces
  * outward from a chosen force until they stop growing in magnitude. Both public methods share one
  * walk and differ only in whether they read MyEd or MzEd.
  */
 using BelveZa.Concrete.Library.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.Library.Services {
    internal static class MEdMaxServices {
        internal static double GetStrongAxisMEdMax(IEnumerable<SectionalForce> sectionalForces,
                                                   SectionalForce sectionalForce) {
            return GetAxisMEdMax(sectionalForces, sectionalForce, (sf) => sf.MyEd);
        }
        internal static double GetWeakAxisMEdMax(IEnumerable<SectionalForce> sectionalForces,
                                                 SectionalForce sectionalForce) {
            return GetAxisMEdMax(sectionalForces, sectionalForce, (sf) => sf.MzEd);
        }

        /// <summary>
        /// Walks forward, then backward, from the chosen force. Every value is rounded to two
        /// decimals before it is compared, so differences below 0.005 do not count as growth.
        /// </summary>
        private static double GetAxisMEdMax(IEnumerable<SectionalForce> sectionalForces,
                                                    SectionalForce sectionalForce,
                                                    Func<SectionalForce, double> getProperty) {
            IReadOnlyList<SectionalForce> list = [.. sectionalForces];
            int index = sectionalForces.ToList().IndexOf(sectionalForce);
            double moment = Math.Round(getProperty(list[index]), 2);

            for (int i = index + 1; i < list.Count; i++) {
                // A zero running moment follows whichever sign the next value takes. A negative
                // next value skips the break here and is taken by the block below. Equal values
                // keep the run going. For 1, 3, 5, 4, starting at the first entry, the walk stops
                // at 5.
                if (moment >= 0) {
                    if (Math.Round(getProperty(list[i]), 2) >= moment)
                        moment = Math.Round(getProperty(list[i]), 2);
                    else if (moment > 0)
                        break;
                }
                if (moment <= 0) {
                    if (Math.Round(getProperty(list[i]), 2) <= moment)
                        moment = Math.Round(getProperty(list[i]), 2);
                    else
                        break;
                }
            }
            // The backward walk starts again from the starting force.
            double forwardMoment = moment;
            moment = Math.Round(getProperty(list[index]), 2);
            for (int i = index - 1; i >= 0; i--) {
                if (moment >= 0) {
                    if (Math.Round(getProperty(list[i]), 2) >= moment)
                        moment = Math.Round(getProperty(list[i]), 2);
                    else if (moment > 0)
                        break;
                }
                if (moment <= 0) {
                    if (Math.Round(getProperty(list[i]), 2) <= moment)
                        moment = Math.Round(getProperty(list[i]), 2);
                    else
                        break;
                }
            }
            // The larger magnitude wins, with its sign kept; on a tie the forward result is
            // returned.
            return Math.Abs(moment) > Math.Abs(forwardMoment) ? moment : forwardMoment;
        }

    }
}
