using System;
using System.Windows.Forms;
using TALDANEX.TALDANEXClient.TALDANEXForms;

namespace TALDANEXExample
{
    /// <summary>
    /// Makes the library calls that Productive Clip does not: "about" shows the About dialog,
    /// "update" checks for a new version, "exception LOGFILE" reports a thrown exception with its
    /// log, "log LOGFILE" uploads a log file.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // An exception in an event handler, such as a web page that cannot be opened here, is
            // shown and the program goes on, as with Windows' own exception dialog.
            Application.ThreadException += delegate (object sender, System.Threading.ThreadExceptionEventArgs e)
            {
                MessageBox.Show(e.Exception.Message, "TALDANEX Example");
            };
            TALDANEXInitializer.TALDANEXSettings.Initialize(new ProductiveClip.ProductiveClipTaldanexSettings());
            if (TALDANEXUtils.DoCheckForExpiration())
                return;

            switch (args[0])
            {
                case "about":
                    TALDANEXUtils.ShowAboutForm();
                    break;
                case "update":
                    TALDANEXUtils.DoCheckForUpdate(true);
                    break;
                case "exception":
                    try
                    {
                        throw new InvalidOperationException("The example failed on purpose.");
                    }
                    catch (Exception ex)
                    {
                        new TaldanexExceptionForm(ex, args[1]).ShowDialog();
                    }
                    break;
                case "log":
                    new SubmitLogFile(args[1]).ShowDialog();
                    break;
            }
        }
    }
}
