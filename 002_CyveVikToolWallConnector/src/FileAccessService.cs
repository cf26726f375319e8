/*
 * Loads and saves data models by passing straight through to DataAccessService. Any exception it
 * raises is rethrown as an ApplicationException that names the path and keeps the original
 * exception as InnerException. No pipe or running application is involved.
 */
using System;
using CyveVik.Tool.Wall.DataModels;
using CyveVik.Tool.Wall.DataModels.Results;
using CyveVik.Tool.Wall.DataModels.Services;

namespace CyveVik.Tool.Wall.Connector
{
    public static class FileAccessService
    {
        public static CyveVikWallDataModel LoadModelFromFile(string path)
        {
            try
            {
                return DataAccessService.LoadModelFromFile(path);
            }
            catch (Exception e)
            {
                // Callers can catch ApplicationException and read InnerException for the
                // underlying cause.
                throw new ApplicationException("An error occurred while loading the model from file: " + path, e);
            }
        }

        public static void SaveModelToFile(CyveVikWallDataModel model, string path)
        {
            try
            {
                DataAccessService.SaveModelToFile(model, path);
            }
            catch (Exception e)
            {
                throw new ApplicationException("An error occurred while saving the model to file: " + path, e);
            }
        }
    }
}
