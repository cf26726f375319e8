/*
 * Converts a V2 wall data model into the model that ToV3 returns. ToV3 wraps the source in a
 * private adapter, and BuildDataModel fills one fresh target instance section by section:
 * dimensions and anchorage values, openings, stringer settings, load combinations, then
 * documentation settings. Each step reads only from the V2 model and writes to the shared target,
 * so no step depends on another's output. Openings, loads and user stringer lists are rebuilt as
 * new objects rather than handed over.
 */
using CyveVik.Tool.Wall.DataModels.DeprecatedDataModels.V2.Models;

namespace CyveVik.Tool.Wall.DataModels.DeprecatedDataModels.V2.Extensions
{
    internal static class WallExtensions
    {
        internal static CyveVikWallDataModel ToV3(this V2.Models.CyveVikWallDataModel model)
        {
            // Each call makes a new adapter and therefore a new target model. The V2 model is only
            // read.
            var map = new V2Adapter(model);
            return map.BuildDataModel();
        }

        private class V2Adapter
        {
            private V2.Models.CyveVikWallDataModel Model { get; }
            /// <summary>
            /// The target is created once per adapter, so calling BuildDataModel again would refill
            /// and return the same instance.
            /// </summary>
            private CyveVikWallDataModel DataModel { get; } = new CyveVikWallDataModel();

            internal V2Adapter(V2.Models.CyveVikWallDataModel model)
            {
                Model = model;
            }

            internal CyveVikWallDataModel BuildDataModel()
            {
                SetDimensions();
                SetOpenings();
                SetStringerSettings();
                SetLoadCombinations();
                SetDocumentationSettings();
                return DataModel;
            }

            /// <summary>
            /// Copies overall width and height, the four edge stringer distances, and the reaction,
            /// compression and anchorage settings one-to-one.
            /// </summary>
            private void SetDimensions()
            {
                DataModel.Width = Model.Width;
                DataModel.Height = Model.Height;
                
                DataModel.StringerDistanceLeft = Model.StringerDistanceLeft;
                DataModel.StringerDistanceTop = Model.StringerDistanceTop;
                DataModel.StringerDistanceRight = Model.StringerDistanceRight;
                DataModel.StringerDistanceBottom = Model.StringerDistanceBottom;

                DataModel.CalculateReaction = Model.CalculateReaction;
                DataModel.MaxCompression = Model.MaxCompression;
                DataModel.XDistanceLeftAnchorage = Model.XDistanceLeftAnchorage;
                DataModel.XDistanceRightAnchorage = Model.XDistanceRightAnchorage;
            }

            private void SetOpenings()
            {
                // Each V2 opening becomes a new target opening with the same coordinates and
                // stringer distances, and list order is kept.
                DataModel.Openings = Model.Openings.Select(o => 
                new Opening
                    {
                        X1 = o.X1,
                        X2 = o.X2,
                        Y1 = o.Y1,
                        Y2 = o.Y2,
                        StringerDistanceLeft = o.StringerDistanceLeft,
                        StringerDistanceTop = o.StringerDistanceTop,
                        StringerDistanceRight = o.StringerDistanceRight,
                        StringerDistanceBottom = o.StringerDistanceBottom,
                    }
                    ).ToList();
            }

            private void SetStringerSettings()
            {
                DataModel.StringerSettings = new StringerSettings
                {
                    XOpening = Model.StringerSettings.XOpening,
                    YOpening = Model.StringerSettings.YOpening,
                    XDistance = Model.StringerSettings.XDistance,
                    YDistance = Model.StringerSettings.YDistance,
                    UserXValues = Model.StringerSettings.UserXValues != null ? new List<double>(Model.StringerSettings.UserXValues) : new List<double>(),
                    UserYValues = Model.StringerSettings.UserYValues != null ? new List<double>(Model.StringerSettings.UserYValues) : new List<double>(),
                };
            }
            private void SetLoadCombinations()
            {
                // Every load combination and each load inside it is rebuilt field by field,
                // keeping the name and list order. The four load kinds map one-to-one onto the
                // target load types.
                DataModel.LoadCombinations = Model.LoadCombinations.Select(lc =>
                new LoadCombination
                {
                    Name = lc.Name,
                    PointLoads = lc.PointLoads.Select(pl => new PointLoad { X = pl.X, Y = pl.Y, ForceFx = pl.ForceFx, ForceFy = pl.ForceFy }).ToList(),
                    UniformLoads = lc.UniformLoads.Select(ul => new UniformLoad { X1 = ul.X1, X2 = ul.X2, Y = ul.Y, Force = ul.Force }).ToList(),
                    StringerFxLoads = lc.StringerFxLoads.Select(fx => new StringerFxLoad { X1 = fx.X1, X2 = fx.X2, Y = fx.Y, Force = fx.Force }).ToList(),
                    StringerFyLoads = lc.StringerFyLoads.Select(fy => new StringerFyLoad { X = fy.X, Y1 = fy.Y1, Y2 = fy.Y2, Force = fy.Force }).ToList(),
                }).ToList();
            }
            private void SetDocumentationSettings()
            {
                // Title, description, header image and the nine header text positions are passed
                // across as they are.
                V2.Models.DocumentationSettings docSettings = Model.DocumentationSettings;
                DataModel.DocumentationSettings = new DocumentationSettings
                {
                    DocumentTitle = docSettings.DocumentTitle,
                    Description = docSettings.Description,
                    HeaderImage = docSettings.HeaderImage,
                    HeaderTopLeft = docSettings.HeaderTopLeft,
                    HeaderMiddleLeft = docSettings.HeaderMiddleLeft,
                    HeaderBottomLeft = docSettings.HeaderBottomLeft,
                    HeaderTopCenter = docSettings.HeaderTopCenter,
                    HeaderMiddleCenter = docSettings.HeaderMiddleCenter,
                    HeaderBottomCenter = docSettings.HeaderBottomCenter,
                    HeaderTopRight = docSettings.HeaderTopRight,
                    HeaderMiddleRight = docSettings.HeaderMiddleRight,
                    HeaderBottomRight = docSettings.HeaderBottomRight,
                };
            }
        }
    }
}
