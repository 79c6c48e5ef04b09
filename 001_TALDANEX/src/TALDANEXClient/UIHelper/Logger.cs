namespace TALDANEX.TALDANEXClient.UIHelper
{
	using System;
    using System.Diagnostics;

	public class Logger
	{
		private static bool bSetup= false;

        public bool AlreadySetup
        {
            get {
                return bSetup;
            }
        }

		public Logger(string path, string fileName)
		{
            if (bSetup == false)
            {
                // add a listener for file
                try
                {
                    string logPath = path;
#if TRACE
                    bool releaseVersion = true;
#else
		            bool releaseVersion = false;
#endif
                    if (releaseVersion)
                    {
                        Trace.Listeners.Add(new TextWriterTraceListener(logPath + @"\"+ fileName ));
                        Trace.AutoFlush = true;
                    }
                }
                catch(Exception e)
                {
                    // running in MSTSC may throw an exception here...
                    Trace.WriteLine(e.Message);
                }

                // it only needs to be done the first time
                bSetup = true;
            }
        }

        public static void Log(string s)
        {
            if (TALDANEXInitializer.TALDANEXSettings.LoggingEnabled)
            {
                Trace.WriteLine(System.DateTime.Now.ToString() + " : " + s);
            }
        }
    }
}
