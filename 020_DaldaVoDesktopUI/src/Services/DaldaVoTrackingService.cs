/*
 * Builds one analytics tracking service for the signed-in user and sends named usage events
 * through the base class's client. BuildInstance maps the license access type and the API/GUI flag
 * into super properties attached to events, then stores the service in a static field that
 * GetInstance returns; until BuildInstance runs, GetInstance yields null. TrackSessionStarted
 * records a start time that TrackSessionEnded needs, and the end event is skipped when no start
 * was recorded. The first-calculation event is sent at most once per process because its flag is
 * static.
 */
using PolyAnalytics.MPLibrary;
using PolyAnalytics.MPLibrary.Models;
using DaldaVo.DesktopUI.Extensions;
using DaldaVo.DesktopUI.Models;
using DaldaVo.DesktopUI.Models.TrackingModels;
using DaldaVo.Library.Models;
using PolyLicense.Library.Enums;
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using AccessType = PolyAnalytics.MPLibrary.Enums.AccessType;
using InterfaceUsed = PolyAnalytics.MPLibrary.Enums.InterfaceUsed;

namespace DaldaVo.DesktopUI.Services
{
    /// <summary>
    /// Instances come only from BuildInstance, because the constructor is private.
    /// </summary>
    internal class DaldaVoTrackingService : TrackingService
    {
        /// <summary>
        /// Holds the most recently built service; each BuildInstance call replaces it.
        /// </summary>
        private static DaldaVoTrackingService? _instance;

        /// <summary>
        /// Optional ids become strings in the super properties, or null when absent, so unset
        /// values are left out rather than sent as empty ids.
        /// </summary>
        internal static DaldaVoTrackingService BuildInstance(
            Guid userId,
            Guid? companyId = null,
            Guid? universityId = null,
            Guid? licenseId = null,
            PolyLicense.Library.Enums.AccessType? access = null,
            bool? apiUsed = null
            )
        {
            // Organization maps to Company, Organization_Grace to CompanyGrace, User to Personal
            // and Invalid to None; User_Administrator, a null input and any other value give null,
            // so no access type is attached.
            AccessType? accessType = access switch
            {
                PolyLicense.Library.Enums.AccessType.Organization => AccessType.Company,
                PolyLicense.Library.Enums.AccessType.Organization_Grace => AccessType.CompanyGrace,
                PolyLicense.Library.Enums.AccessType.User => AccessType.Personal,
                PolyLicense.Library.Enums.AccessType.User_Administrator => null,
                PolyLicense.Library.Enums.AccessType.Invalid => AccessType.None,
                _ => null
            };

            // true gives DesktopAPI, false gives DesktopGUI, and null sends no interface value.
            InterfaceUsed? interfaceUsed = apiUsed == true ? InterfaceUsed.DesktopAPI : apiUsed == false ? InterfaceUsed.DesktopGUI : null;
            // Arguments are positional, so their order must follow the SuperProperties
            // constructor; the fourth one is always passed as null.
            SuperProperties superProperties = new(userId.ToString(),
                companyId.HasValue ? companyId.Value.ToString() : null,
                licenseId.HasValue ? licenseId.Value.ToString() : null,
                null,
                accessType,
                universityId.HasValue ? universityId.Value.ToString() : null,
                interfaceUsed
                );

            string token = "YOUR_MIXPANEL_TOKEN";
            // A different token is used whenever a debugger is attached, which keeps events from
            // debugging sessions apart from normal use.
            if (Debugger.IsAttached) token = "YOUR_MIXPANEL_DEBUG_TOKEN";

            // Callers that fetched an earlier instance keep the old one; only later GetInstance
            // calls see this one.
            _instance = new DaldaVoTrackingService(token, superProperties);
            return _instance;
        }

        /// <summary>
        /// Returns null until BuildInstance has been called at least once.
        /// </summary>
        internal static DaldaVoTrackingService? GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// Tracking of the FirstCalculationMade
        /// </summary>
        internal static bool FirstCalculationMade { get; private set; } = false;

        private DaldaVoTrackingService(string token, SuperProperties? superProperties = null) : base(token, superProperties) { }

        /// <summary>
        /// Tracking of the SessionStarted
        /// </summary>
        private DateTime? SessionStarted { get; set; }

        /// <summary>
        /// Tracking of the SesionStarted
        /// </summary>
        public async Task TrackSessionStarted()
        {
            // Set the SessionStarted parameter
            SessionStarted = DateTime.Now;

            // Create the model
            SessionStartedModel model = new(UpdateService.GetCurrentVersion());

            // Send the data
            await _mixPanelClient.TrackAsync("DaldaVo session started", model);
        }

        /// <summary>
        /// Tracking of the SesionEnded
        /// </summary>
        public async Task TrackSessionEnded()
        {
            // Check the SessionStarted parameter
            if (SessionStarted == null) return;

            // Create the model
            SessionEndedModel model = new((DateTime)SessionStarted);

            // Send the data
            await _mixPanelClient.TrackAsync("DaldaVo session ended", model);
        }

        /// <summary>
        /// Tracking of the cross section creation of PDF
        /// </summary>
        public async Task TrackPDFCreated(DaldaVoModel daldaVoModel)
        {
            // Get the beam column material type
            DaldaVo.DesktopUI.Enums.BeamMaterialType materialType = daldaVoModel.ColumnProperties.GetColumnMaterialType();

            // Create the model
            PDFPrintedModel model = new(materialType.ToString());

            // Send the data
            await _mixPanelClient.TrackAsync("DaldaVo PDF printed", model);
        }

        /// <summary>
        /// Tracking of the user login
        /// </summary>
        public async Task SetUserProfile(User user)
        {
            // Only the user id, as a string, and the user name go into the profile.
            UserProfile userProfile = new(
                user.UserId.ToString(),
                user.UserName
                );

            // Hands the converted profile to the base TrackingService overload that takes a
            // UserProfile.
            await base.SetUserProfile(userProfile);
        }

        /// <summary>
        /// Tracking of the documentation export
        /// </summary>
        public async Task TrackImportEvent()
        {
            // Sends the "documentation exported" event with an empty payload object.
            await _mixPanelClient.TrackAsync("DaldaVo documentation exported", new object());
        }

        /// <summary>
        /// Tracking of the copy to clipboard
        /// </summary>
        public async Task TrackCopyToClipboard()
        {
            // No details travel with this event; the payload is an empty object.
            await _mixPanelClient.TrackAsync("DaldaVo copy to clipboard", new object());
        }

        /// <summary>
        /// Tracking of the first calculation made
        /// </summary>
        public async Task TrackFirstCalculationMade()
        {
            // Because the flag is static, it stays set even after BuildInstance creates a new
            // service.
            if (FirstCalculationMade) return;

            // The flag is set before the send is awaited, so a second call made while the first is
            // still sending returns early instead of sending a duplicate.
            FirstCalculationMade = true;

            await _mixPanelClient.TrackAsync("DaldaVo first calculation made", new object());
        }
    }
}
