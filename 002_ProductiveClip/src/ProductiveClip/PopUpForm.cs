using System.Drawing;
using System.Windows.Forms;
namespace ProductiveClip
{
    /// <summary>
    /// A small borderless preview window that stays on top and does not take the focus, so the
    /// program the user pastes into keeps it.
    /// </summary>
    class PopUpForm : Form
    {
        public PopUpForm()
        {
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.StartPosition = FormStartPosition.Manual;
            this.ClientSize = new Size(320, 160);
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        /// <summary>
        /// Shows the window at the bottom right of the screen.
        /// </summary>
        public void ShowWindow()
        {
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            this.Location = new Point(area.Right - this.Width, area.Bottom - this.Height);
            this.Show();
        }
    }

    /// <summary>
    /// Previews a text clip.
    /// </summary>
    class PopUpFormText : PopUpForm
    {
        private RichTextBox m_text = new RichTextBox();

        public PopUpFormText()
        {
            this.Text = "Productive Clip";
            m_text.Dock = DockStyle.Fill;
            m_text.ReadOnly = true;
            this.Controls.Add(m_text);
        }

        /// <summary>
        /// Shows RTF as formatted text, anything else as plain text.
        /// </summary>
        public void ShowText(string text)
        {
            if (text != null && text.StartsWith(@"{\rtf"))
            {
                m_text.Rtf = text;
            }
            else
            {
                m_text.Text = text;
            }
        }
    }

    /// <summary>
    /// Previews an image clip, scaled to fit.
    /// </summary>
    class PopUpFormImage : PopUpForm
    {
        private PictureBox m_picture = new PictureBox();

        public PopUpFormImage()
        {
            this.Text = "Productive Clip";
            m_picture.Dock = DockStyle.Fill;
            m_picture.SizeMode = PictureBoxSizeMode.Zoom;
            this.Controls.Add(m_picture);
        }

        public void ShowImage(Bitmap image)
        {
            m_picture.Image = image;
        }
    }
}
