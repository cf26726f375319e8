/*
 * Turns per-stage shear and moment pairs into SectionalForce objects for one shear direction and
 * tags each moment as positive or negative. Z-axis shear is paired with MyEd and y-axis shear with
 * MzEd, and the other moment and every other force component are set to zero. Signs are decided
 * over the whole sequence, so a zero moment takes the sign of its nearest non-zero neighbour.
 */
using BelveZa.Concrete.Library.Models;
using BelveZa.Concrete.Library.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BelveZa.Concrete.Library.Services {
    public static class ShearLeverArmSectionalForceService {
        public static List<SectionalForce> GetForZAxisShear(IReadOnlyList<(double stage, double vzEd, double myEd)> input) => Build(input, isYAxis: false);

        public static List<SectionalForce> GetForYAxisShear(IReadOnlyList<(double stage, double vyEd, double mzEd)> input) => Build(input, isYAxis: true);

        static List<SectionalForce> Build(IReadOnlyList<(double stage, double shear, double moment)> input, bool isYAxis) {
            List<SectionalForce> result = new(input.Count);


            foreach ((double stage, double shear, double moment) in input) {

                double myEd = isYAxis ? 0 : moment;
                double mzEd = isYAxis ? moment : 0;
                result.Add(new SectionalForce(
                    stage,
                    shear,
                    0, 0, 0,
                    0, 0, myEd,
                    mzEd, 0, 0,
                    0, 0));
            }


            List<double> moments = [.. result.Select(item => isYAxis ? item.MzEd : item.MyEd)];
            MomentValueType[] signs = DetermineMomentValueTypes(moments);

            // Only the value type for the axis that was filled is set; the other axis keeps
            // whatever SectionalForce gives it.
            for (int i = 0; i < result.Count; i++)
                if (isYAxis) result[i].MzEdValueType = signs[i];
                else result[i].MyEdValueType = signs[i];

            return result;
        }

        private static MomentValueType[] DetermineMomentValueTypes(IReadOnlyList<double> moments) {
            MomentValueType[] ValueTypes = new MomentValueType[moments.Count];

            // If no moment is negative, every entry, zeros included, is Positive. Because this
            // check comes first, an all-zero list is also Positive.
            if (moments.Count == 0) return ValueTypes;
            if (moments.All(item => item >= 0)) return Filled(moments.Count, MomentValueType.Positive);
            if (moments.All(item => item <= 0)) return Filled(moments.Count, MomentValueType.Negative);

            for (int i = 0; i < moments.Count; i++) {
                if (moments[i] > 0) ValueTypes[i] = MomentValueType.Positive;
                else if (moments[i] < 0) ValueTypes[i] = MomentValueType.Negative;
                else ValueTypes[i] = GetNearestNonZeroMomentValueType(moments, i);
            }
            return ValueTypes;
        }

        private static MomentValueType GetNearestNonZeroMomentValueType(IReadOnlyList<double> moments, int index) {
            // Looks outward one step at a time on both sides. For moments 4, 0, 0, -6, index 1
            // finds 4 at radius 1 and becomes Positive, while index 2 finds -6 and becomes
            // Negative.
            for (int radius = 1; radius < moments.Count; radius++) {
                bool leftExists = index - radius >= 0;
                bool rightExists = index + radius < moments.Count;
                if (!leftExists && !rightExists) break;

                double left = leftExists ? moments[index - radius] : 0;
                double right = rightExists ? moments[index + radius] : 0;
                // When both neighbours at the same distance are non-zero, the larger magnitude
                // decides, and an exact tie goes to the left one.
                if (left != 0 && right != 0) return SignValueType(Math.Abs(left) >= Math.Abs(right) ? left : right);
                if (left != 0) return SignValueType(left);
                if (right != 0) return SignValueType(right);
            }
            return MomentValueType.Positive;
        }

        private static MomentValueType SignValueType(double moment) => moment >= 0 ? MomentValueType.Positive : MomentValueType.Negative;

        private static MomentValueType[] Filled(int count, MomentValueType valueType) {
            MomentValueType[] result = new MomentValueType[count];
            for (int i = 0; i < count; i++) result[i] = valueType;
            return result;
        }
    }
}
