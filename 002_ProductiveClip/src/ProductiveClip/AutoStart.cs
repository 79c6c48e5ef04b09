using System;
using System.IO;
using System.Windows.Forms;
namespace ProductiveClip
{
    /// <summary>
    /// Starting with Windows: a shortcut to the program in the user's Startup folder. The shortcut
    /// is an internet shortcut (.url) file pointing at the program.
    /// </summary>
    class AutoStart
    {
        public static readonly AutoStart Current = new AutoStart();

        private static string ShortcutPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Startup), "Productive Clip.url"); }
        }

        public bool EnabledThroughStartupMenu
        {
            get { return File.Exists(ShortcutPath); }
            set
            {
                if (value)
                {
                    File.WriteAllText(ShortcutPath, "[InternetShortcut]\r\nURL=" + new Uri(Application.ExecutablePath).AbsoluteUri + "\r\n");
                }
                else
                {
                    File.Delete(ShortcutPath);
                }
            }
        }
    }
}
