namespace DaldaVo.DataModels.DeprecatedDataModels.V10.Supports
{
    /// <summary>
    /// data model for a support object that is either a point support or enforced displacement
    /// </summary>
    internal class Support
    {
        /// <summary>
        /// location of the support in z-coordinate, this property does not apply to point type supports
        /// </summary>
        /// <example>6.0</example>
        public double? Location { get; set; }

        /// <summary>
        /// Each degree of freedom carries its own condition object, with a spring stiffness for
        /// spring supports.
        /// </summary>
        public SupportCondition DisplacementX { get; set; }

        public SupportCondition DisplacementY { get; set; }

        public SupportCondition DisplacementZ { get; set; }

        public SupportCondition RotationX { get; set; }

        public SupportCondition RotationY { get; set; }

        public SupportCondition RotationZ { get; set; }

        /// <summary>
        /// a comment or description for the load case, no effect on calculations
        /// </summary>
        /// <example>"Lateral stabilising force"</example>
        public string? Comment { get; set; }
    }
}
