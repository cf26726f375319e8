namespace DaldaVo.Documentation.Library.Documentation.Models.InputModels.Beam
{
    /// <summary>
    /// Common base type for beam properties of each material.
    /// </summary>
    public abstract class BeamPropertiesModel
    {
        protected BeamPropertiesModel()
        {

        }
    }
}
