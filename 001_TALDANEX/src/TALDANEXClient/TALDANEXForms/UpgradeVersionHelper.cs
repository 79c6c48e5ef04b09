/*
 * Checks the server for a newer version in the background and decides whether to show an
 * UpgradeVersion window. DetectVersion subscribes to a Serverprocessing object's completion and
 * failure events and starts its asynchronous check; errors while starting are only logged. The
 * manual flag from the constructor decides what the events show: a manual check always reports its
 * result, even none or an error. An automatic one shows only a new version that is critical or not
 * skipped in the data store.
 */
using System;
using System.Windows.Forms;
using TALDANEX.TALDANEXClient.UIHelper;

namespace TALDANEX.TALDANEXClient.TALDANEXForms
{
    public class UpgradeVersionHelper
    {
        #region Init Variables
        Serverprocessing sp;
        /// <summary>
        /// True when the user asked for the check; only then are "no updates" and error results
        /// shown.
        /// </summary>
        bool m_fManualCheck;
        #endregion

        #region Public Methods
        public UpgradeVersionHelper(bool fShowNoUpdate)
        {
            m_fManualCheck = fShowNoUpdate;
        }

        public void DetectVersion()
        {
            try
            {
                Logger.Log("UpgradeVersionHelper : DetectVersion : Beginning");
                sp = new Serverprocessing(new UpgradeVersionInfo());
                sp.ProcessingcompleteUpgradeVersion += new EventHandler<ProcessingCompletedEventUpgradeVersion>(UpgradeVersion_ProccessingComplete);
                sp.Processingfailed += new EventHandler<ProcessingFailedEvent>(UpgradeVersion_ProccessingFailed);
                sp.HandleUpgradeVersionAsynch();
                Logger.Log("UpgradeVersionHelper : DetectVersion : Complete");
            }
            catch (Exception exc)
            {
                Logger.Log("UpgradeVersionHelper : DetectVersion : Exception : " + exc.Message);
            }
        }
        #endregion

        #region Private Methods
        void UpgradeVersion_ProccessingComplete(object sender, ProcessingCompletedEventUpgradeVersion e)
        {
            // The data store uses its form only while it reads the stored data.
            Form dataStoreForm = new Form();
            ClientStorage.DataStore datastore = new ClientStorage.DataStore(dataStoreForm);
            dataStoreForm.Dispose();

            // A null NewVersion means no newer version; an automatic check shows nothing then.
            if (e.VersionInfo.NewVersion == null)
            {
                if (m_fManualCheck)
                {
                    UpgradeVersion up_version = new UpgradeVersion(false, false, false, "There are no updates available.", "", "", "");
                    up_version.ShowDialog();
                    up_version.Dispose();
                }
            }
            else
            {
                if (m_fManualCheck)
                {
                    UpgradeVersion up_version = new UpgradeVersion(e.VersionInfo);
                    up_version.ShowDialog();
                    up_version.Dispose();
                }
                else
                {
                    // For example, an automatic check finds a version the user chose to skip:
                    // nothing is shown unless IsCritical is true, in which case the window opens
                    // anyway.
                    if ((!datastore.SkipVersionUpgrade(e.VersionInfo.NewVersion)) || e.VersionInfo.IsCritical)
                    {
                        UpgradeVersion form = new UpgradeVersion(e.VersionInfo);
                        // Shown modeless and not disposed here, so the handler returns without
                        // waiting for the user.
                        form.Show();
                    }                    
                }
            }
        }

        void UpgradeVersion_ProccessingFailed(object sender, ProcessingFailedEvent e)
        {
            // Every failure is logged, but the user sees it only on a manual check.
            Logger.Log("UpgradeVersionHelper : DetectVersion : Failed : " + e.FailureInformation.Message);
            if (m_fManualCheck)
            {
                UpgradeVersion up_version = new UpgradeVersion(false, false, false, "There was an error checking for updates.", "", "", "");
                up_version.ShowDialog();
                up_version.Dispose();
            }
        }
        #endregion
    }
}
