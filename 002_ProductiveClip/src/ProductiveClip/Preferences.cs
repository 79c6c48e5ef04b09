using System;
using System.Drawing;
namespace ProductiveClip
{
    /// <summary>
    /// The settings Form1 saves with the history: the special paste text, the AutoReplace pair
    /// and the preview font.
    /// </summary>
    [Serializable]
    class Preferences
    {
        public string QuickPaste { get; set; }
        public string Replace { get; set; }
        public string Search { get; set; }
        public Font PreviewFont { get; set; }
    }
}
