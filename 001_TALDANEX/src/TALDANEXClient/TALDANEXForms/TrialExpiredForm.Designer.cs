namespace TALDANEX.TALDANEXClient.TALDANEXForms
{
    partial class TrialExpiredForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.downloadUrlLabel = new System.Windows.Forms.Label();
            this.upgradeLink = new System.Windows.Forms.LinkLabel();
            this.btnPurchase = new System.Windows.Forms.Button();
            this.btnLater = new System.Windows.Forms.Button();
            this.upgradeMessage = new System.Windows.Forms.Label();
            this.splcTBsmall = new System.Windows.Forms.SplitContainer();
            this.splcTBsmall.Panel1.SuspendLayout();
            this.splcTBsmall.Panel2.SuspendLayout();
            this.splcTBsmall.SuspendLayout();
            this.SuspendLayout();
            // 
            // downloadUrlLabel
            // 
            this.downloadUrlLabel.AutoSize = true;
            this.downloadUrlLabel.BackColor = System.Drawing.Color.Transparent;
            this.downloadUrlLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.downloadUrlLabel.Location = new System.Drawing.Point(166, 96);
            this.downloadUrlLabel.Name = "downloadUrlLabel";
            this.downloadUrlLabel.Size = new System.Drawing.Size(103, 13);
            this.downloadUrlLabel.TabIndex = 11;
            this.downloadUrlLabel.Text = "Information URL:";
            // 
            // upgradeLink
            // 
            this.upgradeLink.AutoSize = true;
            this.upgradeLink.BackColor = System.Drawing.Color.Transparent;
            this.upgradeLink.Location = new System.Drawing.Point(166, 113);
            this.upgradeLink.Name = "upgradeLink";
            this.upgradeLink.Size = new System.Drawing.Size(98, 13);
            this.upgradeLink.TabIndex = 10;
            this.upgradeLink.TabStop = true;
            this.upgradeLink.Text = "[From TALDANEXSettings]";
            this.upgradeLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.upgradeLink_LinkClicked);
            // 
            // btnPurchase
            // 
            this.btnPurchase.BackColor = System.Drawing.SystemColors.Control;
            this.btnPurchase.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnPurchase.Location = new System.Drawing.Point(422, 9);
            this.btnPurchase.Name = "btnPurchase";
            this.btnPurchase.Size = new System.Drawing.Size(100, 23);
            this.btnPurchase.TabIndex = 8;
            this.btnPurchase.Text = "Purchase Now";
            this.btnPurchase.UseVisualStyleBackColor = false;
            // 
            // btnLater
            // 
            this.btnLater.BackColor = System.Drawing.SystemColors.Control;
            this.btnLater.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnLater.Location = new System.Drawing.Point(316, 9);
            this.btnLater.Name = "btnLater";
            this.btnLater.Size = new System.Drawing.Size(100, 23);
            this.btnLater.TabIndex = 7;
            this.btnLater.Text = "Remind Me Later";
            this.btnLater.UseVisualStyleBackColor = false;
            // 
            // upgradeMessage
            // 
            this.upgradeMessage.AutoSize = true;
            this.upgradeMessage.BackColor = System.Drawing.Color.Transparent;
            this.upgradeMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.upgradeMessage.Location = new System.Drawing.Point(166, 54);
            this.upgradeMessage.Name = "upgradeMessage";
            this.upgradeMessage.Size = new System.Drawing.Size(116, 13);
            this.upgradeMessage.TabIndex = 6;
            this.upgradeMessage.Text = "[From TALDANEXSettings]";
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
            this.splcTBsmall.Panel1.Controls.Add(this.upgradeMessage);
            this.splcTBsmall.Panel1.Controls.Add(this.downloadUrlLabel);
            this.splcTBsmall.Panel1.Controls.Add(this.upgradeLink);
            // 
            // splcTBsmall.Panel2
            // 
            this.splcTBsmall.Panel2.BackgroundImage = global::TALDANEX.Properties.Resources.tsbg_bottom_large;
            this.splcTBsmall.Panel2.Controls.Add(this.btnPurchase);
            this.splcTBsmall.Panel2.Controls.Add(this.btnLater);
            this.splcTBsmall.Panel2MinSize = 40;
            this.splcTBsmall.Size = new System.Drawing.Size(534, 228);
            this.splcTBsmall.SplitterDistance = 187;
            this.splcTBsmall.SplitterWidth = 1;
            this.splcTBsmall.TabIndex = 13;
            // 
            // TrialExpiredForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(534, 228);
            this.Controls.Add(this.splcTBsmall);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TrialExpiredForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "[From TALDANEXSettings]";
            this.splcTBsmall.Panel1.ResumeLayout(false);
            this.splcTBsmall.Panel1.PerformLayout();
            this.splcTBsmall.Panel2.ResumeLayout(false);
            this.splcTBsmall.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label downloadUrlLabel;
        private System.Windows.Forms.LinkLabel upgradeLink;
        private System.Windows.Forms.Button btnPurchase;
        private System.Windows.Forms.Button btnLater;
        private System.Windows.Forms.Label upgradeMessage;
        private System.Windows.Forms.SplitContainer splcTBsmall;

    }
}
