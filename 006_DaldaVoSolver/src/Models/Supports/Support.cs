namespace DaldaVo.Solver.Models.Supports
{
    /// <summary>
    /// Describes one support at a position along the member, with a condition for each of three
    /// translations and three rotations. The conditions are checked in order X, Y, Z, then the
    /// rotations about X, Y and Z. A null condition throws ArgumentNullException, and an
    /// unsupported condition type throws NotImplementedException. Reaction later reads these
    /// conditions' Type to decide which reaction components must exist.
    /// </summary>
    public class Support
    {
        public Support(double location, ISupportCondition xAxisDeformation, ISupportCondition yAxisDeformation, ISupportCondition zAxisDeformation, ISupportCondition rotationAboutXAxis, ISupportCondition rotationAboutYAxis, ISupportCondition rotationAboutZAxis)
        {
            // Rejects NaN, double.MinValue, double.MaxValue and both infinities.
            if (double.IsNaN(location) || location <= double.MinValue || location >= double.MaxValue)
                throw new ArgumentException($"'{location}' is not a valid input for {nameof(location)}");
            // The location is rounded to five decimals. For example, 1000.123456 becomes
            // 1000.12346.
            Location = Math.Round(location, 5);

            // Translations accept FixedPlasticSupportCondition, SpringSupportCondition or
            // SimpleSupportCondition.
            if (xAxisDeformation is null)
                throw new ArgumentNullException(nameof(xAxisDeformation));
            else if (xAxisDeformation is not FixedPlasticSupportCondition && xAxisDeformation is not SpringSupportCondition && xAxisDeformation is not SimpleSupportCondition)
                throw new NotImplementedException($"The supportcondition {xAxisDeformation.GetType()} has not been implementet for {nameof(xAxisDeformation)}");
            XAxisDeformation = xAxisDeformation;

            if (yAxisDeformation is null)
                throw new ArgumentNullException(nameof(yAxisDeformation));
            else if (yAxisDeformation is not FixedPlasticSupportCondition && yAxisDeformation is not SpringSupportCondition && yAxisDeformation is not SimpleSupportCondition)
                throw new NotImplementedException($"The supportcondition {yAxisDeformation.GetType()} has not been implementet for {nameof(yAxisDeformation)}");
            YAxisDeformation = yAxisDeformation;

            if (zAxisDeformation is null)
                throw new ArgumentNullException(nameof(zAxisDeformation));
            else if (zAxisDeformation is not FixedPlasticSupportCondition && zAxisDeformation is not SpringSupportCondition && zAxisDeformation is not SimpleSupportCondition)
                throw new NotImplementedException($"The supportcondition {zAxisDeformation.GetType()} has not been implementet for {nameof(zAxisDeformation)}");
            ZAxisDeformation = zAxisDeformation;

            // Rotations accept only SimpleSupportCondition or SpringSupportCondition. A
            // FixedPlasticSupportCondition here throws NotImplementedException.
            if (rotationAboutXAxis is null)
                throw new ArgumentNullException(nameof(rotationAboutXAxis));
            else if (rotationAboutXAxis is not SimpleSupportCondition && rotationAboutXAxis is not SpringSupportCondition)
                throw new NotImplementedException($"The supportcondition {rotationAboutXAxis.GetType()} has not been implementet for {nameof(rotationAboutXAxis)}");
            RotationAboutXAxis = rotationAboutXAxis;

            if (rotationAboutYAxis is null)
                throw new ArgumentNullException(nameof(rotationAboutYAxis));
            else if (rotationAboutYAxis is not SimpleSupportCondition && rotationAboutYAxis is not SpringSupportCondition)
                throw new NotImplementedException($"The supportcondition {rotationAboutYAxis.GetType()} has not been implementet for {nameof(rotationAboutYAxis)}");
            RotationAboutYAxis = rotationAboutYAxis;

            if (rotationAboutZAxis is null)
                throw new ArgumentNullException(nameof(rotationAboutZAxis));
            else if (rotationAboutZAxis is not SimpleSupportCondition && rotationAboutZAxis is not SpringSupportCondition)
                throw new NotImplementedException($"The supportcondition {rotationAboutZAxis.GetType()} has not been implementet for {nameof(rotationAboutZAxis)}");
            RotationAboutZAxis = rotationAboutZAxis;
        }

        public double Location { get; }
        public ISupportCondition XAxisDeformation { get; }
        public ISupportCondition YAxisDeformation { get; }
        public ISupportCondition ZAxisDeformation { get; }
        public ISupportCondition RotationAboutXAxis { get; }
        public ISupportCondition RotationAboutYAxis { get; }
        public ISupportCondition RotationAboutZAxis { get; }


    }
}
