/*
 * Turns each shear reinforcement into a stirrup drawing model that has canvas coordinates, a
 * mandrel diameter and a label; the result list keeps the input order, and an empty input gives an
 * empty list.
 */
using BelveZa.Concrete.DesktopUI.Library.Drawings.Models;
using BelveZa.Concrete.DesktopUI.Library.Extensions;
using BelveZa.Concrete.DesktopUI.Library.Services;
using BelveZa.Concrete.Library.Models.Reinforcement;
using BelveZa.Concrete.Library.Services;
using System.Windows.Controls;

namespace BelveZa.Concrete.DesktopUI.Library.Adapters
{
    internal static class RectangularShearReinforcementsExtensions
    {
        internal static List<RectangularStirrupsDrawModel> GetStirrupsDrawModels(this IEnumerable<RectangularShearReinforcement> shearReinforcements, double width, double height)
        {
            var sectionServices = new ConcreteSectionServices();
            var rectangularStirrupsDrawModel = new List<RectangularStirrupsDrawModel>();
            foreach (RectangularShearReinforcement item in shearReinforcements)
            {
                // The label is the material canvas name, then the stirrup size, a slash and the
                // spacing, each formatted by the geometry unit converter.
                string stirrupsName = item.GetStirrupsMaterialCanvasName() +
                       $"{UnitService.GeometryConverter.GetDisplayString(item.GetStirrupsSize())}" + "/" +
                       $"{UnitService.GeometryConverter.GetDisplayString(item.GetStirrupsSpacing())}";

                // Half the width is added to y and half the height to z, so with width 300 a
                // corner at y = -120 lands at 30.
                rectangularStirrupsDrawModel.Add(new RectangularStirrupsDrawModel(
                    item.OuterCornerCoordinateBottomLeft.y + width / 2, item.OuterCornerCoordinateTopRight.y + width / 2,
                    item.OuterCornerCoordinateBottomLeft.z + height / 2, item.OuterCornerCoordinateTopRight.z + height / 2,
                    item.GetStirrupsSize(), sectionServices.GetMendrelDiameter(item.GetStirrupsSize(), item.Material), stirrupsName));
            }

            return rectangularStirrupsDrawModel;
        }
    }

}
