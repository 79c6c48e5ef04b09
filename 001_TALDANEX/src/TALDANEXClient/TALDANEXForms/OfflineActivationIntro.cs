/*
 * First step of offline activation in the wizard: it shows this machine's ID, upper-cased, in a
 * read-only box, and on a button click writes a request file from a settings template and opens it
 * in Notepad. Back and Next go through the hosting IWizardForm, to the activation-type choice and
 * to the key-entry step. RequestGenerator builds the request path once in its static constructor
 * and rewrites the file on every click.
 */
namespace TALDANEX.TALDANEXClient.TALDANEXForms
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.IO;

    using TALDANEX.TALDANEXClient.UIHelper;

    /////////////////////////////////////////////////////////////////

	public class OfflineActivationIntro : BaseWizardControl
	{
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox tbUniqueMachineID;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblMainText;
        private System.Windows.Forms.Button btnGenerateRequest;

        public OfflineActivationIntro()
        {
            // This call is required by the Windows.Forms Designer.	
            InitializeComponent();
            ChangeComponent();
            // Replaces the designer's sample ID text; RequestGenerator writes this same
            // upper-cased value into the request file.
            tbUniqueMachineID.Text = TALDANEX.TALDANEXClient.ClientStorage.DataStore.CreateUniqueMachineID().ToUpper();
        }

        /// <summary>
        /// Change according to the license type
        /// </summary>
        private void ChangeComponent()
        {
            lblMainText.Text = TALDANEXInitializer.TALDANEXSettings.PurchaseControls_OfflineActivationIntro_Text;
        }

        internal override void OnShowControl()
        {
            // The control must sit in a form that implements IWizardForm, or this cast throws
            // InvalidCastException.
            IWizardForm parentform = (IWizardForm)this.ParentForm;

            parentform.BackButtonEnabled = true;
            parentform.NextButtonEnabled = true;
        }

        internal override void OnBackButtonClick()
        {
            IWizardForm parentform = (IWizardForm)this.ParentForm;
            parentform.ShowControl(PurchaseControlsTypes.SelectActivationType);
        }

		internal override void OnNextButtonClick()
        {
            IWizardForm parentform = (IWizardForm)this.ParentForm;
            parentform.ShowControl(PurchaseControlsTypes.OfflineActivationLastStep);
		}

        private void btnGenerateRequest_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Any exception from computing the ID, writing the file or starting Notepad is
                // logged and shown in a dialog rather than leaving the click handler.
                RequestGenerator.OpenFile();
            }
            catch (Exception ex)
            {
                UIHelper.Logger.Log("OfflineActivationIntro : btnGenerateRequest_Click : Exception: " + ex.ToString());
                TaldanexExceptionForm fm = new TaldanexExceptionForm(ex, "");
                fm.ShowDialog();
            }
        }//btnGenerateRequest_Click

        //////////////////////////////////////////////////////////////////
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        //////////////////////////////////////////////////////////////////
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OfflineActivationIntro));
            this.tbUniqueMachineID = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lblMainText = new System.Windows.Forms.Label();
            this.btnGenerateRequest = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tbUniqueMachineID
            // 
            this.tbUniqueMachineID.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.tbUniqueMachineID.Location = new System.Drawing.Point(9, 99);
            this.tbUniqueMachineID.Multiline = true;
            this.tbUniqueMachineID.Name = "tbUniqueMachineID";
            this.tbUniqueMachineID.ReadOnly = true;
            this.tbUniqueMachineID.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbUniqueMachineID.Size = new System.Drawing.Size(379, 39);
            this.tbUniqueMachineID.TabIndex = 5;
            this.tbUniqueMachineID.Text = "BFEBFBFF00000F34_20060919231254_3AA2FD18F69ECF568CE6698A06566E3F";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(6, 80);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(138, 16);
            this.label2.TabIndex = 4;
            this.label2.Text = "Unique Machine ID";
            // 
            // lblMainText
            // 
            this.lblMainText.BackColor = System.Drawing.Color.Transparent;
            this.lblMainText.Font = new System.Drawing.Font("Tahoma", 8.75F);
            this.lblMainText.Location = new System.Drawing.Point(6, 18);
            this.lblMainText.Name = "lblMainText";
            this.lblMainText.Size = new System.Drawing.Size(382, 67);
            this.lblMainText.TabIndex = 3;
            this.lblMainText.Text = resources.GetString("lblMainText.Text");
            // 
            // btnGenerateRequest
            // 
            this.btnGenerateRequest.BackColor = System.Drawing.SystemColors.Control;
            this.btnGenerateRequest.Location = new System.Drawing.Point(9, 144);
            this.btnGenerateRequest.Name = "btnGenerateRequest";
            this.btnGenerateRequest.Size = new System.Drawing.Size(249, 23);
            this.btnGenerateRequest.TabIndex = 14;
            this.btnGenerateRequest.Text = "Generate Offline Activation Key Request";
            this.btnGenerateRequest.UseVisualStyleBackColor = false;
            this.btnGenerateRequest.Click += new System.EventHandler(this.btnGenerateRequest_Click);
            // 
            // OfflineActivationIntro
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnGenerateRequest);
            this.Controls.Add(this.tbUniqueMachineID);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblMainText);
            this.Name = "OfflineActivationIntro";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}

    #region Request Generator

    internal static class RequestGenerator
    {
        private const string c_strRequestFileName = "request.txt";
        private static string m_strRequestFilePath;

        internal static string RequestFilePath
        {
            get{
                return m_strRequestFilePath;
            }
        }

        private static void GenerateRequestFile(string strFilePath)
        {
            // Removes an older request so that each click starts from a new file.
            if (File.Exists(strFilePath))
            {
                // a previous request file exists delete it.
                File.Delete(strFilePath);
            }

            using (StreamWriter sWriter = new StreamWriter(strFilePath))
            {
                string strUniqueMachineID = TALDANEX.TALDANEXClient.ClientStorage.DataStore.CreateUniqueMachineID().ToUpper();
                // Composite formatting: {0} in the template receives the machine ID and {1} the
                // product version.
                sWriter.Write(TALDANEXInitializer.TALDANEXSettings.OfflineActivationRequestTemplate, strUniqueMachineID, TALDANEXInitializer.TALDANEXSettings.ProductVersion);
            }
        }

        static RequestGenerator()
        {
            // The folder string is joined to the file name with no separator added, and this runs
            // only once, on first use of the class.
            m_strRequestFilePath = TALDANEX.TALDANEXClient.ClientStorage.DataStore.GetSharedDataFolder() + RequestGenerator.c_strRequestFileName;
        }

        internal static void OpenFile()
        {
            // The file is rewritten before Notepad opens it, so the editor shows its current
            // contents.
            GenerateRequestFile(m_strRequestFilePath);

            System.Diagnostics.Process.Start("notepad.exe", RequestFilePath);
        }
    }

    #endregion
}
