/*
 * A read-only row for one spring support, holding its location, direction and stiffness. Direction
 * and stiffness are strings, so no numeric stiffness is available from this class.
 */
namespace DaldaVo.Documentation.Library.Documentation.Models.InputModels
{
    public class SpringSupportTableRowModel
    {
        public SpringSupportTableRowModel(
            double location,
            string supportDirection,
            string springStiffness)
        {
            Location = location;
            SupportDirection = supportDirection;
            SpringStiffness = springStiffness;
        }

        internal double Location { get; }
        internal string SupportDirection { get; }
        internal string SpringStiffness { get; }
    }
}
