namespace TALDANEX.TALDANEXClient.TALDANEXForms
{
    partial class PurchaseActivationKey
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PurchaseActivationKey));
            this.lblMainText = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblNote = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblMainText
            // 
            this.lblMainText.Font = new System.Drawing.Font("Tahoma", 8.75F);
            this.lblMainText.Location = new System.Drawing.Point(6, 18);
            this.lblMainText.Name = "lblMainText";
            this.lblMainText.Size = new System.Drawing.Size(382, 65);
            this.lblMainText.TabIndex = 0;
            this.lblMainText.Text = resources.GetString("lblMainText.Text");
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(69, 91);
            this.progressBar1.Maximum = 150;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(256, 14);
            this.progressBar1.Step = 5;
            this.progressBar1.TabIndex = 13;
            this.progressBar1.Visible = false;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.Location = new System.Drawing.Point(147, 145);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 23);
            this.btnCancel.TabIndex = 16;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblNote
            // 
            this.lblNote.Font = new System.Drawing.Font("Tahoma", 8.75F);
            this.lblNote.Location = new System.Drawing.Point(68, 108);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(259, 34);
            this.lblNote.TabIndex = 17;
            this.lblNote.Text = "NOTE: It might take up to a minute to active the product after payment was finished.";
            this.lblNote.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblNote.Visible = false;
            // 
            // PurchaseActivationKey
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblNote);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lblMainText);
            this.Name = "PurchaseActivationKey";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblMainText;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblNote;
    }
}
