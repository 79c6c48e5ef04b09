/*
 * Drives one purchase. Handlepayment creates a fresh invoice GUID and starts the payment step
 * through Commerce, then Handleprocessing starts a Serverprocessing poll for that same invoice;
 * HandleProcessingInvoice instead polls for an invoice string the caller put in Invoice. Results
 * of the poll arrive through Serverprocessing events and are passed on to whatever handler the
 * caller assigned to ProcessingComplete or ProcessingFailed, with this helper as sender.
 * Cancelprocessing can be called while payment is still running, so a lock-guarded flag stops a
 * later Handleprocessing from starting a poll. BuyNowInfo carries the license level, invoice, form
 * and invoice kind into Serverprocessing.
 */
using System;
using System.Windows.Forms;

namespace TALDANEX.TALDANEXClient.UIHelper
{
    public class BuyNowHelper : IDisposable
    {
        /// <summary>
        /// Made by Handlepayment and reused by Handleprocessing, so Handlepayment must run first
        /// for both steps to refer to the same invoice.
        /// </summary>
        private Guid m_guidInvoice;
        private Form form;
        private Serverprocessing serverProcessing;
        private string _requestedLicenseLevelPrice;
        private string _requestedLicenseLevel;
        private string m_strInvoice;
        /// <summary>
        /// Written only under lock(this) in Cancelprocessing and read under the same lock in
        /// Handleprocessing.
        /// </summary>
        private bool m_fCancelled;

        private EventHandler<ProcessingCompletedEvent> _processingComplete;
        /// <summary>
        /// This is a property rather than an event, so assigning a handler replaces any earlier one
        /// instead of adding to it.
        /// </summary>
        public EventHandler<ProcessingCompletedEvent> ProcessingComplete
        {
            get { return _processingComplete; }
            set { _processingComplete = value; }
        }

        private EventHandler<ProcessingFailedEvent> _processingFailed;
        public EventHandler<ProcessingFailedEvent> ProcessingFailed
        {
            get { return _processingFailed; }
            set { _processingFailed = value; }
        }

        private Logger logger = new Logger(Application.StartupPath, "TaldanexClientLog.txt");

        public BuyNowHelper(Form formin)
        {
            Logger.Log("BuyNowHelper : Constructor : Beginning");

            // The helper takes ownership of this form, because Dispose disposes it.
            form = formin;

            Logger.Log("BuyNowHelper : Constructor : Completed");
        }

        public string RequestedLicenseLevelPrice
        {
            get { return _requestedLicenseLevelPrice; }
            set { _requestedLicenseLevelPrice = value; }
        }

        public string RequestedLicenseLevel
        {
            get { return _requestedLicenseLevel; }
            set { _requestedLicenseLevel = value; }
        }

        public string Invoice
        {
            get { return m_strInvoice; }
            set { m_strInvoice = value; }
        }

        public void Handlepayment()
        {
            Logger.Log("BuyNowHelper : Handlepayment : Beginning");

            m_guidInvoice = Guid.NewGuid();

            Commerce paypal = new Commerce(m_guidInvoice.ToString(), form);
            paypal.Handlepayment();

            Logger.Log("BuyNowHelper : Handlepayment : Completed");
        }

        public void Handleprocessing()
        {
            Logger.Log("BuyNowHelper : Handleprocessing : Beginning");

            // false marks the invoice as the GUID generated in Handlepayment, as opposed to the
            // caller-supplied one used in HandleProcessingInvoice.
            BuyNowInfo info = new BuyNowInfo(_requestedLicenseLevel, m_guidInvoice.ToString(), form, false);
            // A cancel that came while the payment step ran stops the poll before it starts.
            lock (this)
            {
                if (m_fCancelled)
                    return;
                serverProcessing = new Serverprocessing(info);
            }
            // Handlers are attached before HandleBuyNow so that completion or failure raised
            // during that call reaches this helper.
            serverProcessing.Processingcomplete += new EventHandler<ProcessingCompletedEvent>(SignalProcessingComplete);
            serverProcessing.Processingfailed += new EventHandler<ProcessingFailedEvent>(SignalProcessingFailed);
            serverProcessing.HandleBuyNow();

            Logger.Log("BuyNowHelper : Handleprocessing : Completed");
        }

        public void HandleProcessingInvoice()
        {
            Logger.Log("BuyNowHelper : HandleProcessingInvoice : Beginning");

            // Invoice must be set first, because a null string throws here. An empty string and a
            // single space both count as no invoice, and in that case the method only logs.
            if (m_strInvoice.Length > 0 && m_strInvoice != " ")
            {
                try
                {
                    // true marks the invoice as one supplied through the Invoice property.
                    BuyNowInfo info = new BuyNowInfo(_requestedLicenseLevel, m_strInvoice, form, true);
                    serverProcessing = new Serverprocessing(info);
                    serverProcessing.Processingcomplete += new EventHandler<ProcessingCompletedEvent>(SignalProcessingComplete);
                    serverProcessing.Processingfailed += new EventHandler<ProcessingFailedEvent>(SignalProcessingFailed);

                    Logger.Log("BuyNowHelper : HandleProcessingInvoice : serverProcessing.HandleProcessing : Beginning");

                    serverProcessing.HandleBuyNow();

                    Logger.Log("BuyNowHelper : HandleProcessingInvoice : serverProcessing.HandleProcessing : Completed");
                }
                catch (Exception ex)
                {
                    Logger.Log("BuyNowHelper : HandleProcessingInvoice : Exception : " + ex.Message);

                    string message = "An Error occurred while contacting the server. ";
                    // Listeners get the generic message through ProcessingFailed, and the caller
                    // still receives the original exception through the rethrow.
                    SignalProcessingFailed(this, new ProcessingFailedEvent(message, form));
                    throw;
                }
            }

            Logger.Log("BuyNowHelper : HandleProcessingInvoice : Completed");
        }

        public void Cancelprocessing()
        {
            Logger.Log("BuyNowHelper : Cancelprocessing : Beginning");

            // Before processing has started, this only keeps Handleprocessing from starting it.
            lock (this)
                m_fCancelled = true;
            // serverProcessing stays null until one of the handle methods creates it; once it
            // exists, the running poll is told to stop.
            if (serverProcessing != null)
            {
                Logger.Log("BuyNowHelper : Cancelprocessing : serverProcessing.Cancelprocessing");
                serverProcessing.Cancelprocessing();
            }

            Logger.Log("BuyNowHelper : Cancelprocessing : Completed");
        }

        private void SignalProcessingComplete(object sender, ProcessingCompletedEvent e)
        {
            if (ProcessingComplete != null)
            {
                // The sender becomes this helper instead of the Serverprocessing object, and the
                // event args pass through unchanged.
                ProcessingComplete(this, e);
            }
        }

        private void SignalProcessingFailed(object sender, ProcessingFailedEvent e)
        {
            if (ProcessingFailed != null)
            {
                ProcessingFailed(this, e);
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            // Skips the finalizer after an explicit Dispose, since cleanup has already run.
            GC.SuppressFinalize(this);
        }

        #endregion

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (serverProcessing != null)
                    serverProcessing.Dispose();
                // Disposes the form given to the constructor, so that form cannot be used after
                // this helper is disposed.
                form.Dispose();
            }
        }

        ~BuyNowHelper()
        {
            // On the finalizer path nothing is released, since the owned objects may already have
            // been finalized.
            Dispose(false);
        }
    }

    /// <summary>
    /// Values are fixed at construction and exposed read-only; IsProductKey is false for the
    /// generated invoice and true for one from HandleProcessingInvoice.
    /// </summary>
    public class BuyNowInfo
    {
        private string _licenseLevel;
        private string _invoice;
        private Form _formReference;
        private bool _isProductkey;

        public BuyNowInfo(string licenseLevel, string invoice, Form form, bool isProductKey)
        {
            _licenseLevel = licenseLevel;
            _invoice = invoice;
            _formReference = form;
            _isProductkey = isProductKey;
        }

        public Form FormRef
        {
            get { return _formReference; }
        }

        public string LicenseLevel
        {
            get { return _licenseLevel; }
        }

        public string Invoice
        {
            get { return _invoice; }
        }

        public bool IsProductKey
        {
            get { return _isProductkey; }
        }
    }
}
