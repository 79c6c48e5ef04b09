// Stands in for exscape's HotkeyControl, an outside control no package serves.
using System.Windows.Forms;
namespace exscape
{
    /// <summary>
    /// A text box that shows a hotkey, e.g. "Ctrl + Alt + Up" ("None" when empty), and takes a new
    /// one from the keyboard.
    /// </summary>
    public class HotkeyControl : TextBox
    {
        private Keys m_hotkey = Keys.None;
        private Keys m_modifiers = Keys.None;

        public Keys Hotkey
        {
            get { return m_hotkey; }
            set { m_hotkey = value; Redraw(); }
        }

        public Keys HotkeyModifiers
        {
            get { return m_modifiers; }
            set { m_modifiers = value; Redraw(); }
        }

        /// <summary>
        /// A key pressed with or without modifiers becomes the hotkey; a modifier alone waits for
        /// the key. The key never reaches the text.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            e.SuppressKeyPress = true;
            if (e.KeyCode != Keys.ControlKey && e.KeyCode != Keys.ShiftKey && e.KeyCode != Keys.Menu)
            {
                m_modifiers = e.Modifiers;
                Hotkey = e.KeyCode;
            }
        }

        private void Redraw()
        {
            string text = "";
            if ((m_modifiers & Keys.Control) != 0) text += "Ctrl + ";
            if ((m_modifiers & Keys.Shift) != 0) text += "Shift + ";
            if ((m_modifiers & Keys.Alt) != 0) text += "Alt + ";
            this.Text = m_hotkey == Keys.None ? "None" : text + m_hotkey;
        }
    }
}
