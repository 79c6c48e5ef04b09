using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using TALDANEX.TALDANEXClient.ClientStorage;
using TALDANEX.TALDANEXClient.UIHelper;

namespace TALDANEX.TALDANEXClient.TALDANEXForms
{
    /// <summary>
    /// This class implements the Purchase form. 
    /// </summary>
    internal partial class PurchaseForm : Form, IWizardForm
    {
        #region Member Variables

        DataStore m_dataStore;
        BaseWizardControl m_wucCurrentControl;
        /// <summary>
        /// One instance per step, created once and reused, so a step keeps its state when the
        /// wizard returns to it.
        /// </summary>
        Dictionary<PurchaseControlsTypes, BaseWizardControl> m_WizardControls = 
            new Dictionary<PurchaseControlsTypes, BaseWizardControl>();

        #endregion //Member Variables

        #region Properties

        /// <summary>
        /// Steps drive the shared Back and Next buttons through these IWizardForm members.
        /// </summary>
        public bool NextButtonEnabled
        {
            get { return (btnNext.Enabled); }
            set { btnNext.Enabled = value; }
        }

        public bool BackButtonEnabled
        {
            get { return (btnBack.Enabled); }
            set { btnBack.Enabled = value; }
        }

        /// <summary>
        /// Finish sits at the same position as Next, so swapping their visibility puts it in Next's
        /// place. Back is disabled, so the wizard cannot leave this step.
        /// </summary>
        public void ShowFinishButton()
        {
            btnBack.Enabled = false;

            btnFinish.Visible = true;
            btnNext.Visible = false;
        }

        #endregion //Properties

        /// <summary>
        /// Each step is keyed by its type. A type not added here makes ShowControl throw
        /// KeyNotFoundException. Steps given dataStore all share the form's single instance.
        /// </summary>
        private void _CreateWizardControls(DataStore dataStore)
        {
            m_WizardControls[PurchaseControlsTypes.SelectActivationType] = new SelectActivationType();
            m_WizardControls[PurchaseControlsTypes.PurchaseActivationKey] = new PurchaseActivationKey(dataStore);
            m_WizardControls[PurchaseControlsTypes.PurchaseActivationFailed] = new PurchaseActivationFailed();
            m_WizardControls[PurchaseControlsTypes.EnterActivationKey] = new EnterActivationKey(dataStore);
            m_WizardControls[PurchaseControlsTypes.OfflineActivationIntro] = new OfflineActivationIntro();
            m_WizardControls[PurchaseControlsTypes.OfflineActivationLastStep] = new OfflineActivationLastStep(dataStore);
            m_WizardControls[PurchaseControlsTypes.ProductActivated] = new ProductActivated(dataStore);
        }

        #region Initialization

        internal PurchaseForm()
        {
            InitializeComponent();
            ChangeComponent();

            m_dataStore = new DataStore(this);
            if (m_dataStore == null)
            {
                string errMsg = "You Cannot use this form until a valid datastore has been received from the web service.";
                MessageBox.Show(errMsg);
                this.ParentForm.Close();
                throw new DataStoreAppConfigException(errMsg);
            }

            // The steps must exist before the ShowControl call below, which looks them up by type.
            _CreateWizardControls(m_dataStore);

            foreach (BaseWizardControl ctrl in m_WizardControls.Values)
            {
                // Using the very nasty 138px of x-axis resolution for this well-designed control...
                ctrl.Location = new Point(138, 0);
                // All steps overlap at the same spot, so only the Visible flag decides which one
                // shows.
                ctrl.BringToFront();
                ctrl.Visible = false;

                // Add these controls to the splcTopBottom UPPER container.
                this.splcTopBottom.Panel1.Controls.Add(ctrl);
            }

            // This will set the record and display the first screen...
            ShowControl(PurchaseControlsTypes.SelectActivationType);
        }

        private void ChangeComponent()
        {
            //Set the background top container
            this.splcTopBottom.Panel1.BackgroundImage = TALDANEXInitializer.TALDANEXSettings.DialogBackgroundTopSmall;
            Icon = TALDANEXInitializer.TALDANEXSettings.DialogIcon;
            Text = TALDANEXInitializer.TALDANEXSettings.PurchaseForm_Header;
        }

        #endregion //Initialization

        #region Showing Various Controls

        /// <summary>
        /// The next step is shown before the current one is hidden. The current-step reference
        /// changes last, so the old step is still known while the panel switches.
        /// </summary>
        void _ShowNextControl(PurchaseControlsTypes ctrlType)
        {
            Logger.Log("PurchaseForm : _ShowNextControl : Control type = " + ctrlType.ToString());

            BaseWizardControl ctrlNext = m_WizardControls[ctrlType];
            ctrlNext.Visible = true;

            // Hide current control if any
            if (m_wucCurrentControl != null)
            {
                m_wucCurrentControl.Visible = false;
            }

            m_wucCurrentControl = ctrlNext;
        }

        /// <summary>
        /// This function enables to show next controls by using this ShowControl, For example
        /// on Next button click, the ActivationController will ask this form to show the next
        /// control
        /// </summary>
        /// <param name="ctrlType"></param>
        /// <returns></returns>
        public void ShowControl(PurchaseControlsTypes ctrlType, string message)
        {
            // This runs after the switch, so the step sees itself as current and can set the
            // buttons through ParentForm.
            _ShowNextControl(ctrlType);

            // Call this new activated control's OnShow function
            m_wucCurrentControl.OnShowControl(message);
        }

        /// <summary>
        /// This function enables to show next controls by using this ShowControl, For example
        /// on Next button click, the ActivationController will ask this form to show the next
        /// control
        /// </summary>
        /// <param name="ctrlType"></param>
        /// <returns></returns>
        public void ShowControl(PurchaseControlsTypes ctrlType)
        {
            _ShowNextControl(ctrlType);

            // Call this new activated control's OnShow function
            m_wucCurrentControl.OnShowControl();
        }
        #endregion //Showing Various Controls

        #region Button Clicks

        private void btnBack_Click(object sender, EventArgs e)
        {
            // An exception from the step is logged and shown in a dialog, not rethrown, so the
            // wizard stays on the current step.
            try
            {
                m_wucCurrentControl.OnBackButtonClick();
            }
            catch (Exception ex)
            {
                Logger.Log("PurchaseForm : btnBack_Click : Exception : " + ex.ToString());
                TaldanexExceptionForm exForm = new TaldanexExceptionForm(ex, "");
                exForm.ShowDialog();
            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                m_wucCurrentControl.OnNextButtonClick();
            }
            catch (Exception ex)
            {
                Logger.Log("PurchaseForm : btnNext_Click : Exception : " + ex.ToString());
                TaldanexExceptionForm exForm = new TaldanexExceptionForm(ex, "");
                exForm.ShowDialog();
            }
        }

        private void PurchaseForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The event args are not passed to the step, so this handler never cancels the close,
            // even when the step throws.
            try
            {
                m_wucCurrentControl.OnFormClosing();
            }
            catch (Exception ex)
            {
                Logger.Log("PurchaseForm : PurchaseForm_FormClosing : Exception : " + ex.ToString());
                TaldanexExceptionForm exForm = new TaldanexExceptionForm(ex, "");
                exForm.ShowDialog();
            }
        }

        #endregion //Button Clicks

        private void btnFinish_Click(object sender, EventArgs e)
        {
            // Closing still raises FormClosing, which lets the last step run its OnFormClosing.
            this.Close();
        }

    }
}
