using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TALDANEX.TALDANEXClient.TALDANEXForms;
using WindowsApplication1;
using Xunit;

namespace ProductiveClip.Tests
{
    /// <summary>
    /// Productive Clip's Form1 as Program creates it. Windows' messages are played by handing them
    /// to WndProc.
    /// </summary>
    [Collection("Host")]
    public class ProductiveClipTests
    {
        /// <summary>
        /// These flags reach the private fields, methods and constants of Form1 that the tests read
        /// and call.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        /// <summary>
        /// These are the Windows message numbers for a clipboard change and a pressed hotkey.
        /// </summary>
        const int WM_DRAWCLIPBOARD = 0x0308, WM_HOTKEY = 0x0312;
        readonly HostFixture m_fixture;

        public ProductiveClipTests(HostFixture fixture)
        {
            m_fixture = fixture;
        }

        /// <summary>
        /// The Windows-host stand-in calls the keyboard hook as Windows does when a key is released.
        /// </summary>
        [DllImport("user32.dll")]
        static extern int winhost_keyup(int vkCode, int flags);

        static T Field<T>(Form1 form, string name)
        {
            // A misspelt name makes GetField return null and the call throw, and a wrong T throws
            // on the cast.
            return (T)typeof(Form1).GetField(name, Any).GetValue(form);
        }

        static void Send(Form1 form, int msg, int wParam)
        {
            // For WM_HOTKEY, wParam carries the hotkey id; lParam is left zero.
            Message m = Message.Create(form.Handle, msg, (IntPtr)wParam, IntPtr.Zero);
            typeof(Form1).GetMethod("WndProc", Any).Invoke(form, new object[] { m });
        }

        static void Hotkey(Form1 form, string id)
        {
            // GetRawConstantValue needs the id fields to be constants, and it yields the same
            // numbers Form1 registers.
            Send(form, WM_HOTKEY, (int)typeof(Form1).GetField(id, Any).GetRawConstantValue());
        }

        /// <summary>
        /// A copy in another program: the clipboard changes and Windows tells the viewer.
        /// </summary>
        static void Copy(Form1 form, string text)
        {
            Clipboard.SetText(text);
            Send(form, WM_DRAWCLIPBOARD, 0);
        }

        /// <summary>
        /// Starts Form1 as Program does; clean removes saved history and settings first. Joining
        /// the clipboard viewer chain brings one WM_DRAWCLIPBOARD, as on Windows.
        /// </summary>
        static Form1 Start(bool clean)
        {
            Form1 form = Program.CreateMainForm();
            if (clean)
            {
                // Both paths come from the form itself, so the test deletes whatever files it
                // would load; File.Delete does not throw when a file is missing.
                File.Delete(Field<string>(form, "m_fileData"));
                File.Delete(Field<string>(form, "m_filePreferences"));
            }
            form.Show();
            Send(form, WM_DRAWCLIPBOARD, 0);
            return form;
        }

        [Fact]
        public void ClipRingStepsNewestFirstWithinItsSize()
        {
            // With size 3, adding four clips drops "a"; "d" is current, so stepping back gives c,
            // then b, then null at the ring's end.
            ClipRing ring = new ClipRing(3);
            Assert.Null(ring.GetPreviousItemUnlessEndOfRing());
            foreach (string clip in new[] { "a", "b", "c", "d" })
            {
                ring.Add(clip);
            }
            Assert.Equal("c", ring.GetPreviousItemUnlessEndOfRing());
            Assert.Equal("b", ring.GetPreviousItemUnlessEndOfRing());
            Assert.Null(ring.GetPreviousItemUnlessEndOfRing());
            // Stepping forward from b returns c and d, then null, because nothing is newer than d.
            Assert.Equal("c", ring.GetNextItemUnlessEndOfRing());
            Assert.Equal("d", ring.GetNextItemUnlessEndOfRing());
            Assert.Null(ring.GetNextItemUnlessEndOfRing());

            // These two steps move back from d to b before the ring shrinks.
            ring.GetPreviousItemUnlessEndOfRing();
            ring.GetPreviousItemUnlessEndOfRing();
            // Shrinking to 2 keeps only c and d; previous then gives null and next gives d, so the
            // position rests on c, the oldest clip kept.
            ring.ChangeSize(2);
            Assert.Equal(2, ring.MaxSize);
            Assert.Null(ring.GetPreviousItemUnlessEndOfRing());
            Assert.Equal("d", ring.GetNextItemUnlessEndOfRing());
        }

        [Fact]
        public void ProgramShowsTheProductStateAndKeepsItCurrent()
        {
            Form1 form = Start(true);
            try
            {
                string state = GlobaDataStore.DataStore.GetProductState.ToString();
                // The label shows the ProductState name, and Buy Now is hidden only when the state
                // is Activated.
                Assert.Equal(state, form.registeredLabel.Text);
                Assert.Equal(state != "Activated", form.btnBuyNow.Visible);

                // The label is cleared first, so the next assertion proves that
                // DoProductRegistered wrote the text again.
                form.registeredLabel.Text = "";
                GlobaDataStore.DoProductRegistered();
                Assert.Equal(state, form.registeredLabel.Text);
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void HotkeysPutClipsWithAutoReplaceOnTheClipboard()
        {
            Form1 form = Start(true);
            try
            {
                Copy(form, "first teh");
                Copy(form, "second teh");
                Field<TextBox>(form, "searchText").Text = "teh";
                Field<TextBox>(form, "replaceText").Text = "the";

                // "second teh" is current, so moveUp puts the older clip on the clipboard with
                // "teh" replaced, giving "first the".
                Hotkey(form, "moveUp");
                Assert.Equal("first the", Clipboard.GetText());
                // Our own write is not recorded, and the oldest clip is the end: the clipboard stays.
                Send(form, WM_DRAWCLIPBOARD, 0);
                Hotkey(form, "moveUp");
                Assert.Equal("first the", Clipboard.GetText());

                // Stepping forward returns to the newest clip, again with the replacement applied.
                Hotkey(form, "moveDown");
                Assert.Equal("second the", Clipboard.GetText());

                // Releasing a hotkey's key keeps the preview; releasing any other key hides it.
                Form preview = Field<Form>(form, "m_pft");
                winhost_keyup((int)Keys.Down, 0);
                Assert.True(preview.Visible);
                winhost_keyup((int)Keys.A, 0);
                Assert.False(preview.Visible);

                // moveRight puts the special paste text on the clipboard as typed, not a clip from
                // the ring.
                Field<RichTextBox>(form, "specialPasteText").Text = "quick";
                Hotkey(form, "moveRight");
                Assert.Equal("quick", Clipboard.GetText());
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void ANewPreviewFontSizesTheRichTextPreview()
        {
            Form1 form = Start(true);
            try
            {
                // The rich clip is copied first, so after "plain" and "newest" it is the oldest of
                // the three.
                DataObject rich = new DataObject();
                rich.SetData(DataFormats.Rtf, @"{\rtf1\ansi\fs24 rich}");
                rich.SetData(DataFormats.Text, "rich");
                Clipboard.SetDataObject(rich, true);
                Send(form, WM_DRAWCLIPBOARD, 0);
                Copy(form, "plain");
                Copy(form, "newest");

                // The font is set on the dialog before button2 is clicked, and Answering accepts
                // every modal form that the click opens.
                Field<FontDialog>(form, "fontDialog1").Font = new Font(FontFamily.GenericSerif, 20f);
                Field<TabControl>(form, "TabGroup").SelectedTab = Field<TabPage>(form, "Preferences");
                HostFixture.Answering(dialog => dialog.AcceptButton.PerformClick(), Field<Button>(form, "button2").PerformClick);
                // The preview window is shown first with the plain clip, then with the rich one.
                Hotkey(form, "moveUp");
                Hotkey(form, "moveUp");

                RichTextBox preview = (RichTextBox)Field<Form>(form, "m_pft").Controls[0];
                preview.SelectAll();
                Assert.Equal("rich", preview.Text);
                // RTF's \fs24 counts half points, so the clip asks for 12 points; the 20-point
                // preview font replaces that size.
                Assert.Equal(20f, preview.SelectionFont.Size);
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void RunAtStartupWritesAndRemovesTheShortcut()
        {
            // The shortcut is an Internet shortcut file in the user's Startup folder.
            string shortcut = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Startup), "Productive Clip.url");
            Form1 form = Start(true);
            try
            {
                CheckBox box = Field<CheckBox>(form, "checkbox1");
                box.Checked = true;
                // Checking the box writes the shortcut at once, and unchecking it deletes the
                // file.
                Assert.Contains("URL=file://", File.ReadAllText(shortcut));
                box.Checked = false;
                Assert.False(File.Exists(shortcut));
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void HotkeyButtonsRegisterTheirOwnHotkeys()
        {
            Form1 form = Start(true);
            try
            {
                // Each triple names a HotkeyControl field, the button that applies it, and the
                // constant id of its hotkey.
                foreach (string[] pair in new[] { new[] { "PreviousClip", "PreviousClipButton", "moveUp" },
                    new[] { "NextClip", "nextClipHotkeyButton", "moveDown" },
                    new[] { "SpecialPasteClip", "specialClipHotkeyButton", "moveRight" } })
                {
                    Field<exscape.HotkeyControl>(form, pair[0]).Hotkey = Keys.PageDown;
                    // The trace length is taken before the click, so only the lines that this
                    // click writes are read.
                    long start = new FileInfo(m_fixture.TraceFile).Length;
                    Field<Button>(form, pair[1]).PerformClick();

                    string id = typeof(Form1).GetField(pair[2], Any).GetRawConstantValue().ToString();
                    string[] calls;
                    using (FileStream trace = File.OpenRead(m_fixture.TraceFile))
                    {
                        trace.Seek(start, SeekOrigin.Begin);
                        calls = new StreamReader(trace).ReadToEnd().Split('\n')
                            .Where(line => line.Contains("HotKey")).ToArray();
                    }
                    // Each button unregisters its own id and then registers it with the new key;
                    // "-> 1" is the result the trace records for success.
                    Assert.Equal(new[] { "UnregisterHotKey id=" + id + " -> 1",
                        "RegisterHotKey id=" + id + " mod=0x3 vk=" + (int)Keys.PageDown + " -> 1" }, calls);
                }
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void HistoryAndSettingsSurviveARestart()
        {
            // No try here: Close is the step that saves history and settings for the restart
            // below.
            Form1 form = Start(true);
            Copy(form, "old");
            Copy(form, "new");
            Field<TextBox>(form, "searchText").Text = "s";
            Field<TextBox>(form, "replaceText").Text = "r";
            Field<RichTextBox>(form, "specialPasteText").Text = "quick";
            // The preview font is set straight into the field, because choosing it through the
            // dialog is covered elsewhere.
            typeof(Form1).GetField("m_previewFont", Any).SetValue(form, new Font(FontFamily.GenericSerif, 15f));
            form.Close();

            form = Start(false);
            try
            {
                Assert.Equal("s", Field<TextBox>(form, "searchText").Text);
                Assert.Equal("r", Field<TextBox>(form, "replaceText").Text);
                Assert.Equal("quick", Field<RichTextBox>(form, "specialPasteText").Text);
                Assert.Equal(15f, Field<Font>(form, "m_previewFont").Size);
                ClipRing ring = Field<ClipRing>(form, "cr");
                // "new" is current after the restart, so one step back gives "old" and the next
                // gives null: both clips survived, in order.
                Assert.Equal("old", ((TextObject)ring.GetPreviousItemUnlessEndOfRing()).GetText());
                Assert.Null(ring.GetPreviousItemUnlessEndOfRing());
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void ClipCountBoxTakesOnlyAPositiveNumber()
        {
            Form1 form = Start(true);
            try
            {
                TextBox box = Field<TextBox>(form, "numClipsStored");
                MethodInfo leave = typeof(Form1).GetMethod("numClipsStored_Leave", Any);
                // Zero, a negative number and text are all refused, and each puts back 7, the
                // count held before; "5" is kept.
                foreach (string text in new[] { "0", "-3", "abc", "5" })
                {
                    box.Text = text;
                    leave.Invoke(form, new object[] { box, EventArgs.Empty });
                    Assert.Equal(text == "5" ? "5" : "7", box.Text);
                }
                // The accepted count also resizes the form's clip ring.
                Assert.Equal(5, Field<ClipRing>(form, "cr").MaxSize);
            }
            finally
            {
                form.Close();
            }
        }
    }
}
