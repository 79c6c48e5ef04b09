/*
 * Last step of offline activation: the user pastes an activation key, and Next checks it against
 * this machine's ID through the DataStore passed to the constructor. Next stays enabled only while
 * the box holds non-blank text, and this is rechecked on every text change and whenever the step
 * is shown. A verified key is saved as the registration key, and the wizard moves to the activated
 * page with a Finish button; otherwise an error icon blinks beside the key label.
 */
namespace TALDANEX.TALDANEXClient.TALDANEXForms
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

    using TALDANEX.TALDANEXClient.UIHelper;


	public class OfflineActivationLastStep : BaseWizardControl
	{
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox tbOfflineActivationKey;
        private System.Windows.Forms.Label lblOfflineKey;
        private System.Windows.Forms.Label lblMainText;
        /// <summary>
        /// Blinks every 200 ms while an error is set, and is cleared each time the step is shown.
        /// </summary>
        private System.Windows.Forms.ErrorProvider epWrongActivationKey;

        private TALDANEX.TALDANEXClient.ClientStorage.DataStore m_dataStore;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tbOfflineActivationKey = new System.Windows.Forms.TextBox();
            this.lblOfflineKey = new System.Windows.Forms.Label();
            this.lblMainText = new System.Windows.Forms.Label();
            this.epWrongActivationKey = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.epWrongActivationKey)).BeginInit();
            this.SuspendLayout();
            // 
            // tbOfflineActivationKey
            // 
            this.tbOfflineActivationKey.Location = new System.Drawing.Point(6, 99);
            this.tbOfflineActivationKey.Name = "tbOfflineActivationKey";
            this.tbOfflineActivationKey.Size = new System.Drawing.Size(382, 20);
            this.tbOfflineActivationKey.TabIndex = 10;
            this.tbOfflineActivationKey.TextChanged += new System.EventHandler(this.tbKey_TextChanged);
            // 
            // lblOfflineKey
            // 
            this.lblOfflineKey.AutoSize = true;
            this.lblOfflineKey.BackColor = System.Drawing.Color.Transparent;
            this.lblOfflineKey.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblOfflineKey.Location = new System.Drawing.Point(6, 80);
            this.lblOfflineKey.Name = "lblOfflineKey";
            this.lblOfflineKey.Size = new System.Drawing.Size(162, 16);
            this.lblOfflineKey.TabIndex = 9;
            this.lblOfflineKey.Text = "Offline Activation Key  ";
            // 
            // lblMainText
            // 
            this.lblMainText.Font = new System.Drawing.Font("Tahoma", 8.75F);
            this.lblMainText.Location = new System.Drawing.Point(6, 18);
            this.lblMainText.Name = "lblMainText";
            this.lblMainText.Size = new System.Drawing.Size(382, 55);
            this.lblMainText.TabIndex = 11;
            this.lblMainText.Text = "[From TALDANEXSettings][Thank you for choosing {name}. Please enter your Activation Co" +
                "de and your Confirmation Code in the appropriate fields below.]";
            // 
            // epWrongActivationKey
            // 
            this.epWrongActivationKey.BlinkRate = 200;
            this.epWrongActivationKey.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
            this.epWrongActivationKey.ContainerControl = this;
            // 
            // OfflineActivationLastStep
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblMainText);
            this.Controls.Add(this.tbOfflineActivationKey);
            this.Controls.Add(this.lblOfflineKey);
            this.Name = "OfflineActivationLastStep";
            ((System.ComponentModel.ISupportInitialize)(this.epWrongActivationKey)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public OfflineActivationLastStep(TALDANEX.TALDANEXClient.ClientStorage.DataStore dataStore)
        {
            // This call is required by the Windows.Forms Designer.	
            InitializeComponent();
            ChangeComponent();
            // Only OnNextButtonClick reads this store, for both verifying and saving the key.
            m_dataStore = dataStore;
        }

        /// <summary>
        /// Change according to the license type
        /// </summary>
        private void ChangeComponent()
        {
            lblMainText.Text = TALDANEXInitializer.TALDANEXSettings.PurchaseControls_OfflineActivationLastStep_Text;
        }

        internal override void OnShowControl()
        {
            IWizardForm parentform = (IWizardForm)this.ParentForm;

            parentform.BackButtonEnabled = true;
            SetNextButtonState();

            this.epWrongActivationKey.Clear();            
        }

        internal override void OnBackButtonClick()
        {
            IWizardForm parentform = (IWizardForm)this.ParentForm;
            parentform.ShowControl(PurchaseControlsTypes.OfflineActivationIntro);
        }

        private void SetNextButtonState()
        {
            IWizardForm parentform = (IWizardForm)this.ParentForm;

            // The text is trimmed, so a key of only spaces, such as "   ", leaves Next disabled.
            if (tbOfflineActivationKey.Text.Trim().Length > 0)
            {
                parentform.NextButtonEnabled = true;
            }
            else
            {
                parentform.NextButtonEnabled = false;
            }
        }

        internal override void OnNextButtonClick()
        {
            TALDANEX.TALDANEXClient.UIHelper.Logger.Log("OfflineActivationLastStep : OnNextButtonClick : Start Activation");

            // The machine ID is recomputed on each click and passed with the offline license type,
            // so the key is checked against this machine.
            string strMachineHash = TALDANEX.TALDANEXClient.ClientStorage.DataStore.CreateUniqueMachineID();

            string offlineActivationKey = this.tbOfflineActivationKey.Text.Trim();
            
            // Verification must pass before anything is stored; the single offline key is first
            // checked and then saved as the registration key under the offline license type.
            if(m_dataStore.VerifyOfflineKey(offlineActivationKey, TALDANEXResource.TALDANEX_Offline_License, strMachineHash))
            {
                // since we are only given one key for offline activation, this key.
                // is our registration key.
                if (m_dataStore.SetRegistrationKey(offlineActivationKey, TALDANEXResource.TALDANEX_Offline_License))
                {
                    UIHelper.Logger.Log("OfflineActivationLastStep : OnNextButtonClick : Offline Activation Key set");
                    IWizardForm parentform = (IWizardForm)this.ParentForm;
                    parentform.ShowControl(PurchaseControlsTypes.ProductActivated);
                    parentform.ShowFinishButton();
                }
                else
                {
                    UIHelper.Logger.Log("OfflineActivationLastStep : OnNextButtonClick : Setting Offline Activation Key Failed");
                    // The error is attached to the label rather than the text box, and the wizard
                    // stays on this step.
                    this.epWrongActivationKey.SetError(this.lblOfflineKey, "Failed setting registration key.");
                }            
            }
            else
            {
                UIHelper.Logger.Log("OfflineActivationLastStep : OnNextButtonClick : Offline Activationg Key is not verified");
                this.epWrongActivationKey.SetError(this.lblOfflineKey, "Offline Activation Key doesn't match this machine's configuration.");
            }
        }

        private void tbKey_TextChanged(object sender, System.EventArgs e)
        {
            SetNextButtonState();
        }
    }
}
