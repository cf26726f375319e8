/*
 * Declares internal accessors for the minimum and maximum X and Y values of an input.
 */
namespace DaldaVo.Graphics.Library.Models.InputModels
{
    public interface IDataInput
    {
        internal double GetXMin();
        internal double GetXMax();
        internal double GetYMin();
        internal double GetYMax();
    }
}
