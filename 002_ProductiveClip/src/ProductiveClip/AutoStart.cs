using System;
using System.IO;
using System.Windows.Forms;
namespace ProductiveClip
{
    /// <summary>
    /// Starting with Windows: a shortcut to the program in the user's Startup folder. The shortcut
    /// is an internet shortcut (.url) file pointing at the program. Where there is no Startup
    /// folder (its path is empty), the program never starts by itself and setting does nothing.
    /// </summary>
    class AutoStart
    {
        public static readonly AutoStart Current = new AutoStart();

        private static string ShortcutPath
        {
            get
            {
                string folder = Environment.GetFolderPath(Environment.SpecialFolder.Startup);
                return folder == "" ? null : Path.Combine(folder, "Productive Clip.url");
            }
        }

        public bool EnabledThroughStartupMenu
        {
            get { return ShortcutPath != null && File.Exists(ShortcutPath); }
            set
            {
                if (ShortcutPath == null)
                {
                    return;
                }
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
