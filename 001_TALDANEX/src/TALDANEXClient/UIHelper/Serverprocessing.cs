/*
 * Wraps the web service proxy for a single request. Each constructor stores one kind of info
 * object, and the matching Handle method reads it, calls the service and reports through
 * OnComplete or OnFailed. OnComplete picks the event by the result's runtime type, so integer
 * results and update results reach their own subscribers. Callers attach handlers and then run a
 * Handle method, here on a worker thread; the Asynch variants start that thread themselves.
 * Cancelprocessing may be called from another thread to stop polling and to abort the service
 * call.
 */
using System;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using TALDANEX.TaldanexWebService;
using DataStore = TALDANEX.TALDANEXClient.ClientStorage.DataStore;

namespace TALDANEX.TALDANEXClient.UIHelper
{
    /// <summary>
    /// Carries one request to the web service. Results are raised as events with the request's
    /// form, so handlers can Invoke on it; the Handle methods raise failures, they do not throw.
    /// </summary>
    public class Serverprocessing : IDisposable
    {
        /// <summary>
        /// Each request has its own proxy, which Cancelprocessing aborts and Dispose releases.
        /// </summary>
        private SharewareService m_service = new SharewareService();
        /// <summary>
        /// Starts unsignalled. Once set, it stays set, so every later wait in HandleBuyNow returns
        /// at once.
        /// </summary>
        private ManualResetEvent m_cancelled = new ManualResetEvent(false);
        /// <summary>
        /// The form passed back in every event, so that handlers can marshal onto its thread.
        /// </summary>
        private Form m_form;
        private BuyNowInfo m_buyNowInfo;
        private ExceptionInfo m_exceptionInfo;
        private SubmitLogFileInfo m_logFileInfo;
        private UpgradeVersionInfo m_upgradeVersionInfo;
        private RegisterInfo m_registerInfo;
        private FeedbackInfo m_feedbackInfo;

        public event EventHandler<ProcessingCompletedEvent> Processingcomplete;
        public event EventHandler<ProcessingCompletedEventIntResult> ProcessingcompleteIntResult;
        public event EventHandler<ProcessingCompletedEventUpgradeVersion> ProcessingcompleteUpgradeVersion;
        public event EventHandler<ProcessingFailedEvent> Processingfailed;

        /// <summary>
        /// This constructor keeps only the form, because ContactServerForDefaultStorage takes its
        /// info as a parameter.
        /// </summary>
        public Serverprocessing(DataStoreInfo info) { m_form = info.FormRef; }
        public Serverprocessing(BuyNowInfo info) { m_buyNowInfo = info; m_form = info.FormRef; }
        public Serverprocessing(ExceptionInfo info) { m_exceptionInfo = info; m_form = info.FormRef; }
        public Serverprocessing(SubmitLogFileInfo info) { m_logFileInfo = info; m_form = info.FormRef; }
        public Serverprocessing(UpgradeVersionInfo info) { m_upgradeVersionInfo = info; }
        public Serverprocessing(RegisterInfo info) { m_registerInfo = info; m_form = info.FormRef; }
        public Serverprocessing(FeedbackInfo info) { m_feedbackInfo = info; m_form = info.FormRef; }

        /// <summary>
        /// Asks the server for the product's default data store. Throws when the server cannot be
        /// reached or refuses; the caller then builds local defaults.
        /// </summary>
        public ClientAppConfig ContactServerForDefaultStorage(DataStoreInfo info)
        {
            return m_service.GetDefaultDataStore(info.DevId, info.ProductName, info.UniqueClientId, info.StartDateTime);
        }

        /// <summary>
        /// Polls the server for the invoice's registration key: ActivateNowMaxNumPoll times for a
        /// key the user typed, BuyNowMaxNumPoll times for a purchase, PollingTimerLength ms apart,
        /// until AbortTimerLength ms have passed or Cancelprocessing is called. A key that verifies
        /// is stored in the data store.
        /// </summary>
        public void HandleBuyNow()
        {
            try
            {
                DataStore dataStore = new DataStore(m_form);
                // A typed product key and a purchase have separate poll limits but share one
                // deadline. The limits and the deadline are read from the data store when the call
                // starts.
                int maxPoll = m_buyNowInfo.IsProductKey ? dataStore.ActivateNowMaxNumPoll : dataStore.BuyNowMaxNumPoll;
                DateTime abortTime = DateTime.Now.AddMilliseconds(dataStore.AbortTimerLength);
                string machineID = dataStore.UniqueMachineID;
                // This message is kept only if no poll runs, as when the limit is 0. Otherwise
                // each poll replaces it through the out argument with the server's text.
                string message = "The activation key could not be retrieved.";
                for (int poll = 0; poll < maxPoll; poll++)
                {
                    // The wait comes between polls and ends early on Cancelprocessing.
                    if (m_cancelled.WaitOne(poll > 0 ? (int)dataStore.PollingTimerLength : 0))
                        break;
                    // The deadline is checked after the wait. With PollingTimerLength 5000 and
                    // AbortTimerLength 12000, polls start at about 0, 5 and 10 seconds plus call
                    // time, and the fourth ends here at about 15 seconds.
                    if (DateTime.Now >= abortTime)
                    {
                        message = "The purchase was not completed in time.";
                        break;
                    }
                    Logger.Log("Serverprocessing : HandleBuyNow : Poll " + (poll + 1).ToString());
                    string key = m_service.GetRegistrationKey(dataStore.Devtoken, TALDANEXInitializer.TALDANEXSettings.ProductGuid,
                        m_buyNowInfo.Invoice, m_buyNowInfo.LicenseLevel, machineID, m_buyNowInfo.IsProductKey, out message);
                    if (!string.IsNullOrEmpty(key))
                    {
                        // A false result from SetRegistrationKey is read as a key that does not
                        // fit this machine, and polling stops instead of asking again.
                        if (dataStore.SetRegistrationKey(key, m_buyNowInfo.LicenseLevel))
                        {
                            OnComplete(new ProcessingCompletedEvent("Your product has been activated.", m_form));
                            return;
                        }
                        message = "The activation key does not match this machine.";
                        break;
                    }
                }
                // A cancel that ended the loop takes precedence over the last server message. A
                // zero timeout checks the event without waiting.
                if (m_cancelled.WaitOne(0))
                    message = "The activation was cancelled.";
                // Ending without a key counts as a failure with no alert.
                OnFailed(new FailureInfo(FailureInfo.AlertType.None), message);
            }
            catch (Exception ex)
            {
                OnFailed(ex);
            }
        }

        public void HandleException()
        {
            try
            {
                ExceptionInfo info = m_exceptionInfo;
                string message;
                int exceptionID = m_service.SubmitException(info.DevToken, info.ProductName, info.UniqueMachineID, info.LicenseLevel,
                    info.Message, info.Source, info.StackTrace, info.MethodName, info.Blob, out message);
                OnComplete(new ProcessingCompletedEventIntResult(exceptionID, m_form, message));
            }
            catch (Exception ex)
            {
                OnFailed(ex);
            }
        }

        /// <summary>
        /// Sends the info's log data and returns the log ID the server gave it, or 0 on failure.
        /// </summary>
        public int HandleLogFile()
        {
            try
            {
                string message;
                int logID = m_service.SubmitLogFile(TALDANEXInitializer.TALDANEXSettings.DevToken, TALDANEXInitializer.TALDANEXSettings.ProductGuid,
                    m_logFileInfo.ExceptionID, m_logFileInfo.LogID, m_logFileInfo.LogData, out message);
                OnComplete(new ProcessingCompletedEventIntResult(logID, m_form, message));
                // The ID is also returned so that a caller on its own thread can use it directly.
                // The events fire either way.
                return logID;
            }
            catch (Exception ex)
            {
                OnFailed(ex);
                return 0;
            }
        }

        public void HandleLogFileAsynch()
        {
            // The returned ID is dropped here, so only the events report the result.
            new Thread(delegate () { HandleLogFile(); }).Start();
        }

        public void HandleUpgradeVersionAsynch()
        {
            // The update check runs on its own thread, and its result arrives through
            // ProcessingcompleteUpgradeVersion, raised on that thread.
            new Thread(delegate ()
            {
                try
                {
                    ProductVersion version = m_service.CheckForUpdate(TALDANEXInitializer.TALDANEXSettings.DevToken,
                        TALDANEXInitializer.TALDANEXSettings.ProductGuid, m_upgradeVersionInfo.CurrentVersion);
                    OnComplete(new ProcessingCompletedEventUpgradeVersion(version, m_form));
                }
                catch (Exception ex)
                {
                    OnFailed(ex);
                }
            }).Start();
        }

        /// <summary>
        /// Sends the registration. An accepted registration marks the user as registered.
        /// </summary>
        public void HandleRegister()
        {
            try
            {
                RegisterInfo info = m_registerInfo;
                string message;
                int registrationID = m_service.RegisterUser(info.DevToken, info.ProductName, info.LicenseLevel, info.UniqueMachineID,
                    info.FirstName, info.LastName, info.Email, info.Address, info.City, info.State, info.Zipcode, info.Phone, out message);
                // Only a positive ID marks the user as registered. The completion event is raised
                // for any ID, so a 0 or negative ID still reaches the form with the server's
                // message.
                if (registrationID > 0)
                {
                    new DataStore(m_form).UserRegistered = true;
                }
                OnComplete(new ProcessingCompletedEventIntResult(registrationID, m_form, message));
            }
            catch (Exception ex)
            {
                OnFailed(ex);
            }
        }

        public void HandleFeedback()
        {
            try
            {
                FeedbackInfo info = m_feedbackInfo;
                string message;
                int feedbackID = m_service.SubmitFeedback(info.DevToken, info.ProductName, info.LicenseLevel,
                    info.FirstName, info.LastName, info.Email, info.Description, out message);
                OnComplete(new ProcessingCompletedEventIntResult(feedbackID, m_form, message));
            }
            catch (Exception ex)
            {
                OnFailed(ex);
            }
        }

        /// <summary>
        /// Throws Webserviceconnectionexception when the web service cannot be reached.
        /// </summary>
        public void VerifyWebConnection()
        {
            try
            {
                m_service.VerifyConnection();
            }
            catch (WebException ex)
            {
                throw new Webserviceconnectionexception("The web service cannot be reached.", ex);
            }
        }

        public void Cancelprocessing()
        {
            m_cancelled.Set();
            // The event is set first, so a poll loop that is between calls stops at its next wait
            // whatever Abort does.
            m_service.Abort();
        }

        private void OnComplete(ProcessingCompletedEvent e)
        {
            // The two derived event types are tested before the base case, so a derived result
            // never reaches Processingcomplete. A result with no subscriber for its type is
            // dropped.
            if (e is ProcessingCompletedEventIntResult)
            {
                if (ProcessingcompleteIntResult != null)
                    ProcessingcompleteIntResult(this, (ProcessingCompletedEventIntResult)e);
            }
            else if (e is ProcessingCompletedEventUpgradeVersion)
            {
                if (ProcessingcompleteUpgradeVersion != null)
                    ProcessingcompleteUpgradeVersion(this, (ProcessingCompletedEventUpgradeVersion)e);
            }
            else if (Processingcomplete != null)
            {
                Processingcomplete(this, e);
            }
        }

        /// <summary>
        /// A service that cannot be reached gives a Port alert with the WebException; a refusal or
        /// any other error gives no alert.
        /// </summary>
        private void OnFailed(Exception ex)
        {
            Logger.Log("Serverprocessing : Exception : " + ex.ToString());
            WebException webException = ex as WebException;
            // ProtocolError means the server answered with an HTTP error, so it is handled like
            // any other error. Other web failures, such as timeouts or refused connections, get
            // the Port alert.
            if (webException != null && webException.Status != WebExceptionStatus.ProtocolError)
            {
                FailureInfo failure = new FailureInfo(FailureInfo.AlertType.Port);
                failure.WebServiceException = webException;
                OnFailed(failure, "The web service cannot be reached. " + ex.Message);
            }
            else
            {
                OnFailed(new FailureInfo(FailureInfo.AlertType.None), ex.Message);
            }
        }

        private void OnFailed(FailureInfo failure, string message)
        {
            // The message is written onto the failure before the event is raised, so handlers read
            // it from FailureInfo.Message.
            failure.Message = message;
            if (Processingfailed != null)
                Processingfailed(this, new ProcessingFailedEvent(failure, m_form));
        }

        public void Dispose()
        {
            m_service.Dispose();
        }
    }
}
