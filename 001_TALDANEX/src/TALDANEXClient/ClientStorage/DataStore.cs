/*
 * Keeps the client's licensing and configuration record, one ClientAppConfig held in m_storage, in
 * an encrypted XML file in a SharedData folder. When that file is missing or cannot be read, it
 * fetches a default record from the server, or builds one from the initializer settings if that
 * fails. The constructors load the record through ReadDataFromIsolatedStorage; read decrypts and
 * deserializes the file, and WriteDataToIsolatedStorage serializes, encrypts and rewrites it. The
 * property setters here save right away. License checks hash the level, product GUID and machine
 * ID (ClientInfo), then match the stored key as a trial name, a DSA signature or an RSA signature.
 * GetProductState combines that check with the days elapsed since StartDate, which resists the
 * clock being set back.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Reflection;
using System.Windows.Forms;

using TALDANEX.TaldanexWebService;
using TALDANEX.TALDANEXClient.UIHelper;

namespace TALDANEX.TALDANEXClient.ClientStorage
{
   
    /// <summary>
    /// The class is responsible for reading from a writing to an Xml store (file system) and handling data store management calls.
    /// </summary>
    public class DataStore : IDisposable
    {
        #region Private and pritected constants

        /// <summary>
        /// The file name of the storage xml file.
        /// </summary>
        protected const string DATA_STORE_NAME = "DataStore.dat";

        #endregion      

        #region Private Data Members

        /// <summary>
        /// The whole in-memory record. It is replaced wholesale by read, by a server fetch or by
        /// the locally built default. Every getter reads through it, and WriteDataToIsolatedStorage
        /// serializes exactly this object.
        /// </summary>
        private ClientAppConfig m_storage;
        /// <summary>
        /// Built with the application's startup folder and a log file name; the methods in this
        /// class log through the static Logger.Log.
        /// </summary>
        private Logger logger = new Logger(Application.StartupPath, "TaldanexClientLog.txt");
        /// <summary>
        /// Set to true when a server request throws or when the local default record is built.
        /// Nothing in this class sets it back to false. GetProductState reads it only when there
        /// are no license levels and the refresh flag is off, to return NoDataStore instead of
        /// Error.
        /// </summary>
        private bool m_fRequestForDataStoreFailed;
        /// <summary>
        /// The form handed to every DataStoreInfo built for a server request.
        /// </summary>
        private Form formRef;
        #endregion

        #region Event processing

        /// <summary>
        /// A plain delegate field, so assigning through DataStoreFailed replaces any earlier
        /// handler rather than adding to it.
        /// </summary>
        private EventHandler<ProcessingFailedEvent> m_ehDataStoreFailed;


        /// <summary>
        /// Exposed as a get/set property rather than an event, so a caller's += reads the current
        /// delegate, combines it and writes it back.
        /// </summary>
        public EventHandler<ProcessingFailedEvent> DataStoreFailed
        {
            get { return m_ehDataStoreFailed; }
            set { m_ehDataStoreFailed = value; }
        }
         #endregion

        #region Construction

        /// <summary>
        /// Creates the data store and reads the stored data for the given form.
        /// </summary>
        public DataStore(Form form)
        {
            // formRef must be set before the read below, because any server request made during
            // the read carries this form.
            Logger.Log("DataStore : Constructor : Beginning");
            formRef = form;
            m_storage = new ClientAppConfig();
            
            Logger.Log("DataStore : Constructor : ReadDataFromIsolatedStorage : Beginning");
            // Passing false means the server is contacted only if the file is missing, cannot be
            // read, or has its RefreshDataStore flag set.
            ReadDataFromIsolatedStorage(false);
            Logger.Log("DataStore : Constructor : ReadDataFromIsolatedStorage : Completed");
            Logger.Log("DataStore : Constructor : Completed");
        }

        /// <summary>
        /// Same as the one-argument constructor, but a true fGetFromServer forces a server refresh
        /// even when the local file reads fine and its refresh flag is off.
        /// </summary>
        public DataStore(Form form, bool fGetFromServer)
        {
            Logger.Log("DataStore : Constructor : Beginning");
            formRef = form;
            m_storage = new ClientAppConfig();
            Logger.Log("DataStore : Constructor : ReadDataFromIsolatedStorage : Beginning");
            ReadDataFromIsolatedStorage(fGetFromServer);
            Logger.Log("DataStore : Constructor : ReadDataFromIsolatedStorage : Completed");

          Logger.Log("DataStore : Constructor : Completed");
        }

       /// <summary>
       /// Gets the array of available license levels from the datastore information.
       /// </summary>
        public LicenseLevelsPrice[] AvailableLicenseLevels
        {
            // Can be null; GetLicenseLevel, GetTrialLicenseLevel and GetProductState test for that
            // before looping.
            get { return m_storage.LicenseLevelPrices; }
        }
        /// <summary>
        /// Gets the Abort Timer Length.
        /// </summary>
        public double AbortTimerLength
        {
            get { return m_storage.AbortTimerLength; }
        }
        /// <summary>
        /// Gets the Polling Timer Length.
        /// </summary>
        public double PollingTimerLength
        {
            get { return m_storage.PollingTimerLength; }
        }
        /// <summary>
        /// Gets Buy Now MaxNumPoll.
        /// </summary>
        public int BuyNowMaxNumPoll
        {
            get { return m_storage.BuyNowMaxNumPoll; }
        }
        /// <summary>
        /// Gets the Payment Settings.
        /// </summary>
        public PaymentSettings PaymentSettings
        {
            get { return m_storage.PaymentSettings; }
        }
       
        /// <summary>
        /// Gets the Activate Now Max Num Poll.
        /// </summary>
        public int ActivateNowMaxNumPoll
        {
            get { return m_storage.ActivateNowMaxNumPoll; }
        }
        /// <summary>
        /// Gets the DevToken.
        /// </summary>
        public string Devtoken
        {
            get { return m_storage.DevToken; }
        }
        /// <summary>
        /// Gets the product name.
        /// </summary>
        public string ProductName
        {
            get { return m_storage.ProductName; }
        }

        /// <summary>
        /// Gets the Unique Machine ID
        /// </summary>
        public string UniqueMachineID
        {
            // Recomputed on every access from WMI queries and a registry read; nothing is cached,
            // so loops that verify several levels repeat that work each time.
            get { return CreateUniqueMachineID(); }
        }

        /// <summary>
        /// Calculates the ClientInfo variable that is used to compare the number
        /// embeded within the activation key to verify the validity of the users license.
        /// </summary>
        /// <param name="licenseLevel">The license Level string.</param>
        /// <param name="product">the product Guid.</param>
        /// <param name="clientIdentity">The unique machine IDentity.</param>
        public string ClientInfo(string licenseLevel, string product, string clientIdentity)
        {
            // The three strings are joined with no separator, encoded as UTF-16 (UnicodeEncoding)
            // and hashed with SHA-1 to 20 bytes. The result is returned as 28 Base64 characters,
            // ending in one '='. The verifiers decode this Base64 back to the raw hash and check a
            // signature against it, so any change to the encoding or to the order of concatenation
            // makes every issued key fail.
            Logger.Log("DataStore : ClientInfo : Beginning");
            string clientInfo;
            UnicodeEncoding UE = new UnicodeEncoding();
            SHA1CryptoServiceProvider sha_0 = new SHA1CryptoServiceProvider();
            byte[] clientInfoArray = UE.GetBytes(licenseLevel + product + clientIdentity);
            clientInfo = Convert.ToBase64String(sha_0.ComputeHash(clientInfoArray));
            // Releases the hash provider's resources once the hash is taken.
            sha_0.Clear();
            Logger.Log("DataStore : ClientInfo : Complete");
            return clientInfo;
        }
       
        /// <summary>
        /// Activates a producs license with the registration key that has been recived from the server.
        /// </summary>
        public bool SetRegistrationKey(string registrationKey, string licenseLevel)
        {
            Logger.Log("DataStore : SetRegistrationKey : Beginning");
            // ds refers to the same settings object held in m_storage, so the changes below land
            // in the record that is written.
            TaldanexWebService.DataStore ds = m_storage.DataStoreSettings;            
            // The level is stored before verification because VerifyLicense only returns true when
            // its licenseLevel equals the stored LicenseLevel; without this line a key for a new
            // level could never verify. If verification fails, this in-memory change remains but
            // this method does not write it to disk.
            m_storage.DataStoreSettings.LicenseLevel = licenseLevel;
            if (VerifyLicense(registrationKey, licenseLevel, UniqueMachineID))
            {
                // On success the key and level are kept together and saved at once, so the next
                // load finds a matching pair.
                ds.RegistrationKey = registrationKey;
                ds.LicenseLevel = licenseLevel;
                m_storage.DataStoreSettings = ds;
                WriteDataToIsolatedStorage();
                Logger.Log("DataStore : SetRegistrationKey : Completed : True");
                return true;
            }
            Logger.Log("DataStore : SetRegistrationKey : Completed : False");
            return false;
        }


        /// <summary>
        /// Gets the current LicenseLevel
        /// </summary>
        public LicenseLevelsPrice GetLicenseLevel
        {
            get
            {
                Logger.Log("DataStore : GetLicenseLevel : Beginning");
                TaldanexWebService.DataStore ds;
                // The fallback result has ID 0 and an empty level name; it is returned unchanged
                // only when there are no settings at all.
                LicenseLevelsPrice result = new LicenseLevelsPrice();
                result.LicenseLevelID = 0;
                result.LicenseLevel = ""; //<==Should not happen
                if (m_storage.DataStoreSettings != null)
                {
                    ds = m_storage.DataStoreSettings;
                }
                else
                {
                    Logger.Log("DataStore : GetLicenseLevel : DataStoreSettings was null");
                    return result; //<=== This should not happen
                }
               
                if (m_storage.LicenseLevelPrices != null)
                {
                    // Levels are tried in array order, and the first one that verifies against the
                    // stored key is returned. When the stored key equals a trial level's name,
                    // VerifyLicense returns true for whichever level is tried first, so the first
                    // array entry comes back. Otherwise only a level equal to the stored
                    // LicenseLevel with a valid signature can match.
                    foreach (LicenseLevelsPrice LicenseLevel in m_storage.LicenseLevelPrices)
                    {
                        if (VerifyLicense(ds.RegistrationKey, LicenseLevel.LicenseLevel, UniqueMachineID))
                        {
                            Logger.Log("DataStore : GetLicenseLevel : Completed : LicenseLevel = " + LicenseLevel.LicenseLevel);
                            return LicenseLevel; //<=CASE if valid activation key exists as trial or license level
                        }
                    }
                }
                // Reached when no level verified or the array was null. GetProductState compares
                // against this exact literal to detect the error case.
                result.LicenseLevel = "License Error"; //<=CASE Invalid activation key
                Logger.Log("DataStore : GetLicenseLevel : Error : LicenseLevel = " + result.LicenseLevel);
                return result;
            }
        }

        /// <summary>
        /// Gets the Trial License Level
        /// </summary>
        public LicenseLevelsPrice GetTrialLicenseLevel
        {
            get
            {
                // With no trial level, or no level array, a fresh LicenseLevelsPrice with default
                // field values is returned rather than null.
                LicenseLevelsPrice result = new LicenseLevelsPrice();

                if (AvailableLicenseLevels != null)
                {
                    foreach (LicenseLevelsPrice LicenseLevel in AvailableLicenseLevels)
                    {
                        // The first level flagged as trial wins; any later trial levels are
                        // ignored.
                        if (LicenseLevel.IsTrialLicensekey)
                        {
                            result = LicenseLevel;
                            break;
                        }
                    }
                }
                
                return result;
            }
        }

        /// <summary>
        /// Returns the current state of the application.
        /// </summary>
        public ProductState GetProductState
        {
            get
            {
                Logger.Log("DataStore : GetProductState : Beginning");
                // Only the trial level's LicenseLevel string is used below, to tell a trial
                // license apart from a purchased one.
                LicenseLevelsPrice trialLicense = GetTrialLicenseLevel;
                // A set RefreshDataStore flag marks a record that is a default or is waiting for a
                // server refresh. In that state only a verified non-trial level counts as
                // Activated; otherwise the trial clock chooses between ExpiredNoDataStore and
                // NoDataStore.
                if (m_storage.DataStoreSettings.RefreshDataStore)
                {
                    try
                    {
                        if (AvailableLicenseLevels != null)
                        {
                            LicenseLevelsPrice licenseLevel = GetLicenseLevel;
                            if (licenseLevel.LicenseLevel != trialLicense.LicenseLevel &&
                                licenseLevel.LicenseLevel != "License Error")
                            {
                                Logger.Log("DataStore : GetProductState : ProductState.Activated");
                                return ProductState.Activated;
                            }
                        }
                        // The comparison is strictly greater: with TrialLengthDays 30, 30 elapsed
                        // days gives NoDataStore and 31 gives ExpiredNoDataStore.
                        if (DaysElapsedSinceInstall > m_storage.TrialLengthDays)
                        {
                            Logger.Log("DataStore : GetProductState : ProductState.ExpiredNoDataStore");
                            return ProductState.ExpiredNoDataStore;
                        }
                        Logger.Log("DataStore : GetProductState : ProductState.NoDataStore");
                        return ProductState.NoDataStore;
                    }
                    catch (DataStoreChronologyException dsce)
                    {
                        Logger.Log("DataStore : GetProductState : Exception - " + dsce.Message);
                        return ProductState.ExpiredNoDataStore;
                    }

                }                
                else if (AvailableLicenseLevels != null)
                {
                    // GetLicenseLevel runs again here and at the Error check, and each run repeats
                    // the signature checks and the machine ID queries.
                    if (GetLicenseLevel.LicenseLevel == trialLicense.LicenseLevel)
                    {
                        try
                        {
                            // Same strict comparison as above: the trial is still valid on day
                            // TrialLengthDays and expires the day after.
                            if (DaysElapsedSinceInstall > m_storage.TrialLengthDays)
                            {
                                Logger.Log("DataStore : GetProductState : ProductState.ExpiredTrial");
                                return ProductState.ExpiredTrial;
                            }
                            Logger.Log("DataStore : GetProductState : ProductState.Trial");
                            return ProductState.Trial;
                        }
                        catch (DataStoreChronologyException dsce)
                        {
                            Logger.Log("DataStore : GetProductState : Exception - " + dsce.Message);
                            return ProductState.ExpiredTrial;
                        }
                    }
                    else
                    {
                       if (GetLicenseLevel.LicenseLevel == "License Error")
                       {
                           Logger.Log("DataStore : GetProductState : ProductState.Error");
                           return ProductState.Error;
                       }
                       Logger.Log("DataStore : GetProductState : ProductState.Activated");
                        return ProductState.Activated;
                    }
                }
                else
                {
                    // With no license levels loaded, a failed server request reports NoDataStore;
                    // any other cause reports Error.
                    if (m_fRequestForDataStoreFailed)
                    {
                        Logger.Log("DataStore : GetProductState : ProductState.NoDataStore");
                        return ProductState.NoDataStore;
                    }
                    Logger.Log("DataStore : GetProductState : ProductState.Error");
                    return ProductState.Error;
                }
            }
        }

        /// <summary>
        /// Returns the number of days that have elapsed since the data storage creation.
        /// </summary>
        public int DaysElapsedSinceInstall
        {
            get
            {
                Logger.Log("DataStore : DaysElapsedSinceInstall : Beginning");
                TaldanexWebService.DataStore ds = m_storage.DataStoreSettings;
                if (ds != null)
                {
                    // All comparisons use UTC, which matches the UTC values stored in DateTime and
                    // StartDate when the record is built.
                    DateTime lastLoginDateUtc = System.DateTime.Now.ToUniversalTime();
                    DateTime maxDateUtc = lastLoginDateUtc;

                    //Check if user has reverted the clock back
                    if (System.DateTime.Now.ToUniversalTime() < ds.DateTime)
                    {
                        lastLoginDateUtc = ds.DateTime;
                    }
                    else if (lastLoginDateUtc > m_storage.DataStoreSettings.DateTime)
                    {
                        //else Set the datastore date time to system date and time
                        m_storage.DataStoreSettings.DateTime = lastLoginDateUtc;
                        WriteDataToIsolatedStorage();
                    }

                    //Calc difference for elapsed days
                    TimeSpan difference = lastLoginDateUtc.Subtract(ds.StartDate);
                    // Throws only when StartDate is at least one whole day after the effective
                    // now. GetProductState catches this and treats it as an expired trial.
                    if (difference.Days < 0)
                    {
                        Logger.Log("DataStore : DaysElapsedSinceInstall : Error : DataStoreChronologyException");
                        throw new DataStoreChronologyException("The DataStore Start Date is set in the future. Either the System Time was set back, or even more weirder the date stored in the data storewas set in the future.");
                    }
                    Logger.Log("DataStore : DaysElapsedSinceInstall : Completed : difference.Day =" + difference.Days.ToString());
                    return difference.Days;
                }
                // -1 signals that there are no settings; TrialDaysLeft treats it as unknown.
                return -1;
            }
        }

        /// <summary>
        /// Returns the number of days remaining in the trial period.
        /// </summary>
        public int TrialDaysLeft
        {
            get
            {
                // -1 is returned both when the elapsed days are unknown and when the trial is
                // over. For example, with 30 trial days, 12 used gives 18, 30 used gives 0, and 31
                // used gives -1. A DataStoreChronologyException from DaysElapsedSinceInstall
                // passes through this getter.
                int daysLeft = -1;
                int totalLength = m_storage.TrialLengthDays;
                int lengthUsed = this.DaysElapsedSinceInstall;
                if (lengthUsed >= 0 && totalLength >= lengthUsed)
                {
                    daysLeft = totalLength - lengthUsed;
                }

                return daysLeft;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the date the client should be reminded of the next update version.
        /// </summary>
        public DateTime VersionUpgradeDelayDate
        {
            get
            {
                TaldanexWebService.DataStore ds = m_storage.DataStoreSettings;
                // The getter reads DataStoreSettings directly, so it expects the record to have
                // been loaded or built by the constructor.
                return ds.VersionUpgradeDelayDate;
            }
            set
            {
                Logger.Log("DataStore : VersionUpgradeDelayDate : Set : Value = " + value.ToString());
                TaldanexWebService.DataStore ds = m_storage.DataStoreSettings;
                // ds is the same object held in m_storage, so setting it here and writing saves
                // the new reminder date.
                ds.VersionUpgradeDelayDate = value;
                WriteDataToIsolatedStorage();
            }
        }

        /// <summary>
        /// Gets or sets the version number that the client does not wish to upgrade to.
        /// </summary>
        public string VersionToSkip
        {
            get
            {
                TaldanexWebService.DataStore ds = m_storage.DataStoreSettings;
                return ds.VersionToSkip;
            }
            set
            {
                Logger.Log("DataStore : VersionToSkip : Set : Value = " + value.ToString());
                TaldanexWebService.DataStore ds = m_storage.DataStoreSettings;
                // Saved at once, so the choice to skip survives a restart.
                ds.VersionToSkip = value;
                WriteDataToIsolatedStorage();
            }
        }

        /// <summary>
        /// Determines if specified version upgrade should be skipped.
        /// </summary>
        public bool SkipVersionUpgrade(string newVersion)
        {
            Logger.Log("DataStore : SkipVersionUpgrade : Begin");
            TaldanexWebService.DataStore ds = m_storage.DataStoreSettings;
            // Whole days since the delay date. A delay date in the future gives a negative count,
            // which is below any positive reminder length.
            TimeSpan difference = System.DateTime.Now.Subtract(ds.VersionUpgradeDelayDate);
            Logger.Log("DataStore : SkipVersionUpgrade : Difference = : " + difference.ToString());
            // A version the user chose to skip is matched case-insensitively through ToLower, and
            // it wins before the delay is even considered.
            if (ds.VersionToSkip != null && newVersion != null && ds.VersionToSkip.ToLower() == newVersion.ToLower())
            {
                Logger.Log("DataStore : SkipVersionUpgrade : VersionSkipped : True");
                return true;
            }

            Logger.Log("DataStore : SkipVersionUpgrade : VersionDaysToDelayReminder : " + m_storage.VersionDaysToDelayReminder.ToString());
            // A stored reminder length of zero or less is replaced with the product default and
            // saved before the comparison below, so the comparison never uses a non-positive
            // length.
            if (m_storage.VersionDaysToDelayReminder <= 0)
            {
                //assign the default value
                m_storage.VersionDaysToDelayReminder = TALDANEXInitializer.TALDANEXSettings.ProductVersionDaysToDelayReminder;
                WriteDataToIsolatedStorage();
                Logger.Log("DataStore : SkipVersionUpgrade : VersionDaysToDelayReminder : Invalid Value : Reset to " + m_storage.VersionDaysToDelayReminder.ToString());
            }
            // With a reminder length of 7, a delay date 3 days ago gives 3 < 7 and the update is
            // skipped; 8 days ago gives false and the user is reminded.
            if (difference.Days < m_storage.VersionDaysToDelayReminder)
            {
                Logger.Log("DataStore : SkipVersionUpgrade : VersionDaysToDelayReminder Not Exceeded");
                return true;
            }
            Logger.Log("DataStore : SkipVersionUpgrade : False Returned");
            return false;

        }

        /// <summary>
        /// Deleting the file first makes the reload take the missing-file path, which fetches a
        /// fresh default, falls back to local defaults if that fails, and writes a new file.
        /// File.Delete does not throw when the file is absent. Any exception, including a write
        /// failure, returns false.
        /// </summary>
        public bool RefreshDataStore()
        {
            try
            {

                System.IO.File.Delete(_GetDataStorePath());
                ReadDataFromIsolatedStorage(false);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool ActivateSiteLicense(string siteLicenseKey)
        {
            // The return value only reports that the key was neither empty nor null and that
            // processing returned without throwing; what happened inside BuyNowHelper is not
            // reflected. Exceptions from the helper are not caught here.
            if (siteLicenseKey != "" && siteLicenseKey != null)
            {
                // The helper is given a new form that is never shown, and the site license key is
                // passed in as its invoice.
                BuyNowHelper buyHelper = new BuyNowHelper(new Form());
                buyHelper.Invoice = siteLicenseKey;
                buyHelper.HandleProcessingInvoice();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the bool value that indicates if the Log files is to be uploaded or not.
        /// </summary>
        public bool UploadLogFile
        {
            get 
            {
                Logger.Log("DataStore : UploadLogFile : Get : Beginning");
                TaldanexWebService.DataStore ds = m_storage.DataStoreSettings;
                // With no settings loaded, false is reported instead of throwing.
                if (ds != null)
                {
                    Logger.Log("DataStore : UploadLogFile : Get : Completed : UploadLogFile = "+ds.UploadLogFile.ToString());
                    return ds.UploadLogFile;
                }
                Logger.Log("DataStore : UploadLogFile : Get : datastore setting null : false");
                return false; 
            }
            set
            {
                Logger.Log("DataStore : UploadLogFile : Set : Beginning");
                // The setter does not check for null settings, and it saves the whole record at
                // once.
                TaldanexWebService.DataStore ds = m_storage.DataStoreSettings;
                ds.UploadLogFile = value;
                m_storage.DataStoreSettings = ds;
                WriteDataToIsolatedStorage();
                Logger.Log("DataStore : UploadLogFile : Set : Completed");
            }
        }

        /// <summary>
        /// Gets the bool value that indicates if the Logging is to be done in this client or not.
        /// </summary>
        public bool EnableLogging
        {
            get
            {
                Logger.Log("DataStore : EnableLogging : Get : Beginning");
                TaldanexWebService.DataStore ds = m_storage.DataStoreSettings;
                // With no settings loaded, logging is reported as disabled.
                if (ds != null)
                {
                    Logger.Log("DataStore : EnableLogging : Get : Completed : EnableLogging = " + ds.EnableLogging.ToString());
                    return ds.EnableLogging;
                }
                Logger.Log("DataStore : EnableLogging : Get : datastore setting null : false");
                return false;
            }
            set
            {
                Logger.Log("DataStore : EnableLogging : Set : Beginning");
                TaldanexWebService.DataStore ds = m_storage.DataStoreSettings;
                ds.EnableLogging = value;
                // Assigning the same object back changes nothing, but the following write saves
                // the new flag.
                m_storage.DataStoreSettings = ds;
                WriteDataToIsolatedStorage();
                Logger.Log("DataStore : EnableLogging : Set : Completed");
            }
        }
        
        /// <summary>
        /// Gets the bool value that indicates if the User is Registered or not.
        /// </summary>
        public bool UserRegistered
        {
            get
            {
                Logger.Log("DataStore : UserRegistered : Get : Beginning");
                TaldanexWebService.DataStore ds = m_storage.DataStoreSettings;
                // With no settings loaded, the user is reported as not registered.
                if (ds != null)
                {
                    Logger.Log("DataStore : UserRegistered : Get : Completed : UserRegistered = " + ds.UserInfoRegistered.ToString());
                    return ds.UserInfoRegistered;
                }
                Logger.Log("DataStore : UserRegistered : Get : datastore setting null : false");
                return false;
            }
            set
            {
                Logger.Log("DataStore : UserRegistered : Set : Beginning");
                TaldanexWebService.DataStore ds = m_storage.DataStoreSettings;
                // The flag takes effect and is saved at once, before the setter returns.
                ds.UserInfoRegistered = value;
                m_storage.DataStoreSettings = ds;
                WriteDataToIsolatedStorage();
                Logger.Log("DataStore : UserRegistered : Set : Completed");
            }
        }

        /// <summary>
        /// Inspects the new License key and generated ClientInfo value to ensure
        /// validity before the license is uploaded to the data store.
        /// </summary>
        internal bool VerifyOfflineKey(string registrationKey, string licenseLevel, string uniqueMachineID)
        {
            // Checks only the offline DSA signature. Unlike VerifyLicense, there is no trial
            // shortcut and no comparison with the stored LicenseLevel, so a new key can be checked
            // before it is stored.
            bool result = false;
            try
            {
                byte[] sig = Convert.FromBase64String(registrationKey);
                // A DSA signature over SHA-1 is two 20-byte values, 40 bytes in all. A key that
                // decodes to any other length returns false without an exception.
                if (sig.Length == 40)
                {
                    DSACryptoServiceProvider verifier = new DSACryptoServiceProvider();
                    verifier.FromXmlString(TALDANEXResource.OfflineActivationPublicKey);
                    // The signature is checked against the raw 20-byte ClientInfo hash, decoded
                    // from Base64 and tagged with the SHA-1 OID. Invalid Base64 or a key that
                    // fails to load is caught below, logged, and gives false.
                    result = verifier.VerifyHash(Convert.FromBase64String(ClientInfo(licenseLevel, TALDANEXInitializer.TALDANEXSettings.ProductGuid, uniqueMachineID)), CryptoConfig.MapNameToOID("SHA1"), sig);
                    verifier.Clear();
                }
            }
            catch (Exception ex)
            {
                Logger.Log("DataStore : VerifyOfflineKey : Exception : " + ex.ToString());
            }
            return result;
        }

        /// <summary>
        /// Tries three forms of key in turn: a trial level's name, a 40-byte DSA offline signature,
        /// or an RSA signature from the server. Only the last two must also match the stored
        /// LicenseLevel.
        /// </summary>
        private bool VerifyLicense(string registrationKey, string licenseLevel, string uniqueMachineID)
        {
            bool result;
            //1. Check for Trial
            foreach (LicenseLevelsPrice level in m_storage.LicenseLevelPrices)
            {
                // A registration key equal to the name of any trial level verifies at once,
                // whatever licenseLevel was asked for, and skips the stored-level check at the
                // end.
                if (level.IsTrialLicensekey)
                {
                    if (level.LicenseLevel == registrationKey)
                    {
                        return true;
                    }
                }
            }
            
            //2. Check for offline key key
            result = false;
            try
            {
                byte[] sig = Convert.FromBase64String(registrationKey);
                // The decoded length picks the scheme: exactly 40 bytes goes to the DSA offline
                // check, and any other length goes to RSA with the server key.
                if (sig.Length == 40)
                {
                    DSACryptoServiceProvider verifier = new DSACryptoServiceProvider();
                    verifier.FromXmlString(TALDANEXResource.OfflineActivationPublicKey);
                    result = verifier.VerifyHash(Convert.FromBase64String(ClientInfo(licenseLevel, TALDANEXInitializer.TALDANEXSettings.ProductGuid, uniqueMachineID)), CryptoConfig.MapNameToOID("SHA1"), sig);
                    verifier.Clear();
                }

                //3. Check for online key
                else
                {
                    // The key is wrapped in the RSA XML envelope only when it neither starts with
                    // the prefix nor ends with the suffix. The wrapped form is stored back into
                    // m_storage, so it is saved with the next write and is not wrapped again.
                    if (!m_storage.ServerPublicKey.StartsWith("<RSAKeyValue><Modulus>") && !m_storage.ServerPublicKey.EndsWith("</Exponent></RSAKeyValue>"))
                    {
                        m_storage.ServerPublicKey = "<RSAKeyValue><Modulus>" + m_storage.ServerPublicKey;
                        m_storage.ServerPublicKey += "</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
                    }
                    //RSA
                    RSACryptoServiceProvider RSAverifier = new RSACryptoServiceProvider();
                    RSAverifier.FromXmlString(m_storage.ServerPublicKey);
                    // The same ClientInfo hash as the DSA path, checked against the server's RSA
                    // signature. Failures to load the key or to verify are caught below and leave
                    // result false.
                    result = RSAverifier.VerifyHash(Convert.FromBase64String(ClientInfo(licenseLevel, TALDANEXInitializer.TALDANEXSettings.ProductGuid, uniqueMachineID)), CryptoConfig.MapNameToOID("SHA1"), sig);
                    RSAverifier.Clear();
                }
            }
            catch (Exception ex)
            {
                Logger.Log("DataStore : VerifyLicense : Exception : " + ex.ToString());
            }
            // A valid signature counts only if the level asked for equals the stored LicenseLevel.
            // This is why SetRegistrationKey stores the level before calling.
            if (result)
            {
                if (licenseLevel == m_storage.DataStoreSettings.LicenseLevel)
                {
                    return true;
                }
                else { return false; }
            }
            else
            {
                return false;
            }
        }


        #endregion


        #region Methods

        #region Public / internal methods
        /// <summary>
        /// Loads m_storage by one of three paths: file missing, file read successfully (refreshed
        /// from the server if asked), or file unreadable. Each path that contacts the server ends
        /// by writing the file. A write failure becomes a DataStoreWriteException, and on the
        /// missing-file and fallback paths it leaves the method.
        /// </summary>
        protected void ReadDataFromIsolatedStorage(bool fGetFromServer)
        {
            //Check if file exists on client's computer.
            //If not exists get Dafault storage from server
            //else read data from harddisk
            if (!System.IO.File.Exists(_GetDataStorePath()))
            {
                Logger.Log("DataStore : ReadDataFromIsolatedStorage : No DataStore- Contacting Server");
                DataStoreInfo dataStoreInfo = new DataStoreInfo(TALDANEXInitializer.TALDANEXSettings.DevToken,
                         TALDANEXInitializer.TALDANEXSettings.ProductName,
                         CreateUniqueMachineID(),
                         System.DateTime.Now.ToUniversalTime(),
                         formRef);
                // Leaves m_storage holding either the server's record or the locally built default
                // before it is written.
                ContactServerForDefaultStorage(dataStoreInfo);
                WriteDataToIsolatedStorage();
            }
            else
            {
                try
                {
                    // Throws DataStoreReadException if the file cannot be opened, decrypted or
                    // deserialized; that lands in the catch below.
                    read();
                    //see if the refresh datastore is true. if so, fetch the datastore again.
                    if (m_storage.DataStoreSettings.RefreshDataStore || fGetFromServer)
                    {
                        DataStoreInfo dataStoreInfo = new DataStoreInfo(TALDANEXInitializer.TALDANEXSettings.DevToken,
                                                         TALDANEXInitializer.TALDANEXSettings.ProductName,
                                                         CreateUniqueMachineID(),
                                                         System.DateTime.Now.ToUniversalTime(),
                                                         formRef);
                        ContactServerToRefreshStorage(dataStoreInfo);
                        WriteDataToIsolatedStorage();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Log("DataStore : ReadDataFromIsolatedStorage : Error reading store : " + ex.Message );
                    DataStoreInfo dataStoreInfo = new DataStoreInfo(TALDANEXInitializer.TALDANEXSettings.DevToken,
                                                         TALDANEXInitializer.TALDANEXSettings.ProductName,
                                                         CreateUniqueMachineID(),
                                                         System.DateTime.Now.ToUniversalTime(),
                                                         formRef);
                    ContactServerForDefaultStorage(dataStoreInfo);
                    WriteDataToIsolatedStorage();
                }

            }
        }

        private void ContactServerForDefaultStorage(DataStoreInfo dataStoreInfo)
        {
            try
            {
                Serverprocessing sProcessor = new Serverprocessing(dataStoreInfo);              
                // The server's record replaces m_storage entirely, including trial dates and keys.
                m_storage = sProcessor.ContactServerForDefaultStorage(dataStoreInfo);
                Logger.Log("DataStore : ReadDataFromIsolatedStorage : Data Store Successfully Retrieved from server");
            }
            catch(Exception ex)
            {
                this.m_fRequestForDataStoreFailed = true;
                Logger.Log("DataStore : ReadDataFromIsolatedStorage : Error retrieving Data Store from server : " + ex.Message);
            }
            // DataStoreSettings is still null when the server call threw before assigning, or
            // returned a record without settings. In either case a complete default record is
            // built from the initializer settings.
            if (m_storage.DataStoreSettings == null)
            {
                ClientAppConfig clientAppConfig = new ClientAppConfig();

                //and finally, initialize the default vaules.
                clientAppConfig.AbortTimerLength = TALDANEXInitializer.TALDANEXSettings.AbortTimerLength;
                // Unlike the other limits, the activation poll count is fixed at 1 rather than
                // taken from settings.
                clientAppConfig.ActivateNowMaxNumPoll = 1;
                clientAppConfig.BuyNowMaxNumPoll = TALDANEXInitializer.TALDANEXSettings.MaxPollNum;

                TaldanexWebService.DataStore defaultDataStoreSettings = new TaldanexWebService.DataStore();
                defaultDataStoreSettings.DateTime = System.DateTime.Now.ToUniversalTime();

                // The default record always has exactly two levels, with IDs 1 and 2, filled from
                // the numbered initializer settings.
                LicenseLevelsPrice defaultLevel1 = new LicenseLevelsPrice();
                defaultLevel1.IsTrialLicensekey = TALDANEXInitializer.TALDANEXSettings.LicenseLevelIsTrialKey_1;
                defaultLevel1.LicenseLevel = TALDANEXInitializer.TALDANEXSettings.LicenseLevel_1;
                defaultLevel1.LicenseLevelPrice = TALDANEXInitializer.TALDANEXSettings.LicenseLevelPrice_1;
                defaultLevel1.LicenseLevelID = 1;
                defaultLevel1.Description = TALDANEXInitializer.TALDANEXSettings.LicenseLevelDescription_1;

                LicenseLevelsPrice defaultLevel2 = new LicenseLevelsPrice();
                defaultLevel2.IsTrialLicensekey = TALDANEXInitializer.TALDANEXSettings.LicenseLevelIsTrialKey_2;
                defaultLevel2.LicenseLevel = TALDANEXInitializer.TALDANEXSettings.LicenseLevel_2;
                defaultLevel2.LicenseLevelPrice = TALDANEXInitializer.TALDANEXSettings.LicenseLevelPrice_2;
                defaultLevel2.LicenseLevelID = 2;
                defaultLevel2.Description = TALDANEXInitializer.TALDANEXSettings.LicenseLevelDescription_2;

                clientAppConfig.LicenseLevelPrices = new LicenseLevelsPrice[] { defaultLevel1, defaultLevel2 };
                // Level 1 is the default current level, used when neither level is flagged as
                // trial.
                defaultDataStoreSettings.LicenseLevel = defaultLevel1.LicenseLevel;

                // The last trial level wins, and its name becomes both LicenseLevel and
                // RegistrationKey. The trial shortcut in VerifyLicense then lets GetLicenseLevel
                // match. For example, if only level 2 is trial, both fields take level 2's name.
                // If neither is trial, RegistrationKey stays unset.
                foreach (LicenseLevelsPrice level in clientAppConfig.LicenseLevelPrices)
                {
                    if (level.IsTrialLicensekey)
                    {
                        defaultDataStoreSettings.LicenseLevel = level.LicenseLevel;
                        defaultDataStoreSettings.RegistrationKey = level.LicenseLevel;
                    }
                }

                defaultDataStoreSettings.NumberOfTrialDaysElapsed = 0;
                // The trial clock starts now. DaysElapsedSinceInstall measures from this value,
                // and DateTime above is its rollback guard.
                defaultDataStoreSettings.StartDate = System.DateTime.Now.ToUniversalTime();

                defaultDataStoreSettings.UniqueMachineID = this.UniqueMachineID;
                defaultDataStoreSettings.UserInfoRegistered = false;
                // Marks the record as provisional, so the next load asks the server again and
                // GetProductState uses its NoDataStore branch.
                defaultDataStoreSettings.RefreshDataStore = true;
                clientAppConfig.DataStoreSettings = defaultDataStoreSettings;

                clientAppConfig.DevToken = TALDANEXInitializer.TALDANEXSettings.DevToken;

                PaymentSettings defaultPaymentSettings = new PaymentSettings();
                defaultPaymentSettings.PaymentURL = TALDANEXInitializer.TALDANEXSettings.PaymentURL;

                clientAppConfig.PaymentSettings = defaultPaymentSettings;
                clientAppConfig.PollingTimerLength = TALDANEXInitializer.TALDANEXSettings.DefaultPollingInterval;
                clientAppConfig.ProductName = TALDANEXInitializer.TALDANEXSettings.ProductName;
                // An empty server key; in VerifyLicense it gets wrapped in the XML envelope, and
                // any load or verify failure there gives false.
                clientAppConfig.ServerPublicKey = "";
                clientAppConfig.TrialLengthDays = TALDANEXInitializer.TALDANEXSettings.TrialLength;
                clientAppConfig.VersionDaysToDelayReminder = TALDANEXInitializer.TALDANEXSettings.ProductVersionDaysToDelayReminder;
                m_storage = clientAppConfig;
                // Set even when the server call did not throw but returned no settings, so
                // GetProductState can tell that the server did not supply a record.
                m_fRequestForDataStoreFailed = true;
                Logger.Log("DataStore : ReadDataFromIsolatedStorage : Initializing default datastore");
            }
        }

        /// <summary>
        /// Uses the same server call as the first fetch, but with no local fallback. On failure
        /// m_storage keeps the record already read from the file, and the failure flag is set.
        /// </summary>
        private void ContactServerToRefreshStorage(DataStoreInfo dataStoreInfo)
        {
            Logger.Log("DataStore : ContactServerToRefreshStorage : Beginning");
            try
            {
                Serverprocessing sProcessor = new Serverprocessing(dataStoreInfo);               
                m_storage = sProcessor.ContactServerForDefaultStorage(dataStoreInfo);
                Logger.Log("DataStore : ReadDataFromIsolatedStorage : Data Store Successfully Retrieved from server");
            }
            catch (Exception ex)
            {
                this.m_fRequestForDataStoreFailed = true;
                Logger.Log("DataStore : ReadDataFromIsolatedStorage : Error retrieving Data Store from server : " + ex.Message);
            }
            Logger.Log("DataStore : ContactServerToRefreshStorage : Completed");
        }

        /// <summary>
        /// Decrypts and deserializes the file into m_storage. Every failure comes out as
        /// DataStoreReadException, which ReadDataFromIsolatedStorage handles by replacing the
        /// record.
        /// </summary>
        private void read()
        {
            // Create a DataProtector
            DataProtector dp = new DataProtector(
              DataProtector.Store.USE_MACHINE_STORE);

            // The open below either assigns fs or throws, so the later reads and the finally block
            // always have a stream.
            FileStream fs;
            try
            {
              
                fs = new FileStream(_GetDataStorePath(),FileMode.Open,FileAccess.Read);
                
               
            }
            catch
            {
              
                // Failure to open the file, including a missing folder or a denied access, is
                // reported as a read exception so the caller's fallback path runs.
                throw (new DataStoreReadException(
                  "The inner exception was thrown while opening the islated storage file stream."));
            }

            try
            {
                // The buffer is sized to the file length, and the stream position indexes it, one
                // byte per ReadByte call, until the whole file is read.
                byte[] filebuffer = new byte[fs.Length];
                while (fs.Position < fs.Length)
                {
                    filebuffer[fs.Position] = Convert.ToByte(fs.ReadByte());
                }

                // Decrypt the file contents.
                filebuffer = dp.Decrypt(filebuffer, null);
                MemoryStream ms = new MemoryStream(filebuffer);               
                XmlSerializer xmlReaderSerializer = new XmlSerializer(typeof(ClientAppConfig));                
                XmlTextReader reader = new XmlTextReader(ms);
                // DTD processing is prohibited, so the stored XML cannot carry a document type
                // definition into the deserializer.
                reader.DtdProcessing = DtdProcessing.Prohibit;
                m_storage = (ClientAppConfig)xmlReaderSerializer.Deserialize(reader);
            }
            catch
            {
              
                // Decryption or deserialization failures are reported as read exceptions, so a
                // damaged or foreign file leads to a rebuilt record.
                throw (new DataStoreReadException(
                  "The inner exception was thrown while reading data from the isolated storage datastore."));
            }
            finally
            {
                // The stream is closed whether deserialization succeeds or fails.
                fs.Close();
            }

        }// END void read();


        /// <summary>
        /// Serializes m_storage to XML in memory, encrypts it in machine-store mode and replaces
        /// the file. Any failure becomes DataStoreWriteException.
        /// </summary>
        protected void WriteDataToIsolatedStorage()
        {           

            // Create a DataProtector
            try
            {
                MemoryStream writeStream = new MemoryStream();               
                XmlSerializer xmlWriterSerializer = new XmlSerializer(typeof(ClientAppConfig));
                xmlWriterSerializer.Serialize(writeStream, m_storage);                
               
                DataProtector dp = new DataProtector(DataProtector.Store.USE_MACHINE_STORE);
                byte[] bData = new byte[writeStream.Length];
                bData = writeStream.GetBuffer();
                bData = dp.Encrypt(bData, null);
                              
                // FileMode.Create truncates an existing file or creates a new one, so the file
                // always holds only the latest record.
                FileStream fs = new FileStream(_GetDataStorePath(), FileMode.Create, FileAccess.Write);
                fs.Write(bData, 0, bData.Length);                
                fs.Close();
            }
            catch (Exception e)
            {
             
                // Only the original message is kept, folded into the new exception's text.
                throw new DataStoreWriteException("The inner exception was thrown while writing data to isolated storage: " + e.Message);
            }
        }
        #endregion

        #region Private Methods



        /// <summary>
        /// Static method used to return the path for the shared data settings
        /// located beside the assembly.
        /// </summary>
        public static string GetSharedDataFolderOld()
        {
            // Builds the folder from the assembly's CodeBase URI: everything after the last '/' is
            // cut off, "SharedData/" is appended, and Uri.LocalPath turns the result into a local
            // path ending in a separator.
            string result = null;
            try
            {
                Assembly assembly = Assembly.GetAssembly(typeof(DataStore));
                string assemblyPath = assembly.CodeBase;
                string dataStoreSubFolderPath = assemblyPath.Remove(assemblyPath.LastIndexOf('/')) + "/SharedData/";
                System.Uri testURI = new Uri(dataStoreSubFolderPath);
                dataStoreSubFolderPath = testURI.LocalPath;


                // Permissions are set only when the folder is created here. The rule gives the
                // world SID full control, inheritable by subfolders and files; InheritOnly makes
                // it apply to the contents rather than to the folder itself.
                if (!Directory.Exists(dataStoreSubFolderPath))
                {
                    Directory.CreateDirectory(dataStoreSubFolderPath);
                    System.Security.AccessControl.DirectorySecurity security = Directory.GetAccessControl(dataStoreSubFolderPath);
                    System.Security.Principal.SecurityIdentifier identity
                        = new System.Security.Principal.SecurityIdentifier
                        (System.Security.Principal.WellKnownSidType.WorldSid, null);

                    System.Security.AccessControl.FileSystemAccessRule rule
                        = new System.Security.AccessControl.FileSystemAccessRule(identity,
                        System.Security.AccessControl.FileSystemRights.FullControl,
                        System.Security.AccessControl.InheritanceFlags.ContainerInherit 
                        | System.Security.AccessControl.InheritanceFlags.ObjectInherit
                        , System.Security.AccessControl.PropagationFlags.InheritOnly,
                        System.Security.AccessControl.AccessControlType.Allow);

                    security.AddAccessRule(rule);
                    Directory.SetAccessControl(dataStoreSubFolderPath, security);
                }

                result = dataStoreSubFolderPath;
            }
            catch (Exception ex)
            {
                // Errors are logged and null is returned. _GetDataStorePath then joins null with
                // the file name, which gives the bare file name, resolved against the current
                // directory.
                Logger.Log("RequestGenerator : _GetTeamLookDataStorePath : Exception: " + ex.ToString());
            }
            return result;
        }

        /// <summary>
        /// Prefers the install folder recorded in the local machine registry. The value is joined
        /// to "SharedData" with no separator in between, so a stored value ending in a backslash is
        /// needed: a folder ending "\App\" becomes "\App\SharedData\". When the registry value is
        /// absent, the folder beside the assembly is used.
        /// </summary>
        public static string GetSharedDataFolder()
        {
            string result = null;
            try
            {
                string mydir = FenveTix.PDRegHelper.ReadRegString(FenveTix.PDRegHelper.RegistryHive.LocalMachine,
                         TALDANEXInitializer.TALDANEXSettings.InstallRegistryPath, TALDANEXInitializer.TALDANEXSettings.InstallRegistryKey);
                if (mydir != null)
                {
                    string dataStoreSubFolderPath = mydir + "SharedData" + "\\";
                    // A new folder gets the same inheritable full-control rule for the world SID
                    // as in GetSharedDataFolderOld.
                    if (!Directory.Exists(dataStoreSubFolderPath))
                    {
                        Directory.CreateDirectory(dataStoreSubFolderPath);
                        System.Security.AccessControl.DirectorySecurity security = Directory.GetAccessControl(dataStoreSubFolderPath);
                        System.Security.Principal.SecurityIdentifier identity
                            = new System.Security.Principal.SecurityIdentifier
                            (System.Security.Principal.WellKnownSidType.WorldSid, null);

                        System.Security.AccessControl.FileSystemAccessRule rule = new System.Security.AccessControl.FileSystemAccessRule(
                              identity, System.Security.AccessControl.FileSystemRights.FullControl,
                                System.Security.AccessControl.InheritanceFlags.ContainerInherit | 
                                System.Security.AccessControl.InheritanceFlags.ObjectInherit,
                                System.Security.AccessControl.PropagationFlags.InheritOnly,
                                System.Security.AccessControl.AccessControlType.Allow);

                        security.AddAccessRule(rule);
                        Directory.SetAccessControl(dataStoreSubFolderPath, security);
                    }
                  
                    result = dataStoreSubFolderPath;
                }
                else
                {
                    result = GetSharedDataFolderOld();  
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and null is returned, which leaves the data store path as the
                // bare file name.
                Logger.Log("RequestGenerator : _GetTeamLookDataStorePath : Exception: " + ex.ToString());
            }
            return result;
        }

        /// <summary>
        /// Both folder methods return a path ending in a separator, so the file name is appended
        /// directly, for example "...\SharedData\DataStore.dat".
        /// </summary>
        private static string _GetDataStorePath()
        {
            string result = null;
            result = GetSharedDataFolder() + DATA_STORE_NAME;
            return result;
        }

        /// <summary>
        /// Creates a unique machine ID.
        /// </summary>
        internal static string CreateUniqueMachineID()
        {
            // Joins three parts with underscores: the first non-null ProcessorId, the OS install
            // time as 14 UTC digits, and an MD5 hex digest of the Windows ProductId. Changing any
            // part changes the ID and makes every key bound to it through ClientInfo fail.
            string result = "";
            try
            {
                string processorId = "";
                foreach (System.Management.ManagementObject mgmtObj
                           in new System.Management.ManagementObjectSearcher(
                               ("SELECT ProcessorId FROM Win32_Processor"))
                               .Get())
                {
                    System.Management.PropertyData propObj
                        = mgmtObj.Properties["ProcessorId"];
                    // The first processor that reports an ID is used. If none does, this part
                    // stays empty and the ID starts with "_".
                    if (propObj.Value != null)
                    {
                        processorId = propObj.Value.ToString();
                        break;
                    }
                }



                string installDate = "";
                string createDateTime = "";
                foreach (System.Management.ManagementObject mgmtObj
                           in new System.Management.ManagementObjectSearcher(
                               ("SELECT InstallDate FROM Win32_OperatingSystem"))
                               .Get())
                {
                    System.Management.PropertyData propObj
                        = mgmtObj.Properties["InstallDate"];
                    if (propObj.Value != null)
                    {
                        // Reads the WMI datetime text; the 14 digits of local date and time come
                        // first, followed by a sign at index 21 and minutes of UTC offset from
                        // index 22.
                        installDate = propObj.Value as string;
                        //Example: 20061115082511.000000+330
                        // YearMonthDayHoursMinutesSeconds.MillisecondsTTTT
                        int year = Convert.ToInt32(installDate.Substring(0, 4));
                        int month = Convert.ToInt32(installDate.Substring(4, 2));
                        int day = Convert.ToInt32(installDate.Substring(6, 2));
                        int hour = Convert.ToInt32(installDate.Substring(8, 2));
                        int minute = Convert.ToInt32(installDate.Substring(10, 2));
                        int second = Convert.ToInt32(installDate.Substring(12, 2));
                        char diffChar = Convert.ToChar(installDate.Substring(21, 1));
                        int diffTime = Convert.ToInt32(installDate.Substring(22));

                        DateTime installDateTime = DateTime.MinValue;

                        // Converts to UTC. With "+330", 330 minutes (5 h 30 m) are subtracted, so
                        // 08:25:11 becomes 02:55:11; with "-300", 300 minutes are added. Any other
                        // character leaves DateTime.MinValue in place.
                        if (diffChar == '-')
                        {
                            installDateTime = new DateTime(year, month, day,
                                hour, minute, second) + new TimeSpan(0, diffTime, 0);
                        }
                        else if (diffChar == '+')
                        {
                            installDateTime = new DateTime(year, month, day,
                                hour, minute, second) - new TimeSpan(0, diffTime, 0);
                        }

                        // This loop has no break, so if several rows have a value, the last one
                        // wins.
                        createDateTime = installDateTime.ToString("yyyyMMddHHmmss");
                    }
                }


                string productId = _GetWindowsProductID();

                string hashID = "";
                UTF8Encoding utf8 = new UTF8Encoding();
                // A null ProductId makes GetBytes throw, and that is wrapped below as a machine ID
                // exception.
                byte[] data = utf8.GetBytes(productId);

                MD5 md5 = new MD5CryptoServiceProvider();

                byte[] result2 = md5.ComputeHash(data);

                string str2 = utf8.GetString(result2);

                string ret = "";
                // Each of the 16 digest bytes becomes two lowercase hex digits, padded so that
                // 0x0a gives "0a", for 32 characters in all.
                for (int i = 0; i < result2.Length; i++)
                {
                    ret += Convert.ToString(result2[i], 16).PadLeft(2, '0');
                }
                hashID = ret;

                result = processorId + "_" + createDateTime + "_" + hashID;

            }
            catch (Exception ex)
            {
                // Any failure in the WMI queries, date parsing or hashing surfaces as this one
                // exception type, with the original kept as the inner exception.
                throw new DataStoreUniqueMachineIDException("Error while calculating the unique machine ID.", ex);
            }

            return result;
        }

        private static string _GetWindowsProductID()
        {
            string result;
            // The ProductId value under the Windows NT CurrentVersion key in the local machine
            // hive supplies the hashed third part of the machine ID.
            string path = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";
            string registryValue = "ProductId";

            result = FenveTix.PDRegHelper.ReadRegString(FenveTix.PDRegHelper.RegistryHive.LocalMachine, path, registryValue);

            return result;
        }

        #endregion

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Call this public method to dispose the object.
        /// This class extends IDisposable interface.
        /// </summary>
        public void Dispose()
        {
            // Runs the cleanup, then tells the garbage collector not to run the finalizer, since
            // the cleanup has already happened.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Empty here; a derived class can override it to release its own resources, with disposing
        /// true from Dispose and false from the finalizer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Calls the Dispose(bool) method with a false value.
        /// </summary>
        ~DataStore()
        {
            // Passes false because during finalization other managed objects may already have been
            // collected.
            Dispose(false);
        }

        #endregion
    }
}
