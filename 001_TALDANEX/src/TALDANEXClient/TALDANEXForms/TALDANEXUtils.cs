/*
 * Static helpers that the client's forms call to show modal dialogs, check for trial expiry and
 * updates, center controls and pick the "Single" license price, together with GlobaDataStore,
 * which holds one shared client DataStore. The register and purchase dialogs can change licensing,
 * so after they close the shared store is rebuilt and the matching static event is raised, letting
 * listeners see the new state. The store is built lazily on the first read of DataStore, rebuilt
 * on demand by RefreshDataStore, and can be replaced from a separate thread by
 * AsyncGetDataStoreFromServer. Every build goes through one hidden Form that lives as long as the
 * class.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using TALDANEX.TALDANEXClient.ClientStorage;
using TALDANEX.TaldanexWebService;

namespace TALDANEX.TALDANEXClient.TALDANEXForms
{
    public static class TALDANEXUtils
    {
		#region Member variables

        private static string m_strTraceFilePath;
        
        #endregion

        #region Static constructor
        static TALDANEXUtils() { }
        #endregion

        #region Public Support methods

        public static void ShowRegisterForm()
        {
            RegisterForm frmRegister = new RegisterForm();
            frmRegister.ShowDialog();

            //make sure we refresh the global data store incase the user cancels the register
            // form and returns to app, ensures correct project state.
            GlobaDataStore.RefreshDataStore();
            // Raises ProductRegistered only when the rebuilt store reports registration, so
            // closing the dialog without registering raises nothing.
            if (GlobaDataStore.DataStore.UserRegistered)
                GlobaDataStore.DoProductRegistered();
        }

        public static void ShowPurchaseForm()
        {
            // A failure in the dialog or the refresh is caught here: a box naming this method
            // appears first, then the exception form, and no event is raised.
            try
            {
                PurchaseForm frmPurchase = new PurchaseForm();
                frmPurchase.ShowDialog();

                //make sure we refresh the global data store incase the user cancels the upgrade
                // form and returns to app, ensures correct project state.
                GlobaDataStore.RefreshDataStore();
                if (GlobaDataStore.DataStore.GetProductState ==ClientStorage.ProductState.Activated)
                    GlobaDataStore.DoProductActivated();
            }
            catch (Exception ex)
            {
                MessageBox.Show("ShowPurchaseForm");
                TaldanexExceptionForm exFrm = new TaldanexExceptionForm( ex, "" );
                exFrm.ShowDialog();
            }
        }

        public static void ShowAboutForm()
        {
            AboutForm aboutFrm = new AboutForm();
            aboutFrm.ShowDialog();
        }

        public static void ShowFeedbackForm()
        {
            FeedbackForm fbFrm = new FeedbackForm();
            fbFrm.ShowDialog();
        }

        public static bool DoCheckForExpiration()
        {
            
            bool bIsExpieredTrial = false;
            
            try
            {
                ClientStorage.ProductState productState = GlobaDataStore.DataStore.GetProductState;

                // Both expired states count; the dialog only offers the purchase route, which runs
                // when it returns OK.
                if (productState == ClientStorage.ProductState.ExpiredTrial || productState == ClientStorage.ProductState.ExpiredNoDataStore)
                {
                    TrialExpiredForm trialExpiredFrm = new TrialExpiredForm();
                    if (trialExpiredFrm.ShowDialog() == DialogResult.OK)
                        ShowPurchaseForm();
                }

                // State is read again because ShowPurchaseForm rebuilds the store; a purchase that
                // activates the product makes the result false even though the expiry form was
                // shown.
                productState = GlobaDataStore.DataStore.GetProductState;
                if (productState == ClientStorage.ProductState.ExpiredTrial || productState == ClientStorage.ProductState.ExpiredNoDataStore)
                    bIsExpieredTrial = true;
                
            }
            catch ( Exception ex)
            {
                // On failure the method reports the error and returns false, the same as not
                // expired.
                MessageBox.Show("DoCheckForExpiration");
                TaldanexExceptionForm exFrm = new TaldanexExceptionForm(ex, "");
                exFrm.ShowDialog();
            }			
			
            return bIsExpieredTrial;
        }

        public static void DoCheckForUpdate(bool fManualCheck)
        {
            UpgradeVersionHelper helper = new UpgradeVersionHelper(fManualCheck);
            helper.DetectVersion();
        }

        #endregion

        #region Internal Support methods
        internal static bool CheckLoggingValue()
        {
            return GlobaDataStore.DataStore.EnableLogging;
        }

        internal static void SetLoggingValue(bool fEnable)
        {
        }

        

        /// <summary>
        /// Returns the top offset that centers ctrl in its parent, and ctrl.Parent must be set. For
        /// example, a parent 301 high and a ctrl 100 high give (301-100)/2 = 100, because integer
        /// division truncates; a ctrl taller than its parent gives a negative offset.
        /// </summary>
        internal static int CenterChildVertical(Control ctrl)
        {
            int nheightParent = ctrl.Parent.Height;
            return (nheightParent - ctrl.Height) / 2;
        }

        /// <summary>
        /// Same rule on widths: a parent 500 wide and a ctrl 120 wide give 190.
        /// </summary>
        internal static int CenterChildHorizontal(Control ctrl)
        {
            int nwidthParent = ctrl.Parent.Width;
            return (nwidthParent - ctrl.Width) / 2;
        }

        // Get us the "standard" license level
        public static LicenseLevelsPrice GetStandardLicense()
        {
            // Stays null when no entry's LicenseLevel equals "Single" exactly (the comparison is
            // case-sensitive), so callers must handle null.
            LicenseLevelsPrice licenseLevelsPrice = null;
            foreach (LicenseLevelsPrice levelPrice in GlobaDataStore.DataStore.AvailableLicenseLevels)
            {
                if (levelPrice.LicenseLevel == "Single")
                {
                    licenseLevelsPrice = levelPrice;
                    // If the list holds several "Single" entries, the first one wins.
                    break;
                }
            }
            return licenseLevelsPrice;
        }

        #endregion
    }

    public static class GlobaDataStore
    {
        /// <summary>
        /// Hidden form created once in the static constructor and passed to every DataStore build;
        /// nothing here shows it.
        /// </summary>
        static private Form s_gDSForm;
        static private ClientStorage.DataStore s_gDataStore;

        static GlobaDataStore()
        {
            s_gDSForm = new Form();
            s_gDataStore = null;
        }

        public static void RefreshDataStore()
        {
            s_gDataStore = new ClientStorage.DataStore(s_gDSForm);
        }

        /// <summary>
        /// Lazy accessor: the first read builds the store, and later reads return the same instance
        /// until RefreshDataStore or the server thread replaces it.
        /// </summary>
        public static ClientStorage.DataStore DataStore
        {
            get
            {
                if (s_gDataStore == null)
                {
                    RefreshDataStore();
                }

                return s_gDataStore;
            }
        }

        static public event EventHandler ProductRegistered;
        static public event EventHandler ProductActivated;

        static internal void DoProductRegistered()
        {
            if (ProductRegistered != null)
            {
                // The sender is null because the class is static, so handlers cannot use it.
                ProductRegistered(null, new EventArgs());
            }
        }

        static internal void DoProductActivated()
        {
            if (ProductActivated != null)
            {
                ProductActivated(null, new EventArgs());
            }
        }

        static void _GetDataStoreFromServerThread()
        {
            try
            {
                // Built with the extra true argument, unlike RefreshDataStore. Any exception is
                // swallowed, so on failure the earlier store stays in place and no error reaches
                // the user.
                s_gDataStore = new ClientStorage.DataStore(s_gDSForm, true);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Get the data store from the server in the backgroiund, without user interaction
        /// </summary>
        public static void AsyncGetDataStoreFromServer()
        {
            ThreadStart thrdStrt = new ThreadStart(_GetDataStoreFromServerThread);

            // A new Thread is a foreground thread by default, so the process does not exit until
            // the fetch ends. Callers get no signal when it finishes, and reads of DataStore
            // before then return the old instance.
            Thread thrd = new Thread(thrdStrt);

            thrd.Start();
        }
    }
}
