using System.Diagnostics;
using System.Xml.Serialization;
using System;
using System.ComponentModel;
namespace TALDANEX.TaldanexWebService
{
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ClientAppConfig {
        
        private int versionDaysToDelayReminderField;
        
        private string productGUIDField;
        
        private DataStore dataStoreSettingsField;
        
        private int buyNowMaxNumPollField;
        
        private int activateNowMaxNumPollField;
        
        private int trialLengthDaysField;
        
        private int abortTimerLengthField;
        
        private int pollingTimerLengthField;
        
        private string devTokenField;
        
        private string serverPublicKeyField;
        
        private LicenseLevelsPrice[] licenseLevelPricesField;
        
        private PaymentSettings paymentSettingsField;
        
        private string productNameField;
        
        /// <remarks/>
        public int VersionDaysToDelayReminder {
            get {
                return this.versionDaysToDelayReminderField;
            }
            set {
                this.versionDaysToDelayReminderField = value;
            }
        }
        
        /// <remarks/>
        public string ProductGUID {
            get {
                return this.productGUIDField;
            }
            set {
                this.productGUIDField = value;
            }
        }
        
        /// <remarks/>
        public DataStore DataStoreSettings {
            get {
                return this.dataStoreSettingsField;
            }
            set {
                this.dataStoreSettingsField = value;
            }
        }
        
        /// <remarks/>
        public int BuyNowMaxNumPoll {
            get {
                return this.buyNowMaxNumPollField;
            }
            set {
                this.buyNowMaxNumPollField = value;
            }
        }
        
        /// <remarks/>
        public int ActivateNowMaxNumPoll {
            get {
                return this.activateNowMaxNumPollField;
            }
            set {
                this.activateNowMaxNumPollField = value;
            }
        }
        
        /// <remarks/>
        public int TrialLengthDays {
            get {
                return this.trialLengthDaysField;
            }
            set {
                this.trialLengthDaysField = value;
            }
        }
        
        /// <remarks/>
        public int AbortTimerLength {
            get {
                return this.abortTimerLengthField;
            }
            set {
                this.abortTimerLengthField = value;
            }
        }
        
        /// <remarks/>
        public int PollingTimerLength {
            get {
                return this.pollingTimerLengthField;
            }
            set {
                this.pollingTimerLengthField = value;
            }
        }
        
        /// <remarks/>
        public string DevToken {
            get {
                return this.devTokenField;
            }
            set {
                this.devTokenField = value;
            }
        }
        
        /// <remarks/>
        public string ServerPublicKey {
            get {
                return this.serverPublicKeyField;
            }
            set {
                this.serverPublicKeyField = value;
            }
        }
        
        /// <remarks/>
        public LicenseLevelsPrice[] LicenseLevelPrices {
            get {
                return this.licenseLevelPricesField;
            }
            set {
                this.licenseLevelPricesField = value;
            }
        }
        
        /// <remarks/>
        public PaymentSettings PaymentSettings {
            get {
                return this.paymentSettingsField;
            }
            set {
                this.paymentSettingsField = value;
            }
        }
        
        /// <remarks/>
        public string ProductName {
            get {
                return this.productNameField;
            }
            set {
                this.productNameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DataStore {
        
        private string firstNameField;
        
        private string lastNameField;
        
        private string emailAddressField;
        
        private bool uploadLogFileField;
        
        private bool enableLoggingField;
        
        private bool autoSendExceptionsField;
        
        private System.DateTime versionUpgradeDelayDateField;
        
        private string versionToSkipField;
        
        private string registrationKeyField;
        
        private System.DateTime dateTimeField;
        
        private string licenseLevelField;
        
        private int numberOfTrialDaysElapsedField;
        
        private System.DateTime startDateField;
        
        private bool userInfoRegisteredField;
        
        private string uniqueMachineIDField;
        
        private bool refreshDataStoreField;
        
        /// <remarks/>
        public string FirstName {
            get {
                return this.firstNameField;
            }
            set {
                this.firstNameField = value;
            }
        }
        
        /// <remarks/>
        public string LastName {
            get {
                return this.lastNameField;
            }
            set {
                this.lastNameField = value;
            }
        }
        
        /// <remarks/>
        public string EmailAddress {
            get {
                return this.emailAddressField;
            }
            set {
                this.emailAddressField = value;
            }
        }
        
        /// <remarks/>
        public bool UploadLogFile {
            get {
                return this.uploadLogFileField;
            }
            set {
                this.uploadLogFileField = value;
            }
        }
        
        /// <remarks/>
        public bool EnableLogging {
            get {
                return this.enableLoggingField;
            }
            set {
                this.enableLoggingField = value;
            }
        }
        
        /// <remarks/>
        public bool AutoSendExceptions {
            get {
                return this.autoSendExceptionsField;
            }
            set {
                this.autoSendExceptionsField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime VersionUpgradeDelayDate {
            get {
                return this.versionUpgradeDelayDateField;
            }
            set {
                this.versionUpgradeDelayDateField = value;
            }
        }
        
        /// <remarks/>
        public string VersionToSkip {
            get {
                return this.versionToSkipField;
            }
            set {
                this.versionToSkipField = value;
            }
        }
        
        /// <remarks/>
        public string RegistrationKey {
            get {
                return this.registrationKeyField;
            }
            set {
                this.registrationKeyField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime DateTime {
            get {
                return this.dateTimeField;
            }
            set {
                this.dateTimeField = value;
            }
        }
        
        /// <remarks/>
        public string LicenseLevel {
            get {
                return this.licenseLevelField;
            }
            set {
                this.licenseLevelField = value;
            }
        }
        
        /// <remarks/>
        public int NumberOfTrialDaysElapsed {
            get {
                return this.numberOfTrialDaysElapsedField;
            }
            set {
                this.numberOfTrialDaysElapsedField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime StartDate {
            get {
                return this.startDateField;
            }
            set {
                this.startDateField = value;
            }
        }
        
        /// <remarks/>
        public bool UserInfoRegistered {
            get {
                return this.userInfoRegisteredField;
            }
            set {
                this.userInfoRegisteredField = value;
            }
        }
        
        /// <remarks/>
        public string UniqueMachineID {
            get {
                return this.uniqueMachineIDField;
            }
            set {
                this.uniqueMachineIDField = value;
            }
        }
        
        /// <remarks/>
        public bool RefreshDataStore {
            get {
                return this.refreshDataStoreField;
            }
            set {
                this.refreshDataStoreField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ProductVersion {
        
        private System.DateTime dateField;
        
        private bool isCriticalField;
        
        private bool preventInstallField;
        
        private string updateURLField;
        
        private string currentVersionField;
        
        private string newVersionField;
        
        private string updateMessageField;
        
        /// <remarks/>
        public System.DateTime Date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
            }
        }
        
        /// <remarks/>
        public bool IsCritical {
            get {
                return this.isCriticalField;
            }
            set {
                this.isCriticalField = value;
            }
        }
        
        /// <remarks/>
        public bool PreventInstall {
            get {
                return this.preventInstallField;
            }
            set {
                this.preventInstallField = value;
            }
        }
        
        /// <remarks/>
        public string UpdateURL {
            get {
                return this.updateURLField;
            }
            set {
                this.updateURLField = value;
            }
        }
        
        /// <remarks/>
        public string CurrentVersion {
            get {
                return this.currentVersionField;
            }
            set {
                this.currentVersionField = value;
            }
        }
        
        /// <remarks/>
        public string NewVersion {
            get {
                return this.newVersionField;
            }
            set {
                this.newVersionField = value;
            }
        }
        
        /// <remarks/>
        public string UpdateMessage {
            get {
                return this.updateMessageField;
            }
            set {
                this.updateMessageField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PaymentSettings {
        
        private string payPalAccountEmailField;
        
        private string payPalItemNumberField;
        
        private int payPalQuantityField;
        
        private string payPalCurrencyCodeField;
        
        private string payPalNotifyURLField;
        
        private bool payPalRequireShippingAddressField;
        
        private bool payPalIncludeNoteField;
        
        private string payPalLogoURLField;
        
        private string payPalTagField;
        
        private string payPalNoteTitleField;
        
        private string payPalSuccessURLField;
        
        private string payPalCancelURLField;
        
        private string paymentURLField;
        
        /// <remarks/>
        public string PayPalAccountEmail {
            get {
                return this.payPalAccountEmailField;
            }
            set {
                this.payPalAccountEmailField = value;
            }
        }
        
        /// <remarks/>
        public string PayPalItemNumber {
            get {
                return this.payPalItemNumberField;
            }
            set {
                this.payPalItemNumberField = value;
            }
        }
        
        /// <remarks/>
        public int PayPalQuantity {
            get {
                return this.payPalQuantityField;
            }
            set {
                this.payPalQuantityField = value;
            }
        }
        
        /// <remarks/>
        public string PayPalCurrencyCode {
            get {
                return this.payPalCurrencyCodeField;
            }
            set {
                this.payPalCurrencyCodeField = value;
            }
        }
        
        /// <remarks/>
        public string PayPalNotifyURL {
            get {
                return this.payPalNotifyURLField;
            }
            set {
                this.payPalNotifyURLField = value;
            }
        }
        
        /// <remarks/>
        public bool PayPalRequireShippingAddress {
            get {
                return this.payPalRequireShippingAddressField;
            }
            set {
                this.payPalRequireShippingAddressField = value;
            }
        }
        
        /// <remarks/>
        public bool PayPalIncludeNote {
            get {
                return this.payPalIncludeNoteField;
            }
            set {
                this.payPalIncludeNoteField = value;
            }
        }
        
        /// <remarks/>
        public string PayPalLogoURL {
            get {
                return this.payPalLogoURLField;
            }
            set {
                this.payPalLogoURLField = value;
            }
        }
        
        /// <remarks/>
        public string PayPalTag {
            get {
                return this.payPalTagField;
            }
            set {
                this.payPalTagField = value;
            }
        }
        
        /// <remarks/>
        public string PayPalNoteTitle {
            get {
                return this.payPalNoteTitleField;
            }
            set {
                this.payPalNoteTitleField = value;
            }
        }
        
        /// <remarks/>
        public string PayPalSuccessURL {
            get {
                return this.payPalSuccessURLField;
            }
            set {
                this.payPalSuccessURLField = value;
            }
        }
        
        /// <remarks/>
        public string PayPalCancelURL {
            get {
                return this.payPalCancelURLField;
            }
            set {
                this.payPalCancelURLField = value;
            }
        }
        
        /// <remarks/>
        public string PaymentURL {
            get {
                return this.paymentURLField;
            }
            set {
                this.paymentURLField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class LicenseLevelsPrice {
        
        private string descriptionField;
        
        private int licenseLevelIDField;
        
        private bool isTrialLicensekeyField;
        
        private string licenseLevelField;
        
        private double licenseLevelPriceField;
        
        /// <remarks/>
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        public int LicenseLevelID {
            get {
                return this.licenseLevelIDField;
            }
            set {
                this.licenseLevelIDField = value;
            }
        }
        
        /// <remarks/>
        public bool IsTrialLicensekey {
            get {
                return this.isTrialLicensekeyField;
            }
            set {
                this.isTrialLicensekeyField = value;
            }
        }
        
        /// <remarks/>
        public string LicenseLevel {
            get {
                return this.licenseLevelField;
            }
            set {
                this.licenseLevelField = value;
            }
        }
        
        /// <remarks/>
        public double LicenseLevelPrice {
            get {
                return this.licenseLevelPriceField;
            }
            set {
                this.licenseLevelPriceField = value;
            }
        }
    }
}
