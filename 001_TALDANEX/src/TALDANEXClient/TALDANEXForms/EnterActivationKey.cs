/*
 * Implements a wizard page that takes an activation key (invoice ID), passes it to a BuyNowHelper
 * running on a worker thread, and animates a looping progress bar until the helper reports back.
 * OnShowControl creates the helper and subscribes to its completion and failure events.
 * OnNextButtonClick then locks the page and calls StartPurchasing, which fills in the request and
 * starts the thread. The two event handlers marshal back to the UI thread through Invoke: on
 * success the wizard moves to the activated page, and on failure the input is unlocked and the
 * message is shown on the error provider. OnFormClosing unsubscribes and cancels the helper.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using TALDANEX.TaldanexWebService;
using TALDANEX.TALDANEXClient.UIHelper;

namespace TALDANEX.TALDANEXClient.TALDANEXForms
{
    public class EnterActivationKey : BaseWizardControl
    {
		/// <summary>
		/// Created in OnShowControl, so StartPurchasing and _CancelProgress rely on that method
		/// having run first.
		/// </summary>
		private TALDANEX.TALDANEXClient.UIHelper.BuyNowHelper m_buynowhelper;
        private TALDANEX.TALDANEXClient.ClientStorage.DataStore m_dataStore;
        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread, so its handler can change
        /// progressBar1 directly without Invoke.
        /// </summary>
        private System.Windows.Forms.Timer progressTimer;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label lblActivationKey;
        private TextBox activationKey;
        private ProgressBar progressBar1;
        private ErrorProvider activationErrorProvider;
        private Label lblMainText;

        public EnterActivationKey(TALDANEX.TALDANEXClient.ClientStorage.DataStore dataStore)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            ChangeComponent();
            m_dataStore = dataStore;

            progressTimer = new System.Windows.Forms.Timer();
            // With Step 5 and Maximum 150 the bar needs 30 ticks to fill, so at 75 ms one full
            // sweep takes about 2.25 seconds.
            progressTimer.Interval = 75; // Milliseconds
            progressTimer.Tick += new System.EventHandler(progressTimer_Tick);
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TALDANEX.TALDANEXClient.TALDANEXForms.EnterActivationKey));
            this.lblActivationKey = new System.Windows.Forms.Label();
            this.activationKey = new System.Windows.Forms.TextBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.activationErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.lblMainText = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.activationErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // lblActivationKey
            // 
            this.lblActivationKey.AutoSize = true;
            this.lblActivationKey.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblActivationKey.Location = new System.Drawing.Point(6, 89);
            this.lblActivationKey.Name = "lblActivationKey";
            this.lblActivationKey.Size = new System.Drawing.Size(233, 16);
            this.lblActivationKey.TabIndex = 0;
            this.lblActivationKey.Text = "Enter Activation Key  (Invoice ID)";
            // 
            // activationKey
            // 
            this.activationKey.Location = new System.Drawing.Point(9, 108);
            this.activationKey.Name = "activationKey";
            this.activationKey.Size = new System.Drawing.Size(379, 20);
            this.activationKey.TabIndex = 9;
            this.activationKey.TextChanged += new System.EventHandler(this.activationKey_TextChanged);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(118, 134);
            this.progressBar1.Maximum = 150;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(161, 14);
            this.progressBar1.Step = 5;
            this.progressBar1.TabIndex = 13;
            this.progressBar1.Visible = false;
            // 
            // activationErrorProvider
            // 
            this.activationErrorProvider.BlinkRate = 200;
            this.activationErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
            this.activationErrorProvider.ContainerControl = this;
            // 
            // lblMainText
            // 
            this.lblMainText.Font = new System.Drawing.Font("Tahoma", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMainText.Location = new System.Drawing.Point(6, 18);
            this.lblMainText.Name = "lblMainText";
            this.lblMainText.Size = new System.Drawing.Size(382, 66);
            this.lblMainText.TabIndex = 15;
            this.lblMainText.Text = ((string)(resources.GetObject("lblMainText.Text")));
            // 
            // EnterActivationKey
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblMainText);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.activationKey);
            this.Controls.Add(this.lblActivationKey);
            this.Name = "EnterActivationKey";
            ((System.ComponentModel.ISupportInitialize)(this.activationErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private void ChangeComponent()
        {
            //Startup setup information
            //The text of the control can be set here. 
            lblMainText.Text = TALDANEXInitializer.TALDANEXSettings.PurchaseControls_EnterActivationKey_Text;
        }

        private void progressTimer_Tick(object sender, System.EventArgs e)
        {
            // Lets the bar loop while processing runs: from 145 a step reaches 150, and on the
            // next tick the value resets to 0 and then steps to 5.
            if (progressBar1.Maximum == progressBar1.Value)
            {
                progressBar1.Value = 0;
            }
            progressBar1.PerformStep();
        }

        private void EnableNextBackButtons()
        {
            // The cast throws if the parent form does not implement IWizardForm.
            IWizardForm wizardForm = (IWizardForm)this.ParentForm;

            wizardForm.BackButtonEnabled = true;
            wizardForm.NextButtonEnabled = true;
        }


        private void DisableNextBackButtons()
        {
            IWizardForm wizardForm = (IWizardForm)this.ParentForm;

            wizardForm.BackButtonEnabled = false;
            wizardForm.NextButtonEnabled = false;
        }

        #region Virtuals in base class
        internal override void OnShowControl()
        {
            EnableNextBackButtons();


            // Runs after both buttons are enabled, so Next is switched off again when the key box
            // is empty; reversing the two calls would leave Next enabled with no key.
            SetNextButtonState();
            activationErrorProvider.Clear();
			m_buynowhelper = new TALDANEX.TALDANEXClient.UIHelper.BuyNowHelper(this.ParentForm);
			m_buynowhelper.ProcessingComplete += new EventHandler<TALDANEX.TALDANEXClient.UIHelper.ProcessingCompletedEvent>(ProccessingComplete);
			m_buynowhelper.ProcessingFailed += new EventHandler<TALDANEX.TALDANEXClient.UIHelper.ProcessingFailedEvent>(ProccessingFailed);
        }

        internal override void OnBackButtonClick()
        {
            IWizardForm wizardForm = (IWizardForm)this.ParentForm;
            wizardForm.ShowControl(PurchaseControlsTypes.SelectActivationType);
        }
        #endregion Virtuals in base class

        private void StartPurchasing()
        {
            activationErrorProvider.Clear();
            progressTimer.Start();
            progressBar1.Value = 0;
            progressBar1.Visible = true;
			// The key is trimmed, so leading and trailing spaces are not sent.
			m_buynowhelper.Invoice = activationKey.Text.Trim();
            // The request always uses the standard license level, and its price is passed as a
            // string.
            LicenseLevelsPrice licenseLevel = TALDANEXUtils.GetStandardLicense();
            m_buynowhelper.RequestedLicenseLevel = licenseLevel.LicenseLevel;
            m_buynowhelper.RequestedLicenseLevelPrice = licenseLevel.LicenseLevelPrice.ToString();
			// HandleProcessingInvoice runs off the UI thread, which is why the completion and
			// failure handlers use Invoke instead of touching controls directly.
			ThreadStart threadDelegate = new ThreadStart(m_buynowhelper.HandleProcessingInvoice);
			Thread newThread = new Thread(threadDelegate);
			newThread.Start();
        }

        internal override void OnNextButtonClick()
        {
            DisableNextBackButtons();
            // Keeps the key from changing while the request is in flight; it is enabled again only
            // on failure.
            activationKey.Enabled = false;
            StartPurchasing();
        }

        private void _CancelProgress()
        {
			// Removing a newly built delegate works because delegate equality compares the target
			// and the method, so it matches the handler added in OnShowControl.
			m_buynowhelper.ProcessingComplete -= new EventHandler<TALDANEX.TALDANEXClient.UIHelper.ProcessingCompletedEvent>(ProccessingComplete);
			m_buynowhelper.ProcessingFailed -= new EventHandler<TALDANEX.TALDANEXClient.UIHelper.ProcessingFailedEvent>(ProccessingFailed);
            m_buynowhelper.Cancelprocessing();
            progressBar1.Visible = false;
            progressTimer.Stop();
        }


        internal override void OnFormClosing()
        {
            _CancelProgress();
        }
        private void SetNextButtonState()
        {
            IWizardForm wizardForm = (IWizardForm)this.ParentForm;

            // A key made only of whitespace counts as empty and keeps Next disabled.
            if (activationKey.Text.Trim().Length > 0)
            {
                wizardForm.NextButtonEnabled = true;
            }
            else
            {
                wizardForm.NextButtonEnabled = false;
            }
        }

        private void activationKey_TextChanged(object sender, System.EventArgs e)
        {
            SetNextButtonState();
        }
        private void SetFormBuyNowCommerceProcessingFailed(TALDANEX.TALDANEXClient.UIHelper.FailureInfo failureInfo)
        {
            // this is called by ProccessingFailed using the Form.Invoke method.
            try
            {
                EnableNextBackButtons();
                activationKey.Enabled = true;
                progressBar1.Visible = false;
                activationKey.Enabled = true;
                progressTimer.Stop();
                // The prefix is written back into failureInfo.Message, which changes the object
                // passed in by the event.
                failureInfo.Message = "There was a problem with your product activation. " + failureInfo.Message;
                activationErrorProvider.SetError(lblActivationKey, failureInfo.Message);
            }
            catch (Exception ex)
            {
                // Shows the exception in a dialog so it is not raised out of Invoke into the
                // calling thread.
                TaldanexExceptionForm exform = new TaldanexExceptionForm(ex, "");
                exform.ShowDialog();
            }
        }

        private void SetFormBuyNowCommerceProcessingComplete(string message)
        {
            // this is called by ProccessingComplete using the Form.Invoke method.
            try
            {
                progressTimer.Stop();
                IWizardForm wizardForm = (IWizardForm)this.ParentForm;
                // On success the wizard leaves this page, so the navigation buttons and the key
                // box stay disabled here.
                wizardForm.ShowControl(PurchaseControlsTypes.ProductActivated);
                wizardForm.ShowFinishButton();
            }
            catch (Exception ex)
            {
                TaldanexExceptionForm exform = new TaldanexExceptionForm(ex, "");
                exform.ShowDialog();
            }
        }



        #region Events

        private void ProccessingComplete(object sender, TALDANEX.TALDANEXClient.UIHelper.ProcessingCompletedEvent e)
        {
            MarshallThisFuncString d = new MarshallThisFuncString(SetFormBuyNowCommerceProcessingComplete);
            string DisplayMessage = "Your product has been successfully activated.  Please click below to register for news and updates.";
            // Invoke throws when the form has no window handle, so in that case the result is
            // dropped silently.
            if (e.FormReference.IsHandleCreated)
            {
                e.FormReference.Invoke(d, new object[] { DisplayMessage });
            }
        }

        private void ProccessingFailed(object sender, TALDANEX.TALDANEXClient.UIHelper.ProcessingFailedEvent e)
        {
            MarshallThisFuncFailureInfo d = new MarshallThisFuncFailureInfo(SetFormBuyNowCommerceProcessingFailed);
            if (e.FormReference.IsHandleCreated)
            {
                // Passes the event's FailureInformation through, which
                // SetFormBuyNowCommerceProcessingFailed then prefixes and displays.
                e.FormReference.Invoke(d, new object[] { e.FailureInformation });
            }
        }
        #endregion
    }
}
