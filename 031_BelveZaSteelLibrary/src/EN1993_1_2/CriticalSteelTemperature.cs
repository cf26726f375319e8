/*
 * Finds, for each distinct cross-section used by the beam, the steel temperature at which its fire
 * utilization just reaches 1. GetCriticalSteelTemperatures creates one instance per section. Each
 * constructor runs a bounded search that builds an EN1993_1_2_FireCriticalSteelTemp at a trial
 * temperature on every step. The next trial comes from the calculation's own estimate or from
 * bisection between the highest passing and lowest failing temperature seen so far. The result
 * goes to CriticalSteelTemperatrue, where NaN marks a search that ended without a usable
 * temperature.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelveZa.Steel.Library.EN1993_1_2.Helpers;
using BelveZa.Steel.Library.Models;
using BelveZa.Steel.Library.Models.Settings;

namespace BelveZa.Steel.Library.EN1993_1_2
{
    public class CriticalSteelTemperature
    {
        /// <summary>
        /// Returns an empty list when the fire settings do not ask for critical temperatures.
        /// Otherwise it returns one result per section, and Distinct uses Section's equality, so
        /// beam sections that share a section are evaluated once.
        /// </summary>
        public static List<CriticalSteelTemperature> GetCriticalSteelTemperatures(BelveZaer input, double gammaM0, double gammaM1, double gammaM2, double gammaMfi)
        {
            List<CriticalSteelTemperature> res = new List<CriticalSteelTemperature>();

            if (input.DesignSettings.FireSettings.CalculateCriticalSteelTemperature)
            {
                List<Section> sections = input.BeamSections.Select(item => item.Section).Distinct().ToList();
                foreach (Section section in sections)
                {
                    res.Add(new CriticalSteelTemperature(input, section, gammaM0, gammaM1, gammaM2, gammaMfi));
                }
            }

            return res;
        }

        /// <summary>
        /// Holds every trial calculation in the order it was evaluated, including the last one, so
        /// each step of the search stays available afterwards.
        /// </summary>
        internal List<EN1993_1_2_FireCriticalSteelTemp> OldCalculations { get; } = [];
        private CriticalSteelTemperature(BelveZaer input,
                                         Section section,
                                         double gammaM0,
                                         double gammaM1,
                                         double gammaM2,
                                         double gammaMfi)
        {
            Input = input;
            Section = section;
            List<BeamSection> beamSections = input.BeamSections.Where(item => item.Section == section).ToList();
            ULSSettings uLSSettings = new ULSSettings(gammaM0, gammaM1, gammaM2);

            List<double> listWhereError = [1200]; // 1200 is not a valid value since it is to high for all sections
            // listWhereIsOk holds temperatures that passed and listWhereError holds those that
            // failed, and both are kept sorted; 0 and 1200 are outer bounds, so Max and Min are
            // defined before any real pass or failure.
            List<double> listWhereIsOk = [0];

            List<double> evaluatedSteelTemperature = [];
            double steelProfileTemperature = 600; // assumed starting temperature
            double maxCalculations = 10;
            // At most ten trials are run, and each branch below either picks the next trial or
            // ends the search; the last iteration always ends it.
            for (int i = 0; i < maxCalculations; i++)
            {
                FireTemperatureSettings fireTemperatureSettings = new FireTemperatureSettings(gammaMfi,
                                                                                     steelProfileTemperature,
                                                                                     input.DesignSettings.FireSettings.FireExposure,
                                                                                     true);

                EN1993_1_2_FireCriticalSteelTemp criticalSteelTemperature = new EN1993_1_2_FireCriticalSteelTemp(beamSections,
                                                                                                                    input.BeamParameters,
                                                                                                                    uLSSettings,
                                                                                                                    fireTemperatureSettings,
                                                                                                                    input.DesignSettings.DoLTBCheck);
                this.OldCalculations.Add(criticalSteelTemperature);
                evaluatedSteelTemperature.Add(steelProfileTemperature); // add the steel temperature last evauluated
                // A NaN utilization counts as a failure, so a calculation that cannot be evaluated
                // narrows the search from above.
                if (criticalSteelTemperature.Utilization > 1 || double.IsNaN(criticalSteelTemperature.Utilization))
                {
                    listWhereError.Add(steelProfileTemperature);
                    listWhereError.Sort();
                }
                else if (criticalSteelTemperature.Utilization <= 1 && !double.IsNaN(criticalSteelTemperature.Utilization))
                {
                    listWhereIsOk.Add(steelProfileTemperature);
                    listWhereIsOk.Sort();
                }
                else
                {
                    throw new Exception("Should Not be possible");
                }

                // The search has converged when utilization lies in (0.99, 1]; the result is then
                // the calculation's own SteelTemperature, not the trial value.
                if (criticalSteelTemperature.Utilization <= 1 && criticalSteelTemperature.Utilization > 0.99)
                {
                    steelProfileTemperature = criticalSteelTemperature.SteelTemperature;
                    break;
                }
                else if (steelProfileTemperature <= 20 && (double.IsNaN(criticalSteelTemperature.Utilization) || criticalSteelTemperature.Utilization > 1))
                {
                    steelProfileTemperature = double.NaN;
                    break;
                }
                else if (listWhereError.Min() <= 20)
                {
                    steelProfileTemperature = double.NaN;
                    break;
                }
                else
                {
                    double rontTo = 1;
                    // Takes the calculation's estimate from its utilization and floors it to whole
                    // degrees, because rontTo is 1.
                    double expectedSteelTemp = Math.Floor(criticalSteelTemperature.ExpectedSteelTemp(criticalSteelTemperature.UtilizationMaxValue,
                                                                                        criticalSteelTemperature.Utilization,
                                                                                        steelProfileTemperature) / rontTo) * rontTo;

                    // This is the bisection step: sorting makes Last the highest pass and First
                    // the lowest failure. For example, pass 0 and fail 600 give 300.
                    double steelProfileTemperature2 = Math.Floor((listWhereIsOk.Last() + listWhereError.First()) / 2 / rontTo) * rontTo;
                    double steelProfileTemperature3 = 0.0;

                    // An estimate that lands exactly on a bound is moved one degree into the
                    // bracket; for example, an estimate of 600 with 600 failing becomes 599.
                    if (listWhereError.Min() == expectedSteelTemp)
                        steelProfileTemperature3 = expectedSteelTemp - rontTo;
                    else if (listWhereIsOk.Max() == expectedSteelTemp)
                        steelProfileTemperature3 = expectedSteelTemp + rontTo;
                    else
                        steelProfileTemperature3 = expectedSteelTemp;

                    // Blends three parts estimate to one part midpoint; an estimate of 540 and a
                    // midpoint of 300 give floor(1920 / 4) = 480.
                    double steelProfileTemperature4 = Math.Floor((3 * expectedSteelTemp + steelProfileTemperature2) / 4 / rontTo) * rontTo;

                    // The candidates are tried in order: estimate, shifted estimate, blend. The
                    // first one that is untried and strictly inside the bracket is used; if none
                    // qualifies, the midpoint is used.
                    if (!evaluatedSteelTemperature.Contains(expectedSteelTemp) && expectedSteelTemp < listWhereError.Min() && expectedSteelTemp > listWhereIsOk.Max())
                    {
                        steelProfileTemperature = expectedSteelTemp;
                    }
                    else if (!evaluatedSteelTemperature.Contains(steelProfileTemperature3) && steelProfileTemperature3 < listWhereError.Min() && steelProfileTemperature3 > listWhereIsOk.Max())
                    {
                        steelProfileTemperature = steelProfileTemperature3;
                    }
                    else if (!evaluatedSteelTemperature.Contains(steelProfileTemperature4) && steelProfileTemperature4 < listWhereError.Min() && steelProfileTemperature4 > listWhereIsOk.Max())
                    {
                        steelProfileTemperature = steelProfileTemperature4;
                    }
                    else
                    {
                        steelProfileTemperature = steelProfileTemperature2;
                    }

                    // A repeated temperature means the bracket has closed to about one degree, and
                    // the highest pass is returned. For example, pass 512 and fail 513 give
                    // midpoint 512, which was already tried.
                    if (evaluatedSteelTemperature.Contains(steelProfileTemperature))
                    {
                        steelProfileTemperature = listWhereIsOk.Max();
                        break;
                    }
                    // On the last allowed iteration the highest pass is returned, or NaN if only
                    // the 0 bound has passed.
                    if (i >= maxCalculations - 1)
                    {
                        double resSteelTemperature = listWhereIsOk.Max();
                        if (resSteelTemperature == 0.0)
                        {
                            steelProfileTemperature = double.NaN;
                        }
                        else
                        {
                            steelProfileTemperature = resSteelTemperature;
                        }
                        break;
                    }
                }
            }

            this.CriticalSteelTemperatrue= steelProfileTemperature;
             
        }

      
        public BelveZaer Input { get; }
        public Section Section { get; }
        public double CriticalSteelTemperatrue { get; }
    }
}
