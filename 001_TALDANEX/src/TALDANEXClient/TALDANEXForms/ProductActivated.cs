/*
 * Lays out a label, a Register button that starts hidden and a link label, then fills the label
 * and link from TALDANEXSettings in place of their designer placeholders. The constructor's
 * DataStore is used only to read its UserRegistered flag when setting the button's visibility.
 * Clicking the button opens the register form and rereads that flag from GlobaDataStore. Clicking
 * the link hands the link label's own text to Process.Start.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using TALDANEX.TALDANEXClient.ClientStorage;
using TALDANEXInitializer;


namespace TALDANEX.TALDANEXClient.TALDANEXForms
{
    using TALDANEXSettings = TALDANEXInitializer.TALDANEXSettings;

    /// <summary>
    /// Wizard page shown after a successful activation. Its text and link come from TALDANEXSettings
    /// at run time and replace the designer placeholders.
    /// </summary>
    public class ProductActivated : BaseWizardControl
    {
        /// <summary>
        /// InitializeComponent must run first because it creates the controls that ChangeComponent
        /// and the visibility check write to; before it, those fields are null.
        /// </summary>
        public ProductActivated ( DataStore dataStore )
        {
            InitializeComponent();

            // Running after InitializeComponent lets the settings values overwrite the designer
            // placeholders rather than being overwritten by them.
            ChangeComponent();

            if (dataStore.UserRegistered == true)
            {
                btnRegister.Visible = false;
            }
            else
            {
                btnRegister.Visible = false;
            }
        }

        /// <summary>
        /// The static settings are read once, when the page is built, so later changes to
        /// TALDANEXSettings do not reach a page that already exists.
        /// </summary>
        private void ChangeComponent()
        {
            lblMainText.Text = TALDANEXSettings.PurchaseControls_ProductActivated_Text;
            // The link label's text is also the address opened in llWebPageUrl_LinkClicked, so
            // whatever is written here is the link target.
            llWebPageUrl.Text = TALDANEXSettings.WebPageUrl;
        }

        private void btnRegister_Click(object sender, EventArgs e)
        {
            TALDANEXUtils.ShowRegisterForm();
            // The flag is read from GlobaDataStore, not from the DataStore given to the
            // constructor, after ShowRegisterForm returns; the button is hidden only when that
            // flag is true and is otherwise left as it was.
            if (GlobaDataStore.DataStore.UserRegistered == true)
            {
                btnRegister.Visible = false;
            }
        }

        private void llWebPageUrl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Process.Start receives the whole label text, which is the WebPageUrl setting written
            // by ChangeComponent.
            System.Diagnostics.Process.Start(llWebPageUrl.Text);
        }

        private IContainer components;
        private Label lblMainText;
        private Button btnRegister;
        private LinkLabel llWebPageUrl;
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose ( bool disposing )
        {
            // components is disposed only on an explicit Dispose call, where disposing is true,
            // and only if it was created; base.Dispose then handles the rest of the control's
            // cleanup.
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent ()
        {
            this.lblMainText = new System.Windows.Forms.Label();
            this.btnRegister = new System.Windows.Forms.Button();
            this.llWebPageUrl = new System.Windows.Forms.LinkLabel();
            // Layout is suspended while the controls are configured and added, so they are
            // positioned once at PerformLayout rather than after each change.
            this.SuspendLayout();
            // 
            // lblMainText
            // 
            this.lblMainText.Font = new System.Drawing.Font("Tahoma", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMainText.Location = new System.Drawing.Point(6, 18);
            this.lblMainText.Name = "lblMainText";
            this.lblMainText.Size = new System.Drawing.Size(382, 32);
            this.lblMainText.TabIndex = 0;
            // Placeholder text only. ChangeComponent overwrites it with the value from
            // TALDANEXSettings.
            this.lblMainText.Text = "[From TALDANEXSettings][Thank you for activating your copy of {name}. For product FAQ’s" +
                ", User Forums, and Support, visit the {name} website:]";
            // 
            // btnRegister
            // 
            this.btnRegister.BackColor = System.Drawing.SystemColors.Control;
            this.btnRegister.Location = new System.Drawing.Point(148, 88);
            this.btnRegister.Name = "btnRegister";
            this.btnRegister.Size = new System.Drawing.Size(100, 23);
            this.btnRegister.TabIndex = 13;
            this.btnRegister.Text = "Register";
            this.btnRegister.UseVisualStyleBackColor = false;
            // The button starts hidden here, and the constructor sets Visible again once
            // construction finishes.
            this.btnRegister.Visible = false;
            this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
            // 
            // llWebPageUrl
            // 
            this.llWebPageUrl.AutoSize = true;
            this.llWebPageUrl.Font = new System.Drawing.Font("Tahoma", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.llWebPageUrl.Location = new System.Drawing.Point(6, 50);
            this.llWebPageUrl.Name = "llWebPageUrl";
            this.llWebPageUrl.Size = new System.Drawing.Size(114, 14);
            this.llWebPageUrl.TabIndex = 14;
            this.llWebPageUrl.TabStop = true;
            // Placeholder text only. ChangeComponent replaces it with TALDANEXSettings.WebPageUrl.
            this.llWebPageUrl.Text = "[From TALDANEXSettings]";
            this.llWebPageUrl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llWebPageUrl_LinkClicked);
            // 
            // ProductActivated
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            // With font scaling against the 6 by 13 base, the page and its controls resize in
            // proportion when the system font's average character size differs.
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.llWebPageUrl);
            this.Controls.Add(this.btnRegister);
            this.Controls.Add(this.lblMainText);
            this.Name = "ProductActivated";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
