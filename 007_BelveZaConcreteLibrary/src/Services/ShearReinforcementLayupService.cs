 /*
  * Computes stirrup outlines for a rectangular concrete section centred on the origin, each given
  * as bottom-left and top-right corners in y (across the width) and z (up the height). The
  * two-legged layout is one rectangle inset by the cover. The four-legged layout starts from that
  * rectangle and adds or splits stirrups depending on how many distinct longitudinal bar positions
  * lie across the width. The overloads taking a single cover value wrap it in a ConcreteCoverModel
  * and delegate.
  */
 using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Models.ConcreteSections;
using BelveZa.Concrete.Library.Models.Drawings;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.Library.Services {
    public class ShearReinforcementLayupService {
        public (Coordinate bottomLeft, Coordinate topRight) Get2LeggedShearReinforcementLayupRectangularConcreteSection(double height, double width, double concreteCover) {
            return Get2LeggedShearReinforcementLayupRectangularConcreteSection(height, width, new ConcreteCoverModel(concreteCover));
        }

        public (Coordinate bottomLeft, Coordinate topRight) Get2LeggedShearReinforcementLayupRectangularConcreteSection(double height, double width, ConcreteCoverModel concreteCover) {
            // Sides insets both vertical legs, while Bottom and Top inset the horizontal ones.
            // With width 0.3, height 0.5 and a cover of 0.03 on every face, the corners are
            // (-0.12, -0.22) and (0.12, 0.22).
            Coordinate bottomLeft = new(-width / 2 + concreteCover.Sides, -height / 2 + concreteCover.Bottom);
            Coordinate topRight = new(width / 2 - concreteCover.Sides, height / 2 - concreteCover.Top);
            return (bottomLeft, topRight);
        }

        public List<(Coordinate bottomLeft, Coordinate topRight)> Get4LeggedShearReinforcementLayupRectangularConcreteSection(double height, double width, double concreteCover, List<double> yPositionLongitudinalRebars, double maxLongitudinalRebarSize, double maxShearReinforcementSize) {
            return Get4LeggedShearReinforcementLayupRectangularConcreteSection(height, width, new ConcreteCoverModel(concreteCover), yPositionLongitudinalRebars, maxLongitudinalRebarSize, maxShearReinforcementSize);
        }

        public List<(Coordinate bottomLeft, Coordinate topRight)> Get4LeggedShearReinforcementLayupRectangularConcreteSection(double height, double width, ConcreteCoverModel concreteCover, List<double> yPositionLongitudinalRebars, double maxLongitudinalRebarSize, double maxShearReinforcementSize) {
            List<(Coordinate bottomLeft, Coordinate topRight)> results = [];
            // Positions are rounded to four decimals so bars at effectively the same y count once,
            // then sorted so index 0 is the leftmost bar and the last index the rightmost.
            var yPositions = yPositionLongitudinalRebars?.Select(item => Math.Round(item, 4)).Distinct().OrderBy(item => item).ToList();
            // With no list or at most two distinct positions, the inner stirrup spans the middle
            // third. For an outer width of 0.24 starting at -0.12, deltaY is 0.08 and the inner
            // legs sit at -0.04 and 0.04.
            if (yPositions == null || yPositions.Count <= 2) {
                var leftRightStirrups = Get2LeggedShearReinforcementLayupRectangularConcreteSection(height, width, concreteCover);
                results.Add(leftRightStirrups);
                double deltaY = (leftRightStirrups.topRight.y - leftRightStirrups.bottomLeft.y) / 3;
                Coordinate bottomLeft1 = new(leftRightStirrups.bottomLeft.y + deltaY, leftRightStirrups.bottomLeft.z);
                Coordinate topRight1 = new(leftRightStirrups.topRight.y - deltaY, leftRightStirrups.topRight.z);
                results.Add((bottomLeft: bottomLeft1, topRight: topRight1));
            } else if (yPositions.Count == 3) {
                // Unlike the other branches, this one does not add the full outer stirrup, so the
                // result holds only the two overlapping stirrups.
                var stirrups = Get2LeggedShearReinforcementLayupRectangularConcreteSection(height, width, concreteCover);
                Coordinate bottomLeft = stirrups.bottomLeft;
                Coordinate topRight = stirrups.topRight;
                // With three bars the stirrups straddle the middle bar, clearing it by half the
                // bar size plus the stirrup size each side. The first point is the top-right corner
                // of the left stirrup, and the second is the bottom-left corner of the right
                // stirrup, so the two stirrups overlap.
                Coordinate leftStirrupTopRight = new(yPositions[1] + (maxLongitudinalRebarSize / 2) + maxShearReinforcementSize, topRight.z);
                Coordinate rightStirrupBottomLeft = new(yPositions[1] - (maxLongitudinalRebarSize / 2) - maxShearReinforcementSize, bottomLeft.z);
                results.Add((bottomLeft: bottomLeft, topRight: leftStirrupTopRight));
                results.Add((bottomLeft: rightStirrupBottomLeft, topRight: topRight));
            } else {
                var leftRightStirrups = Get2LeggedShearReinforcementLayupRectangularConcreteSection(height, width, concreteCover);
                results.Add(leftRightStirrups);
                double deltaYIdeal = (leftRightStirrups.topRight.y - leftRightStirrups.bottomLeft.y) / 3;
                List<double> leftDeltasY = [];
                List<double> rightDeltaYs = [];
                // Each interior bar yields two candidate legs, one just left of it and one just
                // right. Each is cleared by half the largest bar size plus the largest stirrup
                // size and measured as a distance in from the outer left or right leg.
                for (int i = 1; i < yPositions.Count - 1; i++) {
                    double yPosition = yPositions[i] - (maxLongitudinalRebarSize / 2) - maxShearReinforcementSize;
                    double yPosition2 = yPositions[i] + (maxLongitudinalRebarSize / 2) + maxShearReinforcementSize;
                    leftDeltasY.Add(yPosition - leftRightStirrups.bottomLeft.y);
                    rightDeltaYs.Add(leftRightStirrups.topRight.y - yPosition2);
                }
                // Each side keeps, on its own, the candidate nearest the ideal third, so the inner
                // stirrup may be off-centre; on a tie the leftmost bar wins. With outer legs at
                // ±0.12, bars at -0.1, -0.03, 0.03 and 0.1, bar size 0.02 and stirrup size 0.01,
                // both chosen distances are 0.07, and the inner legs fall at -0.05 and 0.05.
                double deltaYLeft = leftDeltasY.OrderBy(item => Math.Abs(item - deltaYIdeal)).First();
                double deltaYRight = rightDeltaYs.OrderBy(item => Math.Abs(item - deltaYIdeal)).First();
                Coordinate bottomLeft1 = new(leftRightStirrups.bottomLeft.y + deltaYLeft, leftRightStirrups.bottomLeft.z);
                Coordinate topRight1 = new(leftRightStirrups.topRight.y - deltaYRight, leftRightStirrups.topRight.z);
                results.Add((bottomLeft: bottomLeft1, topRight: topRight1));

            }
            return results;

        }
    }
}
