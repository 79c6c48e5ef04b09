/*
 * Wizard page for a failed activation: it shows the message it is given, marks the heading with a
 * blinking error icon whose tooltip is that message, and routes Back to the activation-key page.
 */
using System.Windows.Forms;

namespace TALDANEX.TALDANEXClient.TALDANEXForms
{
    public partial class PurchaseActivationFailed : BaseWizardControl
    {
        #region Initialization
        public PurchaseActivationFailed()
        {
            InitializeComponent();
        }
        #endregion //Initialization

        #region Control Handling
        /// <summary>
        /// Next stays disabled, so Back is the only way on from this page.
        /// </summary>
        internal override void OnShowControl(string message)
        {
            IWizardForm wizForm = (IWizardForm)this.ParentForm;

            wizForm.BackButtonEnabled = true;
            wizForm.NextButtonEnabled = false;

            // Set the error message returned from Activation Web Service
            lblActivationFailedMsg.Text = message;

            purchaseErrorProvider.SetError(lblActivationFailed, message);
        }

        /// <summary>
        /// Back always goes to the activation-key page, not to whatever page came before.
        /// </summary>
        internal override void OnBackButtonClick()
        {
            IWizardForm wizForm = (IWizardForm)this.ParentForm;
            wizForm.ShowControl(PurchaseControlsTypes.PurchaseActivationKey);
        }

        #endregion //Control Handling
    }
}
