using System.ComponentModel;
using System.Windows.Forms;

namespace TALDANEX.TALDANEXClient.TALDANEXForms
{
    partial class PurchaseActivationFailed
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
            this.components = new System.ComponentModel.Container();
            this.lblActivationFailed = new System.Windows.Forms.Label();
            this.lblActivationFailedMsg = new System.Windows.Forms.Label();
            this.purchaseErrorProvider = new ErrorProvider(this.components);

            ((System.ComponentModel.ISupportInitialize)(this.purchaseErrorProvider)).BeginInit();
            this.SuspendLayout();

            // 
            // lblActivationFailed
            // 
            this.lblActivationFailed.AutoSize = true;
            this.lblActivationFailed.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblActivationFailed.Location = new System.Drawing.Point(4, 16);
            this.lblActivationFailed.Name = "lblActivationFailed";
            this.lblActivationFailed.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.lblActivationFailed.Size = new System.Drawing.Size(281, 18);
            this.lblActivationFailed.TabIndex = 19;
            this.lblActivationFailed.Text = "There was an error with your activation  ";

            // 
            // lblActivationFailedMsg
            // 
            this.lblActivationFailedMsg.Font = new System.Drawing.Font("Tahoma", 8.75F);
            this.lblActivationFailedMsg.Location = new System.Drawing.Point(6, 37);
            this.lblActivationFailedMsg.Name = "lblActivationFailedMsg";
            this.lblActivationFailedMsg.Size = new System.Drawing.Size(382, 149);
            this.lblActivationFailedMsg.TabIndex = 20;
            this.lblActivationFailedMsg.Text = "lblActivationFailedMsg";

            // 
            // purchaseErrorProvider
            // 
            this.purchaseErrorProvider.BlinkRate = 200;
            this.purchaseErrorProvider.BlinkStyle = ErrorBlinkStyle.AlwaysBlink;
            this.purchaseErrorProvider.ContainerControl = this;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblActivationFailed);
            this.Controls.Add(this.lblActivationFailedMsg);
            this.Name = "PurchaseActivationFailed";
            ((System.ComponentModel.ISupportInitialize)(this.purchaseErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private Label lblActivationFailed;
        private Label lblActivationFailedMsg;
        private ErrorProvider purchaseErrorProvider;
    }
}
