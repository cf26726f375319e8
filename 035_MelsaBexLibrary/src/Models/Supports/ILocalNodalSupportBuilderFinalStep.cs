/*
 * Last stage of the local nodal support builder: each restraint method returns this step, so any
 * mix of the six displacement and rotation restraints can chain before Build returns the
 * LocalNodalSupport.
 */
namespace MelsaBex.Library.Models.Supports
{
    public interface ILocalNodalSupportBuilderFinalStep
    {
        /// <summary>
        /// Spring stiffness has no default and must always be passed, while the upper plastic limit
        /// defaults to positive infinity and the lower one to negative infinity when omitted.
        /// </summary>
        public ILocalNodalSupportBuilderFinalStep WithXDisplacementRestrained(double springStiffness, double upperPlasticLimit = double.PositiveInfinity, double lowerPlasticLimit = double.NegativeInfinity);
        public ILocalNodalSupportBuilderFinalStep WithYDisplacementRestrained(double springStiffness, double upperPlasticLimit = double.PositiveInfinity, double lowerPlasticLimit = double.NegativeInfinity);
        public ILocalNodalSupportBuilderFinalStep WithZDisplacementRestrained(double springStiffness, double upperPlasticLimit = double.PositiveInfinity, double lowerPlasticLimit = double.NegativeInfinity);
        public ILocalNodalSupportBuilderFinalStep WithRotationAboutXAxisRestrained(double springStiffness, double upperPlasticLimit = double.PositiveInfinity, double lowerPlasticLimit = double.NegativeInfinity);
        public ILocalNodalSupportBuilderFinalStep WithRotationAboutYAxisRestrained(double springStiffness, double upperPlasticLimit = double.PositiveInfinity, double lowerPlasticLimit = double.NegativeInfinity);
        public ILocalNodalSupportBuilderFinalStep WithRotationAboutZAxisRestrained(double springStiffness, double upperPlasticLimit = double.PositiveInfinity, double lowerPlasticLimit = double.NegativeInfinity);
        public LocalNodalSupport Build();
    }
}
