using CyveVik.Tool.Wall.DataModels.DeprecatedDataModels.V1.Extensions;
using CyveVik.Tool.Wall.DataModels.DeprecatedDataModels.V1.Services;
using CyveVik.Tool.Wall.DataModels.DeprecatedDataModels.V2.Extensions;
using CyveVik.Tool.Wall.DataModels.Extensions;
using CyveVik.Tool.Wall.DataModels.Results;

namespace CyveVik.Tool.Wall.DataModels.Services;

public static class DataAccessService
{
    public static string FileExtension { get; } = ".pstrSW";

    public static string StringerFileExtension { get; } = ".pstrAPI";

    /// <summary>
    /// Reads and upgrades a file of any known version to the current model.
    /// </summary>
    public static CyveVikWallDataModel LoadModelFromFile(string path)
    {
        var modelAsString = File.ReadAllText(path);
        return ConvertStringToModel(modelAsString);
    }
    /// <summary>
    /// Always writes the current version.
    /// </summary>
    public static void SaveModelToFile(CyveVikWallDataModel model, string path)
    {
        var modelAsString = JsonService.ConvertToJson(model);
        File.WriteAllText(path, modelAsString);
    }

    /// <summary>
    /// Reads the JSON twice: first only the version, then the matching model. Older versions are
    /// upgraded step by step, V1 to V2 to V3.
    /// </summary>
    public static CyveVikWallDataModel ConvertStringToModel(string modelAsString)
    {
        var actModel = JsonService.ConvertToModel<SaveableCyveVikWallModel>(modelAsString);

        // Version 1 is number 0, so files with no version field are taken as V1. There is no
        // version 1.
        return actModel.Version switch
        {
            0 => DeprecatedDataModels.V1.Services.JsonService.ConvertToModel<DeprecatedDataModels.V1.Models.Wall>(modelAsString).ToV2().ToV3(),
            2 => DeprecatedDataModels.V2.Services.JsonService.ConvertToModel<DeprecatedDataModels.V2.Models.CyveVikWallDataModel>(modelAsString).ToV3(),
            3 => JsonService.ConvertToModel<CyveVikWallDataModel>(modelAsString),

            _ => throw new Exception($"Unknown file version {actModel.Version}"),
        };
    }

    /// <summary>
    /// Convert the model of the current Version to a string.
    /// </summary>
    /// <param name="model">Model of the current CyveVik Version.</param>
    public static string ConvertModelToString(CyveVikWallDataModel model)
    {
        return JsonService.ConvertToJson(model);
    }

    /// <summary>
    /// Convert the model of the current Version to another Version and convert it to a string.
    /// </summary>
    /// <param name="model">Model of the current CyveVik Version.</param>
    /// <param name="targetVersion">Version of the CyveVik Wall to convert to (0 for Version 1, 2 for Version 2).</param>
    public static string ConvertModelToString(CyveVikWallDataModel model, int targetVersion)
    {
        return targetVersion switch
        {
            0 => DeprecatedDataModels.V1.Services.JsonService.ConvertToJson(model.ToV1()),
            2 => DeprecatedDataModels.V2.Services.JsonService.ConvertToJson(model.ToV2()),
            _ => JsonService.ConvertToJson(model),
        };
    }

    public static string ConvertResultToString(CyveVikWallDataModelResult result)
    {
        return JsonService.ConvertToJson(result);
    }

    public static CyveVikWallDataModelResult ConvertStringToResult(string resultAsString)
    {
        return JsonService.ConvertToModel<CyveVikWallDataModelResult>(resultAsString);
    }
}
