namespace BelveZa.Concrete.Library.EN1992_1_2.AnnexB_SimplifiedMethods
{
    /// <summary>
    /// Depths of the damaged (charred) zones of a section in fire; the shape-specific interfaces
    /// give the depth for each face.
    /// </summary>
    public interface ICharredDistances
    {
    }
}
