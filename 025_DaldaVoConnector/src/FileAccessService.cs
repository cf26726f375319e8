using System;
using DaldaVo.DataModels;
using DaldaVo.DataModels.Services;

namespace DaldaVo.Connector
{
    /// <summary>
    /// Provides services for file access operations.
    /// </summary>
    public static class FileAccessService
    {
        /// <summary>
        /// Load the given file path into a DaldaVoDataModel.
        /// </summary>
        /// <param name="path">Path to .pco file.</param>
        /// <returns>.pco file as type DaldaVoDataModel.</returns>
        /// <exception cref="ApplicationException"></exception>
        public static DaldaVoDataModel LoadModelFromFile(string path)
        {
            // Every failure from the data layer is wrapped in an ApplicationException that names
            // the path, with the original exception kept as the inner exception for the real
            // cause.
            try
            {
                return DataAccessService.LoadModelFromFile(path);
            }
            catch (Exception ex)
            {
                throw new ApplicationException("An error occurred while loading the model from file: " + path, ex);
            }
        }

        /// <summary>
        /// Save DaldaVoDataModel model to a file. 
        /// </summary>
        /// <param name="model">DaldaVoDataModel that should be saved.</param>
        /// <param name="path">Save path of .pco file.</param>
        /// <exception cref="ApplicationException"></exception>
        public static void SaveModelToFile(DaldaVoDataModel model, string path)
        {
            // Same wrapping as loading: callers only need to catch ApplicationException, and the
            // inner exception carries the underlying I/O or serialization error.
            try
            {
                DataAccessService.SaveModelToFile(model, path);
            }
            catch (Exception ex)
            {
                throw new ApplicationException("An error occurred while saving the model to file: " + path, ex);
            }
        }

    }
}
