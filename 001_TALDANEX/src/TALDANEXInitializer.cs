/*
 * Holds the one settings object the library reads from. Initialize stores it in a static field,
 * and each internal getter forwards to the matching member at the time of the read, with nothing
 * cached here. A second Initialize therefore changes what every later read returns. Reading any
 * getter before Initialize dereferences a null field and throws a NullReferenceException.
 */
namespace TALDANEXInitializer
{
    /// <summary>
    /// The library reads the product's settings through these getters. The program hands its
    /// settings object over with Initialize before it uses the library.
    /// </summary>
    public static class TALDANEXSettings
    {
        /// <summary>
        /// Written by Initialize and read without locking, both from the UI thread and from the
        /// worker threads that the forms and Serverprocessing start.
        /// </summary>
        private static TALDANEX.TALDANEXSettings s_settings;

        /// <summary>
        /// Any object of the settings type is accepted here, null included; a getter fails only
        /// later, when it is read.
        /// </summary>
        public static void Initialize(TALDANEX.TALDANEXSettings settings)
        {
            s_settings = settings;
        }

        /// <summary>
        /// The getters are internal, so only the library reads them; the program supplies its
        /// values through its own settings object.
        /// </summary>
        internal static string InstallRegistryPath { get { return s_settings.InstallRegistryPath; } }
        internal static string InstallRegistryKey { get { return s_settings.InstallRegistryKey; } }
        /// <summary>
        /// The forms assign these images and the icon to their controls, as SubmitInfoForm does
        /// with its top background and window icon.
        /// </summary>
        internal static System.Drawing.Bitmap DialogBackgroundTopSmall { get { return s_settings.DialogBackgroundTopSmall; } }
        internal static System.Drawing.Bitmap DialogBackgroundLeftLarge { get { return s_settings.DialogBackgroundLeftLarge; } }
        internal static System.Drawing.Icon DialogIcon { get { return s_settings.DialogIcon; } }
        internal static string WebPageUrl { get { return s_settings.WebPageUrl; } }
        internal static string AboutForm_Header { get { return s_settings.AboutForm_Header; } }
        internal static string AboutForm_ProductName { get { return s_settings.AboutForm_ProductName; } }
        internal static string ExceptionForm_Header { get { return s_settings.ExceptionForm_Header; } }
        /// <summary>
        /// A Header value becomes the window caption and a Title value the bold heading, as
        /// SubmitInfoForm's constructor shows for the register and feedback dialogs.
        /// </summary>
        internal static string FeedbackForm_Header { get { return s_settings.FeedbackForm_Header; } }
        internal static string FeedbackForm_Title { get { return s_settings.FeedbackForm_Title; } }
        internal static string RegisterForm_Header { get { return s_settings.RegisterForm_Header; } }
        internal static string RegisterForm_Title { get { return s_settings.RegisterForm_Title; } }
        internal static string SubmitLogFileForm_Header { get { return s_settings.SubmitLogFileForm_Header; } }
        internal static string TrialExpiredForm_Header { get { return s_settings.TrialExpiredForm_Header; } }
        internal static string TrialExpiredForm_Message { get { return s_settings.TrialExpiredForm_Message; } }
        internal static string TrialExpiredForm_LinkTitle { get { return s_settings.TrialExpiredForm_LinkTitle; } }
        internal static string UpgradeVersionForm_Header { get { return s_settings.UpgradeVersionForm_Header; } }
        internal static string PurchaseForm_Header { get { return s_settings.PurchaseForm_Header; } }
        internal static string PurchaseControls_EnterActivationKey_Text { get { return s_settings.PurchaseControls_EnterActivationKey_Text; } }
        internal static string PurchaseControls_OfflineActivationIntro_Text { get { return s_settings.PurchaseControls_OfflineActivationIntro_Text; } }
        internal static string PurchaseControls_OfflineActivationLastStep_Text { get { return s_settings.PurchaseControls_OfflineActivationLastStep_Text; } }
        internal static string PurchaseControls_ProductActivated_Text { get { return s_settings.PurchaseControls_ProductActivated_Text; } }
        internal static string PurchaseControls_PurchaseActivationKey_Text { get { return s_settings.PurchaseControls_PurchaseActivationKey_Text; } }
        internal static string PurchaseControls_SelectActivationType_Text { get { return s_settings.PurchaseControls_SelectActivationType_Text; } }
        internal static string OfflineActivationRequestTemplate { get { return s_settings.OfflineActivationRequestTemplate; } }
        internal static string TALDANEX_ExceptionFormFailed { get { return s_settings.TALDANEX_ExceptionFormFailed; } }
        internal static string TALDANEX_ExceptionFormFailed_Caption { get { return s_settings.TALDANEX_ExceptionFormFailed_Caption; } }
        internal static int AbortTimerLength { get { return s_settings.AbortTimerLength; } }
        internal static int DefaultPollingInterval { get { return s_settings.DefaultPollingInterval; } }
        /// <summary>
        /// The developer token goes with the feedback, log file and update calls, as FeedbackForm
        /// and Serverprocessing show.
        /// </summary>
        internal static string DevToken { get { return s_settings.DevToken; } }
        /// <summary>
        /// License levels come in two numbered sets of name, description, trial flag and price.
        /// There is no getter for a third level.
        /// </summary>
        internal static string LicenseLevel_1 { get { return s_settings.LicenseLevel_1; } }
        internal static string LicenseLevel_2 { get { return s_settings.LicenseLevel_2; } }
        internal static string LicenseLevelDescription_1 { get { return s_settings.LicenseLevelDescription_1; } }
        internal static string LicenseLevelDescription_2 { get { return s_settings.LicenseLevelDescription_2; } }
        internal static bool LicenseLevelIsTrialKey_1 { get { return s_settings.LicenseLevelIsTrialKey_1; } }
        internal static bool LicenseLevelIsTrialKey_2 { get { return s_settings.LicenseLevelIsTrialKey_2; } }
        internal static double LicenseLevelPrice_1 { get { return s_settings.LicenseLevelPrice_1; } }
        internal static double LicenseLevelPrice_2 { get { return s_settings.LicenseLevelPrice_2; } }
        internal static bool LoggingEnabled { get { return s_settings.LoggingEnabled; } }
        internal static int MaxPollNum { get { return s_settings.MaxPollNum; } }
        internal static string PaymentURL { get { return s_settings.PaymentURL; } }
        /// <summary>
        /// ProductGuid identifies the product in the key, log file and update calls, while
        /// ProductName goes with feedback and registration.
        /// </summary>
        internal static string ProductGuid { get { return s_settings.ProductGuid; } }
        internal static string ProductName { get { return s_settings.ProductName; } }
        internal static string ProductVersion { get { return s_settings.ProductVersion; } }
        internal static int ProductVersionDaysToDelayReminder { get { return s_settings.ProductVersionDaysToDelayReminder; } }
        internal static string TALDANEX_TaldanexWebService_SharewareService { get { return s_settings.TALDANEX_TaldanexWebService_SharewareService; } }
        internal static int TrialLength { get { return s_settings.TrialLength; } }
    }
}
