/*
 * First page of the wizard, where the user picks how to activate: buy a key, enter an existing
 * key, or activate offline. Back is disabled and Next is always enabled, and Next goes to the page
 * that matches the checked radio button.
 */
namespace TALDANEX.TALDANEXClient.TALDANEXForms
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class SelectActivationType : BaseWizardControl
	{
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblMainText;
        /// <summary>
        /// Hidden by the designer, yet offline activation is still reached as the fallback when
        /// neither visible option is checked.
        /// </summary>
        private System.Windows.Forms.RadioButton rbOfflineActivation;
        private System.Windows.Forms.RadioButton rbPurchaseKey;
        private System.Windows.Forms.RadioButton rbEnterActivation;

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
            this.lblMainText = new System.Windows.Forms.Label();
            this.rbOfflineActivation = new System.Windows.Forms.RadioButton();
            this.rbPurchaseKey = new System.Windows.Forms.RadioButton();
            this.rbEnterActivation = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // lblMainText
            // 
            this.lblMainText.Font = new System.Drawing.Font("Tahoma", 8.75F);
            this.lblMainText.Location = new System.Drawing.Point(6, 18);
            this.lblMainText.Name = "lblMainText";
            this.lblMainText.Size = new System.Drawing.Size(382, 60);
            this.lblMainText.TabIndex = 0;
            this.lblMainText.Text = "[From TALDANEXSettings][Thank you for choosing {name}. Please select your method of Ac" +
                "tivation below. If you do not have an internet connection, please select Offline" +
                " Activation to proceed.]";
            // 
            // rbOfflineActivation
            // 
            this.rbOfflineActivation.AutoSize = true;
            this.rbOfflineActivation.BackColor = System.Drawing.Color.Transparent;
            this.rbOfflineActivation.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.rbOfflineActivation.Location = new System.Drawing.Point(71, 149);
            this.rbOfflineActivation.Name = "rbOfflineActivation";
            this.rbOfflineActivation.Size = new System.Drawing.Size(142, 20);
            this.rbOfflineActivation.TabIndex = 15;
            this.rbOfflineActivation.TabStop = true;
            this.rbOfflineActivation.Text = "Offline Activation";
            this.rbOfflineActivation.UseVisualStyleBackColor = false;
            this.rbOfflineActivation.Visible = false;
            // 
            // rbPurchaseKey
            // 
            this.rbPurchaseKey.AutoSize = true;
            this.rbPurchaseKey.BackColor = System.Drawing.Color.Transparent;
            this.rbPurchaseKey.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.rbPurchaseKey.Location = new System.Drawing.Point(71, 97);
            this.rbPurchaseKey.Name = "rbPurchaseKey";
            this.rbPurchaseKey.Size = new System.Drawing.Size(193, 20);
            this.rbPurchaseKey.TabIndex = 13;
            this.rbPurchaseKey.TabStop = true;
            this.rbPurchaseKey.Text = "Purchase Activation Key";
            this.rbPurchaseKey.UseVisualStyleBackColor = false;
            // 
            // rbEnterActivation
            // 
            this.rbEnterActivation.AutoSize = true;
            this.rbEnterActivation.BackColor = System.Drawing.Color.Transparent;
            this.rbEnterActivation.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.rbEnterActivation.Location = new System.Drawing.Point(71, 123);
            this.rbEnterActivation.Name = "rbEnterActivation";
            this.rbEnterActivation.Size = new System.Drawing.Size(247, 20);
            this.rbEnterActivation.TabIndex = 14;
            this.rbEnterActivation.TabStop = true;
            this.rbEnterActivation.Text = "Enter Activation Key (Invoice ID)";
            this.rbEnterActivation.UseVisualStyleBackColor = false;
            // 
            // SelectActivationType
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rbOfflineActivation);
            this.Controls.Add(this.rbPurchaseKey);
            this.Controls.Add(this.rbEnterActivation);
            this.Controls.Add(this.lblMainText);
            this.Name = "SelectActivationType";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public SelectActivationType()
        {
            // This call is required by the Windows.Forms Designer.	
            InitializeComponent();

            ChangeComponent();
        }
        /// <summary>
        /// Change according to the license type
        /// </summary>
        private void ChangeComponent()
        {
            // Overrides the designer's placeholder text with the text from settings.
            lblMainText.Text = TALDANEXInitializer.TALDANEXSettings.PurchaseControls_SelectActivationType_Text;
        }

        private void SelectActivationType_Load(object sender, System.EventArgs e)
        {

        }
        internal override void OnShowControl()
        {
            IWizardForm parentform = (IWizardForm)this.ParentForm;

            // Back is turned off because no page comes before this one in the wizard.
            parentform.BackButtonEnabled = false;
            parentform.NextButtonEnabled = true;
        }

        internal override void OnNextButtonClick()
        {
            IWizardForm parentform = (IWizardForm)this.ParentForm;

            if (rbPurchaseKey.Checked)
            {
                parentform.ShowControl(PurchaseControlsTypes.PurchaseActivationKey);
            }
            else if (rbEnterActivation.Checked)
            {
                parentform.ShowControl(PurchaseControlsTypes.EnterActivationKey);
            }
            else
            {
                // Reached when neither rbPurchaseKey nor rbEnterActivation is checked, including
                // when no button is checked at all.
                parentform.ShowControl(PurchaseControlsTypes.OfflineActivationIntro);
            }
        }
	}
}
