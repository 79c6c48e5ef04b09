/*
 * Shows a fixed-size About dialog whose title, icon, background, product name and link text come
 * from TALDANEXInitializer.TALDANEXSettings, replacing the placeholder text set during layout. The
 * constructor builds the controls, applies those settings, loads the logging flag into the check
 * box and then asks the data store for the product state. Toggling the check box writes the new
 * flag to both the data store and TALDANEXUtils.
 */
using System;
using System.Windows.Forms;
using TALDANEX.TALDANEXClient.ClientStorage;

namespace TALDANEX.TALDANEXClient.TALDANEXForms {
    public class AboutForm : Form {
        private System.ComponentModel.IContainer components;
        private Label lblVersion;
        private Label lblProduct;
        private Button btnOK;
        private LinkLabel llWebPageUrl;
        private SplitContainer splcTBsmall;
        private CheckBox checkBox1;
        private Button btnSubmitLog;
        private Label lblProductState;
        private Label lblTrialDaysLeft;
        private Label lblCompany;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblProduct = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.llWebPageUrl = new System.Windows.Forms.LinkLabel();
            this.splcTBsmall = new System.Windows.Forms.SplitContainer();
            this.lblTrialDaysLeft = new System.Windows.Forms.Label();
            this.lblProductState = new System.Windows.Forms.Label();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.btnSubmitLog = new System.Windows.Forms.Button();
            this.lblCompany = new System.Windows.Forms.Label();
            this.splcTBsmall.Panel1.SuspendLayout();
            this.splcTBsmall.Panel2.SuspendLayout();
            this.splcTBsmall.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.BackColor = System.Drawing.Color.Transparent;
            this.lblVersion.Location = new System.Drawing.Point(294, 88);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(60, 13);
            this.lblVersion.TabIndex = 3;
            this.lblVersion.Text = "Version 1.1";
            // 
            // lblProduct
            // 
            this.lblProduct.BackColor = System.Drawing.Color.Transparent;
            this.lblProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProduct.Location = new System.Drawing.Point(203, 33);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Size = new System.Drawing.Size(273, 13);
            this.lblProduct.TabIndex = 4;
            this.lblProduct.Text = "[From TALDANEXSettings]";
            this.lblProduct.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.SystemColors.Control;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(422, 9);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = false;
            // 
            // llWebPageUrl
            // 
            this.llWebPageUrl.BackColor = System.Drawing.Color.Transparent;
            this.llWebPageUrl.Location = new System.Drawing.Point(206, 69);
            this.llWebPageUrl.Name = "llWebPageUrl";
            this.llWebPageUrl.Size = new System.Drawing.Size(267, 13);
            this.llWebPageUrl.TabIndex = 8;
            this.llWebPageUrl.TabStop = true;
            this.llWebPageUrl.Text = "[From TALDANEXSettings]";
            this.llWebPageUrl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.llWebPageUrl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llWebPageUrl_LinkClicked);
            // 
            // splcTBsmall
            // 
            this.splcTBsmall.BackColor = System.Drawing.Color.DimGray;
            this.splcTBsmall.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splcTBsmall.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splcTBsmall.IsSplitterFixed = true;
            this.splcTBsmall.Location = new System.Drawing.Point(0, 0);
            this.splcTBsmall.Name = "splcTBsmall";
            this.splcTBsmall.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splcTBsmall.Panel1
            // 
            this.splcTBsmall.Panel1.BackColor = System.Drawing.Color.LightGray;
            this.splcTBsmall.Panel1.Controls.Add(this.lblTrialDaysLeft);
            this.splcTBsmall.Panel1.Controls.Add(this.lblProductState);
            this.splcTBsmall.Panel1.Controls.Add(this.checkBox1);
            this.splcTBsmall.Panel1.Controls.Add(this.lblProduct);
            this.splcTBsmall.Panel1.Controls.Add(this.llWebPageUrl);
            this.splcTBsmall.Panel1.Controls.Add(this.lblCompany);
            this.splcTBsmall.Panel1.Controls.Add(this.lblVersion);
            // 
            // splcTBsmall.Panel2
            // 
            this.splcTBsmall.Panel2.BackgroundImage = global::TALDANEX.Properties.Resources.tsbg_bottom_large;
            this.splcTBsmall.Panel2.Controls.Add(this.btnSubmitLog);
            this.splcTBsmall.Panel2.Controls.Add(this.btnOK);
            this.splcTBsmall.Panel2MinSize = 40;
            this.splcTBsmall.Size = new System.Drawing.Size(534, 228);
            this.splcTBsmall.SplitterDistance = 187;
            this.splcTBsmall.SplitterWidth = 1;
            this.splcTBsmall.TabIndex = 13;
            // 
            // lblTrialDaysLeft
            // 
            this.lblTrialDaysLeft.BackColor = System.Drawing.Color.Transparent;
            this.lblTrialDaysLeft.Location = new System.Drawing.Point(204, 124);
            this.lblTrialDaysLeft.Name = "lblTrialDaysLeft";
            this.lblTrialDaysLeft.Size = new System.Drawing.Size(271, 13);
            this.lblTrialDaysLeft.TabIndex = 11;
            this.lblTrialDaysLeft.Text = "Days Left: 30";
            this.lblTrialDaysLeft.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblProductState
            // 
            this.lblProductState.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblProductState.BackColor = System.Drawing.Color.Transparent;
            this.lblProductState.Location = new System.Drawing.Point(204, 106);
            this.lblProductState.Name = "lblProductState";
            this.lblProductState.Size = new System.Drawing.Size(271, 13);
            this.lblProductState.TabIndex = 10;
            this.lblProductState.Text = "Product State: Trial";
            this.lblProductState.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.BackColor = System.Drawing.Color.Transparent;
            this.checkBox1.Location = new System.Drawing.Point(162, 160);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(100, 17);
            this.checkBox1.TabIndex = 9;
            this.checkBox1.Text = "Enable &Logging";
            this.checkBox1.UseVisualStyleBackColor = false;
            // 
            // btnSubmitLog
            // 
            this.btnSubmitLog.BackColor = System.Drawing.SystemColors.Control;
            this.btnSubmitLog.Enabled = false;
            this.btnSubmitLog.Location = new System.Drawing.Point(210, 9);
            this.btnSubmitLog.Name = "btnSubmitLog";
            this.btnSubmitLog.Size = new System.Drawing.Size(100, 23);
            this.btnSubmitLog.TabIndex = 7;
            this.btnSubmitLog.Text = "&Submit Log...";
            this.btnSubmitLog.UseVisualStyleBackColor = false;
            this.btnSubmitLog.Click += new System.EventHandler(this.btnSubmitLog_Click);
            // 
            // lblCompany
            // 
            this.lblCompany.AutoSize = true;
            this.lblCompany.BackColor = System.Drawing.Color.Transparent;
            this.lblCompany.Location = new System.Drawing.Point(277, 51);
            this.lblCompany.Name = "lblCompany";
            this.lblCompany.Size = new System.Drawing.Size(165, 13);
            this.lblCompany.TabIndex = 1;
            this.lblCompany.Text = "© 2007 Sample Vendor Inc.";
            this.lblCompany.Click += new System.EventHandler(this.lblCompany_Click);
            // 
            // AboutForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(534, 228);
            this.Controls.Add(this.splcTBsmall);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = TALDANEXResource.TALDANEXDefaultIcon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "[From TALDANEXSettings]";
            this.splcTBsmall.Panel1.ResumeLayout(false);
            this.splcTBsmall.Panel1.PerformLayout();
            this.splcTBsmall.Panel2.ResumeLayout(false);
            this.splcTBsmall.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Loads number of days left from the datastore level
        /// </summary>
        private void _LoadTrialDaysLeft() {
            // -1 means "not read". An exception from the data store leaves it at -1, and the label
            // then shows "Days Left: Undefined".
            int iNumDaysLeft = -1;
            try {
                iNumDaysLeft = GlobaDataStore.DataStore.TrialDaysLeft;
            } catch (Exception) {
            }
            string sNumDaysLeft = iNumDaysLeft == -1 ? "Undefined" : iNumDaysLeft.ToString();
            lblTrialDaysLeft.Text = "Days Left: " + sNumDaysLeft;
        }

        /// <summary>
        /// Loads trial information from datastore level
        /// </summary>
        private void _LoadTrialInformation() {
            bool showDaysRemaining = false;
            string strProdState = "Undefined";
            // A state not listed below leaves the text "Undefined".
            ProductState enmProductState = GlobaDataStore.DataStore.GetProductState;
            switch (enmProductState) {
                case ProductState.Trial:
                    strProdState = "Trial";
                    break;
                case ProductState.ExpiredTrial:
                    strProdState = "Trial Expired";
                    break;
                case ProductState.NoDataStore:
                    strProdState = "Trial (Offline)";
                    break;
                case ProductState.ExpiredNoDataStore:
                    strProdState = "Trial Expired (Offline)";
                    break;
                case ProductState.Activated:
                    strProdState = "Activated";
                    break;
                default:
                    //edge cases
                    break;
            }
            // Days are loaded and shown only for Trial and NoDataStore. For any other state the
            // label is hidden, so its layout text "Days Left: 30" never appears.
            if (enmProductState == ProductState.Trial || enmProductState == ProductState.NoDataStore) {
                showDaysRemaining = true;
                _LoadTrialDaysLeft();
            }
            lblProductState.Text = "Product State: " + strProdState;
            lblTrialDaysLeft.Visible = showDaysRemaining;
        }

        public AboutForm() {
            InitializeComponent();
            // This must run after InitializeComponent, because it overwrites properties of
            // controls created there.
            ChangeComponent();

            lblVersion.Text = "Version " + TALDANEXInitializer.TALDANEXSettings.ProductVersion;
            // Escape clicks btnOK, and because that button's DialogResult is OK, the dialog closes
            // with OK.
            this.CancelButton = btnOK;

            checkBox1.Checked = TALDANEXUtils.CheckLoggingValue();
            // The handler is attached after Checked is set, so loading the stored value does not
            // trigger a write back.
            checkBox1.CheckedChanged += new EventHandler(checkBox1_CheckedChanged);

            _LoadTrialInformation();
        }

        private void ChangeComponent() {
            splcTBsmall.Panel1.BackgroundImage = TALDANEXInitializer.TALDANEXSettings.DialogBackgroundTopSmall;
            this.Icon = TALDANEXInitializer.TALDANEXSettings.DialogIcon;

            this.Text = TALDANEXInitializer.TALDANEXSettings.AboutForm_Header;
            lblProduct.Text = TALDANEXInitializer.TALDANEXSettings.AboutForm_ProductName;
            llWebPageUrl.Text = TALDANEXInitializer.TALDANEXSettings.WebPageUrl;
        }

        private void llWebPageUrl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            if (llWebPageUrl.Text != null) {
                // Process.Start hands the text to the shell, which opens it with the default
                // handler for that kind of address.
                System.Diagnostics.Process.Start(llWebPageUrl.Text);
            }
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e) {
            GlobaDataStore.DataStore.EnableLogging = checkBox1.Checked;
            TALDANEXUtils.SetLoggingValue(checkBox1.Checked);
        }

        private void btnSubmitLog_Click(object sender, EventArgs e) {
        }

        private void lblCompany_Click(object sender, EventArgs e) {

        }

    }
}
