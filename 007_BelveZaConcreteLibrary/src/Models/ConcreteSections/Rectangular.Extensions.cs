using System;
using System.Collections.Generic;
using System.Linq;
using BelveZa.Concrete.Library.Models.Drawings;
using BelveZa.Concrete.Library.Models.Reinforcement;

namespace BelveZa.Concrete.Library.Models.ConcreteSections
{
    internal static class RectangularShearReinforcementsExtensions
    {

        /// <summary>
        /// Determines if there is shear reinforcement
        /// </summary>
        /// <param name="shearReinforcements"></param>
        /// <returns></returns>
        internal static bool IsShearReinforced(this IEnumerable<RectangularShearReinforcement> shearReinforcements)
        {
            // A null collection counts as having no stirrups, so every other helper here returns
            // false, an empty list or NaN for null instead of throwing.
            if (shearReinforcements != null && shearReinforcements.Any())
                return true;
            return false;
        }
        /// <summary>
        /// Gets the rebar that are corner confined
        /// </summary>
        /// <param name="shearReinforcements"></param>
        /// <param name="longitudinalReinforcements"></param>
        /// <returns></returns>
        internal static List<LongitudinalReinforcement> GetCornerConfinedLongitudinalReinforcement(this IEnumerable<RectangularShearReinforcement> shearReinforcements, IEnumerable<LongitudinalReinforcement> longitudinalReinforcements)
        {
            //setup
            List<LongitudinalReinforcement> result = new List<LongitudinalReinforcement>();
            //check to ensure there is shear reinforcement
            if (shearReinforcements.IsShearReinforced())
            {
                //check each longitudinal reinforcement
                foreach (var reinforcement in longitudinalReinforcements)
                {
                    //check to see if this reinforcement is corner confined
                    if (shearReinforcements.IsLongitudinalReinforcementCornerConfined(reinforcement))
                    {
                        //add longititudinal reinforcement to the list of those that are rebar confined
                        result.Add(reinforcement);
                    }
                }
            }
            // The list is empty when there are no stirrups or no bar passes the check. The bars
            // keep the order in which they were given.
            return result;
        }
        /// <summary>
        /// Determines if this longitudinal reinforcement is corner confined
        /// </summary>
        /// <param name="shearReinforcements"></param>
        /// <param name="longitudinalReinforcement"></param>
        /// <returns></returns>
        internal static bool IsLongitudinalReinforcementCornerConfined(this IEnumerable<RectangularShearReinforcement> shearReinforcements, LongitudinalReinforcement longitudinalReinforcement)
        {
            //set up
            var cornerConfined = false;
            //check for reinforcement
            if (shearReinforcements.IsShearReinforced())
            {
                //there needs to be some permitted error because math fucks up sometimes.               
                const double permittedError = 0.01; //constant set for 10mm permitted error, this is set because of a rounding error throwing off test outcomes
                //distance if the reinforcement coincide with the rebar position
                double onStirrupDistance = longitudinalReinforcement.Rebar.GetActualRadius() + permittedError;

                //maximum distance if the coordinates are orthagonal to the nearest corner
                double hookDistance = Math.Sqrt(2) * longitudinalReinforcement.Rebar.GetActualRadius() + permittedError;

                //check each shear reinforcements to see if the position is within defined limitsthe corner coordinates for sorting                    
                foreach (var reinforcement in shearReinforcements)
                {
                    //rebar coordinate
                    Coordinate coordinateRebar = new Coordinate(longitudinalReinforcement.yPosition, longitudinalReinforcement.zPosition);
                    // The nearest inner corner is taken over all stirrups, not only the one in the
                    // current loop pass, so every pass gives the same distance. The loop changes
                    // only how many times this is computed, not the result.
                    double closestInnerCornerCoordinate = shearReinforcements.SelectMany(item => item.InnerCornerCoordinates).Select(item => item.DistanceBetweenCoordinates(coordinateRebar)).OrderBy(item => item).First();
                    // Once a corner match is found, later passes cannot set the flag back to
                    // false.
                    if (cornerConfined == false)
                    {
                        //if within hook distance of an inner corner then it is corner confined
                        if (closestInnerCornerCoordinate <= hookDistance)
                        {
                            // Corner confined means the bar centre is within the square root of
                            // two times its radius, plus tolerance, of an inner corner. Example:
                            // radius 0.008 gives 1.414 × 0.008 + 0.01 ≈ 0.0213.
                            cornerConfined = true;
                        }
                    }
                }
            }
            //return final outcome
            return cornerConfined;
        }

        /// <summary>
        /// Returns the smallest stirrup bar area when several stirrups are given, so the checks use
        /// the weakest one. Returns NaN when there are no stirrups, and NaN carries through any sum
        /// or product, so callers need to test for it.
        /// </summary>
        internal static double GetShearReinforcementRebarArea(this IEnumerable<RectangularShearReinforcement> shearReinforcements)
        {
            if (shearReinforcements.IsShearReinforced())
            {
                return shearReinforcements.Min(item => item.Rebar.As);
            }
            else
                return double.NaN;
        }
        /// <summary>
        /// Determines if this longitudinal reinforcement is on the shear reinforcement (not including hooks)
        /// </summary>
        /// <param name="shearReinforcements"></param>
        /// <param name="longitudinalReinforcement"></param>
        /// <returns></returns>
        internal static bool IsLongitudinalReinforcementOnShearReinforcement(this IEnumerable<RectangularShearReinforcement> shearReinforcements, LongitudinalReinforcement longitudinalReinforcement)
        {
            //setup
            var onShearReinforcement = false;
            //check
            if (shearReinforcements.IsShearReinforced())
            {
                // The tolerance is in the same length unit as the bar positions and radius. With
                // metres it is 10 mm, and it is added to both limits so that rounding does not
                // push a bar just outside them.
                const double permittedError = 0.01; //constant set for 10mm permitted error, this is set because of a rounding error throwing off test outcomes
                                                    //distance if the reinforcement coincide with the rebar position
                double onStirrupDistance = longitudinalReinforcement.Rebar.GetActualRadius() + permittedError;
                //maximum distance used to identify corners, if the coordinates are orthogonal to a nearest corner
                double hookDistance = Math.Sqrt(2) * longitudinalReinforcement.Rebar.GetActualRadius() + permittedError;
                //check each shear reinforcements to see if the position is within defined limitsthe corner coordinates for sorting                    
                foreach (var reinforcement in shearReinforcements)
                {
                    //rebar coordinate
                    Coordinate coordinateReinforcement = new Coordinate(longitudinalReinforcement.yPosition, longitudinalReinforcement.zPosition);
                    // Counts as on a stirrup when either the y or the z offset to any inner corner
                    // is within the bar radius plus tolerance, i.e. the bar lies near a stirrup
                    // leg line. The lines are taken as infinite: a bar far along a leg's extension
                    // still passes. Example: radius 0.008 and tolerance 0.01 give a limit of
                    // 0.018.
                    double closestInnerCornerCoordinate = shearReinforcements.SelectMany(item => item.InnerCornerCoordinates).Select(item => Math.Min(Math.Abs(item.y - coordinateReinforcement.y), Math.Abs(item.z - coordinateReinforcement.z))).OrderBy(item => item).First();

                    //if within onstirrup distance then it is on the shear reinforcement
                    if (onShearReinforcement == false)
                    {
                        // Once set, the flag stays true for all later passes.
                        if (closestInnerCornerCoordinate <= onStirrupDistance)
                        {
                            onShearReinforcement = true;
                        }
                    }
                }

            }
            //return final outcome
            return onShearReinforcement;
        }
    }
}
