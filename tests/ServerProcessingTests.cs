/*
 * Exercises Serverprocessing, which handles purchases, typed keys and log uploads, against the
 * host's local server. BuyNow runs HandleBuyNow on a worker thread while the calling thread may
 * act on it, and captures the FailureInfo delivered through the Processingfailed event.
 * QuickPollSettings shortens the poll count, poll interval and abort timer so each way a purchase
 * can end finishes in seconds. The polling test changes one settings instance, re-applies it with
 * UseSettings before each run and restores the defaults at the end. The log test checks that a
 * file larger than one chunk is rebuilt exactly from the server's index.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using TALDANEX.TALDANEXClient.TALDANEXForms;
using TALDANEX.TALDANEXClient.UIHelper;
using Xunit;

namespace ProductiveClip.Tests
{
    /// <summary>
    /// Productive Clip's settings with short polling values, so a purchase can be followed in a test.
    /// </summary>
    class QuickPollSettings : ProductiveClipTaldanexSettings
    {
        /// <summary>
        /// Public fields so a test can change them between runs; the overrides read them on each
        /// access, and the test calls UseSettings again after every change.
        /// </summary>
        public int Polls = 3, Interval = 100, Abort = 5000;
        protected override int MaxPollNum { get { return Polls; } }
        protected override int DefaultPollingInterval { get { return Interval; } }
        protected override int AbortTimerLength { get { return Abort; } }
    }

    [Collection("Host")]
    public class ServerProcessingTests
    {
        private readonly HostFixture m_host;

        public ServerProcessingTests(HostFixture host)
        {
            m_host = host;
        }

        /// <summary>
        /// Runs a purchase (or a typed key) for the invoice as BuyNowHelper does and returns the
        /// failure it ends in and how long it took.
        /// </summary>
        private static FailureInfo BuyNow(bool isProductKey, Action<Serverprocessing> whileRunning, out TimeSpan elapsed)
        {
            FailureInfo failure = null;
            // A new GUID on each call keeps every run's invoice distinct; isProductKey chooses the
            // single key check instead of the polling loop.
            Serverprocessing sp = new Serverprocessing(new BuyNowInfo("Single", Guid.NewGuid().ToString(), new Form(), isProductKey));
            // The handler runs on the worker thread; failure is read only after Join, which makes
            // the worker's write visible here.
            sp.Processingfailed += delegate (object sender, ProcessingFailedEvent e) { failure = e.FailureInformation; };
            Stopwatch watch = Stopwatch.StartNew();
            Thread worker = new Thread(sp.HandleBuyNow);
            worker.Start();
            // whileRunning runs on the calling thread alongside the worker, which is how the
            // cancel case can call Cancelprocessing in the middle of polling.
            whileRunning(sp);
            worker.Join();
            elapsed = watch.Elapsed;
            return failure;
        }

        [Fact]
        public void PollingStopsAtItsCountAtTheAbortTimeAndOnCancel()
        {
            QuickPollSettings settings = new QuickPollSettings();
            m_host.UseSettings(settings);
            TimeSpan elapsed;

            // A typed key is asked for once; the stand-in never has a key, so its reason is shown.
            FailureInfo failure = BuyNow(true, sp => { }, out elapsed);
            Assert.Contains("No payment", failure.Message);
            Assert.Equal(FailureInfo.AlertType.None, failure.Alert);

            failure = BuyNow(false, sp => { }, out elapsed);
            Assert.Contains("No payment", failure.Message);
            // Three polls 100 ms apart leave two intervals between them, so the run takes at least
            // about 200 ms before it ends with the server's own reason.
            Assert.InRange(elapsed.TotalMilliseconds, 200, 4000);

            // A thousand polls 100 ms apart would take about 100 s, so the 600 ms abort timer is
            // what ends this run.
            settings.Polls = 1000;
            settings.Abort = 600;
            m_host.UseSettings(settings);
            failure = BuyNow(false, sp => { }, out elapsed);
            Assert.Equal("The purchase was not completed in time.", failure.Message);
            Assert.InRange(elapsed.TotalMilliseconds, 600, 4000);

            // Raising the abort timer to 60 s leaves the cancel after 500 ms as the only thing
            // that can end this run.
            settings.Abort = 60000;
            m_host.UseSettings(settings);
            failure = BuyNow(false, sp => { Thread.Sleep(500); sp.Cancelprocessing(); }, out elapsed);
            Assert.Equal("The activation was cancelled.", failure.Message);
            Assert.InRange(elapsed.TotalMilliseconds, 500, 4000);
            // Restores the defaults so later tests in the collection are not left with the short
            // polling values.
            m_host.UseSettings(new ProductiveClipTaldanexSettings());
        }

        [Fact]
        public void AnUnreachableServiceAndARefusalGiveDifferentFailureInfo()
        {
            TimeSpan elapsed;
            // A refusal from a reachable server carries no exception and no alert.
            FailureInfo refusal = BuyNow(true, sp => { }, out elapsed);
            Assert.Equal(FailureInfo.AlertType.None, refusal.Alert);
            Assert.Null(refusal.WebServiceException);

            IWebProxy proxy = WebRequest.DefaultWebProxy;
            // Sending every request through this proxy address makes the service unreachable
            // without touching the server; the finally block restores the old proxy so other tests
            // are unaffected.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1/");
            try
            {
                FailureInfo unreachable = BuyNow(true, sp => { }, out elapsed);
                Assert.Equal(FailureInfo.AlertType.Port, unreachable.Alert);
                Assert.NotNull(unreachable.WebServiceException);
                // VerifyWebConnection throws Webserviceconnectionexception instead of reporting
                // through FailureInfo; log-file info with zeros and an empty name is enough to
                // build the processor for this call.
                Assert.Throws<Webserviceconnectionexception>(() => new Serverprocessing(new SubmitLogFileInfo(0, 0, "", null)).VerifyWebConnection());
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
            }
        }

        [Fact]
        public void EveryByteOfAMultiChunkLogReachesTheStandIn()
        {
            string logFile = m_host.Root + "upload.log";
            StringBuilder text = new StringBuilder();
            // Lines are appended until the text reaches 70000 characters, which the chunk count
            // asserted at the end expects to split into exactly three chunks.
            for (int line = 0; text.Length < 70000; line++)
                text.Append("line " + line + " of the log\r\n");
            File.WriteAllText(logFile, text.ToString());

            // The dialog is shown only after the stand-in has the first chunk, so its reply can come
            // before the window does.
            string index = Path.Combine(m_host.ServerData, "logs", "index.txt");
            // Index lines are counted first so the wait below notices a new upload rather than an
            // older one.
            int before = File.Exists(index) ? File.ReadAllLines(index).Length : 0;
            SubmitLogFile form = new SubmitLogFile(logFile);
            Assert.True(SpinWait.SpinUntil(() => File.Exists(index) && File.ReadAllLines(index).Length > before, 10000));
            // The extra half second gives the server's reply time to arrive before the window
            // exists, the ordering this test covers.
            Thread.Sleep(500);
            form.Show();
            Button finish = (Button)form.Controls.Find("btnCancel", true)[0];
            // The cancel button's caption turning to Finish is the sign that the upload has ended.
            Assert.True(HostFixture.PumpUntil(() => finish.Text == "Finish"));
            Label displayText = (Label)form.Controls.Find("displayText", true)[0];
            form.Close();

            // The chunks arrive from the end of the file backwards, so the last one holds its start.
            string[] lines = File.ReadAllLines(index);
            // Each index line is expected to hold a chunk number, a space and the log ID; the last
            // line belongs to this upload.
            string logID = lines.Last().Split(' ')[1];
            // Reversing this ID's lines puts the chunks back in file order; an = in the ID becomes
            // - in the chunk file names.
            string uploaded = string.Concat(lines.Where(l => l.Split(' ')[1] == logID).Reverse()
                .Select(l => File.ReadAllText(Path.Combine(m_host.ServerData, "logs", logID.Replace("=", "-") + "-chunk-" + l.Split(' ')[0] + ".txt"))));
            Assert.Equal(text.ToString(), uploaded);
            Assert.Equal(3, lines.Count(l => l.Split(' ')[1] == logID));
            // The dialog shows the ID without its first four characters.
            Assert.Contains(logID.Substring(4), displayText.Text);
        }
    }
}
