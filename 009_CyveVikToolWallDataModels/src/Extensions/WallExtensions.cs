/*
 * Converts the current nullable wall model down to the older V2 and V1 object shapes, replacing
 * each missing value with a fixed default. ToV2 and ToV1 build the wall the same way and differ
 * only in their target types, and in ToV2 also carrying documentation settings. Each one hands
 * stringer settings to a helper for its version. Openings and loads are passed on as lazy Select
 * projections over the source lists. DataAccessService calls these methods when it writes a model
 * in an older file version.
 */
using CyveVik.Tool.Wall.DataModels.DeprecatedDataModels.V1.Models;
using CyveVik.Tool.Wall.DataModels.DeprecatedDataModels.V2.Models;
using CyveVik.Tool.Wall.DataModels.Services;
using CyveVik.Tool.Wall.DataModels.Results;

namespace CyveVik.Tool.Wall.DataModels.Extensions;

internal static class WallExtensions
{
    /// <summary>
    /// Defaults: width and height 1.0, every stringer edge distance 0.05, and opening and load
    /// coordinates and forces 0.0. Maximum compression defaults to 100000.0, both anchorage
    /// distances to 0.5, and reaction calculation to on. For example, a model with only Width = 3
    /// becomes a 3 by 1.0 wall with no openings or load combinations. PointLoad.Y and UniformLoad.Y
    /// get no default, so a null stays null.
    /// </summary>
    internal static DeprecatedDataModels.V2.Models.CyveVikWallDataModel ToV2(this CyveVikWallDataModel model)
    {
        // The arguments are positional and must follow the V2 constructor's order: width, height,
        // the four edge distances, openings, stringer settings, load combinations, max
        // compression, left and right anchorage, the reaction flag, then documentation.
        return new DeprecatedDataModels.V2.Models.CyveVikWallDataModel(
            model.Width ?? 1.0,
            model.Height ?? 1.0,
            model.StringerDistanceLeft ?? 0.05,
            model.StringerDistanceTop ?? 0.05,
            model.StringerDistanceRight ?? 0.05,
            model.StringerDistanceBottom ?? 0.05,
            (model.Openings ?? []).Select(o => new DeprecatedDataModels.V2.Models.Opening
            {
                X1 = o.X1 ?? 0.0,
                X2 = o.X2 ?? 0.0,
                Y1 = o.Y1 ?? 0.0,
                Y2 = o.Y2 ?? 0.0,
                StringerDistanceLeft = o.StringerDistanceLeft ?? 0.05,
                StringerDistanceTop = o.StringerDistanceTop ?? 0.05,
                StringerDistanceRight = o.StringerDistanceRight ?? 0.05,
                StringerDistanceBottom = o.StringerDistanceBottom ?? 0.05
            }),
            ToV2StringerSettings(model.StringerSettings),
            (model.LoadCombinations ?? []).Select(lc => new DeprecatedDataModels.V2.Models.LoadCombination(lc.Name ?? "")
            {
                PointLoads = (lc.PointLoads ?? []).Select(pl => new DeprecatedDataModels.V2.Models.PointLoad
                {
                    X = pl.X ?? 0.0,
                    Y = pl.Y,
                    ForceFx = pl.ForceFx ?? 0.0,
                    ForceFy = pl.ForceFy ?? 0.0
                }),
                UniformLoads = (lc.UniformLoads ?? []).Select(ul => new DeprecatedDataModels.V2.Models.UniformLoad
                {
                    X2 = ul.X2 ?? 0.0,
                    X1 = ul.X1 ?? 0.0,
                    Y = ul.Y,
                    Force = ul.Force ?? 0.0
                }),
                StringerFxLoads = (lc.StringerFxLoads ?? []).Select(fx => new DeprecatedDataModels.V2.Models.StringerFxLoad
                {
                    X2 = fx.X2 ?? 0.0,
                    X1 = fx.X1 ?? 0.0,
                    Y = fx.Y ?? 0.0,
                    Force = fx.Force ?? 0.0
                }),
                StringerFyLoads = (lc.StringerFyLoads ?? []).Select(fy => new DeprecatedDataModels.V2.Models.StringerFyLoad
                {
                    X = fy.X ?? 0.0,
                    Y1 = fy.Y1 ?? 0.0,
                    Y2 = fy.Y2 ?? 0.0,
                    Force = fy.Force ?? 0.0
                })
            }),
            model.MaxCompression ?? 100000.0,
            model.XDistanceLeftAnchorage ?? 0.5,
            model.XDistanceRightAnchorage ?? 0.5,
            model.CalculateReaction ?? true,
            ToV2DocumentationSettings(model.DocumentationSettings));
    }

    /// <summary>
    /// Uses the same mapping and defaults as ToV2 but builds V1 types, and passes no documentation
    /// settings.
    /// </summary>
    internal static DeprecatedDataModels.V1.Models.Wall ToV1(this CyveVikWallDataModel model)
    {
        // A null load combination name becomes an empty string, and any of a combination's four
        // load lists that is null becomes an empty sequence.
        return new DeprecatedDataModels.V1.Models.Wall(
            model.Width ?? 1.0,
            model.Height ?? 1.0,
            model.StringerDistanceLeft ?? 0.05,
            model.StringerDistanceTop ?? 0.05,
            model.StringerDistanceRight ?? 0.05,
            model.StringerDistanceBottom ?? 0.05,
            (model.Openings ?? []).Select(o => new DeprecatedDataModels.V1.Models.Opening
            {
                X1 = o.X1 ?? 0.0,
                X2 = o.X2 ?? 0.0,
                Y1 = o.Y1 ?? 0.0,
                Y2 = o.Y2 ?? 0.0,
                StringerDistanceLeft = o.StringerDistanceLeft ?? 0.05,
                StringerDistanceTop = o.StringerDistanceTop ?? 0.05,
                StringerDistanceRight = o.StringerDistanceRight ?? 0.05,
                StringerDistanceBottom = o.StringerDistanceBottom ?? 0.05
            }),
            ToV1StringerSettings(model.StringerSettings),
            (model.LoadCombinations ?? []).Select(lc => new DeprecatedDataModels.V1.Models.LoadCombination(lc.Name ?? "")
            {
                PointLoads = (lc.PointLoads ?? []).Select(pl => new DeprecatedDataModels.V1.Models.PointLoad()
                {
                    X = pl.X ?? 0.0,
                    Y = pl.Y,
                    ForceFx = pl.ForceFx ?? 0.0,
                    ForceFy = pl.ForceFy ?? 0.0
                }),
                UniformLoads = (lc.UniformLoads ?? []).Select(ul => new DeprecatedDataModels.V1.Models.UniformLoad
                {
                    X2 = ul.X2 ?? 0.0,
                    X1 = ul.X1 ?? 0.0,
                    Y = ul.Y,
                    Force = ul.Force ?? 0.0
                }),
                StringerFxLoads = (lc.StringerFxLoads ?? []).Select(fx => new DeprecatedDataModels.V1.Models.StringerFxLoad
                {
                    X2 = fx.X2 ?? 0.0,
                    X1 = fx.X1 ?? 0.0,
                    Y = fx.Y ?? 0.0,
                    Force = fx.Force ?? 0.0
                }),
                StringerFyLoads = (lc.StringerFyLoads ?? []).Select(fy => new DeprecatedDataModels.V1.Models.StringerFyLoad
                {
                    X = fy.X ?? 0.0,
                    Y1 = fy.Y1 ?? 0.0,
                    Y2 = fy.Y2 ?? 0.0,
                    Force = fy.Force ?? 0.0
                })
            }),
            model.MaxCompression ?? 100000.0,
            model.XDistanceLeftAnchorage ?? 0.5,
            model.XDistanceRightAnchorage ?? 0.5,
            model.CalculateReaction ?? true);
    }

    /// <summary>
    /// A null source yields whatever the V2 parameterless constructor sets, not the per-field
    /// fallbacks that apply when a source exists.
    /// </summary>
    private static DeprecatedDataModels.V2.Models.StringerSettings ToV2StringerSettings(StringerSettings? src)
    {
        // The spread builds new lists, so later edits to the source user values do not reach the
        // V2 object; a null list becomes empty.
        return src == null
            ? new DeprecatedDataModels.V2.Models.StringerSettings()
            : new DeprecatedDataModels.V2.Models.StringerSettings
            {
                XOpening = src.XOpening ?? true,
                YOpening = src.YOpening ?? false,
                XDistance = src.XDistance ?? 1,
                YDistance = src.YDistance ?? 5,
                UserXValues = src.UserXValues != null ? [.. src.UserXValues] : [],
                UserYValues = src.UserYValues != null ? [.. src.UserYValues] : []
            };
    }

    /// <summary>
    /// Mirrors ToV2StringerSettings with the same fallbacks, but targets the V1 settings type.
    /// </summary>
    private static DeprecatedDataModels.V1.Models.StringerSettings ToV1StringerSettings(StringerSettings? src)
    {
        return src == null
            ? new DeprecatedDataModels.V1.Models.StringerSettings()
            : new DeprecatedDataModels.V1.Models.StringerSettings
            {
                XOpening = src.XOpening ?? true,
                YOpening = src.YOpening ?? false,
                XDistance = src.XDistance ?? 1,
                YDistance = src.YDistance ?? 5,
                UserXValues = src.UserXValues != null ? [.. src.UserXValues] : [],
                UserYValues = src.UserYValues != null ? [.. src.UserYValues] : []
            };
    }

    /// <summary>
    /// Null text fields get defaults: a fixed document title, the placeholders "[title]", "[date]"
    /// and "[name]" in the top-center, top-right and bottom-right cells, and an empty string in
    /// every other cell.
    /// </summary>
    private static DeprecatedDataModels.V2.Models.DocumentationSettings ToV2DocumentationSettings(DocumentationSettings? src)
    {
        // A null source returns a default-constructed V2 object instead of one filled with the
        // fallbacks below.
        if (src == null) return new DeprecatedDataModels.V2.Models.DocumentationSettings();
        // HeaderImage is assigned by reference, so both models share the same Bitmap instance.
        return new DeprecatedDataModels.V2.Models.DocumentationSettings
        {
            DocumentTitle = src.DocumentTitle ?? "CyveVik ShearWall Documentation",
            Description = src.Description ?? "",
            HeaderImage = src.HeaderImage,
            HeaderTopLeft = src.HeaderTopLeft ?? "",
            HeaderMiddleLeft = src.HeaderMiddleLeft ?? "",
            HeaderBottomLeft = src.HeaderBottomLeft ?? "",
            HeaderTopCenter = src.HeaderTopCenter ?? "[title]",
            HeaderMiddleCenter = src.HeaderMiddleCenter ?? "",
            HeaderBottomCenter = src.HeaderBottomCenter ?? "",
            HeaderTopRight = src.HeaderTopRight ?? "[date]",
            HeaderMiddleRight = src.HeaderMiddleRight ?? "",
            HeaderBottomRight = src.HeaderBottomRight ?? "[name]"
        };
    }
}
