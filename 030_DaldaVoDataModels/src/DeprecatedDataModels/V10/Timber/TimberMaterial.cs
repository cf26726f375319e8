/*
 * Describes a named timber grade with its type and optional strength, stiffness and density
 * values; Young's modulus, shear modulus and density each come as both a plain and a
 * characteristic value.
 */
using System;

namespace DaldaVo.DataModels.DeprecatedDataModels.V10.Timber
{
    internal class TimberMaterial
    {
        public string Name { get; set; }

        public TimberType? Type { get; set; }

        public double? CharacteristicBendingStrength { get; set; }

        public double? CharacteristicShearStrength { get; set; }

        public double? YoungsModulus { get; set; }
        
        public double? CharacteristicYoungsModulus { get; set; }

        public double? ShearModulus { get; set; }

        public double? CharacteristicShearModulus { get; set; }

        public double? MeanDensity { get; set; }

        public double? CharacteristicDensity { get; set; }

        public double? CharacteristicTensileStrength { get; set; }

        public double? CharacteristicCompressionStrength { get; set; }
    }
}
