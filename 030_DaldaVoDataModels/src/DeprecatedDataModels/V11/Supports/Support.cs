/*
 * Describes a support at one location, with its own SupportCondition for each of the three
 * displacements and three rotations, so every degree of freedom is set separately, plus a comment.
 */
namespace DaldaVo.DataModels.DeprecatedDataModels.V11.Supports
{
    internal class Support
    {
        public double? Location { get; set; }
        public SupportCondition? DisplacementX { get; set; }
        public SupportCondition? DisplacementY { get; set; }
        public SupportCondition? DisplacementZ { get; set; }
        public SupportCondition? RotationX { get; set; }
        public SupportCondition? RotationY { get; set; }
        public SupportCondition? RotationZ { get; set; }
        public string? Comment { get; set; }
    }
}
