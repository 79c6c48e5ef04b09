/*
 * Declares the abstract contract through which a product hands the library everything
 * product-specific: registry location, dialog images and icon, form and control texts, licence
 * levels with prices, web service address, timing values and payment fields. Program.Main passes
 * an instance of a subclass to TALDANEXInitializer.TALDANEXSettings.Initialize before the
 * expiration check. The SharewareService constructor reads its Url from those initialized
 * settings. So Initialize has to run before any SharewareService is created, and no getter may
 * return a value the library cannot use, because the class holds no defaults.
 */
namespace TALDANEX
{
    /// <summary>
    /// The product's settings. A program derives from this class, overrides every value and hands an
    /// instance to TALDANEXInitializer.TALDANEXSettings.Initialize at start.
    /// </summary>
    public abstract class TALDANEXSettings
    {
        /// <summary>
        /// Being protected internal, each value can be read by any code in this assembly, but
        /// outside it only by a class derived from this one. Every member is abstract, so a
        /// subclass in another assembly must override all of them before it compiles.
        /// </summary>
        protected internal abstract string InstallRegistryHive { get; }
        protected internal abstract string InstallRegistryPath { get; }
        protected internal abstract string InstallRegistryKey { get; }
        /// <summary>
        /// The dialogs take their images and icon from these getters rather than from the resource
        /// class, so each product brands its own dialogs.
        /// </summary>
        protected internal abstract System.Drawing.Bitmap DialogBackgroundTopSmall { get; }
        protected internal abstract System.Drawing.Bitmap DialogBackgroundLeftLarge { get; }
        protected internal abstract System.Drawing.Icon DialogIcon { get; }
        protected internal abstract string WebPageUrl { get; }
        protected internal abstract string AboutForm_Header { get; }
        protected internal abstract string AboutForm_ProductName { get; }
        protected internal abstract string ExceptionForm_Header { get; }
        protected internal abstract string FeedbackForm_Header { get; }
        protected internal abstract string FeedbackForm_Title { get; }
        protected internal abstract string RegisterForm_Header { get; }
        protected internal abstract string RegisterForm_Title { get; }
        protected internal abstract string SubmitLogFileForm_Header { get; }
        protected internal abstract string TrialExpiredForm_Header { get; }
        protected internal abstract string TrialExpiredForm_Message { get; }
        protected internal abstract string TrialExpiredForm_LinkTitle { get; }
        protected internal abstract string UpgradeVersionForm_Header { get; }
        protected internal abstract string PurchaseForm_Header { get; }
        protected internal abstract string PurchaseControls_EnterActivationKey_Text { get; }
        protected internal abstract string PurchaseControls_OfflineActivationIntro_Text { get; }
        protected internal abstract string PurchaseControls_OfflineActivationLastStep_Text { get; }
        protected internal abstract string PurchaseControls_ProductActivated_Text { get; }
        protected internal abstract string PurchaseControls_PurchaseActivationKey_Text { get; }
        protected internal abstract string PurchaseControls_SelectActivationType_Text { get; }
        protected internal abstract string OfflineActivationRequestTemplate { get; }
        protected internal abstract string TALDANEX_ExceptionFormFailed { get; }
        protected internal abstract string TALDANEX_ExceptionFormFailed_Caption { get; }
        /// <summary>
        /// Only the integer is fixed here; the shown code does not tie this value,
        /// DefaultPollingInterval or MaxPollNum to any unit, so keep each subclass consistent with
        /// the code that reads them.
        /// </summary>
        protected internal abstract int AbortTimerLength { get; }
        protected internal abstract string CustSupportEmail { get; }
        protected internal abstract int DefaultPollingInterval { get; }
        protected internal abstract string DevToken { get; }
        /// <summary>
        /// The members ending in 1 and 2 form two parallel groups of name, description, trial flag
        /// and price. The class declares exactly two licence levels, so adding a third means adding
        /// a member to each group and overriding it in every subclass.
        /// </summary>
        protected internal abstract string LicenseLevel_1 { get; }
        protected internal abstract string LicenseLevel_2 { get; }
        protected internal abstract string LicenseLevelDescription_1 { get; }
        protected internal abstract string LicenseLevelDescription_2 { get; }
        protected internal abstract bool LicenseLevelIsTrialKey_1 { get; }
        protected internal abstract bool LicenseLevelIsTrialKey_2 { get; }
        protected internal abstract double LicenseLevelPrice_1 { get; }
        protected internal abstract double LicenseLevelPrice_2 { get; }
        protected internal abstract bool LoggingEnabled { get; }
        protected internal abstract int MaxPollNum { get; }
        protected internal abstract string PaymentURL { get; }
        protected internal abstract string ProductGuid { get; }
        protected internal abstract string ProductName { get; }
        protected internal abstract string ProductVersion { get; }
        protected internal abstract int ProductVersionDaysToDelayReminder { get; }
        /// <summary>
        /// SharewareService assigns this string to Url in its constructor, so it must be a full
        /// endpoint address; every SOAP method on that client is sent to it.
        /// </summary>
        protected internal abstract string TALDANEX_TaldanexWebService_SharewareService { get; }
        protected internal abstract int TrialLength { get; }
        /// <summary>
        /// The members prefixed PayPal hold the fields of a payment request. Their types are fixed
        /// here: the quantity is an int, and the note and shipping choices are booleans.
        /// </summary>
        protected internal abstract string PayPalUrl { get; }
        protected internal abstract string PayPalAccountEmail { get; }
        protected internal abstract string PayPalCancelURL { get; }
        protected internal abstract string PayPalCurrencyCode { get; }
        protected internal abstract bool PayPalIncludeNote { get; }
        protected internal abstract string PayPalItemNumber { get; }
        protected internal abstract string PayPalLogoURL { get; }
        protected internal abstract string PayPalNoteTitle { get; }
        protected internal abstract string PayPalNotifyURL { get; }
        protected internal abstract int PayPalQuantity { get; }
        protected internal abstract bool PayPalRequireShippingAddress { get; }
        protected internal abstract string PayPalSuccessURL { get; }
        protected internal abstract string PayPalTag { get; }
    }
}
