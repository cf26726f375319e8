/*
 * Holds the support reactions for one support and checks each one against that support's
 * conditions. A component must be null when its degree of freedom is Free, and must have a value
 * when it is Fixed, Spring or any other non-Free type. The pairs are: NormalForce with
 * XAxisDeformation, WeakAxisForce with YAxisDeformation, WeakAxisBendingMoment with
 * RotationAboutZAxis, StrongAxisForce with ZAxisDeformation, and StrongAxisBendingMoment with
 * RotationAboutYAxis. RotationAboutXAxis has no matching component and is not checked.
 */
using DaldaVo.Solver.Enums;
using DaldaVo.Solver.Models.Supports;
using System;

namespace DaldaVo.Solver.Models.Results
{
    public class Reaction
    {
        /// <summary>
        /// Checks run in a fixed order: the support, then normal force, weak-axis force, weak-axis
        /// moment, strong-axis force and strong-axis moment. The first mismatch throws, so later
        /// components are not examined.
        /// </summary>
        internal Reaction(Support support, double? normalForce, double? weakAxisForce, double? weakAxisBendingMoment, double? strongAxisForce, double? strongAxisBendingMoment)
        {
            if(support is null)
                throw new ArgumentNullException(nameof(support));
            Support = support;

            //XAxis
            if (support.XAxisDeformation.Type == SupportConditionType.Free && normalForce != null)
                throw new ArgumentException($"{normalForce.Value} is not a valid reaction");
            // Example: a Spring or Fixed X condition with normalForce null throws "Reaction must
            // have a value".
            if (support.XAxisDeformation.Type != SupportConditionType.Free && normalForce == null)
                throw new ArgumentException("Reaction must have a value");

            NormalForce = normalForce;

            //YAxis
            if (support.YAxisDeformation.Type == SupportConditionType.Free && weakAxisForce != null)
                throw new ArgumentException($"{weakAxisForce.Value} is not a valid reaction");
            if (support.YAxisDeformation.Type != SupportConditionType.Free && weakAxisForce == null)
                throw new ArgumentException("Reaction must have a value");
            WeakAxisForce = weakAxisForce;

            //ZAxis
            if (support.RotationAboutZAxis.Type == SupportConditionType.Free && weakAxisBendingMoment != null && weakAxisBendingMoment.Value != 0)
                throw new ArgumentException($"{weakAxisBendingMoment.Value} is not a valid reaction");
            if (support.RotationAboutZAxis.Type != SupportConditionType.Free && weakAxisBendingMoment == null)
                throw new ArgumentException("Reaction must have a value");
            WeakAxisBendingMoment = weakAxisBendingMoment;

            //ZAxis
            if (support.ZAxisDeformation.Type == SupportConditionType.Free && strongAxisForce != null)
                throw new ArgumentException($"{strongAxisForce.Value} is not a valid reaction");
            if (support.ZAxisDeformation.Type != SupportConditionType.Free && strongAxisForce == null)
                throw new ArgumentException("Reaction must have a value");
            // StrongAxisForce is matched with ZAxisDeformation, not YAxisDeformation.
            StrongAxisForce = strongAxisForce;

            //YAxis
            if (support.RotationAboutYAxis.Type == SupportConditionType.Free && strongAxisBendingMoment != null)
                throw new ArgumentException($"{strongAxisBendingMoment.Value} is not a valid reaction");
            if (support.RotationAboutYAxis.Type != SupportConditionType.Free && strongAxisBendingMoment == null)
                throw new ArgumentException("Reaction must have a value");
            // StrongAxisBendingMoment is matched with RotationAboutYAxis, so strong-axis bending
            // is tied to rotation about Y.
            StrongAxisBendingMoment = strongAxisBendingMoment;


        }

        public Support Support { get; }
        /// <summary>
        /// In N
        /// </summary>
        public double? NormalForce { get; }
        /// <summary>
        /// In N
        /// </summary>
        public double? WeakAxisForce { get; }
        /// <summary>
        /// In N-mm
        /// </summary>
        public double? WeakAxisBendingMoment { get; }
        /// <summary>
        /// In N
        /// </summary>
        public double? StrongAxisForce { get; }
        /// <summary>
        /// In N-mm
        /// </summary>
        public double? StrongAxisBendingMoment { get; }


    }
}
