/*
 * Wraps the data-model file service so callers load and save DaldaVoModel objects, converting
 * through the adapter classes in both directions, and exposes the ".pco" extension.
 */
using System.Text.Json;
using DaldaVo.DataModels;
using DaldaVo.Library.Adapters;
using DaldaVo.Library.Models;
using DaldaVo.Library.Services;

namespace DaldaVo.Library.Services;

public static class DataAccessService
{
    public static string FileExtension { get; } = ".pco";

    public static DaldaVoModel LoadModelFromFile(string path)
    {
        // An unqualified name would resolve to this class, so the data-model service is called
        // through its namespace.
        var dataModel = DataModels.Services.DataAccessService.LoadModelFromFile(path);
        DaldaVoModel model = DataModelToModelAdapter.GetModel(dataModel);

        return model;
    }

    public static void SaveModelToFile(DaldaVoModel model, string path)
    {
        DaldaVo.DataModels.DaldaVoDataModel datamodel = ModelToDataModelAdapter.GetDataModel(model);

        DataModels.Services.DataAccessService.SaveModelToFile(datamodel, path);
    }
}
