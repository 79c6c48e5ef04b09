using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using TALDANEX.TALDANEXClient.ClientStorage;

namespace TALDANEX.TALDANEXClient.TALDANEXForms
{
    public class UpgradeVersion : System.Windows.Forms.Form
    {
        private string newVersion;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label upgradeMessage;
        private System.Windows.Forms.Button notNow;
        private System.Windows.Forms.Button update;
        private System.Windows.Forms.Button skipVersion;
        private System.Windows.Forms.LinkLabel upgradeLink;
        private System.Windows.Forms.Label downloadUrlLabel;
        private SplitContainer splcTopBottom;
        private Button btnOk;
       /// <summary>
       /// Address opened by both the link and the Update button; the first constructor sets it to
       /// empty when no URL is given.
       /// </summary>
       private string newVersionURL;

        /// <summary>
        /// Each show flag sets one button's visibility. When all three are false, the hidden OK
        /// button is shown so the dialog still has a button that closes it.
        /// </summary>
        public UpgradeVersion(bool showRemindMeLater, bool showSkipVersion, bool showUpdateNow, string messageText, string productURL, string productVersion, string showUpdateNowButtonText)
        {
            InitializeComponent();
            ChangeComponent();
            upgradeMessage.Text = messageText;
            notNow.Visible = showRemindMeLater;
            skipVersion.Visible = showSkipVersion;
            update.Visible = showUpdateNow;
            newVersion = productVersion;
            newVersionURL = productURL;
            update.Text = showUpdateNowButtonText;

            if ((!showRemindMeLater) && (!showSkipVersion) && (!showUpdateNow))
            {
                btnOk.Visible = true;
            }


            // Measures the text wrapped at 300 pixels, the label's designed width, so the label
            // grows in height for multi-line messages; a measured height of 39.2 rounds to 39.
            Graphics g = CreateGraphics();
            System.Drawing.SizeF area = g.MeasureString(upgradeMessage.Text, upgradeMessage.Font, 300);
            g.Dispose();
            upgradeMessage.Height = Convert.ToInt32(area.Height);

            // With no URL, the link and its caption are both hidden.
            if (productURL == null || productURL == "")
            {
                newVersionURL = "";
                upgradeLink.Visible = false;
                downloadUrlLabel.Visible = false;
            }
            
        }

        /// <summary>
        /// Unlike the other constructor, this keeps every button visible with its designer text and
        /// shows the raw URL as the link text.
        /// </summary>
        public UpgradeVersion(TALDANEX.TaldanexWebService.ProductVersion productVersion)
        {
            InitializeComponent();
            ChangeComponent();
            upgradeMessage.Text = productVersion.UpdateMessage;
            upgradeLink.Text = productVersion.UpdateURL;

            newVersion = productVersion.NewVersion;
            newVersionURL = productVersion.UpdateURL;

            Graphics g = CreateGraphics();
            System.Drawing.SizeF area = g.MeasureString(upgradeMessage.Text, upgradeMessage.Font, 300);
            g.Dispose();
            upgradeMessage.Height = Convert.ToInt32(area.Height);
            // A critical update disables the delay and skip buttons, leaving Update Now and the
            // window's close box.
            if(productVersion.IsCritical)
            {
                notNow.Enabled = false;
                skipVersion.Enabled = false;       
            }
        }
        private void ChangeComponent()
        {
            this.splcTopBottom.Panel1.BackgroundImage = TALDANEXInitializer.TALDANEXSettings.DialogBackgroundTopSmall;
            Icon = TALDANEXInitializer.TALDANEXSettings.DialogIcon;
            Text = TALDANEXInitializer.TALDANEXSettings.UpgradeVersionForm_Header;
        }
        /// <summary>
        /// Stores the current local time in the DataStore as the moment the upgrade was postponed,
        /// then closes.
        /// </summary>
        private void notNow_Click(object sender, System.EventArgs e)
        {
            DataStore ds = new DataStore(this);
            ds.VersionUpgradeDelayDate = System.DateTime.Now;
            Close();
        }

        /// <summary>
        /// Stores this dialog's version string in the DataStore as the one to skip, then closes.
        /// </summary>
        private void skipVersion_Click(object sender, System.EventArgs e)
        {
            DataStore ds = new DataStore(this);
            ds.VersionToSkip = newVersion;
            Close();
        }

        private void upgradeLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            string startparam = newVersionURL;
            if (startparam != null)
            {
                if (!startparam.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !startparam.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    startparam = "http://" + startparam;
                }
                Process.Start(startparam);
            }
        }

        /// <summary>
        /// Uses the same URL handling as the link, and the dialog stays open afterwards.
        /// </summary>
        private void update_Click(object sender, System.EventArgs e)
        {
            string startparam = newVersionURL;
            if (startparam != null)
            {
                if (!startparam.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !startparam.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    startparam = "http://" + startparam;
                }
                Process.Start(startparam);
            } 
        }
        
        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.upgradeMessage = new System.Windows.Forms.Label();
            this.update = new System.Windows.Forms.Button();
            this.skipVersion = new System.Windows.Forms.Button();
            this.upgradeLink = new System.Windows.Forms.LinkLabel();
            this.notNow = new System.Windows.Forms.Button();
            this.downloadUrlLabel = new System.Windows.Forms.Label();
            this.splcTopBottom = new System.Windows.Forms.SplitContainer();
            this.btnOk = new System.Windows.Forms.Button();
            this.splcTopBottom.Panel1.SuspendLayout();
            this.splcTopBottom.Panel2.SuspendLayout();
            this.splcTopBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // upgradeMessage
            // 
            this.upgradeMessage.BackColor = System.Drawing.Color.Transparent;
            this.upgradeMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.upgradeMessage.Location = new System.Drawing.Point(169, 50);
            this.upgradeMessage.Name = "upgradeMessage";
            this.upgradeMessage.Size = new System.Drawing.Size(300, 13);
            this.upgradeMessage.TabIndex = 0;
            this.upgradeMessage.Text = "An updated version of this product is available.";
            // 
            // update
            // 
            this.update.BackColor = System.Drawing.SystemColors.Control;
            this.update.Location = new System.Drawing.Point(422, 8);
            this.update.Name = "update";
            this.update.Size = new System.Drawing.Size(100, 23);
            this.update.TabIndex = 2;
            this.update.Text = "Update Now";
            this.update.UseVisualStyleBackColor = false;
            this.update.Click += new System.EventHandler(this.update_Click);
            // 
            // skipVersion
            // 
            this.skipVersion.BackColor = System.Drawing.SystemColors.Control;
            this.skipVersion.Location = new System.Drawing.Point(316, 8);
            this.skipVersion.Name = "skipVersion";
            this.skipVersion.Size = new System.Drawing.Size(100, 23);
            this.skipVersion.TabIndex = 3;
            this.skipVersion.Text = "Skip Version";
            this.skipVersion.UseVisualStyleBackColor = false;
            this.skipVersion.Click += new System.EventHandler(this.skipVersion_Click);
            // 
            // upgradeLink
            // 
            this.upgradeLink.AutoSize = true;
            this.upgradeLink.BackColor = System.Drawing.Color.Transparent;
            this.upgradeLink.Location = new System.Drawing.Point(169, 109);
            this.upgradeLink.Name = "upgradeLink";
            this.upgradeLink.Size = new System.Drawing.Size(201, 13);
            this.upgradeLink.TabIndex = 4;
            this.upgradeLink.TabStop = true;
            this.upgradeLink.Text = "Click here to download the latest version.";
            this.upgradeLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.upgradeLink_LinkClicked);
            // 
            // notNow
            // 
            this.notNow.BackColor = System.Drawing.SystemColors.Control;
            this.notNow.Location = new System.Drawing.Point(210, 8);
            this.notNow.Name = "notNow";
            this.notNow.Size = new System.Drawing.Size(100, 23);
            this.notNow.TabIndex = 1;
            this.notNow.Text = "Remind Me Later";
            this.notNow.UseVisualStyleBackColor = false;
            this.notNow.Click += new System.EventHandler(this.notNow_Click);
            // 
            // downloadUrlLabel
            // 
            this.downloadUrlLabel.AutoSize = true;
            this.downloadUrlLabel.BackColor = System.Drawing.Color.Transparent;
            this.downloadUrlLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.downloadUrlLabel.Location = new System.Drawing.Point(169, 92);
            this.downloadUrlLabel.Name = "downloadUrlLabel";
            this.downloadUrlLabel.Size = new System.Drawing.Size(92, 13);
            this.downloadUrlLabel.TabIndex = 5;
            this.downloadUrlLabel.Text = "Download URL";
            // 
            // splcTopBottom
            // 
            this.splcTopBottom.BackColor = System.Drawing.Color.DimGray;
            this.splcTopBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splcTopBottom.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splcTopBottom.IsSplitterFixed = true;
            this.splcTopBottom.Location = new System.Drawing.Point(0, 0);
            this.splcTopBottom.Name = "splcTopBottom";
            this.splcTopBottom.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splcTopBottom.Panel1
            // 
            this.splcTopBottom.Panel1.BackColor = System.Drawing.Color.LightGray;
            this.splcTopBottom.Panel1.Controls.Add(this.downloadUrlLabel);
            this.splcTopBottom.Panel1.Controls.Add(this.upgradeMessage);
            this.splcTopBottom.Panel1.Controls.Add(this.upgradeLink);
            // 
            // splcTopBottom.Panel2
            // 
            this.splcTopBottom.Panel2.BackgroundImage = global::TALDANEX.Properties.Resources.tsbg_bottom_large;
            this.splcTopBottom.Panel2.Controls.Add(this.notNow);
            this.splcTopBottom.Panel2.Controls.Add(this.skipVersion);
            this.splcTopBottom.Panel2.Controls.Add(this.update);
            this.splcTopBottom.Panel2.Controls.Add(this.btnOk);
            this.splcTopBottom.Panel2MinSize = 40;
            this.splcTopBottom.Size = new System.Drawing.Size(534, 228);
            this.splcTopBottom.SplitterDistance = 187;
            this.splcTopBottom.SplitterWidth = 1;
            this.splcTopBottom.TabIndex = 6;
            // 
            // btnOk
            // 
            this.btnOk.BackColor = System.Drawing.SystemColors.Control;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(422, 8);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(100, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Visible = false;
            // 
            // UpgradeVersion
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(534, 228);
            this.Controls.Add(this.splcTopBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = global::TALDANEX.TALDANEXResource.TALDANEXDefaultIcon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpgradeVersion";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "[From TALDANEXSettings]";
            this.splcTopBottom.Panel1.ResumeLayout(false);
            this.splcTopBottom.Panel1.PerformLayout();
            this.splcTopBottom.Panel2.ResumeLayout(false);
            this.splcTopBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
