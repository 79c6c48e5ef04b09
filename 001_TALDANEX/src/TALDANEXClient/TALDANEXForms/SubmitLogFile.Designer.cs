namespace TALDANEX.TALDANEXClient.TALDANEXForms {
    partial class SubmitLogFile {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label displayText;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label statusText;
        private System.Windows.Forms.SplitContainer splcTBsmall;

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.displayText = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.btnCancel = new System.Windows.Forms.Button();
            this.statusText = new System.Windows.Forms.Label();
            this.splcTBsmall = new System.Windows.Forms.SplitContainer();
            this.splcTBsmall.Panel1.SuspendLayout();
            this.splcTBsmall.Panel2.SuspendLayout();
            this.splcTBsmall.SuspendLayout();
            this.SuspendLayout();
            // 
            // displayText
            // 
            this.displayText.BackColor = System.Drawing.Color.Transparent;
            this.displayText.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.displayText.Location = new System.Drawing.Point(225, 31);
            this.displayText.Name = "displayText";
            this.displayText.Size = new System.Drawing.Size(232, 77);
            this.displayText.TabIndex = 0;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(224, 121);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(233, 13);
            this.progressBar1.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(422, 9);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // statusText
            // 
            this.statusText.AutoSize = true;
            this.statusText.BackColor = System.Drawing.Color.Transparent;
            this.statusText.Location = new System.Drawing.Point(224, 141);
            this.statusText.Name = "statusText";
            this.statusText.Size = new System.Drawing.Size(0, 13);
            this.statusText.TabIndex = 3;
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
            this.splcTBsmall.Panel1.Controls.Add(this.displayText);
            this.splcTBsmall.Panel1.Controls.Add(this.statusText);
            this.splcTBsmall.Panel1.Controls.Add(this.progressBar1);
            // 
            // splcTBsmall.Panel2
            // 
            this.splcTBsmall.Panel2.BackgroundImage = global::TALDANEX.Properties.Resources.tsbg_bottom_large;
            this.splcTBsmall.Panel2.Controls.Add(this.btnCancel);
            this.splcTBsmall.Panel2MinSize = 40;
            this.splcTBsmall.Size = new System.Drawing.Size(534, 228);
            this.splcTBsmall.SplitterDistance = 187;
            this.splcTBsmall.SplitterWidth = 1;
            this.splcTBsmall.TabIndex = 13;
            // 
            // SubmitLogFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(534, 228);
            this.Controls.Add(this.splcTBsmall);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SubmitLogFile";
            this.ShowIcon = false;
            this.Text = "[From TALDANEXSettings]";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SubmitLogFile_FormClosing);
            this.splcTBsmall.Panel1.ResumeLayout(false);
            this.splcTBsmall.Panel1.PerformLayout();
            this.splcTBsmall.Panel2.ResumeLayout(false);
            this.splcTBsmall.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private void SubmitLogFile_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
            _formDisposed = true;
        }

        #endregion
    }
}
