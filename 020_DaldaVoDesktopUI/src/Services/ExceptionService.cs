/*
 * Sets up the default Exceptionless client and enriches each event it submits with the signed-in
 * user's identity, the current model serialized to text, and the app version. Instantiate
 * registers OnSubmittingEvent, so events sent before it is called carry none of this extra data.
 * The handler reads the shared StateService and LicenseService singletons at submit time, so each
 * report reflects the state when it is sent.
 */
using Exceptionless;
using DaldaVo.Library.Adapters;
using DaldaVo.DataModels.Services;
using Exceptionless.Models.Data;

namespace DaldaVo.DesktopUI.Services
{
    internal class ExceptionService
    {
        internal static void Instantiate()
        {
            ExceptionlessClient.Default.Startup("YOUR_EXCEPTIONLESS_API_KEY");
            ExceptionlessClient.Default.Configuration.IncludeUserName = true;
            ExceptionlessClient.Default.Configuration.IncludeMachineName = true;
            ExceptionlessClient.Default.Configuration.IncludeIpAddress = true;
            // Runs before each event is sent.
            ExceptionlessClient.Default.SubmittingEvent += OnSubmittingEvent;
        }

        private static readonly StateService _stateService = StateService.GetInstance();
        private static readonly LicenseService _licenseService = LicenseService.GetInstance();

        private static void OnSubmittingEvent(object sender, EventSubmittingEventArgs e)
        {
            // Identity is a special piece of data that allows you to track what users had the error.
            UserInfo userData = new();
            var user = _licenseService.GetUser();
            // GetUser returns null when nobody is signed in, so those events carry no user
            // identity.
            if (user != null)
            {
                userData.Identity = user.UserId.ToString();
                userData.Name = user.UserName;
                e.Event.SetUserIdentity(userData);
            }

            var PCOm = ModelToDataModelAdapter.GetDataModel(_stateService.Model);
            // The model is adapted to its data model first, then serialized; the same string is
            // attached twice below under different keys.
            string modelStringForPCO = DataAccessService.ConvertModelToString(PCOm);
          
            e.Event.AddObject(new TempModel(modelStringForPCO), "DaldaVo File .pco");

            e.Event.AddObject(modelStringForPCO, "DaldaVoModel");

            // set version
            string ampVersion = UpdateService.GetCurrentVersion();
            e.Event.SetVersion(ampVersion);
        }

    }
    /// <summary>
    /// Wraps the model string so it is attached as an object with a ModelForFile property.
    /// </summary>
    class TempModel
    {
        public TempModel(string modelForFile) { 
            ModelForFile= modelForFile;
        }
        public string ModelForFile { get; set; }
    }
   
}
