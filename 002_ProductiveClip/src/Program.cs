using System;
using System.Windows.Forms;
using TALDANEX.TALDANEXClient.ClientStorage;
using TALDANEX.TALDANEXClient.TALDANEXForms;
using WindowsApplication1;

namespace ProductiveClip
{
    static class Program
    {
        /// <summary>
        /// Hands the product's settings to the library; an expired trial that was not bought ends
        /// the program.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // An exception in an event handler, such as a web page that cannot be opened here, is
            // shown and the program goes on, as with Windows' own exception dialog.
            Application.ThreadException += delegate (object sender, System.Threading.ThreadExceptionEventArgs e)
            {
                MessageBox.Show(e.Exception.Message, "Productive Clip");
            };
            TALDANEXInitializer.TALDANEXSettings.Initialize(new ProductiveClipTaldanexSettings());
            if (TALDANEXUtils.DoCheckForExpiration())
            {
                return;
            }
            Application.Run(CreateMainForm());
        }

        /// <summary>
        /// Creates Form1 with the autostart preference and the licence state on the About tab; Buy
        /// Now is hidden once activated and Register once registered, also when that happens later.
        /// </summary>
        internal static Form1 CreateMainForm()
        {
            Form1 form = new Form1();
            form.SetAutoStartPref(AutoStart.Current.EnabledThroughStartupMenu);
            EventHandler showState = delegate
            {
                ProductState state = GlobaDataStore.DataStore.GetProductState;
                form.registeredLabel.Text = state.ToString();
                form.btnBuyNow.Visible = state != ProductState.Activated;
                form.btnRegister.Visible = !GlobaDataStore.DataStore.UserRegistered;
            };
            showState(null, EventArgs.Empty);
            GlobaDataStore.ProductActivated += showState;
            GlobaDataStore.ProductRegistered += showState;
            return form;
        }
    }
}
