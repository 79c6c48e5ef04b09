/*
 * Supplies the product-specific configuration that the TALDANEXSettings base type asks for: dialog
 * text, purchase and activation wording, license levels, web service and payment addresses, the
 * registry location and PayPal order options. Every override is a read-only property that returns
 * a private field set by an inline initializer, so the values are fixed once an instance exists
 * and nothing here computes or validates them. Fields with no initializer, namely the three dialog
 * images and five of the PayPal strings, leave their properties returning null.
 */
using System;
using System.Security;
using TALDANEX;
using System.Drawing;

namespace ProductiveClip
{
    /// <summary>
    /// Declared without an access modifier, so it is internal to this assembly; its overrides are
    /// protected, so these values are read only through members of the base type or of this class.
    /// </summary>
    class ProductiveClipTaldanexSettings : TALDANEXSettings
    {
        // Page Settings
        private string m_strWebPageUrl = "http://www.clipvendor.example/";

        // Form Text Settings
        private string m_strAboutFormHeader = "About ProductName";
        /// <summary>
        /// The form header and title strings from here down are returned unchanged by their
        /// matching properties, including the literal word ProductName inside them; nothing in this
        /// class replaces that word.
        /// </summary>
        private string m_strAboutFormProductName = "ProductName";
        private string m_strExceptionFormHeader = "Productive Clip Error";
        private string m_strFeedbackFormHeader = "Submit ProductName Feedback";
        private string m_strFeedbackFormTitle = "ProductName Feedback";
        private string m_strRegisterFormHeader = "Register ProductName";
        private string m_strRegisterFormTitle = "ProductName Registration";
        private string m_strSubmitLogFormHeader = "Submit ProductName Log";
        private string m_strTrialExpiredFormHeader = "ProductName Trial Expired";
        private string m_strTrialExpiredFormMessage = "Your trial version of ProductName has expired.";
        private string m_strTrialExpiredFormLinkTitle = "ProductName Purchase Information";
        private string m_strUpgradeVersionFormHeader = "Update ProductName";
        private string m_strPurchaseFormHeader = "Purchase Productive Clip";

        // PurchaseControl text (Generic)
        private string m_strPurchaseCtrl_EnterActKey = "Please enter your Activation Key below. If you purchased Productive Clip online, you received an email with your activation code (Invoice ID).";
        private string m_strPurchaseCtrl_ProductActivated = "Thank you for activating your copy of Productive Clip. For User Forums and Support visit the Productive Clip website:";

        // PurchaseControl text (App Purchase)
        private string m_strPurchaseCtrl_PurchaseKey = "Click the ‘Next’ button to begin purchasing Productive Clip through the web. Your browser will launch to the PayPal website.  Upon order completion, your license of Productive Clip will automatically be activated.";
        /// <summary>
        /// The price in this sentence is plain text; it is not read from LicenseLevelPrice_2 or any
        /// other field, so changing a price means editing both.
        /// </summary>
        private string m_strPurchaseCtrl_SelectActType = "Productive Clip is free during the trial period. You can activate Productive Clip for $14.99.";
        private string m_strPurchaseCtrl_OfflineActIntro = "In order to activate Productive Clip, you need to get Offline Activation Key. To get the OAK, you need to send your Activation Key and your Unique Machine ID to about@clipvendor.example.";
        private string m_strPurchaseCtrl_OfflineActLast = "Thank you for choosing Productive Clip. Please enter your Activation Code and your Confirmation Code in the appropriate fields below.";

        // Email Templates
        private string m_strOfflineActivationRequestTemplate = "Offline Activation Key request\r\nUnique Machine ID: {0}\r\nProduct version: {1}\r\n";

        // Messages
        private string m_strExceptionFormFailed = "An internal ProductName error caused the exception form to fail creation. Please, submit this error to email@email.com.";
        /// <summary>
        /// Caption paired with m_strExceptionFormFailed; both reach the base type through the two
        /// TALDANEX_ExceptionFormFailed properties.
        /// </summary>
        private string m_strExceptionFormFailed_Caption = "ProductName Exception Error";

        // Setting Values
        private int m_iAbortTimerLength = 90000;
        private string m_strCustSupportEmail = "about@clipvendor.example";
        private int m_iDefaultPollingInterval = 1000;
        /// <summary>
        /// Both the developer token and the product GUID identify this product to the TALDANEX web
        /// service and must be set to real values before activation or purchase can work.
        /// </summary>
        private string m_strDevToken = "YOUR_TALDANEX_DEV_TOKEN";
        /// <summary>
        /// The _1 and _2 suffixes group fields by license level: level 1 is Shareware, marked as a
        /// trial key, priced 0.0; level 2 is Single, not a trial key, priced 0.05. Keep all four
        /// fields of a level in step when adding or changing one.
        /// </summary>
        private string m_strLicenseLevel_1 = "Shareware";
        private string m_strLicenseLevel_2 = "Single"; 
        private string m_strLicenseLevelDescription_1 = "This is the default license level for Shareware.";
        private string m_strLicenseLevelDescription_2 = "This is the standard License Level."; 
        private bool m_fLicenseLevelIsTrialKey_1 = true;
        private bool m_fLicenseLevelIsTrialKey_2 = false;
        private double m_dLicenseLevelPrice_1 = 0.0;
        private double m_dLicenseLevelPrice_2 = 0.05;
        private bool m_fLoggingEnabled = false;
        private int m_iMaxPollNum = 500;
        /// <summary>
        /// Holds the same address as m_strPayPalURL below, but in a separate field, so editing only
        /// one leaves PaymentURL and PayPalUrl returning different addresses.
        /// </summary>
        private string m_strPaymentURL = "https://www.paypal.com/us/cgi-bin/webscr";
        /// <summary>
        /// Kept as a string, so no Guid parsing or format check happens in this class.
        /// </summary>
        private string m_strProductGuid = "YOUR_TALDANEX_PRODUCT_GUID";
        private string m_strProductName = "Productive Clip";
        /// <summary>
        /// A dotted four-part version held as text; it is not read from the assembly's own version
        /// attributes, so it must be updated by hand.
        /// </summary>
        private string m_strProductVersion = "1.0.0.0";
        private int m_iProductVersionDaysToDelayReminder = 7;
        private string m_strTALDANEXWebService = "http://service.sharewarestarterkit.com/service.asmx";
        private int m_iTrialLength = 30;
        /// <summary>
        /// Hive, path and key together name one registry value: hive HKLM, subkey
        /// Software\ProductiveClip (the doubled backslash in the literal is a single backslash),
        /// value name InstallLocation.
        /// </summary>
        private string m_strInstallRegistryHive = "HKLM";
        private string m_strInstallRegistryPath = "Software\\ProductiveClip";
        private string m_strInstallRegistryKey = "InstallLocation";

        // PayPal Settings
        private string m_strPayPalURL = "https://www.paypal.com/us/cgi-bin/webscr";
        private string m_strPayPalAccountEmail = "payments@clipvendor.example";
        /// <summary>
        /// No initializer, so this field, like the logo URL, note title, success URL and tag below,
        /// defaults to null and its property returns null.
        /// </summary>
        private string m_strPayPalCancelURL;
        private string m_strPayPalCurrencyCode = "USD";
        private string m_strPayPalItemNumber = "Productive Clip";
        private string m_strPayPalLogoURL;
        private string m_strPayPalNotifyURL = "http://service.sharewarestarterkit.com/ipnhandler.aspx";
        private string m_strPayPalNoteTitle;
        private string m_strPayPalSuccessURL;
        private string m_strPayPalTag;
        /// <summary>
        /// Quantity 1 is fixed because nothing reassigns it; the two flags below keep the shipping
        /// address requirement and the buyer note switched off.
        /// </summary>
        private int m_iPayPalQuantity = 1;
        private bool m_fPayPalRequireShippingAddress = false;
        private bool m_fPayPalIncludeNote = false;

        // TALDANEXClient propertys

        protected override string InstallRegistryHive
        {
            get 
            {
                return m_strInstallRegistryHive;
            }
        }

        protected override string InstallRegistryPath
        {
            get 
            {
                return m_strInstallRegistryPath;
            }
        }

        protected override string InstallRegistryKey
        {
            get 
            {
                return m_strInstallRegistryKey;
            }
        }


        // Dialog Customization Images
        private Icon m_DialogIcon;
        /// <summary>
        /// The icon and both bitmaps are never assigned in this class, so all three dialog image
        /// properties return null.
        /// </summary>
        private Bitmap m_DialogBGLeftLarge;
        private Bitmap m_DialogBGTopSmall;




        protected override System.Drawing.Bitmap DialogBackgroundTopSmall
        {
            get { return m_DialogBGTopSmall; }
        }

        protected override System.Drawing.Bitmap DialogBackgroundLeftLarge
        {
            get { return m_DialogBGLeftLarge; }
        }

        protected override System.Drawing.Icon DialogIcon
        {
            get { return m_DialogIcon; }
        }

        /// <summary>
        /// A plain string; no Uri parsing happens here.
        /// </summary>
        protected override string WebPageUrl
        {
            get { return m_strWebPageUrl; }
        }

        protected override string AboutForm_Header
        {
            get { return m_strAboutFormHeader; }
        }

        protected override string AboutForm_ProductName
        {
            get { return m_strAboutFormProductName; }
        }

        protected override string ExceptionForm_Header
        {
            get { return m_strExceptionFormHeader; }
        }

        protected override string FeedbackForm_Header
        {
            get { return m_strFeedbackFormHeader; }
        }

        protected override string FeedbackForm_Title
        {
            get { return m_strFeedbackFormTitle; }
        }

        protected override string RegisterForm_Header
        {
            get { return m_strRegisterFormHeader; }
        }

        protected override string RegisterForm_Title
        {
            get { return m_strRegisterFormTitle; }
        }

        protected override string SubmitLogFileForm_Header
        {
            get { return m_strSubmitLogFormHeader; }
        }

        protected override string TrialExpiredForm_Header
        {
            get { return m_strTrialExpiredFormHeader; }
        }

        protected override string TrialExpiredForm_Message
        {
            get { return m_strTrialExpiredFormMessage;}
        }

        protected override string TrialExpiredForm_LinkTitle
        {
            get { return m_strTrialExpiredFormLinkTitle; }
        }

        protected override string UpgradeVersionForm_Header
        {
            get { return m_strUpgradeVersionFormHeader; }
        }

        protected override string PurchaseForm_Header
        {
            get { return m_strPurchaseFormHeader; }
        }

        protected override string PurchaseControls_EnterActivationKey_Text
        {
            get { return m_strPurchaseCtrl_EnterActKey; }
        }

        protected override string PurchaseControls_OfflineActivationIntro_Text
        {
            get { return m_strPurchaseCtrl_OfflineActIntro; }
        }

        protected override string PurchaseControls_OfflineActivationLastStep_Text
        {
            get { return m_strPurchaseCtrl_OfflineActLast; }
        }

        protected override string PurchaseControls_ProductActivated_Text
        {
            get { return m_strPurchaseCtrl_ProductActivated; }
        }

        protected override string PurchaseControls_PurchaseActivationKey_Text
        {
            get { return m_strPurchaseCtrl_PurchaseKey; }
        }

        protected override string PurchaseControls_SelectActivationType_Text
        {
            get { return m_strPurchaseCtrl_SelectActType; }
        }

        protected override string OfflineActivationRequestTemplate
        {
            get { return m_strOfflineActivationRequestTemplate; }
        }

        protected override string TALDANEX_ExceptionFormFailed
        {
            get { return m_strExceptionFormFailed; }
        }

        protected override string TALDANEX_ExceptionFormFailed_Caption
        {
            get { return m_strExceptionFormFailed_Caption; }
        }

        /// <summary>
        /// AbortTimerLength, DefaultPollingInterval and MaxPollNum pass plain ints with no range
        /// check, so a zero or negative value would reach the base type unchanged.
        /// </summary>
        protected override int AbortTimerLength
        {
            get { return m_iAbortTimerLength; }
        }

        protected override string CustSupportEmail
        {
            get { return m_strCustSupportEmail; }
        }

        protected override int DefaultPollingInterval
        {
            get { return m_iDefaultPollingInterval; }
        }

        protected override string DevToken
        {
            get { return m_strDevToken; }
        }

        protected override string LicenseLevel_1
        {
            get { return m_strLicenseLevel_1; }
        }

        protected override string LicenseLevel_2
        {
            get { return m_strLicenseLevel_2; }
        }

        protected override string LicenseLevelDescription_1
        {
            get { return m_strLicenseLevelDescription_1; }
        }

        protected override string LicenseLevelDescription_2
        {
            get { return m_strLicenseLevelDescription_2; }
        }

        protected override bool LicenseLevelIsTrialKey_1
        {
            get { return m_fLicenseLevelIsTrialKey_1; }
        }

        protected override bool LicenseLevelIsTrialKey_2
        {
            get { return m_fLicenseLevelIsTrialKey_2; }
        }

        /// <summary>
        /// The price is a double returned exactly as stored; no rounding or currency formatting
        /// happens here.
        /// </summary>
        protected override double LicenseLevelPrice_1
        {
            get { return m_dLicenseLevelPrice_1; }
        }

        protected override double LicenseLevelPrice_2
        {
            get { return m_dLicenseLevelPrice_2; }
        }

        protected override bool LoggingEnabled
        {
            get { return m_fLoggingEnabled; }
        }

        protected override int MaxPollNum
        {
            get { return m_iMaxPollNum; }
        }

        protected override string PaymentURL
        {
            get { return m_strPaymentURL; }
        }

        protected override string ProductGuid
        {
            get { return m_strProductGuid; }
        }

        protected override string ProductName
        {
            get { return m_strProductName; }
        }

        protected override string ProductVersion
        {
            get { return m_strProductVersion; }
        }

        protected override int ProductVersionDaysToDelayReminder
        {
            get { return m_iProductVersionDaysToDelayReminder; }
        }

        /// <summary>
        /// The property name differs from its backing field m_strTALDANEXWebService, and this
        /// getter is the only place that field is read.
        /// </summary>
        protected override string TALDANEX_TaldanexWebService_SharewareService
        {
            get { return m_strTALDANEXWebService; }
        }

        protected override int TrialLength
        {
            get { return m_iTrialLength; }
        }

        protected override string PayPalUrl
        {
            get
            {
                return m_strPayPalURL;
            }
        }

        protected override string PayPalAccountEmail
        {
            get
            {
                return m_strPayPalAccountEmail;
            }
        }

        protected override string PayPalCancelURL
        {
            get
            {
                return m_strPayPalCancelURL;
            }
        }

        protected override string PayPalCurrencyCode
        {
            get
            {
                return m_strPayPalCurrencyCode;
            }
        }

        protected override bool PayPalIncludeNote
        {
            get
            {
                return m_fPayPalIncludeNote;
            }
        }

        protected override string PayPalItemNumber
        {
            get
            {
                return m_strPayPalItemNumber;
            }
        }

        protected override string PayPalLogoURL
        {
            get
            {
                return m_strPayPalLogoURL;
            }
        }

        protected override string PayPalNoteTitle
        {
            get
            {
                return m_strPayPalNoteTitle;
            }
        }

        protected override string PayPalNotifyURL
        {
            get
            {
                return m_strPayPalNotifyURL;
            }
        }

        /// <summary>
        /// Always 1, as the quantity field has no setter and is never changed after its
        /// initializer.
        /// </summary>
        protected override int PayPalQuantity
        {
            get
            {
                return m_iPayPalQuantity;
            }
        }

        protected override bool PayPalRequireShippingAddress
        {
            get
            {
                return m_fPayPalRequireShippingAddress;
            }
        }

        /// <summary>
        /// Returns null with the current fields, as do PayPalCancelURL, PayPalLogoURL,
        /// PayPalNoteTitle and PayPalTag.
        /// </summary>
        protected override string PayPalSuccessURL
        {
            get
            {
                return m_strPayPalSuccessURL;
            }
        }

        /// <summary>
        /// The overrides from PayPalUrl down mirror the fields under the PayPal Settings heading
        /// one for one.
        /// </summary>
        protected override string PayPalTag
        {
            get
            {
                return m_strPayPalTag;
            }
        }
    }
}
