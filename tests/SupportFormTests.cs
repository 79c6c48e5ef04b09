using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TALDANEX.TALDANEXClient.TALDANEXForms;
using Xunit;

namespace ProductiveClip.Tests
{
    /// <summary>
    /// The library's support dialogs as the program calls them: About, the update check and the
    /// error report.
    /// </summary>
    [Collection("Host")]
    public class SupportFormTests
    {
        private readonly HostFixture m_host;

        public SupportFormTests(HostFixture host)
        {
            m_host = host;
            host.UseSettings(new ProductiveClipTaldanexSettings());
        }

        [Fact]
        public void EnableLoggingCheckedInAboutIsCheckedOnTheNextAbout()
        {
            // shown[i] records the checkbox state as each About opens; unchecked the first time
            // and checked the second shows the choice persists between openings.
            bool[] shown = new bool[2];
            for (int i = 0; i < 2; i++)
            {
                HostFixture.Answering(dialog =>
                {
                    CheckBox enableLogging = (CheckBox)dialog.Controls.Find("checkBox1", true)[0];
                    shown[i] = enableLogging.Checked;
                    enableLogging.Checked = true;
                    dialog.Close();
                }, TALDANEXUtils.ShowAboutForm);
            }
            Assert.Equal(new[] { false, true }, shown);
        }

        /// <summary>
        /// Runs a manual update check and returns the dialog's message and whether it offers Update
        /// Now. The check shows its dialog from its own thread.
        /// </summary>
        private string CheckForUpdate(string newestVersion, out bool offersUpdate)
        {
            // Writes the version the check will find before the check starts.
            File.WriteAllText(m_host.Root + "newest-version.txt", newestVersion + "\n");
            TALDANEXUtils.DoCheckForUpdate(true);
            // Only a visible UpgradeVersion counts, so an instance that is hidden or closing in
            // OpenForms is skipped.
            Func<UpgradeVersion> dialog = () => Application.OpenForms.OfType<UpgradeVersion>().FirstOrDefault(f => f.Visible);
            Assert.True(HostFixture.PumpUntil(() => dialog() != null));
            UpgradeVersion shown = dialog();
            string message = shown.Controls.Find("upgradeMessage", true)[0].Text;
            offersUpdate = shown.Controls.Find("update", true)[0].Visible;
            // The dialog belongs to the check's own thread, so Close is marshalled there with
            // Invoke.
            shown.Invoke(new MethodInvoker(shown.Close));
            // Waiting for the dialog to go stops the next check from finding this one.
            Assert.True(HostFixture.PumpUntil(() => dialog() == null));
            return message;
        }

        [Fact]
        public void AManualUpdateCheckSaysNoUpdatesOrOffersTheNewerVersion()
        {
            bool offersUpdate;
            try
            {
                Assert.Equal("There are no updates available.", CheckForUpdate("1.0.0.0", out offersUpdate));
                Assert.False(offersUpdate);
                Assert.Contains("1.1.0.0", CheckForUpdate("1.1.0.0", out offersUpdate));
                Assert.True(offersUpdate);
            }
            finally
            {
                File.WriteAllText(m_host.Root + "newest-version.txt", "1.0.0.0\n");
            }
        }

        [Fact]
        public void ASubmittedErrorReportShowsTheServersId()
        {
            TaldanexExceptionForm Report()
            {
                try
                {
                    throw new InvalidOperationException("A test failed on purpose.");
                }
                catch (Exception ex)
                {
                    // Built inside a catch so the exception has actually been thrown and carries a
                    // stack trace.
                    return new TaldanexExceptionForm(ex, "");
                }
            }
            string status = HostFixture.Submit(Report());

            // The report's ID is taken as the number of stored files, which relies on the server
            // numbering them from 1.
            int id = Directory.GetFiles(Path.Combine(m_host.ServerData, "exceptions")).Length;
            Assert.Equal("Error report " + id + " was received.", status);
            Assert.Contains("A test failed on purpose.", File.ReadAllText(Path.Combine(m_host.ServerData, "exceptions", id + ".txt")));

            // Without payment settings the report is shown in a message box, and the form closes
            // as soon as it is shown.
            HostFixture.ChangeStore(config => config.PaymentSettings = null);
            // Every dialog opened during the call is collected, so the assertion below can check
            // that exactly one appeared.
            List<Form> answered = new List<Form>();
            HostFixture.Answering(dialog => { answered.Add(dialog); dialog.Close(); }, () => Report().ShowDialog());
            // The single dialog is not the report form itself, which shows the report went to a
            // message box instead.
            Assert.IsNotType<TaldanexExceptionForm>(Assert.Single(answered));
        }
    }
}
