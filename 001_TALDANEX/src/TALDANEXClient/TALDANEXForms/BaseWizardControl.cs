/*
 * A transparent 396x187 user control whose empty internal virtual hooks for next, back,
 * form-closing and show events are there to be overridden; any hook a derived control leaves alone
 * does nothing.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace TALDANEX.TALDANEXClient.TALDANEXForms
{
    public class BaseWizardControl:UserControl
    {
        private System.ComponentModel.IContainer components;

        public BaseWizardControl()
        {
            InitializeComponent();
        }

        internal virtual void OnNextButtonClick()
        {

        }

        internal virtual void OnBackButtonClick()
        {

        }

        internal virtual void OnFormClosing()
        {

        }
        internal virtual void OnShowControl()
        {

        }

        /// <summary>
        /// This overload does not forward to the parameterless hook, so overriding one does not
        /// affect calls to the other.
        /// </summary>
        internal virtual void OnShowControl(string message)
        {
            
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BaseWizardControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Name = "BaseWizardControl";
            this.Size = new System.Drawing.Size(396, 187);
            this.ResumeLayout(false);

        }
    }
}
