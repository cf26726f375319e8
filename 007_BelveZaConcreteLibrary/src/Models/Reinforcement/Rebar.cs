namespace BelveZa.Concrete.Library.Models.Reinforcement
{
    /// <summary>
    /// Reinforcement bat made from external material (steel, GFRP)
    /// </summary>
    public class Rebar
    {
        /// <summary>
        /// Diameter is in m.
        /// </summary>
        public Rebar(double nominelDiameter)
        {
            NominelDiameter = nominelDiameter;
            // The area comes from the nominal diameter. For example, d = 0.02 m gives As ≈
            // 3.1416e-4 m².
            As = Math.PI / 4 * Math.Pow(NominelDiameter, 2);
        }

        /// <summary>
        /// Reinforcement bar diameter
        /// </summary>
        public double NominelDiameter { get; }

        public double As { get; }

        /// <summary>
        /// Get actual diameter (critical when rebar is inside of drawn net)
        /// </summary>
        /// <returns>actual diameter [m]</returns>
        public virtual double GetActualDiameter()
        {
            return NominelDiameter;
        }

        /// <summary>
        /// Get actual raiusd (critical when rebar is inside of drawn net)
        /// </summary>
        /// <returns>actual raiusd [m]</returns>
        public virtual double GetActualRadius()
        {
            // Calls the virtual diameter, so a RebarInNet uses its actual diameter here.
            return GetActualDiameter() / 2;
        }

        internal virtual Rebar Clone()
        {
            return new Rebar(NominelDiameter);
        }
    }
}
