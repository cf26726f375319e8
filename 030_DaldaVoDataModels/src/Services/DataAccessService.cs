/*
 * Reads and writes model and result files as JSON text. Loading parses the text once only to learn
 * its Version number. It then parses the text again with that version's own JsonService and model
 * type, and chains ToVn upgrades until it has the current DaldaVoDataModel. Saving writes the
 * current model directly, or first converts it down through ToV12, ToV11 and ToV10 when an older
 * format is requested. Results use their own version numbers, separate from model versions, and
 * version 3 is the current result type.
 */
using DaldaVo.DataModels.Extensions;
using DaldaVo.DataModels.Results;
using DaldaVo.DataModels.DeprecatedDataModels.V1.Extensions;
using DaldaVo.DataModels.DeprecatedDataModels.V2.Extensions;
using DaldaVo.DataModels.DeprecatedDataModels.V3.Extensions;
using DaldaVo.DataModels.DeprecatedDataModels.V4.Extensions;
using DaldaVo.DataModels.DeprecatedDataModels.V5.Extensions;
using DaldaVo.DataModels.DeprecatedDataModels.V6.Extensions;
using DaldaVo.DataModels.DeprecatedDataModels.V7.Extensions;
using DaldaVo.DataModels.DeprecatedDataModels.V8.Extensions;
using DaldaVo.DataModels.DeprecatedDataModels.V9.Extensions;
using DaldaVo.DataModels.DeprecatedDataModels.V10.Extensions;
using DaldaVo.DataModels.DeprecatedDataModels.V11.Extensions;
using DaldaVo.DataModels.DeprecatedDataModels.V12.Extensions;
using DaldaVo.DataModels.DeprecatedDataResultModels.V1.Extensions;
using V1 = DaldaVo.DataModels.DeprecatedDataModels.V1;
using V2 = DaldaVo.DataModels.DeprecatedDataModels.V2;
using V3 = DaldaVo.DataModels.DeprecatedDataModels.V3;
using V4 = DaldaVo.DataModels.DeprecatedDataModels.V4;
using V5 = DaldaVo.DataModels.DeprecatedDataModels.V5;
using V6 = DaldaVo.DataModels.DeprecatedDataModels.V6;
using V7 = DaldaVo.DataModels.DeprecatedDataModels.V7;
using V8 = DaldaVo.DataModels.DeprecatedDataModels.V8;
using V9 = DaldaVo.DataModels.DeprecatedDataModels.V9;
using V10 = DaldaVo.DataModels.DeprecatedDataModels.V10;
using V11 = DaldaVo.DataModels.DeprecatedDataModels.V11;
using V12 = DaldaVo.DataModels.DeprecatedDataModels.V12;
using ResultsV1 = DaldaVo.DataModels.DeprecatedDataResultModels.V1;
using ResultsV2 = DaldaVo.DataModels.DeprecatedDataResultModels.V2;

namespace DaldaVo.DataModels.Services;

public static class DataAccessService
{
    /// <summary>
    /// Reads the whole file into memory and passes it to ConvertStringToModel, so a file of any
    /// supported version comes back as the current model.
    /// </summary>
    public static DaldaVoDataModel LoadModelFromFile(string path)

    {
        var modelFileString = File.ReadAllText(path);
        return ConvertStringToModel(modelFileString);
    }

    /// <summary>
    /// No version is passed, so the file is always written in the current format (13).
    /// File.WriteAllText replaces any existing file at path.
    /// </summary>
    public static void SaveModelToFile(DaldaVoDataModel model, string path)
    {
        var modelFileString = ConvertModelToString(model);

        File.WriteAllText(path, modelFileString);
    }

    public static DaldaVoDataModel ConvertStringToModel(string modelAsString)
    {
        // First pass: only the Version value of this parsed object is used. The full text is
        // parsed again below with the model type that matches that number.
        var version = JsonService
                .ConvertToModel<Internals.SavableDaldaVoModel>(modelAsString)
            ;

        // Each arm parses with that version's JsonService and model type, then applies every
        // upgrade from the next version up to 13. For example, a version 10 file is read as
        // V10.DaldaVoDataModel and passed through ToV11, ToV12 and ToV13. Any number outside 1 to
        // 13 throws. Saved files carry DaldaVoDataModel.Version, so a new value there needs its
        // own arm here, or files saved with it cannot be loaded.
        return version.Version switch
        {
            1 => V1.Services.JsonService
                .ConvertToModel<V1.Models.DaldaVoModel>(modelAsString)
                .ToV2()
                .ToV3()
                .ToV4()
                .ToV5()
                .ToV6()
                .ToV7()
                .ToV8()
                .ToV9()
                .ToV10()
                .ToV11()
                .ToV12()
                .ToV13(),
            2 => V2.Services.JsonService
                .ConvertToModel<V2.Models.DaldaVoModel>(modelAsString)
                .ToV3()
                .ToV4()
                .ToV5()
                .ToV6()
                .ToV7()
                .ToV8()
                .ToV9()
                .ToV10()
                .ToV11()
                .ToV12()
                .ToV13(),
            3 => V3.Services.JsonService
                .ConvertToModel<V3.Models.DaldaVoModel>(modelAsString)
                .ToV4()
                .ToV5()
                .ToV6()
                .ToV7()
                .ToV8()
                .ToV9()
                .ToV10()
                .ToV11()
                .ToV12()
                .ToV13(),
            4 => V4.Services.JsonService
                .ConvertToModel<V4.Models.DaldaVoModel>(modelAsString)
                .ToV5()
                .ToV6()
                .ToV7()
                .ToV8()
                .ToV9()
                .ToV10()
                .ToV11()
                .ToV12()
                .ToV13(),
            5 => V5.Services.JsonService
                .ConvertToModel<V5.Models.DaldaVoModel>(modelAsString)
                .ToV6()
                .ToV7()
                .ToV8()
                .ToV9()
                .ToV10()
                .ToV11()
                .ToV12()
                .ToV13(),
            6 => V6.Services.JsonService
                .ConvertToModel<V6.Models.DaldaVoModel>(modelAsString)
                .ToV7()
                .ToV8()
                .ToV9()
                .ToV10()
                .ToV11()
                .ToV12()
                .ToV13(),
            7 => V7.Services.JsonService
                .ConvertToModel<V7.Models.DaldaVoModel>(modelAsString)
                .ToV8()
                .ToV9()
                .ToV10()
                .ToV11()
                .ToV12()
                .ToV13(),
            8 => V8.Services.JsonService
                .ConvertToModel<V8.Models.DaldaVoModel>(modelAsString)
                .ToV9()
                .ToV10()
                .ToV11()
                .ToV12()
                .ToV13(),
            9 => V9.Services.JsonService
                .ConvertToModel<V9.Models.DaldaVoModel>(modelAsString)
                .ToV10()
                .ToV11()
                .ToV12()
                .ToV13(),
            10 => V10.Services.JsonService
                .ConvertToModel<V10.DaldaVoDataModel>(modelAsString)
                .ToV11()
                .ToV12()
                .ToV13(),
            11 => V11.Services.JsonService
                .ConvertToModel<V11.DaldaVoDataModel>(modelAsString)
                .ToV12()
                .ToV13(),
            12 => V12.Services.JsonService
                .ConvertToModel<V12.DaldaVoDataModel>(modelAsString)
                .ToV13(),
            13 => JsonService
                .ConvertToModel<DaldaVoDataModel>(modelAsString),
            _ => throw new Exception($"Unknown file version {version.Version}")
        };
    }

    /// <summary>
    /// Downgrading supports only versions 10 to 13, and null means the current format. A target of
    /// 10 chains ToV12, ToV11 and ToV10, each step producing the older type, and then serializes
    /// with that version's JsonService. Asking for 1 to 9 or for anything above 13 throws, even
    /// though ConvertStringToModel can read versions 1 to 9.
    /// </summary>
    public static string ConvertModelToString(DaldaVoDataModel dataModel,
        int? version = null
    ) =>
        version switch
        {
            10 => V10.Services.JsonService.ConvertToJson(
                dataModel.ToV12()
                    .ToV11()
                    .ToV10()),
            11 => V11.Services.JsonService.ConvertToJson(
                dataModel.ToV12()
                    .ToV11()),
            12 => V12.Services.JsonService.ConvertToJson(
                dataModel.ToV12()),
            null or 13 => JsonService
                .ConvertToJson(dataModel),
            _ => throw new Exception($"Unknown file version {version}")
        };

    /// <summary>
    /// The load and save methods here neither add nor check this extension; they use the path
    /// exactly as given.
    /// </summary>
    public static string FileExtension { get; } = ".pco";

    /// <summary>
    /// Versions 1 and 2 are each produced from the current result in one conversion step, while 3
    /// serializes the result directly. The version has no default, and any other number throws.
    /// </summary>
    public static string ConvertResultToString(Results.DaldaVoDataModelResult result,
        int version
    ) =>
        version switch
        {
            1 => ResultsV1.Services.JsonService.ConvertToJson(result.ToV1()),
            2 => ResultsV2.Services.JsonService.ConvertToJson(result.ToV2()),
            3 => JsonService.ConvertToJson(result),
            _ => throw new Exception(
                $"Unknown file version {version}")
        };

    /// <summary>
    /// Reads the text straight into the current result type. No Version value is read and no
    /// upgrade step runs.
    /// </summary>
    public static Results.DaldaVoDataModelResult ConvertStringToResult(
        string resultAsString
    ) =>
        DaldaVo.DataModels.Services.JsonService
            .ConvertToModel<Results.DaldaVoDataModelResult
            >(resultAsString);
}
