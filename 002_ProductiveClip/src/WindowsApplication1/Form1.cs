/*
 * Keeps a history of clipboard contents and lets global hotkeys step back through it. The form
 * joins the clipboard viewer chain, and each WM_DRAWCLIPBOARD it receives adds the current text
 * (with its RTF, if present) or bitmap to the ClipRing in cr. WM_HOTKEY messages move through that
 * ring. DoSelect then writes the chosen item back to the clipboard after the search and replace
 * pass, and shows it in a popup preview, which a low-level keyboard hook hides again.
 * m_ignoreNextTwoClips_ItWasUs is shared by these paths so the form does not re-record its own
 * clipboard writes. Form1_Load must run Open before the hotkeys and the viewer are registered, and
 * closing the form reverses those steps and saves the ring and preferences in local application
 * data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Data;
using System.Drawing;
using System.Media;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using System.Runtime.InteropServices;
using ProductiveClip;

namespace WindowsApplication1
{
    public class Form1 : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.CheckBox checkbox1;
        private System.Windows.Forms.TabControl TabGroup;
        private System.Windows.Forms.TabPage HotKeys;
        private System.Windows.Forms.TabPage Preferences;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.ToolStripMenuItem registerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem buyNowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem provideASuggestionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem registerToolStripMenuItem1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TabPage specialPaste;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RichTextBox specialPasteText;
        private System.Windows.Forms.TabPage aAutoReplace;
        private exscape.HotkeyControl PreviousClip;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox replaceText;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox searchText;
        private exscape.HotkeyControl NextClip;
        private System.Windows.Forms.Button specialClipHotkeyButton;
        private System.Windows.Forms.Button nextClipHotkeyButton;
        private System.Windows.Forms.Button PreviousClipButton;
        private exscape.HotkeyControl SpecialPasteClip;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label autoReplaceInstructions;
        public System.Windows.Forms.Label registeredLabel;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox numClipsStored;
        private System.Windows.Forms.FontDialog fontDialog1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnSuggestion;
        public System.Windows.Forms.Button btnRegister;
        public System.Windows.Forms.Button btnBuyNow;

        /// <summary>
        /// Handle of the next window in the clipboard viewer chain, as returned by
        /// SetClipboardViewer. Every WM_DRAWCLIPBOARD is forwarded to it, and it is replaced when
        /// WM_CHANGECBCHAIN reports that this window is leaving the chain.
        /// </summary>
        IntPtr _ClipboardViewerNext;

        /// <summary>
        /// Hotkey identifiers passed to RegisterHotKey and UnregisterHotKey; WM_HOTKEY returns the
        /// matching one in WParam, and WndProc switches on it.
        /// </summary>
        const int moveUp = 67573561;
        const int moveDown = 67573560;
        const int moveRight = 67573559;

        /// <summary>
        /// Clip history; stays null until Open runs in Form1_Load, so WndProc and
        /// numClipsStored_Leave depend on Load having completed.
        /// </summary>
        ClipRing cr = null;
        /// <summary>
        /// Number of upcoming WM_DRAWCLIPBOARD notifications to skip instead of recording. Load and
        /// DoSelect set it to 1 before their own clipboard change, and the special paste sets it to
        /// 2; WndProc decrements it once per skipped notification and records again only when it
        /// reaches 0.
        /// </summary>
        int m_ignoreNextTwoClips_ItWasUs = 0;
        /// <summary>
        /// Preview popups, created on first use in DoSelect; showing one hides the other.
        /// </summary>
        PopUpFormText m_pft = null;
        PopUpFormImage m_pfi = null;

        /// <summary>
        /// Read only once, in Form1_Load, so SetAutoStartPref has to be called before the form
        /// loads.
        /// </summary>
        bool m_autostartpref = false;

        /// <summary>
        /// formatsAll and formatsAllDesc are parallel arrays of 21 entries each, so index i of one
        /// names entry i of the other.
        /// </summary>
        string[] formatsAll = new String[] { DataFormats.Bitmap, 
            DataFormats.CommaSeparatedValue, DataFormats.Dib, DataFormats.Dif, 
            DataFormats.EnhancedMetafile, DataFormats.FileDrop, DataFormats.Html, 
            DataFormats.Locale, DataFormats.MetafilePict, DataFormats.OemText, 
            DataFormats.Palette, DataFormats.PenData, DataFormats.Riff, 
            DataFormats.Rtf, DataFormats.Serializable, DataFormats.StringFormat, 
            DataFormats.SymbolicLink, DataFormats.Text, DataFormats.Tiff, 
            DataFormats.UnicodeText, DataFormats.WaveAudio };

    string[] formatsAllDesc = new String[] { "Bitmap", 
            "CommaSeparatedValue", "Dib", "Dif", 
            "EnhancedMetafile", "FileDrop", "Html", 
            "Locale", "MetafilePict", "OemText", 
            "Palette", "PenData", "Riff", 
            "Rtf", "Serializable", "StringFormat", 
            "SymbolicLink", "Text", "Tiff", 
            "UnicodeText", "WaveAudio" };

    public const int WH_MOUSE = 7;

    /// <summary>
    /// Serialized clip ring and preferences files, both in the local application data folder; Save
    /// overwrites them on close and Open reads them on load.
    /// </summary>
    string m_fileData = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
                    + "\\ProductiveClipData.dat";
    string m_filePreferences = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
                    + "\\ProductiveClipSettings.dat";

    /// <summary>
    /// Installs a system-wide low-level keyboard hook that is used to hide the text preview once
    /// the user types something else.
    /// </summary>
    public Form1()
        {
            InitializeComponent();

            // The delegate is kept in a field so that it stays reachable while unmanaged code can
            // still call it; a delegate held only by a local could be collected while the hook is
            // active.
            KeyboardHookProcedure = new HookProc(HookCallback);
            // Thread id 0 in the call below makes the hook global, with the User32 module handle
            // passed as hMod.
            IntPtr hInstance = User32.LoadLibrary("User32");
            
            hHook = User32.SetWindowsHookEx(
                WH_KEYBOARD_LL,
                KeyboardHookProcedure,
                hInstance,
                0);
            // A zero handle means the hook was not installed; after the message the form keeps
            // running without it, and the preview is then never hidden by typing.
            if (hHook == 0)
            {
                MessageBox.Show("SetWindowsHookEx Failed");
            }
        }

        /// <summary>
        /// Removes the keyboard hook when the form is finalized, but only if the constructor
        /// installed one, since hHook is 0 otherwise.
        /// </summary>
        ~Form1()
        {
            if (hHook != 0)
            {
                bool ret = User32.UnhookWindowsHookEx(hHook);
                if (ret == false)
                {
                    MessageBox.Show("UnhookWindowsHookEx Failed");
                    return;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.checkbox1 = new System.Windows.Forms.CheckBox();
            this.TabGroup = new System.Windows.Forms.TabControl();
            this.HotKeys = new System.Windows.Forms.TabPage();
            this.btnSuggestion = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.specialClipHotkeyButton = new System.Windows.Forms.Button();
            this.nextClipHotkeyButton = new System.Windows.Forms.Button();
            this.PreviousClipButton = new System.Windows.Forms.Button();
            this.Preferences = new System.Windows.Forms.TabPage();
            this.button2 = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.numClipsStored = new System.Windows.Forms.TextBox();
            this.specialPaste = new System.Windows.Forms.TabPage();
            this.label4 = new System.Windows.Forms.Label();
            this.specialPasteText = new System.Windows.Forms.RichTextBox();
            this.aAutoReplace = new System.Windows.Forms.TabPage();
            this.autoReplaceInstructions = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.replaceText = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.searchText = new System.Windows.Forms.TextBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.registeredLabel = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label3 = new System.Windows.Forms.Label();
            this.registerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buyNowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.registerToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.provideASuggestionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.btnRegister = new System.Windows.Forms.Button();
            this.NextClip = new exscape.HotkeyControl();
            this.PreviousClip = new exscape.HotkeyControl();
            this.SpecialPasteClip = new exscape.HotkeyControl();
            this.btnBuyNow = new System.Windows.Forms.Button();
            this.TabGroup.SuspendLayout();
            this.HotKeys.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.Preferences.SuspendLayout();
            this.specialPaste.SuspendLayout();
            this.aAutoReplace.SuspendLayout();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.Text = "notifyIcon1";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
            this.notifyIcon1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseClick);
            this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDoubleClick);
            // 
            // checkbox1
            // 
            this.checkbox1.AutoSize = true;
            this.checkbox1.Location = new System.Drawing.Point(6, 34);
            this.checkbox1.Name = "checkbox1";
            this.checkbox1.Size = new System.Drawing.Size(220, 17);
            this.checkbox1.TabIndex = 1;
            this.checkbox1.Text = "Run Automatically When Windows Starts";
            this.checkbox1.UseVisualStyleBackColor = true;
            this.checkbox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // TabGroup
            // 
            this.TabGroup.Controls.Add(this.HotKeys);
            this.TabGroup.Controls.Add(this.Preferences);
            this.TabGroup.Controls.Add(this.specialPaste);
            this.TabGroup.Controls.Add(this.aAutoReplace);
            this.TabGroup.Controls.Add(this.tabPage3);
            this.TabGroup.Location = new System.Drawing.Point(0, 0);
            this.TabGroup.Margin = new System.Windows.Forms.Padding(30, 10, 10, 10);
            this.TabGroup.Name = "TabGroup";
            this.TabGroup.Padding = new System.Drawing.Point(6, 8);
            this.TabGroup.SelectedIndex = 0;
            this.TabGroup.Size = new System.Drawing.Size(313, 262);
            this.TabGroup.TabIndex = 2;
            // 
            // HotKeys
            // 
            this.HotKeys.BackColor = System.Drawing.Color.LightGray;
            this.HotKeys.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.HotKeys.Controls.Add(this.btnRegister);
            this.HotKeys.Controls.Add(this.btnSuggestion);
            this.HotKeys.Controls.Add(this.btnHelp);
            this.HotKeys.Controls.Add(this.groupBox1);
            this.HotKeys.Controls.Add(this.btnBuyNow);
            this.HotKeys.Location = new System.Drawing.Point(4, 32);
            this.HotKeys.Name = "HotKeys";
            this.HotKeys.Padding = new System.Windows.Forms.Padding(3);
            this.HotKeys.Size = new System.Drawing.Size(305, 226);
            this.HotKeys.TabIndex = 0;
            this.HotKeys.Text = "HotKey";
            // 
            // btnSuggestion
            // 
            this.btnSuggestion.Location = new System.Drawing.Point(25, 178);
            this.btnSuggestion.Name = "btnSuggestion";
            this.btnSuggestion.Size = new System.Drawing.Size(138, 21);
            this.btnSuggestion.TabIndex = 10;
            this.btnSuggestion.Text = "Provide a suggestion";
            this.btnSuggestion.UseVisualStyleBackColor = true;
            this.btnSuggestion.Click += new System.EventHandler(this.btnSuggestion_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(167, 178);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(113, 21);
            this.btnHelp.TabIndex = 9;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.LightGray;
            this.groupBox1.Controls.Add(this.NextClip);
            this.groupBox1.Controls.Add(this.PreviousClip);
            this.groupBox1.Controls.Add(this.specialClipHotkeyButton);
            this.groupBox1.Controls.Add(this.SpecialPasteClip);
            this.groupBox1.Controls.Add(this.nextClipHotkeyButton);
            this.groupBox1.Controls.Add(this.PreviousClipButton);
            this.groupBox1.Location = new System.Drawing.Point(25, 11);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(255, 122);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Hot Keys";
            this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // specialClipHotkeyButton
            // 
            this.specialClipHotkeyButton.Location = new System.Drawing.Point(142, 94);
            this.specialClipHotkeyButton.Name = "specialClipHotkeyButton";
            this.specialClipHotkeyButton.Size = new System.Drawing.Size(101, 23);
            this.specialClipHotkeyButton.TabIndex = 5;
            this.specialClipHotkeyButton.Text = "Set Special Clip";
            this.specialClipHotkeyButton.UseVisualStyleBackColor = true;
            this.specialClipHotkeyButton.Click += new System.EventHandler(this.specialClipHotkeyButton_Click);
            // 
            // nextClipHotkeyButton
            // 
            this.nextClipHotkeyButton.Location = new System.Drawing.Point(142, 54);
            this.nextClipHotkeyButton.Name = "nextClipHotkeyButton";
            this.nextClipHotkeyButton.Size = new System.Drawing.Size(101, 23);
            this.nextClipHotkeyButton.TabIndex = 4;
            this.nextClipHotkeyButton.Text = "Set Next Clip";
            this.nextClipHotkeyButton.UseVisualStyleBackColor = true;
            this.nextClipHotkeyButton.Click += new System.EventHandler(this.nextClipHotkeyButton_Click);
            // 
            // PreviousClipButton
            // 
            this.PreviousClipButton.Location = new System.Drawing.Point(142, 13);
            this.PreviousClipButton.Name = "PreviousClipButton";
            this.PreviousClipButton.Size = new System.Drawing.Size(101, 23);
            this.PreviousClipButton.TabIndex = 3;
            this.PreviousClipButton.Text = "Set Previous Clip";
            this.PreviousClipButton.UseVisualStyleBackColor = true;
            this.PreviousClipButton.Click += new System.EventHandler(this.PreviousClipButton_Click);
            // 
            // Preferences
            // 
            this.Preferences.BackColor = System.Drawing.Color.LightGray;
            this.Preferences.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Preferences.Controls.Add(this.button2);
            this.Preferences.Controls.Add(this.label5);
            this.Preferences.Controls.Add(this.numClipsStored);
            this.Preferences.Controls.Add(this.checkbox1);
            this.Preferences.Location = new System.Drawing.Point(4, 32);
            this.Preferences.Name = "Preferences";
            this.Preferences.Padding = new System.Windows.Forms.Padding(3);
            this.Preferences.Size = new System.Drawing.Size(305, 226);
            this.Preferences.TabIndex = 1;
            this.Preferences.Text = "Preferences";
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(6, 65);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(112, 25);
            this.button2.TabIndex = 8;
            this.button2.Text = "Set Preview Font";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(45, 162);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(112, 13);
            this.label5.TabIndex = 3;
            this.label5.Text = "Number of clips stored";
            this.label5.Visible = false;
            // 
            // numClipsStored
            // 
            this.numClipsStored.Location = new System.Drawing.Point(3, 159);
            this.numClipsStored.Name = "numClipsStored";
            this.numClipsStored.Size = new System.Drawing.Size(31, 20);
            this.numClipsStored.TabIndex = 2;
            this.numClipsStored.Visible = false;
            this.numClipsStored.Leave += new System.EventHandler(this.numClipsStored_Leave);
            // 
            // specialPaste
            // 
            this.specialPaste.BackColor = System.Drawing.Color.LightGray;
            this.specialPaste.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.specialPaste.Controls.Add(this.label4);
            this.specialPaste.Controls.Add(this.specialPasteText);
            this.specialPaste.Location = new System.Drawing.Point(4, 32);
            this.specialPaste.Name = "specialPaste";
            this.specialPaste.Padding = new System.Windows.Forms.Padding(3);
            this.specialPaste.Size = new System.Drawing.Size(305, 226);
            this.specialPaste.TabIndex = 3;
            this.specialPaste.Text = "Special Paste";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F);
            this.label4.Location = new System.Drawing.Point(18, 155);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(0, 17);
            this.label4.TabIndex = 1;
            // 
            // specialPasteText
            // 
            this.specialPasteText.Location = new System.Drawing.Point(19, 7);
            this.specialPasteText.Name = "specialPasteText";
            this.specialPasteText.Size = new System.Drawing.Size(259, 140);
            this.specialPasteText.TabIndex = 0;
            this.specialPasteText.Text = "";
            // 
            // aAutoReplace
            // 
            this.aAutoReplace.BackColor = System.Drawing.Color.LightGray;
            this.aAutoReplace.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.aAutoReplace.Controls.Add(this.autoReplaceInstructions);
            this.aAutoReplace.Controls.Add(this.label2);
            this.aAutoReplace.Controls.Add(this.replaceText);
            this.aAutoReplace.Controls.Add(this.label1);
            this.aAutoReplace.Controls.Add(this.searchText);
            this.aAutoReplace.Location = new System.Drawing.Point(4, 32);
            this.aAutoReplace.Name = "aAutoReplace";
            this.aAutoReplace.Padding = new System.Windows.Forms.Padding(3);
            this.aAutoReplace.Size = new System.Drawing.Size(305, 226);
            this.aAutoReplace.TabIndex = 4;
            this.aAutoReplace.Text = "AutoReplace";
            // 
            // autoReplaceInstructions
            // 
            this.autoReplaceInstructions.AutoSize = true;
            this.autoReplaceInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F);
            this.autoReplaceInstructions.Location = new System.Drawing.Point(10, 124);
            this.autoReplaceInstructions.Name = "autoReplaceInstructions";
            this.autoReplaceInstructions.Size = new System.Drawing.Size(0, 17);
            this.autoReplaceInstructions.TabIndex = 12;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(10, 65);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(102, 20);
            this.label2.TabIndex = 11;
            this.label2.Text = "Replace Text";
            // 
            // replaceText
            // 
            this.replaceText.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.replaceText.Location = new System.Drawing.Point(10, 87);
            this.replaceText.Name = "replaceText";
            this.replaceText.Size = new System.Drawing.Size(271, 23);
            this.replaceText.TabIndex = 10;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(10, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(94, 20);
            this.label1.TabIndex = 9;
            this.label1.Text = "Search Text";
            // 
            // searchText
            // 
            this.searchText.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F);
            this.searchText.Location = new System.Drawing.Point(10, 33);
            this.searchText.Name = "searchText";
            this.searchText.Size = new System.Drawing.Size(271, 23);
            this.searchText.TabIndex = 8;
            // 
            // tabPage3
            // 
            this.tabPage3.BackColor = System.Drawing.Color.LightGray;
            this.tabPage3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.tabPage3.Controls.Add(this.registeredLabel);
            this.tabPage3.Controls.Add(this.pictureBox1);
            this.tabPage3.Controls.Add(this.label3);
            this.tabPage3.Location = new System.Drawing.Point(4, 32);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(305, 226);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "About";
            this.tabPage3.Click += new System.EventHandler(this.tabPage3_Click);
            // 
            // registeredLabel
            // 
            this.registeredLabel.AutoSize = true;
            this.registeredLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.registeredLabel.Location = new System.Drawing.Point(30, 152);
            this.registeredLabel.Name = "registeredLabel";
            this.registeredLabel.Size = new System.Drawing.Size(0, 24);
            this.registeredLabel.TabIndex = 3;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::ProductiveClip.Properties.Resources.pc_icon_64x64;
            this.pictureBox1.InitialImage = global::ProductiveClip.Properties.Resources.pc_icon_64x64;
            this.pictureBox1.Location = new System.Drawing.Point(111, 58);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(48, 64);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(60, 18);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(179, 24);
            this.label3.TabIndex = 1;
            this.label3.Text = "Productive Clip V1.1";
            // 
            // registerToolStripMenuItem
            // 
            this.registerToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buyNowToolStripMenuItem,
            this.registerToolStripMenuItem1,
            this.provideASuggestionToolStripMenuItem});
            this.registerToolStripMenuItem.Name = "registerToolStripMenuItem";
            this.registerToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.registerToolStripMenuItem.Text = "File";
            // 
            // buyNowToolStripMenuItem
            // 
            this.buyNowToolStripMenuItem.Name = "buyNowToolStripMenuItem";
            this.buyNowToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.buyNowToolStripMenuItem.Text = "Buy Now";
            // 
            // registerToolStripMenuItem1
            // 
            this.registerToolStripMenuItem1.Name = "registerToolStripMenuItem1";
            this.registerToolStripMenuItem1.Size = new System.Drawing.Size(185, 22);
            this.registerToolStripMenuItem1.Text = "Register";
            // 
            // provideASuggestionToolStripMenuItem
            // 
            this.provideASuggestionToolStripMenuItem.Name = "provideASuggestionToolStripMenuItem";
            this.provideASuggestionToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
            this.provideASuggestionToolStripMenuItem.Text = "Provide a Suggestion";
            // 
            // fontDialog1
            // 
            this.fontDialog1.Apply += new System.EventHandler(this.fontDialog1_Apply);
            // 
            // btnRegister
            // 
            this.btnRegister.Location = new System.Drawing.Point(167, 151);
            this.btnRegister.Name = "btnRegister";
            this.btnRegister.Size = new System.Drawing.Size(113, 21);
            this.btnRegister.TabIndex = 11;
            this.btnRegister.Text = "Register";
            this.btnRegister.UseVisualStyleBackColor = true;
            this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
            // 
            // NextClip
            // 
            this.NextClip.Hotkey = System.Windows.Forms.Keys.None;
            this.NextClip.HotkeyModifiers = System.Windows.Forms.Keys.None;
            this.NextClip.Location = new System.Drawing.Point(11, 54);
            this.NextClip.Name = "NextClip";
            this.NextClip.Size = new System.Drawing.Size(122, 20);
            this.NextClip.TabIndex = 1;
            this.NextClip.Text = "None";
            this.NextClip.TextChanged += new System.EventHandler(this.NextClip_TextChanged);
            // 
            // PreviousClip
            // 
            this.PreviousClip.Hotkey = System.Windows.Forms.Keys.None;
            this.PreviousClip.HotkeyModifiers = System.Windows.Forms.Keys.None;
            this.PreviousClip.Location = new System.Drawing.Point(14, 13);
            this.PreviousClip.Name = "PreviousClip";
            this.PreviousClip.Size = new System.Drawing.Size(122, 20);
            this.PreviousClip.TabIndex = 0;
            this.PreviousClip.Text = "None";
            this.PreviousClip.TextChanged += new System.EventHandler(this.PreviousClip_TextChanged);
            // 
            // SpecialPasteClip
            // 
            this.SpecialPasteClip.Hotkey = System.Windows.Forms.Keys.None;
            this.SpecialPasteClip.HotkeyModifiers = System.Windows.Forms.Keys.None;
            this.SpecialPasteClip.Location = new System.Drawing.Point(11, 94);
            this.SpecialPasteClip.Name = "SpecialPasteClip";
            this.SpecialPasteClip.Size = new System.Drawing.Size(122, 20);
            this.SpecialPasteClip.TabIndex = 2;
            this.SpecialPasteClip.Text = "None";
            this.SpecialPasteClip.TextChanged += new System.EventHandler(this.SpecialPasteClip_TextChanged);
            // 
            // btnBuyNow
            // 
            this.btnBuyNow.Location = new System.Drawing.Point(25, 151);
            this.btnBuyNow.Name = "btnBuyNow";
            this.btnBuyNow.Size = new System.Drawing.Size(138, 21);
            this.btnBuyNow.TabIndex = 7;
            this.btnBuyNow.Text = "Buy Now";
            this.btnBuyNow.UseVisualStyleBackColor = true;
            this.btnBuyNow.Click += new System.EventHandler(this.btnBuyNow_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(312, 262);
            this.Controls.Add(this.TabGroup);
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Productive Clip";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_Closing);
            this.TabGroup.ResumeLayout(false);
            this.HotKeys.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.Preferences.ResumeLayout(false);
            this.Preferences.PerformLayout();
            this.specialPaste.ResumeLayout(false);
            this.specialPaste.PerformLayout();
            this.aAutoReplace.ResumeLayout(false);
            this.aAutoReplace.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Stores the startup preference that Form1_Load copies into checkbox1.
        /// </summary>
        public void SetAutoStartPref(bool val)
        {
            this.m_autostartpref = val;
        }

        #region keylistener

        private const int WM_KEYUP = 0x101;
        private const int WM_SYSKEYUP = 0x105;

        /// <summary>
        /// Matches the native low-level keyboard structure field by field, because it is marshalled
        /// sequentially from the hook's lParam; only vkCode and flags are read.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct KBDLLHOOKSTRUCT
        {
            public int vkCode;
            int scanCode;
            public int flags;
            int time;
            int dwExtraInfo;
        }

        private const int WH_KEYBOARD_LL = 13;

        private const int LLKHF_ALTDOWN = 0x20;
        private const int LLKHF_UP = 0x80;

        /// <summary>
        /// Hook handle shared by all instances because it is static; 0 means no hook is installed.
        /// </summary>
        private static int hHook = 0;

        #endregion

        #region Events

        /// <summary>
        /// Order matters here: preferences and the ring are restored before the hotkeys and the
        /// clipboard viewer are registered, because their handlers use cr and the restored texts.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            this.label4.Text = "Text in the window above will be put\non the clipboard when\nyou press Control-Alt-RightArrow";
            this.autoReplaceInstructions.Text = "Text in the search box will automatically\nbe replaced with text in the\nreplace box as you cut and paste.";

            // When this turns the box from unchecked to checked, CheckedChanged fires and writes
            // the autostart setting straight back.
            this.checkbox1.Checked = m_autostartpref;
            // Default preview font; Open replaces it if a preferences file exists.
            m_previewFont = this.Font;

            TextClipRing textClipRing = new TextClipRing();

            Open();

            // The three hotkeys are reset to Ctrl+Alt+Up, Down and Right on every start, because
            // Save does not store key choices.
            this.PreviousClip.Hotkey = Keys.Up;
            this.PreviousClip.HotkeyModifiers = Keys.Control | Keys.Alt;

            this.NextClip.Hotkey = Keys.Down;
            this.NextClip.HotkeyModifiers = Keys.Control | Keys.Alt;

            this.SpecialPasteClip.Hotkey = Keys.Right;
            this.SpecialPasteClip.HotkeyModifiers = Keys.Control | Keys.Alt;

            this.UpdateNextClipHotKey();
            this.UpdatePreviousClipHotKey();
            this.UpdateSpecialClipHotKey();

            // SetClipboardViewer makes Windows send an immediate WM_DRAWCLIPBOARD, and skipping it
            // keeps whatever was on the clipboard at startup out of the ring.
            m_ignoreNextTwoClips_ItWasUs = 1;

            RegisterClipboardViewer();

            BringToFront();
            Activate();
        }


        /// <summary>
        /// Maps WinForms modifier flags to RegisterHotKey modifier bits; for example Control|Alt
        /// gives 0x2|0x1 = 0x3, and any key bits outside the modifiers are ignored.
        /// </summary>
        private int ConvertModifierKeysToWin32ModifierKeys(Keys modifiers)
        {
            const int MOD_ALT = 0x1;
            const int MOD_CONTROL = 0x2;
            const int MOD_SHIFT = 0x4;

            int result = 0;

            if ((modifiers & Keys.Shift) != 0)
            {
                result |= MOD_SHIFT;
            }

            if ((modifiers & Keys.Alt) != 0)
            {
                result |= MOD_ALT;
            }

            if ((modifiers & Keys.Control) != 0)
            {
                result |= MOD_CONTROL;
            }

            return result;
        }

        /// <summary>
        /// Overwrites both data files: the whole ring and a Preferences object holding the special
        /// paste text, search text, replace text and preview font. The finally block closes
        /// whichever streams were opened, and any exception still reaches the closing handler.
        /// </summary>
        private void Save()
        {
            FileStream fileClipRing = null;
            FileStream filePreferences = null;

            try
            {
                // Construct a BinaryFormatter and use it to serialize the data to the stream.
                fileClipRing = System.IO.File.Create(m_fileData);
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                binaryFormatter.Serialize(fileClipRing, cr);

                //save preferences
                filePreferences = System.IO.File.Create(m_filePreferences);
                BinaryFormatter preferencesBinaryFormatter = new BinaryFormatter();
                Preferences prefs = new Preferences();
                prefs.QuickPaste = this.specialPasteText.Text;
                prefs.Replace = this.replaceText.Text;
                prefs.Search = this.searchText.Text;
                prefs.PreviewFont = this.m_previewFont;
                preferencesBinaryFormatter.Serialize(filePreferences, prefs);
            }
            finally
            {
                if (fileClipRing != null)
                {
                    fileClipRing.Close();
                }

                if (filePreferences != null)
                {
                    filePreferences.Close();
                }
            }

        }

        /// <summary>
        /// Restores preferences first and the ring second. A missing preferences file leaves the
        /// controls and font as they are, and a missing ring file starts a new ring of capacity 7.
        /// The streams are closed in the happy path and again in finally, which is harmless for
        /// FileStream.
        /// </summary>
        private void Open()
        {
            FileStream file = null;
            FileStream filePreferences = null;

            try
            {
                //Restore preferences
                if (System.IO.File.Exists(m_filePreferences))
                {
                    filePreferences = System.IO.File.OpenRead(m_filePreferences);
                    BinaryFormatter preferencesBinaryFormatter = new BinaryFormatter();
                    Preferences prefs = (Preferences)preferencesBinaryFormatter.Deserialize(filePreferences);

                    specialPasteText.Text = prefs.QuickPaste;
                    replaceText.Text = prefs.Replace;
                    searchText.Text = prefs.Search;
                    m_previewFont = prefs.PreviewFont;

                    filePreferences.Close();
                }

                //restore clip ring
                if (System.IO.File.Exists(m_fileData))
                {
                    file = System.IO.File.OpenRead(m_fileData);
                    BinaryFormatter binaryFormatter = new BinaryFormatter();
                    cr = (ClipRing)binaryFormatter.Deserialize(file);
                    file.Close();
                }
                else
                {
                    cr = new ClipRing(7);
                }
            }
            finally
            {
                if (file != null)
                {
                    file.Close();
                }

                if (filePreferences != null)
                {
                    filePreferences.Close();
                }
            }
        }


        #endregion

        #region Clipboard Method

        /// <summary>
        /// Puts this window at the head of the viewer chain and keeps the previous head as the
        /// window to forward messages to.
        /// </summary>
        void RegisterClipboardViewer()
        {
            _ClipboardViewerNext = User32.SetClipboardViewer(this.Handle);
        }

        /// <summary>
        /// Removes this window from the chain; passing the saved next handle lets the chain link
        /// past it.
        /// </summary>
        void UnregisterClipboardViewer()
        {
            User32.ChangeClipboardChain(this.Handle, _ClipboardViewerNext);
        }

        /// <summary>
        /// Records the current clipboard content in the ring. RTF takes priority (stored together
        /// with the plain text), then plain text, then bitmap; any other format adds nothing.
        /// </summary>
        void GetClipboardData()
        {
            IDataObject iData = new DataObject();

            try
            {
                iData = Clipboard.GetDataObject();
            }
            catch (System.Runtime.InteropServices.ExternalException)
            {
                // The clipboard can be held open by another process; the content is then skipped
                // without being recorded.
                return;
            }
            catch (Exception e)
            { 
                MessageBox.Show(e.ToString()); 
                return; 
            }

            if (iData.GetDataPresent(DataFormats.Rtf))
            {
                cr.Add(new TextObject((String)iData.GetData(DataFormats.Text),
                    (String)iData.GetData(DataFormats.Rtf)));
            }
            else if (iData.GetDataPresent(DataFormats.Text))
            {
                cr.Add(new TextObject((String)iData.GetData(DataFormats.Text), 
                    null));
            } else if (iData.GetDataPresent(DataFormats.Bitmap))
            {
                Bitmap bm=(Bitmap)iData.GetData(DataFormats.Bitmap);
                cr.Add(bm);
            }
        }

        /// <summary>
        /// Handles the clipboard chain and hotkey messages itself and passes everything else to the
        /// base form.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            Msgs uMsg = (Msgs)m.Msg;

            switch (uMsg)
            {

                case Msgs.WM_DRAWCLIPBOARD:
                    // Only records when no self-caused change is pending, yet the message is
                    // forwarded to the next viewer in both cases so the rest of the chain is still
                    // notified.
                    if (0 == m_ignoreNextTwoClips_ItWasUs)
                    {
                        GetClipboardData();
                    }
                    else
                    {
                        m_ignoreNextTwoClips_ItWasUs--;
                    }
                    User32.SendMessage(_ClipboardViewerNext, m.Msg, m.WParam, m.LParam);
                    break;

                case Msgs.WM_CHANGECBCHAIN:
                    // If the window leaving is our successor, its own successor (in LParam)
                    // becomes ours; otherwise the notice is passed down the chain.
                    if (m.WParam == _ClipboardViewerNext)
                    {
                        _ClipboardViewerNext = m.LParam;
                    }
                    else
                    {
                        User32.SendMessage(_ClipboardViewerNext, m.Msg, m.WParam, m.LParam);
                    }
                    break;

                case Msgs.WM_HOTKEY:
                    switch (m.WParam.ToInt32())
                    {
                        case moveUp:
                            // The ring returns null at either end, which DoSelect turns into a
                            // beep.
                            DoSelect(cr.GetPreviousItemUnlessEndOfRing());
                            break;

                        case moveDown:
                            DoSelect(cr.GetNextItemUnlessEndOfRing());
                            break;

                        case moveRight:
                            // An empty special paste text leaves the clipboard untouched;
                            // otherwise the counter is set to 2 before the write.
                            if (specialPasteText.Text != "")
                            {
                                m_ignoreNextTwoClips_ItWasUs = 2;
                                System.Windows.Forms.Clipboard.SetText(specialPasteText.Text);
                            }
                            break;

                        default:
                            break;
                    }

                    break;

                default:
                    base.WndProc(ref m);
                    break;
            }


        }

        /// <summary>
        /// Copies a ring item back to the clipboard and previews it. Text items go through
        /// DoSearchReplace on the way out, while the stored item keeps its original text because
        /// strings are not changed in place.
        /// </summary>
        private void DoSelect(object val)
        {
            if (null == val)
            {
                System.Media.SystemSounds.Beep.Play();
                return;
            }

            // The exact type is compared, so only TextObject and Bitmap items are handled and any
            // other value does nothing.
            if (val.GetType() == typeof(TextObject))
            {

                TextObject t = (TextObject)val;
                if (t.DoesRTFExist() == true)
                {
                    String rtf = DoSearchReplace(t.GetRTF());
                    String txt = DoSearchReplace(t.GetText());
                    // If the replaced text is empty, the clipboard keeps its current content, but
                    // the preview below is still shown.
                    if (false == String.IsNullOrEmpty(txt))
                    {
                        // Our own write triggers a WM_DRAWCLIPBOARD that must not add this item to
                        // the ring again.
                        m_ignoreNextTwoClips_ItWasUs = 1;
                        DataObject dob = new DataObject();
                        dob.SetData(DataFormats.Rtf, true, rtf);
                        dob.SetData(DataFormats.Text, true, txt);
                        dob.GetFormats(true);
                        Clipboard.SetDataObject(dob);
                    }

                    // The popup picks up the preview font when it is created; later font changes
                    // reach it through button2_Click.
                    if (null == m_pft)
                    {
                        m_pft = new PopUpFormText();
                        m_pft.Font = m_previewFont;
                    }

                    if (null != m_pfi)
                    {
                        m_pfi.Hide();
                    }
                    // Preview RTF is resized to the preview font size rounded to the nearest
                    // point, e.g. 10.25 becomes 10 and 10.5 becomes 11, given in RTF half points.
                    m_pft.ShowText(DoSearchReplace(t.GetSizedRtf( 
                        2 * (int)(m_pft.Font.Size + 0.5))));

                    // Shows the popup that the keyboard hook later hides.
                    m_pft.ShowWindow();
                }
                else
                {
                    String txt = DoSearchReplace(t.GetText());
                    if (false == String.IsNullOrEmpty(txt))
                    {
                        m_ignoreNextTwoClips_ItWasUs = 1;
                        DataObject dob = new DataObject();
                        dob.SetData(DataFormats.Text, true, txt);
                        Clipboard.SetDataObject(dob);
                    }

                    if (null == m_pft)
                    {
                        m_pft = new PopUpFormText();
                        m_pft.Font = m_previewFont;
                    }

                    if (null != m_pfi)
                    {
                        m_pfi.Hide();
                    }
                    // The preview shows the text after replacement, matching what was placed on
                    // the clipboard.
                    m_pft.ShowText(txt);
                    m_pft.ShowWindow();
                }
            }
            else if (val.GetType() == typeof(Bitmap))
            {
                Bitmap bitmap = (Bitmap)val;
                m_ignoreNextTwoClips_ItWasUs = 1;
                DataObject dob2 = new DataObject();
                dob2.SetData(DataFormats.Bitmap, true, bitmap);
                Clipboard.SetDataObject(dob2);

                if (null == m_pfi)
                {
                    m_pfi = new PopUpFormImage();
                    m_pfi.Font = m_previewFont;
                }

                if (null != m_pft)
                {
                    m_pft.Hide();
                }
                m_pfi.ShowImage(bitmap);
                m_pfi.ShowWindow();
            }
        }

        #endregion

        /// <summary>
        /// Preview popup font: set in Form1_Load, possibly replaced by Open and by the font dialog,
        /// and written out by Save.
        /// </summary>
        private Font m_previewFont = null;

        #region SearchAndReplace

        /// <summary>
        /// Replaces every occurrence of the search box text with the replace box text, matching
        /// case exactly; for example, with search "foo" and replace "bar", "foo Foo foo" becomes
        /// "bar Foo bar". An empty search box returns the input unchanged.
        /// </summary>
        String DoSearchReplace(String text)
        {
            String newText = text;

            if (this.searchText.Text != "" && null != searchText.Text)
            {
                newText = text.Replace(searchText.Text, replaceText.Text);
            }
            return newText;
        }

        #endregion

        #region Form Events

        /// <summary>
        /// Leaves the viewer chain and releases the three hotkeys before saving, so no clipboard or
        /// hotkey message arrives while the files are being written.
        /// </summary>
        private void frmMain_Closing(object sender, FormClosingEventArgs e)
        {
            UnregisterClipboardViewer();

            User32.UnregisterHotKey(this.Handle, moveUp);
            User32.UnregisterHotKey(this.Handle, moveDown);
            User32.UnregisterHotKey(this.Handle, moveRight);

            Save();
        }

         #endregion

        #region Serializers

        /// <summary>
        /// Serializes any object to XML in memory and writes the result to date.txt in the current
        /// directory, replacing that file if it exists.
        /// </summary>
        private void _SerializeToCustomXML(object o)
        {

            try
            {
                XmlSerializer ser = new XmlSerializer(o.GetType());
                StringBuilder sb = new StringBuilder();

                XmlWriter writer = XmlWriter.Create(sb);
                ser.Serialize(writer, o);
                writer.Close();

                String XmlizedString = sb.ToString();

                // create a text writer 
                TextWriter writer2;

                // create/open the file where we will be writing to
                String file = Environment.CurrentDirectory + "\\date.txt";

                writer2 = new StreamWriter(file);

                // write everything to the file
                writer2.Write(XmlizedString);

                // close the file
                writer2.Close();
            }
            catch (Exception e)
            {
                throw;
            }

        }


        private void _DeserializeCustomXmlPart(ref Object deserializeToObject, String baseName)
        {
            try
            {
                // Create an instance of the XmlSerializer class;
                // specify the type of object to deserialize
                XmlSerializer ser = new XmlSerializer(
                        deserializeToObject.GetType());

                StringReader reader = null;

                // Use the Deserialize method to restore the object's state.
                Object o = ser.Deserialize(reader);
                deserializeToObject = o;
            }
            catch (Exception e)
            { }
        }

        #endregion

        /// <summary>
        /// Mirrors the checkbox into the startup setting; this also runs when Form1_Load sets
        /// Checked.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (checkbox1.Checked)
            {
                AutoStart.Current.EnabledThroughStartupMenu = true;
            }
            else
            {
                AutoStart.Current.EnabledThroughStartupMenu = false;
            }
        }

        #region hotkeystuff

        private void PreviousClipButton_Click(object sender, EventArgs e)
        {
            UpdatePreviousClipHotKey();
        }

        /// <summary>
        /// Unregisters first because the same id is reused; re-registering then binds it to the
        /// keys currently shown in the control.
        /// </summary>
        private void UpdatePreviousClipHotKey()
        {
            User32.UnregisterHotKey(this.Handle, moveUp);
            User32.RegisterHotKey(this.Handle, moveUp,
                ConvertModifierKeysToWin32ModifierKeys(PreviousClip.HotkeyModifiers),
                PreviousClip.Hotkey);
        }

        private void UpdateNextClipHotKey()
        {
            User32.UnregisterHotKey(this.Handle, moveDown);
            User32.RegisterHotKey(this.Handle, moveDown,
                ConvertModifierKeysToWin32ModifierKeys(NextClip.HotkeyModifiers),
                NextClip.Hotkey);
        }

        private void UpdateSpecialClipHotKey()
        {
            User32.UnregisterHotKey(this.Handle, moveRight);
            User32.RegisterHotKey(this.Handle, moveRight,
                ConvertModifierKeysToWin32ModifierKeys(SpecialPasteClip.HotkeyModifiers),
                SpecialPasteClip.Hotkey);
        }

        #endregion

        /// <summary>
        /// Clicking the tray icon brings the settings form forward.
        /// </summary>
        private void notifyIcon1_MouseClick(object sender, MouseEventArgs e)
        {
            Activate();
        }

        private void notifyIcon1_DoubleClick(object sender, EventArgs e)
        {
            Activate();
        }

        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {

        }

        private void button1_Click(object sender, EventArgs e)
        {

        }

        private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        private void registerToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            TALDANEX.TALDANEXClient.TALDANEXForms.TALDANEXUtils.ShowPurchaseForm();
        }

        /// <summary>
        /// Shows the registration dialog modally; a configuration storage exception closes the
        /// action silently.
        /// </summary>
        private void registerToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            try
            {
                TALDANEX.TALDANEXClient.TALDANEXForms.RegisterForm rf = new TALDANEX.TALDANEXClient.TALDANEXForms.RegisterForm();
                rf.ShowDialog();
            }
            catch (TALDANEX.TALDANEXClient.ClientStorage.DataStoreAppConfigException ex)
            {
                return;
            }
        }

        /// <summary>
        /// Same pattern as the registration handler, but for the feedback dialog.
        /// </summary>
        private void provideASuggestionToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                TALDANEX.TALDANEXClient.TALDANEXForms.FeedbackForm rf = new TALDANEX.TALDANEXClient.TALDANEXForms.FeedbackForm();
                rf.ShowDialog();
            }
            catch (TALDANEX.TALDANEXClient.ClientStorage.DataStoreAppConfigException ex)
            {
                return;
            }
        }

        private void tabPage3_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Resizes the ring only for a positive integer; for example "12" calls ChangeSize(12),
        /// while "0", "-3" or "abc" reset the box to the ring's current MaxSize.
        /// </summary>
        private void numClipsStored_Leave(object sender, EventArgs e)
        {
            int val = 0;

            if (Int32.TryParse(numClipsStored.Text, out val))
            {
                if (0 < val)
                {
                    cr.ChangeSize(val);
                }
                else
                {
                    numClipsStored.Text = cr.MaxSize.ToString();
                }
            }
            else
            {
                numClipsStored.Text = cr.MaxSize.ToString();
            }
        }

        private void fontDialog1_Apply(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// After OK, stores the chosen font and applies it to any popups that already exist; popups
        /// created later take it in DoSelect.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (DialogResult.OK == this.fontDialog1.ShowDialog())
            {
                m_previewFont = fontDialog1.Font;
                if (null != m_pfi)
                {
                    m_pfi.Font = m_previewFont;
                }
                if (null != m_pft)
                {
                    m_pft.Font = m_previewFont;
                }
            }
        }

        /// <summary>
        /// Opens the purchase form; a configuration storage exception is ignored.
        /// </summary>
        private void btnBuyNow_Click(object sender, EventArgs e)
        {
            try
            {
                TALDANEX.TALDANEXClient.TALDANEXForms.TALDANEXUtils.ShowPurchaseForm();
            }
            catch (TALDANEX.TALDANEXClient.ClientStorage.DataStoreAppConfigException ex)
            {
                return;
            }
        }

        #region Key Listening control

        private HookProc KeyboardHookProcedure;

        /// <summary>
        /// Hides the text preview when a plain key is released. The flag tests pass only when flags
        /// equals LLKHF_UP exactly, and the WM_KEYUP check excludes system key releases. Left Alt,
        /// left Ctrl and the three hotkey main keys are also excluded, so releasing a hotkey
        /// combination keeps the preview open; for example, after Ctrl+Alt+Down, releasing Down or
        /// left Ctrl leaves it visible, while the next typed letter hides it.
        /// </summary>
        private int HookCallback(int nCode, IntPtr wParam, IntPtr lParam)
        {
            KBDLLHOOKSTRUCT hookStruct = (KBDLLHOOKSTRUCT)Marshal.PtrToStructure(lParam, typeof(KBDLLHOOKSTRUCT));

            if (nCode >= 0 &&
                (hookStruct.flags & LLKHF_UP) == hookStruct.flags &&
                wParam == (IntPtr)WM_KEYUP &&
                hookStruct.vkCode != (int)Keys.LMenu &&
                hookStruct.vkCode != (int)Keys.LControlKey &&
                (hookStruct.flags & LLKHF_ALTDOWN) != hookStruct.flags &&
                this.PreviousClip.Hotkey != (Keys)hookStruct.vkCode &&
                this.NextClip.Hotkey != (Keys)hookStruct.vkCode &&
                this.SpecialPasteClip.Hotkey != (Keys)hookStruct.vkCode)
            {
                if (null != m_pft)
                {
                    m_pft.Hide();
                }
            }
            // Every event is passed on, so the hook never swallows keystrokes from other hooks or
            // applications.
            return User32.CallNextHookEx(hHook, nCode, wParam, lParam);

        }
        #endregion

        private void groupBox1_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Re-registers the special paste hotkey with whatever keys the control now holds.
        /// </summary>
        private void specialClipHotkeyButton_Click(object sender, EventArgs e)
        {
            UpdateSpecialClipHotKey();
        }

        /// <summary>
        /// Same as above, for the next-clip hotkey.
        /// </summary>
        private void nextClipHotkeyButton_Click(object sender, EventArgs e)
        {
            UpdateNextClipHotKey();
        }

        private void PreviousClipButton_Click_1(object sender, EventArgs e)
        {

        }

        private void PreviousClip_TextChanged(object sender, EventArgs e)
        {

        }

        private void NextClip_TextChanged(object sender, EventArgs e)
        {

        }

        private void SpecialPasteClip_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the feedback form without the exception handling that the other purchase and
        /// registration handlers use.
        /// </summary>
        private void btnSuggestion_Click(object sender, EventArgs e)
        {
            TALDANEX.TALDANEXClient.TALDANEXForms.TALDANEXUtils.ShowFeedbackForm();
        }

        /// <summary>
        /// Opens the help page in the default browser through the shell.
        /// </summary>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://clipvendor.example/screenshots.html");
        }

        /// <summary>
        /// Shows the registration form through the licensing utility class.
        /// </summary>
        private void btnRegister_Click(object sender, EventArgs e)
        {
            TALDANEX.TALDANEXClient.TALDANEXForms.TALDANEXUtils.ShowRegisterForm();
        }
    }

}
