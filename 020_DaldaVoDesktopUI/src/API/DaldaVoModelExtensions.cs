/*
 * Serializes a domain model as a versioned data-model string. The model is adapted to its data
 * form and written with version 10, 11, 12 or 13 for V10 to V13. A null output type returns null,
 * and any other value throws.
 */
using DaldaVo.Connector.Enums;
using DaldaVo.DataModels.Services;
using DaldaVo.Library.Adapters;
using DaldaVo.Library.Models;

namespace DaldaVo.DesktopUI.API
{
    internal static class DaldaVoModelExtensions
    {
        /// <summary>
        /// For example, V12 adapts the model and calls ConvertModelToString with version 12.
        /// </summary>
        internal static string ConvertToDataModel(this DaldaVoModel model, OutputDataModelType? outputDataModelType)
        {
            if (!outputDataModelType.HasValue)
                return null;

            switch (outputDataModelType)
            {
                case OutputDataModelType.V10:
                    return DataAccessService.ConvertModelToString(ModelToDataModelAdapter.GetDataModel(model), 10);
                case OutputDataModelType.V11:
                    return DataAccessService.ConvertModelToString(ModelToDataModelAdapter.GetDataModel(model), 11);
                case OutputDataModelType.V12:
                    return DataAccessService.ConvertModelToString(ModelToDataModelAdapter.GetDataModel(model), 12);
                case OutputDataModelType.V13:
                    return DataAccessService.ConvertModelToString(ModelToDataModelAdapter.GetDataModel(model), 13);
                default:
                    throw new System.Exception($"Unknown OutputDataModelType - {outputDataModelType}");
            }
        }

    }
}
