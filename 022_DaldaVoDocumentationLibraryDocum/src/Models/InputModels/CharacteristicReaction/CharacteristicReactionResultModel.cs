/*
 * Holds the reaction components at one location: the normal force plus a force and a bending
 * moment for each of the weak and strong axes. The getters are internal, so only this assembly can
 * read the values, although the constructor is public.
 */
namespace DaldaVo.Documentation.Library.Documentation.Models.InputModels.CharacteristicReaction
{
    public class CharacteristicReactionResultModel
    {
        public CharacteristicReactionResultModel(double location, double normalForce,
            double weakAxisForce, double weakAxisBendingMoment,
            double strongAxisForce, double strongAxisBendingMoment)
        {
            Location = location;
            NormalForce = normalForce;
            WeakAxisForce = weakAxisForce;
            WeakAxisBendingMoment = weakAxisBendingMoment;
            StrongAxisForce = strongAxisForce;
            StrongAxisBendingMoment = strongAxisBendingMoment;
        }

        internal double Location { get; }
        internal double NormalForce { get; }
        internal double WeakAxisForce { get; }
        internal double WeakAxisBendingMoment { get; }
        internal double StrongAxisForce { get; }
        internal double StrongAxisBendingMoment { get; }
    }
}
