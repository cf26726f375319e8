namespace BelveZa.Concrete.Library.Models.Reinforcement
{
    /// <summary>
    /// Reinforcement bat made from external material (steel, GFRP)
    /// </summary>
    public class RebarInNet : Rebar
    {
        /// <summary>
        /// As is still computed from the nominal diameter. Only the geometry methods use
        /// actualDiameter.
        /// </summary>
        public RebarInNet(double nominelDiameter, double actualDiameter) : base(nominelDiameter)
        {
            this.ActualDiameter = actualDiameter;
        }

        /// <summary>
        /// Reinforcement bar actual diameter
        /// </summary>
        public double ActualDiameter { get; }

        public override double GetActualDiameter()
        {
            return ActualDiameter;
        }

        /// <summary>
        /// Keeps the runtime type, so clones of a LongitudinalReinforcement keep the actual
        /// diameter.
        /// </summary>
        internal override Rebar Clone()
        {
            return new RebarInNet(NominelDiameter, ActualDiameter);
        }
    }
}
