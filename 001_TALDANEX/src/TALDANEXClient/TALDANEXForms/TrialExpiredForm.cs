/*
 * Trial-expired dialog that fills its title, message, icon, background and link from
 * TALDANEXSettings. Purchase Now closes with DialogResult.OK and Remind Me Later with Cancel, so
 * the caller reads the choice from ShowDialog.
 */
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using TALDANEX.TALDANEXClient.UIHelper;

namespace TALDANEX.TALDANEXClient.TALDANEXForms
{
    public partial class TrialExpiredForm : Form
    {
        public TrialExpiredForm()
        {
            InitializeComponent();
            // This must run after InitializeComponent, because it writes to the controls created
            // there.
            ChangeComponent();
        }

        private void ChangeComponent()
        {
            splcTBsmall.Panel1.BackgroundImage = TALDANEXInitializer.TALDANEXSettings.DialogBackgroundTopSmall;
            Icon = TALDANEXInitializer.TALDANEXSettings.DialogIcon;
            Text = TALDANEXInitializer.TALDANEXSettings.TrialExpiredForm_Header;

            upgradeMessage.Text = TALDANEXInitializer.TALDANEXSettings.TrialExpiredForm_Message;

            upgradeLink.Text = TALDANEXInitializer.TALDANEXSettings.TrialExpiredForm_LinkTitle;
            // The link spans the whole title and carries the web page URL as LinkData, which the
            // click handler opens.
            upgradeLink.Links.Add(0, upgradeLink.Text.Length, TALDANEXInitializer.TALDANEXSettings.WebPageUrl);
        }

        private void upgradeLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Launch the hyperlink in browser.
            System.Diagnostics.Process.Start(e.Link.LinkData as string);
        }
    }
}
