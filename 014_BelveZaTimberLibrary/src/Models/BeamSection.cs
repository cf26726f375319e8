/*
 * Groups the sectional force, cross-section, material, reference length and beam type that one
 * check works on. All of these are fixed at construction except the section, which code inside the
 * assembly can replace through SetTimberSection. Clone builds a new instance from the Clone
 * results of the force, section and material, and passes the length and type through as they are.
 */
using System;
using BelveZa.Timber.Library.Enums;
using BelveZa.Timber.Library.Models.Material;
using BelveZa.Timber.Library.Models.TimberSection;

namespace BelveZa.Timber.Library.Models
{
    public class BeamSection : ICloneable
    {
        public BeamSection(SectionalForce sectionalForce, ITimberSection timberSection, TimberMaterial timberMaterial, double referenceLength, BeamType beamType)
        {
            this.SectionalForce = sectionalForce;
            this.TimberSection = timberSection;
            this.TimberMaterial = timberMaterial;
            this.ReferenceLength = referenceLength;
            this.BeamType = beamType;
        }

        public double ReferenceLength { get; } = double.NaN;
        public BeamType BeamType { get; } = BeamType.Unknown;
        public SectionalForce SectionalForce { get; }
        public ITimberSection TimberSection { get; private set; }
        public TimberMaterial TimberMaterial { get; }

        /// <summary>
        /// Internal, so only code inside the library can swap the section after construction.
        /// </summary>
        internal void SetTimberSection(ITimberSection timberSection)
        {
            this.TimberSection = timberSection;
        }

        public BeamSection Clone()
        {
            BeamSection clone = new BeamSection(
                SectionalForce.Clone(),
                TimberSection.Clone() as ITimberSection,
                TimberMaterial.Clone(),
                ReferenceLength,
                BeamType
            );

            return clone;
        }
        /// <summary>
        /// Lets ICloneable callers reach the typed Clone, so both paths return the same kind of
        /// copy.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone();
        }
    }
}
