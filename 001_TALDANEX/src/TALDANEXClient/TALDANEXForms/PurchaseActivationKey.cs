/*
 * Runs the wizard step that buys and activates a license. Pressing Next disables the wizard
 * buttons, creates a BuyNowHelper, subscribes to its completion and failure events and starts the
 * payment and processing threads, while a UI timer animates the progress bar. The helper's events
 * arrive off the UI thread and are marshalled back through the form's Invoke, then hide the
 * progress and move the wizard to the activated or failed page. Cancel, or closing the form while
 * a purchase runs, unsubscribes from the helper, cancels it and returns the page to idle.
 */
using System;
using System.Windows.Forms;
using TALDANEX.TALDANEXClient.UIHelper;
using TALDANEX.TALDANEXClient.ClientStorage;
using System.Threading;

namespace TALDANEX.TALDANEXClient.TALDANEXForms
{
    public partial class PurchaseActivationKey : BaseWizardControl
    {
        BuyNowHelper m_buynowhelper;
        DataStore m_dataStore;

        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread, so progressTimer_Tick may change
        /// progressBar1 without Invoke.
        /// </summary>
        System.Windows.Forms.Timer progressTimer;

        /// <summary>
        /// Set after the threads start and cleared only by _CancelProgress, so OnFormClosing
        /// cancels a purchase that is still running.
        /// </summary>
        bool m_fProgressStarted = false;

        public PurchaseActivationKey(DataStore dataStore)
        {
            InitializeComponent();
            // Runs after InitializeComponent so the settings text replaces the main label's text
            // from the resources.
            ChangeComponent();
            m_dataStore = dataStore;
            progressTimer = new System.Windows.Forms.Timer();
            progressTimer.Interval = 75;
            progressTimer.Tick += new EventHandler(progressTimer_Tick);
        }
        
        private void ChangeComponent()
        {
            lblMainText.Text = TALDANEXInitializer.TALDANEXSettings.PurchaseControls_PurchaseActivationKey_Text;
        }
        void progressTimer_Tick(object sender, EventArgs e)
        {
            // With Maximum 150 and Step 5 the bar fills after 30 ticks, about 2.25 s at 75 ms; it
            // then restarts from 0, so the bar keeps cycling for as long as processing lasts.
            if (progressBar1.Maximum == progressBar1.Value)
            {
                progressBar1.Value = 0;
            }
            progressBar1.PerformStep();
        }

        internal override void OnBackButtonClick()
        {
            IWizardForm parentForm = (IWizardForm)ParentForm;
            parentForm.ShowControl(PurchaseControlsTypes.SelectActivationType);
        }

        void StartPurchasing()
        {
            btnCancel.Visible = true;

            progressTimer.Start();
            progressBar1.Value = 0;
            progressBar1.Visible = true;

            lblNote.Visible = true;

            // Level and price are set on the helper before either thread starts, so Handlepayment
            // reads them already filled in.
            TALDANEX.TaldanexWebService.LicenseLevelsPrice licensePrice = TALDANEXUtils.GetStandardLicense();
            
            m_buynowhelper.RequestedLicenseLevel = licensePrice.LicenseLevel;
            m_buynowhelper.RequestedLicenseLevelPrice = licensePrice.LicenseLevelPrice.ToString();

            // Payment and processing run on two separate threads. The processing thread waits for
            // the payment thread, which makes the invoice that it polls with and may itself wait on
            // the server, so the wizard's window stays free.
            ThreadStart paymentThreadStart = new ThreadStart(m_buynowhelper.Handlepayment);
            Thread paymentThread = new Thread(paymentThreadStart);

            paymentThread.Start();

            ThreadStart processingThreadStart = new ThreadStart(m_buynowhelper.Handleprocessing);
            Thread processingThread = new Thread(delegate () { paymentThread.Join(); processingThreadStart(); });

            processingThread.Start();
        }
        /// <summary>
        /// Puts the page back to idle each time it is shown: both wizard buttons enabled and the
        /// purchase controls hidden until Next is pressed.
        /// </summary>
        internal override void OnShowControl()
        {
            IWizardForm parentForm = (IWizardForm)ParentForm;
            parentForm.BackButtonEnabled = true;
            parentForm.NextButtonEnabled = true;
            btnCancel.Visible = false;
            progressBar1.Visible = false;
            lblNote.Visible = false;
        }

        internal override void OnNextButtonClick()
        {
            IWizardForm parentForm = (IWizardForm)ParentForm;
            parentForm.BackButtonEnabled = false;
            parentForm.NextButtonEnabled = false;
            // A new helper is made on every Next press, and its handlers are attached before
            // StartPurchasing, so an event raised early by the threads is still received.
            m_buynowhelper = new BuyNowHelper(ParentForm);
            m_buynowhelper.ProcessingComplete += new EventHandler<ProcessingCompletedEvent>(ProccessingComplete);
            m_buynowhelper.ProcessingFailed += new EventHandler<ProcessingFailedEvent>(ProccessingFailed);
            StartPurchasing();
            m_fProgressStarted = true;
        }
        void _CancelProgress()
        {
            // A new delegate over the same method and target compares equal, so this removes the
            // handler added in OnNextButtonClick. Removing it before Cancelprocessing means a late
            // result no longer changes the wizard page after a cancel.
            m_buynowhelper.ProcessingComplete -= new EventHandler<ProcessingCompletedEvent>(ProccessingComplete);
            m_buynowhelper.ProcessingFailed -= new EventHandler<ProcessingFailedEvent>(ProccessingFailed);
            // Needs m_buynowhelper, which exists only after Next; Cancel stays hidden until
            // StartPurchasing shows it.
            m_buynowhelper.Cancelprocessing();
            progressBar1.Visible = false;
            lblNote.Visible = false;
            progressTimer.Stop();

            m_fProgressStarted = false;
        }
        internal override void OnFormClosing()
        {
            if (m_fProgressStarted)
            {
                _CancelProgress();
            }
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // An exception from cancelling is logged and shown in a dialog instead of escaping the
            // click handler.
            try
            {
                _CancelProgress();

                IWizardForm parentForm = (IWizardForm)ParentForm;
                parentForm.NextButtonEnabled = true;
                parentForm.BackButtonEnabled = true;   
                progressBar1.Visible = false;
                lblNote.Visible = false;
                btnCancel.Visible = false;
            }
            catch (Exception exc)
            {
                Logger.Log("PurchaseActivationKey : btnCancel_Click : Exception: " + exc.ToString());
                TaldanexExceptionForm exceptionForm = new TaldanexExceptionForm(exc, "");
                exceptionForm.ShowDialog();
            }
        }
        /// <summary>
        /// Runs on the UI thread through Invoke in ProccessingFailed; passes the failure message on
        /// to the failed page.
        /// </summary>
        void SetFormBuyNowCommerceProcessingFailed(FailureInfo failureInfo)
        {
            progressBar1.Visible = false;
            lblNote.Visible = false;
            progressTimer.Stop();

            IWizardForm parentForm = (IWizardForm)ParentForm;
            parentForm.ShowControl(PurchaseControlsTypes.PurchaseActivationFailed, failureInfo.Message);            
        }

        void SetFormBuyNowCommerceProcessingComplete(string message)
        {
            progressBar1.Visible = false;
            lblNote.Visible = false;
            progressTimer.Stop();

            IWizardForm parentForm = (IWizardForm)ParentForm;
            parentForm.ShowControl(PurchaseControlsTypes.ProductActivated);
            parentForm.ShowFinishButton();
        }
        private void ProccessingComplete(object sender, ProcessingCompletedEvent e)
        {
            // Invoke blocks the helper's thread until this runs on the form's thread. Without a
            // window handle Invoke cannot be used, so the result is dropped.
            MarshallThisFuncString del = new MarshallThisFuncString(SetFormBuyNowCommerceProcessingComplete);
            string textMessage = "Your product has been successfully activated.  Please click below to register for news and updates.";

            if (e.FormReference.IsHandleCreated)
                e.FormReference.Invoke(del, new object[] { textMessage });
        }
        private void ProccessingFailed(object sender, ProcessingFailedEvent e)
        {
            MarshallThisFuncFailureInfo del = new MarshallThisFuncFailureInfo(SetFormBuyNowCommerceProcessingFailed);

            if (e.FormReference.IsHandleCreated)
                e.FormReference.Invoke(del, new object[] { e.FailureInformation });
        }
    }
}
