namespace TALDANEX.TALDANEXClient.TALDANEXForms
{
    /// <summary>
    /// This class implements the Purchase form. 
    /// </summary>
    partial class PurchaseForm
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
            this.splcTopBottom = new System.Windows.Forms.SplitContainer();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnFinish = new System.Windows.Forms.Button();
            this.splcTopBottom.Panel2.SuspendLayout();
            this.splcTopBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // SplcTopBottom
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
            // 
            // splcTopBottom.Panel2
            // 
            this.splcTopBottom.Panel2.BackgroundImage = global::TALDANEX.Properties.Resources.tsbg_bottom_large;
            this.splcTopBottom.Panel2.Controls.Add(this.btnBack);
            this.splcTopBottom.Panel2.Controls.Add(this.btnNext);
            this.splcTopBottom.Panel2.Controls.Add(this.btnFinish);
            this.splcTopBottom.Panel2MinSize = 40;
            this.splcTopBottom.Size = new System.Drawing.Size(534, 228);
            this.splcTopBottom.SplitterDistance = 187;
            this.splcTopBottom.SplitterWidth = 1;
            this.splcTopBottom.TabIndex = 12;
            // 
            // btnBack
            // 
            this.btnBack.BackColor = System.Drawing.SystemColors.Control;
            this.btnBack.Location = new System.Drawing.Point(316, 9);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(100, 23);
            this.btnBack.TabIndex = 6;
            this.btnBack.Text = "<< Back";
            this.btnBack.UseVisualStyleBackColor = false;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnNext
            // 
            this.btnNext.BackColor = System.Drawing.SystemColors.Control;
            this.btnNext.Location = new System.Drawing.Point(422, 9);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(100, 23);
            this.btnNext.TabIndex = 4;
            this.btnNext.Text = "Next >>";
            this.btnNext.UseVisualStyleBackColor = false;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnFinish
            // 
            this.btnFinish.BackColor = System.Drawing.SystemColors.Control;
            this.btnFinish.Location = new System.Drawing.Point(422, 9);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(100, 23);
            this.btnFinish.TabIndex = 7;
            this.btnFinish.Text = "Finish";
            this.btnFinish.UseVisualStyleBackColor = false;
            this.btnFinish.Visible = false;
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
            // 
            // PurchaseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(534, 228);
            this.Controls.Add(this.splcTopBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = global::TALDANEX.TALDANEXResource.TALDANEXDefaultIcon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PurchaseForm";
            this.Text = "[From TALDANEXSettings]";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PurchaseForm_FormClosing);
            this.splcTopBottom.Panel2.ResumeLayout(false);
            this.splcTopBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splcTopBottom;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnFinish;
    }

}
