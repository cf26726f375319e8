/*
 * Wraps a WPFLicenseService in one process-wide instance and exposes sign-in state, user details,
 * license tier, error text and license-related windows to the rest of the app. The instance is
 * built eagerly; its constructor reads the current version, creates the library service and
 * re-raises the library's license changes through its own LicenseChangedEvent. Most queries check
 * SignedIn first and return null, or a message, when signed out. ExceptionService calls GetUser
 * from here to tag error reports.
 */
using System;
using System.Threading.Tasks;
using DaldaVo.DesktopUI.Enums;
using PolyLicense.WPFLibrary.Services;
using PolyLicense.WPFLibrary.WPFControls;
using System.Windows;
using DaldaVo.DesktopUI.Models;

namespace DaldaVo.DesktopUI.Services
{
    internal class LicenseService
    {
        private readonly WPFLicenseService _licenseService;

        public event EventHandler<EventArgs> LicenseChangedEvent;

        /// <summary>
        /// Created once when the class is first used; GetInstance always returns this same object.
        /// </summary>
        private static readonly LicenseService _instance = new LicenseService();

        internal static LicenseService GetInstance()
        {
            return _instance;
        }

        private LicenseService()
        {
            string? version = UpdateService.GetCurrentVersion();

            _licenseService = new WPFLicenseService("YOUR_LICENSE_APP_ID", new Guid("00000000-0000-0000-0000-000000000000"), version, "https://license.example/");
            // Subscribed once here, so every library change reaches LicenseChangedEvent for the
            // lifetime of the singleton.
            _licenseService.LicenseChangedEvent += LicenseService_LicenseChangedEvent;
        }

        internal bool SignedIn { get => _licenseService.SignedIn; }

        internal void ConfigureLicenseWarningWindow(Window owner)
        {
            // The window reference is discarded; only the constructor call with the service and
            // owner is made here.
            _= new LicenseWarningWindow(_licenseService, owner);
        }

        internal void ConfigureUserMenu(UserMenuItem userMenu)
        {
            userMenu.SetLicenseService(_licenseService);
        }

        internal void ShowStudentRequestWindow(Window owner)
        {
            Window window = new UniversityRequestWindow(_licenseService);
            window.Owner = owner;
            // Modal: blocks until the window is closed.
            window.ShowDialog();
        }

        internal User? GetUser()
        {
            if (SignedIn)
            {
                // CompanyId and UniversityId are null when the library has no License.
                User user = new User(_licenseService.UserName, _licenseService.UserId, _licenseService.License?.CompanyId, _licenseService.License?.UniversityId);
                return user;
            }
            else
            {
                return null;
            }
        }

        internal Guid? GetLicenseId()
        {
            return _licenseService.License?.LicenseId;
        }

        internal License? GetLicense()
        {
            if (!SignedIn) return null;

            // University access is treated as Pro, so AccessType.University yields License.Pro;
            // any other value yields null.
            License? license = _licenseService.GetAccess() switch
            {
                PolyLicense.Library.Enums.AccessType.Student => License.Student,
                PolyLicense.Library.Enums.AccessType.Pro => License.Pro,
                PolyLicense.Library.Enums.AccessType.University => License.Pro,
                PolyLicense.Library.Enums.AccessType.Starter => License.Starter,
                _ => null,
            };
            return license;
        }

        /// <summary>
        /// Unlike GetLicense, this does not check SignedIn first.
        /// </summary>
        internal PolyLicense.Library.Enums.AccessType? GetAccessType()
        {
            return _licenseService.GetAccess();
        }

        internal string? GetErrorMessage()
        {
            // Checks run in order, so the signed-out message wins over any license error; null
            // means no error.
            if (!SignedIn) return "You are not signed in";

            if (_licenseService.License == null) return "No license found";

            // An empty or null ErrorMessage counts as no error.
            if (!string.IsNullOrEmpty(_licenseService.License.ErrorMessage)) return _licenseService.License.ErrorMessage;

            return null;
        }

        internal string? GetLicenseOwner()
        {
            if (!SignedIn) return null;

            return _licenseService.License?.LicenseOwner;
        }

        internal async Task SignIn()
        {
            await _licenseService.SignInAndRequestLicense();
        }

        internal async Task ReleaseLicense()
        {
            await _licenseService.ReleaseLicense();
        }

        internal async Task SignOut()
        {
            // The license is released and awaited before sign-out starts.
            await ReleaseLicense();
            await _licenseService.SignOut();
        }

        private void LicenseService_LicenseChangedEvent(object? sender, EventArgs e)
        {
            // Passes the original sender on, and does nothing when there are no subscribers.
            LicenseChangedEvent?.Invoke(sender, e);
        }
    }
}
