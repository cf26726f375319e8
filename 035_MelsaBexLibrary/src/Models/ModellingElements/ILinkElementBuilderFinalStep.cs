/*
 * Last stage of the staged link element builder: each setter returns this same step type, so
 * stiffness, rotation and release calls can chain in any order before Build returns the
 * LinkElement.
 */
namespace MelsaBex.Library.Models.ModellingElements
{
    public interface ILinkElementBuilderFinalStep
    {
        public ILinkElementBuilderFinalStep WithAxialStiffness(double EA);
        public ILinkElementBuilderFinalStep WithStrongAxisStiffness(double EIy);
        public ILinkElementBuilderFinalStep WithWeakAxisStiffness(double EIz);
        public ILinkElementBuilderFinalStep WithTorsionStiffness(double GIt);
        public ILinkElementBuilderFinalStep WithRotation(double rotation);
        /// <summary>
        /// Every release flag defaults to false, so a caller names only the degrees of freedom to
        /// release at this end.
        /// </summary>
        public ILinkElementBuilderFinalStep WithReleasesAtStart(bool xDisplacement = false, bool yDisplacement = false, bool zDisplacement = false, bool xRotation = false, bool yRotation = false, bool zRotation = false);
        public ILinkElementBuilderFinalStep WithReleasesAtEnd(bool xDisplacement = false, bool yDisplacement = false, bool zDisplacement = false, bool xRotation = false, bool yRotation = false, bool zRotation = false);

        LinkElement Build();
    }
}
