using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TALDANEX.TALDANEXClient.TALDANEXForms;
using TALDANEX.TaldanexWebService;
using WebServiceStandIn;
using Xunit;
using DataStore = TALDANEX.TALDANEXClient.ClientStorage.DataStore;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ProductiveClip.Tests
{
    [CollectionDefinition("Host")]
    public class HostCollection : ICollectionFixture<HostFixture> { }

    /// <summary>
    /// Plays the machine the program starts on: a temporary install folder named in the
    /// registry file, the Windows-host stand-in's trace, the web service stand-in reached through
    /// http_proxy, and Productive Clip's settings handed to the library as Program does.
    /// </summary>
    public class HostFixture : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "pc-tests-" + Guid.NewGuid().ToString("N")) + "/";
        public readonly string RegistryFile, TraceFile, ServerData;
        public readonly StandInServer Server;

        public HostFixture()
        {
            Directory.CreateDirectory(Root);
            RegistryFile = Root + "registry.txt";
            File.WriteAllText(RegistryFile,
                "HKLM\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\tProductId\tREG_SZ\t55041-007-1234567-86310\n" +
                "HKLM\\Software\\ProductiveClip\tInstallLocation\tREG_SZ\t" + Root + "\n");
            TraceFile = Root + "trace.txt";
            ServerData = Root + "server";
            File.WriteAllText(Root + "newest-version.txt", "1.0.0.0\n");
            Environment.SetEnvironmentVariable("WINHOST_REGISTRY", RegistryFile);
            Environment.SetEnvironmentVariable("WINHOST_TRACE", TraceFile);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Root);
            Server = new StandInServer(0, ServerData, Root + "newest-version.txt");
            Server.Start();
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + Server.Port + "/");
            UseSettings(new ProductiveClipTaldanexSettings());
        }

        public string DataStoreFile { get { return Root + "SharedData/DataStore.dat"; } }

        /// <summary>
        /// Hands the settings over and starts again from no data store, as on a first start.
        /// </summary>
        public void UseSettings(TALDANEX.TALDANEXSettings settings)
        {
            TALDANEXInitializer.TALDANEXSettings.Initialize(settings);
            File.Delete(DataStoreFile);
            GlobaDataStore.RefreshDataStore();
        }

        /// <summary>
        /// Changes the stored data store and saves it, as time passing or the server's answer
        /// would.
        /// </summary>
        public static void ChangeStore(Action<ClientAppConfig> change)
        {
            DataStore dataStore = new DataStore(new Form());
            change((ClientAppConfig)typeof(DataStore).GetField("m_storage", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dataStore));
            typeof(DataStore).GetMethod("WriteDataToIsolatedStorage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dataStore, null);
            GlobaDataStore.RefreshDataStore();
        }

        /// <summary>
        /// Pumps messages until the condition holds or ten seconds pass.
        /// </summary>
        public static bool PumpUntil(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return condition();
        }

        /// <summary>
        /// Fills the named text boxes, clicks Submit and returns the status once the server has
        /// answered; it stays empty when the form refuses to send.
        /// </summary>
        public static string Submit(Form form, params string[] nameValues)
        {
            form.Show();
            for (int i = 0; i < nameValues.Length; i += 2)
                form.Controls.Find(nameValues[i], true)[0].Text = nameValues[i + 1];
            ((Button)form.Controls.Find("submit", true)[0]).PerformClick();
            Control status = form.Controls.Find("statusText", true)[0];
            Assert.True(HostFixture.PumpUntil(() => !status.Text.Contains("being submitted")));
            form.Close();
            return status.Text;
        }

        /// <summary>
        /// Runs show, handing every modal dialog it opens on this thread to answer, as a user
        /// would answer it.
        /// </summary>
        public static void Answering(Action<Form> answer, Action show)
        {
            EventHandler onIdle = delegate
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                    answer(dialog);
            };
            Application.Idle += onIdle;
            try
            {
                show();
            }
            finally
            {
                Application.Idle -= onIdle;
            }
        }

        public void Dispose()
        {
            Server.Dispose();
        }
    }
}
