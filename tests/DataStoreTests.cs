using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using TALDANEX.TALDANEXClient.ClientStorage;
using TALDANEX.TALDANEXClient.TALDANEXForms;
using Xunit;
using DataStore = TALDANEX.TALDANEXClient.ClientStorage.DataStore;

namespace ProductiveClip.Tests
{
    /// <summary>
    /// The licence and trial rules of the data store, with the licence server's stand-in refusing.
    /// </summary>
    [Collection("Host")]
    public class DataStoreTests
    {
        private readonly HostFixture m_host;

        public DataStoreTests(HostFixture host)
        {
            m_host = host;
            host.UseSettings(new ProductiveClipTaldanexSettings());
        }

        /// <summary>
        /// Sets the stored trial start and saves the store, as time passing would.
        /// </summary>
        private static void SetStartDate(DateTime startDate)
        {
            // ChangeStore edits a new DataStore's private m_storage through reflection, saves it,
            // then refreshes GlobaDataStore, so the assertions that follow see the new date.
            HostFixture.ChangeStore(config => config.DataStoreSettings.StartDate = startDate);
        }

        [Fact]
        public void FirstStartWithTheServerRefusingIsAThirtyDayOfflineTrial()
        {
            Assert.Equal(ProductState.NoDataStore, GlobaDataStore.DataStore.GetProductState);
            // A first start gives the whole 30-day trial.
            Assert.Equal(30, GlobaDataStore.DataStore.TrialDaysLeft);
            Assert.True(File.Exists(m_host.DataStoreFile));
            // False means the start check found nothing to stop for, so no dialog is opened here.
            Assert.False(TALDANEXUtils.DoCheckForExpiration());
        }

        [Fact]
        public void ATrialPastItsLengthIsExpiredAndTheStartCheckSaysSo()
        {
            // 31 days back is one day past the 30-day trial, so the state becomes expired.
            SetStartDate(DateTime.UtcNow.AddDays(-31));
            Assert.Equal(ProductState.ExpiredNoDataStore, GlobaDataStore.DataStore.GetProductState);

            // The trial-expired dialog is answered with Cancel, so nothing is bought.
            HostFixture.Answering(dialog => dialog.DialogResult = DialogResult.Cancel,
                () => Assert.True(TALDANEXUtils.DoCheckForExpiration()));

            // Exactly 30 days back is still a trial, with 0 days left, so day 30 is the last
            // usable day.
            SetStartDate(DateTime.UtcNow.AddDays(-30));
            Assert.Equal(ProductState.NoDataStore, GlobaDataStore.DataStore.GetProductState);
            Assert.Equal(0, GlobaDataStore.DataStore.TrialDaysLeft);
        }

        [Fact]
        public void AStartDateInTheFutureIsTreatedAsExpired()
        {
            // A start date ahead of the clock counts as expired, so setting the date forward
            // cannot lengthen the trial.
            SetStartDate(DateTime.UtcNow.AddDays(2));
            Assert.Equal(ProductState.ExpiredNoDataStore, GlobaDataStore.DataStore.GetProductState);
        }

        [Fact]
        public void OfflineKeysOfTheWrongLengthOrSignatureAreRefused()
        {
            DataStore dataStore = new DataStore(new Form());
            string machineID = DataStore.CreateUniqueMachineID();
            // Twenty zero bytes make the key of the wrong length.
            string shortKey = Convert.ToBase64String(new byte[20]);
            byte[] signature = new byte[40];
            // A fixed seed gives the same forged bytes on every run, so a failure can be repeated.
            new Random(1).NextBytes(signature);
            string forgedKey = Convert.ToBase64String(signature);

            foreach (string key in new[] { shortKey, forgedKey })
            {
                Assert.False(dataStore.VerifyOfflineKey(key, "Single", machineID));
                Assert.False(dataStore.SetRegistrationKey(key, "Single"));
            }
            // After a refresh the state is still NoDataStore, which shows that neither refused key
            // was stored.
            GlobaDataStore.RefreshDataStore();
            Assert.Equal(ProductState.NoDataStore, GlobaDataStore.DataStore.GetProductState);
        }

        [Fact]
        public void TheEncryptedStoreReadsBackAndIsRebuiltWhenCorrupt()
        {
            // Setting UploadLogFile saves the store, which the raw-bytes check on the next line
            // then reads.
            new DataStore(new Form()).UploadLogFile = true;
            Assert.DoesNotContain("ClientAppConfig", Encoding.UTF8.GetString(File.ReadAllBytes(m_host.DataStoreFile)));
            // A second instance reads the flag back from the file, so it round-trips through
            // encryption.
            Assert.True(new DataStore(new Form()).UploadLogFile);

            File.WriteAllText(m_host.DataStoreFile, "not an encrypted store");
            // A store that cannot be read does not throw: it is rebuilt with defaults, the flag
            // false and a fresh 30-day trial.
            DataStore rebuilt = new DataStore(new Form());
            Assert.False(rebuilt.UploadLogFile);
            Assert.Equal(ProductState.NoDataStore, rebuilt.GetProductState);
            Assert.Equal(30, rebuilt.TrialDaysLeft);
        }

        [Fact]
        public void SkipVersionUpgradeHonoursTheSkippedVersionAndTheReminderDelay()
        {
            DataStore dataStore = new DataStore(new Form());
            // With no skipped version stored, nothing is skipped.
            Assert.False(dataStore.SkipVersionUpgrade("1.1.0.0"));

            dataStore.VersionToSkip = "1.1.0-Beta";
            // The stored "1.1.0-Beta" matches "1.1.0-BETA", so the comparison ignores case; a new
            // instance sees the value, so the setter saved it.
            Assert.True(new DataStore(new Form()).SkipVersionUpgrade("1.1.0-BETA"));

            // A delay date three days back still skips a new version, while seven days back no
            // longer does, so the reminder delay ends between the two.
            dataStore.VersionUpgradeDelayDate = DateTime.Now.AddDays(-3);
            Assert.True(new DataStore(new Form()).SkipVersionUpgrade("1.2.0.0"));
            dataStore.VersionUpgradeDelayDate = DateTime.Now.AddDays(-7);
            Assert.False(new DataStore(new Form()).SkipVersionUpgrade("1.2.0.0"));
        }
    }
}
