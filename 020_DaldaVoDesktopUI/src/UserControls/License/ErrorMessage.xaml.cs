/*
 * Shows a message panel for a model and its optional result, turning on at most one status message
 * by a fixed priority, and turns known phrases in a free-text error message into clickable links.
 * SetModel stores the model and result, then runs the visibility checks. The checks read the
 * process-wide state and license service instances each time they run. The links sign in, open the
 * contact page in the shell, open the upgrade dialog, or reset the column to an HE300B section.
 * The reset is applied differently depending on whether the hosting window is the main window or
 * the column design window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using DaldaVo.DesktopUI.Services;
using DaldaVo.DesktopUI.Windows.ColumnDesign;
using DaldaVo.DesktopUI.Windows.MainWindow;
using DaldaVo.DesktopUI.Windows.DaldaVoUpgrade;
using DaldaVo.Library.Models;
using DaldaVo.Library.Models.ColumnProperties;
using DaldaVo.Library.Models.Materials.Steel;
using DaldaVo.Library.Models.Results;
using System.Diagnostics;

namespace DaldaVo.DesktopUI.UserControls.License
{
    public partial class ErrorMessage
    {
        public string ProLink { get; set; } = "https://www.GalmeVo.example/pricing";
        public string ContactLink { get; set; } = "https://www.GalmeVo.example/contact/";

        /// <summary>
        /// Both services come from GetInstance and are read afresh on every check, so the panel
        /// reflects their state at the moment SetModel is called.
        /// </summary>
        private readonly StateService _stateService = StateService.GetInstance();
        private readonly LicenseService _licenseService = LicenseService.GetInstance();
        /// <summary>
        /// Must be set through SetModel before the starter-limit check or the main-window reset
        /// runs; both throw ArgumentNullException while it is null.
        /// </summary>
        private DaldaVoModel? _model;
        private DaldaVoResult? _result;

        public ErrorMessage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// With no result passed, the order-effects warning check finds no text and leaves that
        /// message hidden.
        /// </summary>
        public void SetModel(DaldaVoModel model, DaldaVoResult? result = null)
        {
            _model = model;
            _result = result;
            SetMessageVisibility();
        }

        /// <summary>
        /// UseShellExecute must be true so the operating system opens the address with its default
        /// handler; an address is not an executable that Process could start directly.
        /// </summary>
        private void GoToPage(string webPageURL)
        {
            using Process p = new();
            p.StartInfo.FileName = webPageURL;
            p.StartInfo.UseShellExecute = true;
            p.Start();
        }

        #region SteelPropertiesReset
        /// <summary>
        /// Builds an HE300B section in S355 and routes it by the host window's type; under any
        /// other host nothing changes and no confirmation is shown.
        /// </summary>
        private void ResetToDefaultSteelColumn_Click(object sender, RoutedEventArgs e)
        {
            SteelColumnProperties c = new()
            {
                SectionName = "HE300B",
                SteelGrade = StandardSteelGrade.S355,
            };

            if (Window.GetWindow(this) is MainWindow mainWindow)
            {
                SetToDefaultSteelColumnForMainWindow(mainWindow, c);
            }
            else if (Window.GetWindow(this) is ColumnDesignWindow ColumnWindow)
            {
                SetToDefaultSteelColumnForColumnDesignWindow(ColumnWindow, c);
            }
        }
        private void SetToDefaultSteelColumnForMainWindow(MainWindow mainWindow, SteelColumnProperties defaultColumn)
        {
            if (_model == null)
                throw new ArgumentNullException("model is null");

            // The new section goes into the left menu's beam data first, and the model then takes
            // the same object back from there, so both refer to one instance before Update
            // refreshes the panel.
            mainWindow.LeftMenu.BeamPropertiesUC.SteelBeamData!.Beam = defaultColumn;
            _model.ColumnProperties = mainWindow.LeftMenu.BeamPropertiesUC.SteelBeamData!.Beam!;
            mainWindow.LeftMenu.BeamPropertiesUC.Update();
            ResetToDefaultSteelColumnMessage();
        }
        private void SetToDefaultSteelColumnForColumnDesignWindow(ColumnDesignWindow ColumnWindow, SteelColumnProperties defaultColumn)
        {
            // The steel tab is selected, then the section is written into both the window's model
            // and the steel design control so the two agree.
            ColumnWindow.SteelTab.IsSelected = true;
            ColumnWindow.Model.ColumnProperties = defaultColumn;
            ColumnWindow.SteelColumnDesignUserControl.SetSteelBeamProperties(defaultColumn);
            ResetToDefaultSteelColumnMessage();
        }
        private void ResetToDefaultSteelColumnMessage()
        {
            MessageBox.Show("The cross-section has been changed to HE300B");
        }
        #endregion SteelPropertiesReset

        #region Message Visibility
        private bool SetStarterLicensLimitMessageVisibility()
        {
            if (_model == null)
                throw new ArgumentNullException("model is null");

            // Hidden first so that a message from an earlier model does not stay visible once the
            // condition no longer holds; the other checks below follow the same pattern.
            StarterLicensLimitText.Visibility = Visibility.Hidden;

            // Both parts use null-conditional access: with no license the name comparison is false
            // and the message stays hidden. With a license named exactly Starter,
            // IsAllowedToCalculate must return false.
            if (_licenseService.GetLicense()?.Name == "Starter" && _licenseService.GetLicense()?.IsAllowedToCalculate(_model) == false)
            {
                StarterLicensLimitText.Visibility = Visibility.Visible;
                return true;
            }
            return false;
        }
        private bool SetMissingLoginMessageVisibility()
        {
            MissingLoginText.Visibility = Visibility.Hidden;

            if (!_licenseService.SignedIn)
            {
                MissingLoginText.Visibility = Visibility.Visible;
                return true;
            }
            return false;
        }
        private bool SetLicenseWithoutAccessTextMessageVisibility()
        {
            LimitedLicenseText.Visibility = Visibility.Hidden;

            // A null license makes the service's error text appear inside the inner text block,
            // while the outer LimitedLicenseText container is the element made visible.
            if (_licenseService.GetLicense() == null)
            {
                LimitedLicenseErrorText.Text = _licenseService.GetErrorMessage();
                LimitedLicenseText.Visibility = Visibility.Visible;
                return true;
            }
            return false;
        }
        private bool SetStateServiceMessageVisibility()
        {
            StateServiceErrorText.Visibility = Visibility.Hidden;

            if (_stateService.ErrorMessage != null)
            {
                StateServiceErrorText.Visibility = Visibility.Visible;
                StateServiceErrorText.Text = _stateService.ErrorMessage;
                return true;
            }
            return false;
        }
        private bool SetOrderEffectsMessageVisibility()
        {
            OrderEffectsErrorText.Visibility = Visibility.Hidden;

            // With no result stored, the null-conditional call yields null and nothing is shown.
            string? messageText = this._result?.GetWarning();
            if (messageText != null)
            {
                OrderEffectsErrorText.Visibility = Visibility.Visible;
                OrderEffectsErrorText.Text = messageText;
                return true;
            }
            return false;
        }

        private void SetMessageVisibility()
        {
            StarterLicensLimitText.Visibility = Visibility.Hidden;
            MissingLoginText.Visibility = Visibility.Hidden;
            StateServiceErrorText.Visibility = Visibility.Hidden;
            LimitedLicenseText.Visibility = Visibility.Hidden;

            // The nested ifs form a priority chain: each later check runs only if every earlier
            // one returned false, so at most one message is turned on. Example: signed in, holding
            // a Starter license that is over its limit, gives login false, license false, starter
            // true, and the state and warning checks are skipped.
            if (!SetMissingLoginMessageVisibility())
                if (!SetLicenseWithoutAccessTextMessageVisibility())
                    if (!SetStarterLicensLimitMessageVisibility())
                        if (!SetStateServiceMessageVisibility())
                            SetOrderEffectsMessageVisibility();
        }
        #endregion Message Visibility

        private void Contact_Click(object sender, RoutedEventArgs e)
        {
            GoToPage(ContactLink);
        }

        private async void SignIn_Click(object sender, RoutedEventArgs e)
        {
            await _licenseService.SignIn();
        }

        private void ProButton_Click(object sender, RoutedEventArgs e)
        {
            // The owner is set so the modal dialog stays tied to and above the hosting window;
            // ShowDialog blocks until the dialog closes.
            DaldaVoUpgradeWindow w = new()
            {
                Owner = Window.GetWindow(this)
            };
            w.ShowDialog();
        }
        #region SetErrorMessage
        /// <summary>
        /// Each known phrase is wrapped in slashes and the text is split on slashes, so every
        /// phrase ends up as its own piece. Example: "Please sign in first" becomes "Please /sign
        /// in/ first", then "Please ", "sign in" and " first", which gives text, a link, then text.
        /// </summary>
        public void SetErrorMessage(string message)
        {
            TextBlock block = new();
            // String.Replace and Equals compare ordinally here, so a phrase only matches with this
            // exact casing; "Sign in" stays plain text.
            string[] searchedStrings = new[] { "sign in", "GalmeVo", "upgrade to Pro", "change section to HE300B" };
            string addCutMark = message;
            foreach (string s in searchedStrings)
            {
                addCutMark = addCutMark.Replace(s, "/" + s + "/");
            }
            string[] messageSplit = addCutMark.Split("/");
            foreach (string messageWord in messageSplit)
            {
                if (messageWord.Equals("sign in"))
                    block.Inlines.Add(GetSignLink());
                else if (messageWord.Equals("GalmeVo"))
                    block.Inlines.Add(GetContact());
                else if (messageWord.Equals("upgrade to Pro"))
                    block.Inlines.Add(GetUpgradeLicens());
                else if (messageWord.Equals("change section to HE300B"))
                    block.Inlines.Add(GetChangeSection());
                else
                    block.Inlines.Add(messageWord);
            }

            // Clearing first means repeated calls show only the latest message.
            ErrorList.Children.Clear();
            ErrorList.Children.Add(block);
        }

        /// <summary>
        /// A new Hyperlink is built on each call because an inline can have only one parent; its
        /// text equals the phrase, so the sentence reads unchanged.
        /// </summary>
        private Hyperlink GetSignLink()
        {
            Hyperlink hyperlink = new();
            hyperlink.Inlines.Add("sign in");
            hyperlink.Click += SignIn_Click;
            return hyperlink;
        }
        private Hyperlink GetContact()
        {
            Hyperlink hyperlink = new();
            hyperlink.Inlines.Add("GalmeVo");
            hyperlink.Click += Contact_Click;
            return hyperlink;
        }
        private Hyperlink GetUpgradeLicens()
        {
            Hyperlink hyperlink = new();
            hyperlink.Inlines.Add("upgrade to Pro");
            hyperlink.Click += ProButton_Click;
            return hyperlink;
        }
        private Hyperlink GetChangeSection()
        {
            Hyperlink hyperlink = new();
            hyperlink.Inlines.Add("change section to HE300B");
            hyperlink.Click += ResetToDefaultSteelColumn_Click;
            return hyperlink;
        }
        #endregion SetErrorMessage
    }
}
