/*
 * Shows an error report dialog and, on Submit, sends the report to a web service, then can upload
 * a log file in chunks. The constructors build the report text, create a DataStore and show the
 * log-file check boxes only when a log path is given. Submit starts a worker thread that sends the
 * report through Serverprocessing. Its completion or failure event is marshalled back with Invoke
 * to update the form. After a success, if upload is checked and the file exists, a second worker
 * thread sends the file in 32768-byte chunks from its end toward its start. Closing the form sets
 * _disposed and cancels the current Serverprocessing, and the chunk loop stops at its next check
 * of _disposed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.IO;
using System.Threading;
using TALDANEX.TALDANEXClient.ClientStorage;
using TALDANEX.TALDANEXClient.UIHelper;
using TALDANEXInitializer;

namespace TALDANEX.TALDANEXClient.TALDANEXForms
{
    using TALDANEXSettings = TALDANEXInitializer.TALDANEXSettings;

    public class TaldanexExceptionForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button submit;
        private System.Windows.Forms.Button cancel;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// These report fields are read by CallExceptionWebService on the worker thread. In the
        /// Exception constructor, message holds the whole report text, including the inner
        /// exceptions.
        /// </summary>
        private string message;
        private string source;
        private string stacktrace;
        private string methodname;
        private System.Windows.Forms.TextBox errorDescription;
        private System.Windows.Forms.Label statusText;
        /// <summary>
        /// Holds the current server call. The log upload replaces it with its own instance, and
        /// FormClosing cancels whichever instance is stored at that moment.
        /// </summary>
        private TALDANEXClient.UIHelper.Serverprocessing sp;
        private System.Windows.Forms.CheckBox uploadLogFile;
        /// <summary>
        /// An empty path keeps both check boxes hidden, so no upload can start.
        /// </summary>
        private string _logFilePath = "";
        private TALDANEXClient.ClientStorage.DataStore dataStore;
        /// <summary>
        /// Holds the result text of the report call, so the log-upload thread can show it once the
        /// last chunk has been sent.
        /// </summary>
        private string _resultMessage = "";
        private System.Windows.Forms.CheckBox enableLogging;
        private System.Windows.Forms.ProgressBar progressBar1;
        /// <summary>
        /// Set by both the Disposed handler and FormClosing. The upload loop reads it to stop
        /// between chunks and to skip progress updates.
        /// </summary>
        private bool _disposed = false;
        /// <summary>
        /// Holds the id delivered with the report's completion event, which is passed to
        /// SubmitLogFileInfo for the log upload.
        /// </summary>
        private int _exceptionID;
        private System.Windows.Forms.SplitContainer splcTopBottom;
        private System.Windows.Forms.SplitContainer splcRightLeft;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label progressLabel;

        /// <summary>
        /// Builds the form from separate report parts and a log path. A DataStore that fails to
        /// construct is shown in an error box and rethrown, so the caller gets no form.
        /// </summary>
        public TaldanexExceptionForm(string messageIn, string sourceIn, string stackTraceIn, string methodNameIn, string logFilePath)
        {
            _logFilePath = logFilePath;

            InitializeComponent();

            // Must follow InitializeComponent, because it sets properties on controls created
            // there.
            ChangeComponent();

            message = messageIn;
            source = sourceIn;
            stacktrace = stackTraceIn;
            methodname = methodNameIn;
            // Each part is followed by three line breaks. A null part concatenates as empty text.
            string temp = "Message: " + message + "\r\n\r\n\r\n";
            temp += "Source: " + source + "\r\n\r\n\r\n";
            temp += "StackTrace: " + stacktrace + "\r\n\r\n\r\n";
            temp += "MethodName: " + methodname + "\r\n\r\n\r\n";
            errorDescription.Text = temp;

            try
            {
                dataStore = new DataStore(this);
            }
            catch (Exception e)
            {
                MessageBox.Show(TALDANEXSettings.TALDANEX_ExceptionFormFailed + "\n\n" + e.ToString(), TALDANEXSettings.TALDANEX_ExceptionFormFailed_Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw e;
            }

            if (dataStore == null)
            {
                string errorMessage = "You Cannot use this form until a valid datastore has been received from the web service.";
                System.Windows.Forms.MessageBox.Show(errorMessage);
                Close();
                throw new DataStoreAppConfigException(message);
            }

            // A non-empty path shows both check boxes, set from the values stored in the
            // DataStore.
            if (_logFilePath != "")
            {
                uploadLogFile.Visible = true;
                enableLogging.Visible = true;
                // Setting Checked raises CheckedChanged only when the value changes. The handlers
                // then write the same value back to the data store, and enableLogging also calls
                // TALDANEXUtils.SetLoggingValue.
                uploadLogFile.Checked = dataStore.UploadLogFile;
                enableLogging.Checked = dataStore.EnableLogging;
            }
            else
            {
                uploadLogFile.Visible = false;
            }
        }

        /// <summary>
        /// Replaces the designer's placeholder title, icon and left-panel image with the values
        /// from TALDANEXSettings.
        /// </summary>
        private void ChangeComponent()
        {
            this.splcRightLeft.Panel1.BackgroundImage = TALDANEXSettings.DialogBackgroundLeftLarge;
            this.Text = TALDANEXSettings.ExceptionForm_Header;
            this.Icon = TALDANEXSettings.DialogIcon;
        }

        /// <summary>
        /// Works like the first constructor, but without a log path. _logFilePath stays empty, so
        /// the check boxes stay hidden and Submit never uploads a log.
        /// </summary>
        public TaldanexExceptionForm(string messageIn, string sourceIn, string stackTraceIn, string methodNameIn)
        {
            InitializeComponent();

            ChangeComponent();

            message = messageIn;
            source = sourceIn;
            stacktrace = stackTraceIn;
            methodname = methodNameIn;
            string temp = "Message: " + message + "\r\n\r\n\r\n";
            temp += "Source: " + source + "\r\n\r\n\r\n";
            temp += "StackTrace: " + stacktrace + "\r\n\r\n\r\n";
            temp += "MethodName: " + methodname + "\r\n\r\n\r\n";
            errorDescription.Text = temp;

            uploadLogFile.Visible = false;

            try
            {
                dataStore = new DataStore(this);
            }
            catch (Exception e)
            {
                MessageBox.Show(TALDANEXSettings.TALDANEX_ExceptionFormFailed + "\n\n" + e.ToString(), TALDANEXSettings.TALDANEX_ExceptionFormFailed_Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw e;
            }

            
            if (dataStore == null)
            {
                string errorMessage = "You Cannot use this form until a valid datastore has been received from the web service.";
                System.Windows.Forms.MessageBox.Show(errorMessage);
                Close();
                throw new DataStoreAppConfigException(message);
            }
        }


        /// <summary>
        /// Builds the report from an exception object and appends one section for each inner
        /// exception, with message, source and trace only.
        /// </summary>
        public TaldanexExceptionForm(Exception ex, string logFilePath)
        {
            _logFilePath = logFilePath;

            InitializeComponent();

            ChangeComponent();

            this.message = ex.Message;
            this.source = ex.Source;
            this.stacktrace = ex.StackTrace;
            // The method name comes from the outer exception's TargetSite only.
            this.methodname = ex.TargetSite.Name;
            string temp = "Message: " + message + "\r\n\r\n\r\n";
            temp += "Source: " + source + "\r\n\r\n\r\n";
            temp += "StackTrace: " + stacktrace + "\r\n\r\n\r\n";
            temp += "MethodName: " + methodname + "\r\n\r\n\r\n";

            Exception inner = ex.InnerException;

            

            // Look for any innerexceptions.
            while (inner != null)
            {
                string innerMessage = inner.Message;
                string innerSource = inner.Source;
                string innerTrace = inner.StackTrace;

                temp += "----- Inner Exception -----";
                temp += "Message: " + innerMessage + "\r\n\r\n\r\n";
                temp += "Source: " + innerSource + "\r\n\r\n\r\n";
                temp += "StackTrace: " + innerTrace + "\r\n\r\n\r\n";
                
                // Steps down the chain until InnerException is null. A chain of two inner
                // exceptions therefore adds two sections.
                inner = inner.InnerException;
            }

            // Replacing message with the whole text means the report sent later carries the inner
            // exceptions in its message field. Source, trace and method name still describe the
            // outer exception only.
            message = temp;

            errorDescription.Text = temp;

            try
            {
                dataStore = new DataStore(this);
            }
            catch (Exception e)
            {
                MessageBox.Show(TALDANEXSettings.TALDANEX_ExceptionFormFailed + "\n\n" + e.ToString(), TALDANEXSettings.TALDANEX_ExceptionFormFailed_Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw e;
            }

            // Without payment settings the report text is shown in a plain message box, and the
            // form closes as soon as it is shown. Closing it here, before it has a window, would
            // dispose it, and the caller's ShowDialog would throw.
            if (dataStore.PaymentSettings == null)
            {
                System.Windows.Forms.MessageBox.Show(temp);
                Load += delegate { Close(); };
            }

            if (_logFilePath != "")
            {
                uploadLogFile.Visible = true;
                enableLogging.Visible = true;
                uploadLogFile.Checked = dataStore.UploadLogFile;
                enableLogging.Checked = dataStore.EnableLogging;
            }
            else
            {
                uploadLogFile.Visible = false;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            // base.Dispose disposes the child controls and raises Disposed, which sets _disposed.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.submit = new System.Windows.Forms.Button();
            this.cancel = new System.Windows.Forms.Button();
            this.errorDescription = new System.Windows.Forms.TextBox();
            this.statusText = new System.Windows.Forms.Label();
            this.uploadLogFile = new System.Windows.Forms.CheckBox();
            this.enableLogging = new System.Windows.Forms.CheckBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.splcTopBottom = new System.Windows.Forms.SplitContainer();
            this.splcRightLeft = new System.Windows.Forms.SplitContainer();
            this.progressLabel = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.splcTopBottom.Panel1.SuspendLayout();
            this.splcTopBottom.Panel2.SuspendLayout();
            this.splcTopBottom.SuspendLayout();
            this.splcRightLeft.Panel2.SuspendLayout();
            this.splcRightLeft.SuspendLayout();
            this.SuspendLayout();
            // 
            // submit
            // 
            this.submit.AutoSize = true;
            this.submit.BackColor = System.Drawing.SystemColors.Control;
            this.submit.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.submit.Location = new System.Drawing.Point(351, 12);
            this.submit.Name = "submit";
            this.submit.Size = new System.Drawing.Size(100, 23);
            this.submit.TabIndex = 3;
            this.submit.Text = "Submit";
            this.submit.UseVisualStyleBackColor = false;
            this.submit.Click += new System.EventHandler(this.submit_Click);
            // 
            // cancel
            // 
            this.cancel.AutoSize = true;
            this.cancel.BackColor = System.Drawing.SystemColors.Control;
            this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancel.Location = new System.Drawing.Point(457, 12);
            this.cancel.Name = "cancel";
            this.cancel.Size = new System.Drawing.Size(100, 23);
            this.cancel.TabIndex = 4;
            this.cancel.Text = "Cancel";
            this.cancel.UseVisualStyleBackColor = false;
            this.cancel.Click += new System.EventHandler(this.cancel_Click);
            // 
            // errorDescription
            // 
            this.errorDescription.Location = new System.Drawing.Point(36, 136);
            this.errorDescription.Multiline = true;
            this.errorDescription.Name = "errorDescription";
            this.errorDescription.ReadOnly = true;
            this.errorDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.errorDescription.Size = new System.Drawing.Size(364, 157);
            this.errorDescription.TabIndex = 7;
            // 
            // statusText
            // 
            this.statusText.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.statusText.BackColor = System.Drawing.Color.Transparent;
            this.statusText.Font = new System.Drawing.Font("Tahoma", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusText.Location = new System.Drawing.Point(33, 80);
            this.statusText.Name = "statusText";
            this.statusText.Size = new System.Drawing.Size(366, 53);
            this.statusText.TabIndex = 0;
            this.statusText.Text = "This application has experienced a problem.  If you would like to submit this inf" +
                "ormation directly to the application developer please click the submit button b" +
                "elow.";
            // 
            // uploadLogFile
            // 
            this.uploadLogFile.AutoSize = true;
            this.uploadLogFile.BackColor = System.Drawing.Color.Transparent;
            this.uploadLogFile.Location = new System.Drawing.Point(179, 299);
            this.uploadLogFile.Name = "uploadLogFile";
            this.uploadLogFile.Size = new System.Drawing.Size(100, 17);
            this.uploadLogFile.TabIndex = 8;
            this.uploadLogFile.Text = "Upload Log File";
            this.uploadLogFile.UseVisualStyleBackColor = false;
            this.uploadLogFile.Visible = false;
            this.uploadLogFile.CheckedChanged += new System.EventHandler(this.uploadLogFile_CheckedChanged);
            // 
            // enableLogging
            // 
            this.enableLogging.AutoSize = true;
            this.enableLogging.BackColor = System.Drawing.Color.Transparent;
            this.enableLogging.Location = new System.Drawing.Point(73, 299);
            this.enableLogging.Name = "enableLogging";
            this.enableLogging.Size = new System.Drawing.Size(100, 17);
            this.enableLogging.TabIndex = 9;
            this.enableLogging.Text = "Enable Logging";
            this.enableLogging.UseVisualStyleBackColor = false;
            this.enableLogging.Visible = false;
            this.enableLogging.CheckedChanged += new System.EventHandler(this.enableLogging_CheckedChanged);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(73, 353);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(291, 14);
            this.progressBar1.TabIndex = 10;
            this.progressBar1.Visible = false;
            // 
            // splcTopBottom
            // 
            this.splcTopBottom.BackColor = System.Drawing.Color.DimGray;
            this.splcTopBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splcTopBottom.IsSplitterFixed = true;
            this.splcTopBottom.Location = new System.Drawing.Point(0, 0);
            this.splcTopBottom.Name = "splcTopBottom";
            this.splcTopBottom.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splcTopBottom.Panel1
            // 
            this.splcTopBottom.Panel1.Controls.Add(this.splcRightLeft);
            // 
            // splcTopBottom.Panel2
            // 
            this.splcTopBottom.Panel2.BackgroundImage = global::TALDANEX.Properties.Resources.tsbg_bottom_large;
            this.splcTopBottom.Panel2.Controls.Add(this.submit);
            this.splcTopBottom.Panel2.Controls.Add(this.cancel);
            this.splcTopBottom.Size = new System.Drawing.Size(569, 418);
            this.splcTopBottom.SplitterDistance = 370;
            this.splcTopBottom.SplitterWidth = 1;
            this.splcTopBottom.TabIndex = 14;
            // 
            // splcRightLeft
            // 
            this.splcRightLeft.BackColor = System.Drawing.Color.DimGray;
            this.splcRightLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splcRightLeft.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splcRightLeft.IsSplitterFixed = true;
            this.splcRightLeft.Location = new System.Drawing.Point(0, 0);
            this.splcRightLeft.Name = "splcRightLeft";
            // 
            // splcRightLeft.Panel1
            // 
            this.splcRightLeft.Panel1.BackColor = System.Drawing.Color.LightGray;
            // 
            // splcRightLeft.Panel2
            // 
            this.splcRightLeft.Panel2.BackgroundImage = global::TALDANEX.Properties.Resources.tsbg_right_large;
            this.splcRightLeft.Panel2.Controls.Add(this.progressLabel);
            this.splcRightLeft.Panel2.Controls.Add(this.lblTitle);
            this.splcRightLeft.Panel2.Controls.Add(this.enableLogging);
            this.splcRightLeft.Panel2.Controls.Add(this.progressBar1);
            this.splcRightLeft.Panel2.Controls.Add(this.uploadLogFile);
            this.splcRightLeft.Panel2.Controls.Add(this.errorDescription);
            this.splcRightLeft.Panel2.Controls.Add(this.statusText);
            this.splcRightLeft.Size = new System.Drawing.Size(569, 370);
            this.splcRightLeft.SplitterDistance = 136;
            this.splcRightLeft.SplitterWidth = 1;
            this.splcRightLeft.TabIndex = 11;
            // 
            // progressLabel
            // 
            this.progressLabel.AutoSize = true;
            this.progressLabel.BackColor = System.Drawing.Color.Transparent;
            this.progressLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.progressLabel.Location = new System.Drawing.Point(179, 337);
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.Size = new System.Drawing.Size(74, 13);
            this.progressLabel.TabIndex = 12;
            this.progressLabel.Text = "ProgressLabel";
            this.progressLabel.Visible = false;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(12, 27);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(109, 20);
            this.lblTitle.TabIndex = 11;
            this.lblTitle.Text = "Error Report";
            // 
            // TaldanexExceptionForm
            // 
            this.BackColor = System.Drawing.Color.DimGray;
            this.ClientSize = new System.Drawing.Size(569, 418);
            this.Controls.Add(this.splcTopBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = global::TALDANEX.TALDANEXResource.TALDANEXDefaultIcon;
            this.MaximizeBox = false;
            this.Name = "TaldanexExceptionForm";
            this.Text = "[From TALDANEXSettings]";
            this.Load += new System.EventHandler(this.ExceptionForm_Load);
            this.Disposed += new System.EventHandler(this.ExceptionForm_Disposed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExceptionForm_FormClosing);
            this.splcTopBottom.Panel1.ResumeLayout(false);
            this.splcTopBottom.Panel2.ResumeLayout(false);
            this.splcTopBottom.Panel2.PerformLayout();
            this.splcTopBottom.ResumeLayout(false);
            this.splcRightLeft.Panel2.ResumeLayout(false);
            this.splcRightLeft.Panel2.PerformLayout();
            this.splcRightLeft.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Together with FormClosing, this is what the upload thread polls to notice that the form
        /// is gone.
        /// </summary>
        private void ExceptionForm_Disposed(object sender, System.EventArgs e)
        {
            _disposed = true;
        }

        /// <summary>
        /// Close raises FormClosing, which cancels any server call still running.
        /// </summary>
        private void cancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Switches the form from the editable report to a status view, then sends the report on a
        /// worker thread. The UI thread stays free to run the Invoke calls that report back.
        /// </summary>
        private void submit_Click(object sender, System.EventArgs e)
        {
            this.submit.Enabled = false;
            this.errorDescription.Visible = false;
            this.uploadLogFile.Visible = false;
            this.enableLogging.Visible = false;
            this.statusText.Visible = true;
            this.statusText.Text = "Your error report is being submitted.  This may take a few moments.";

            // The upload line is added only when the box is checked and the file exists. The same
            // two tests decide later whether the upload thread runs at all.
            if (uploadLogFile.Checked)
            {
                if (File.Exists(_logFilePath))
                {
                    FileInfo fileInfo = new FileInfo(_logFilePath);
                    this.statusText.Text += "\r\n\r\nUploading " + fileInfo.FullName;
                }
            }

            // The height comes from wrapping the text at 300 pixels. The label is then placed at
            // the position returned by the TALDANEXUtils centring helpers.
            Graphics g = this.CreateGraphics();
            SizeF s = g.MeasureString(statusText.Text, this.statusText.Font, 300);
            g.Dispose();
            this.statusText.Width = this.statusText.Parent.Width - 100;
            this.statusText.Height = Convert.ToInt32(s.Height);
            this.statusText.Location = new Point(TALDANEXUtils.CenterChildHorizontal(statusText), TALDANEXUtils.CenterChildVertical(statusText));

            // The progress bar goes 12 pixels below the centred status text, and the progress
            // label goes 16 pixels below the bar's top.
            if (uploadLogFile.Checked)
            {
                if (File.Exists(_logFilePath))
                {
                    // Adjust location to make room for progress bar.
                    Point pt = this.statusText.Location;
                    Point pt2 = new Point(TALDANEXUtils.CenterChildHorizontal(this.progressBar1), pt.Y + statusText.Size.Height + 12);
                    this.progressBar1.Location = pt2;
                    this.progressBar1.Visible = true;

                    this.progressLabel.Text = "";
                    // Make progress label use the same font as status text.
                    Point pt3 = new Point(TALDANEXUtils.CenterChildHorizontal(this.progressLabel), pt2.Y + 16);
                    this.progressLabel.Location = pt3;
                    this.progressLabel.Font = statusText.Font;
                    progressLabel.AutoSize = true;
                    this.progressLabel.Name = "progressLabel";
                    this.progressLabel.Visible = true;
                }
            }

            // A new Thread is a foreground thread by default, so the process stays alive until
            // HandleException returns.
            ThreadStart callExceptionWebService = new ThreadStart(this.CallExceptionWebService);
            Thread t = new Thread(callExceptionWebService);
            t.Start();
        }

        // Progress Meter will not work without marshalling!
        private void ProgressMeterPerformStep()
        {
            progressBar1.PerformStep();
        }

        // Progress Meter will not work without marshalling!
        private void ProgressMeterInit(int max, int step)
        {
            this.progressBar1.Value = 0;
            this.progressBar1.Maximum = max;
            this.progressBar1.Step = step;
        }

        /// <summary>
        /// Right-aligns the label under the bar, using the label's width after the new text is set,
        /// so both right edges line up.
        /// </summary>
        private void UpdateProgressLabel(string message)
        {
            this.progressLabel.Text = message;
            Point pt = this.progressBar1.Location;
            Point newLabelLocation = new Point(pt.X + this.progressBar1.Width - this.progressLabel.Width, this.progressBar1.Location.Y + 16);
            this.progressLabel.Location = newLabelLocation;
        }

        /// <summary>
        /// Runs on a worker thread after the report has succeeded. It sends the log file chunk by
        /// chunk, last bytes first, then shows the stored result message through Invoke.
        /// </summary>
        private void CallSubmitLogFileWebService()
        {
            if (uploadLogFile.Checked)
            {
                if (File.Exists(_logFilePath))
                {
                    FileStream logStream = null;
                    ASCIIEncoding asciiEncoding = new ASCIIEncoding();
                    TALDANEXClient.UIHelper.SubmitLogFileInfo logInfo = null;
                    // This is both the chunk size and the progress bar's step.
                    const int MAXSTRLENGTH = 32768;

                    int numBytesRead = MAXSTRLENGTH;
                    int retVal = 0;

                    try
                    {
                        // FileShare.ReadWrite lets the file be opened even while another stream
                        // has it open for writing.
                        logStream = new FileStream(_logFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

                        // Setup Progress Meter.
                        TALDANEXClient.UIHelper.MarshallThisFuncIntInt dynInitMeter = new TALDANEXClient.UIHelper.MarshallThisFuncIntInt(this.ProgressMeterInit);
                        // Invoke blocks this thread until ProgressMeterInit has run on the UI
                        // thread.
                        this.Invoke(dynInitMeter, new object[] { (int)logStream.Length, MAXSTRLENGTH});
                        
                        byte[] buf = new byte[MAXSTRLENGTH];

                        int length = (int)logStream.Length;

                        // logInfo is created once, with the stored report id, and each chunk is
                        // later fed into it through UpdateLogData.
                        logInfo = new TALDANEXClient.UIHelper.SubmitLogFileInfo(_exceptionID, retVal, "", this);

                        sp = new TALDANEXClient.UIHelper.Serverprocessing(logInfo);
                        // The connection is checked once, before any chunk is sent.
                        sp.VerifyWebConnection();

                        // length counts down from the file length. For a 70000-byte file the
                        // chunks are bytes 37232 to 70000, then 4464 to 37232. In the last pass
                        // length would drop to -28304, so numBytesRead shrinks to 4464 and the
                        // read starts at 0.
                        while (length > 0)
                        {
                            if (this._disposed == true)
                                break;

                            length -= MAXSTRLENGTH;

                            if (length < 0)
                            {
                                numBytesRead += length;
                                length = 0;
                            }
                            
                            // Setting Position on each pass is what makes the reads walk backwards
                            // through the file.
                            logStream.Position = length;
                            logStream.Read(buf, 0, numBytesRead);

                            // ASCIIEncoding decodes each byte above 127 as '?'.
                            logInfo.UpdateLogData(asciiEncoding.GetString(buf, 0, numBytesRead));

                            // Keeps the first non-zero value that HandleLogFile returns. Once it
                            // is set, later return values are discarded.
                            if (retVal == 0)
                            {
                                retVal = sp.HandleLogFile();
                            }
                            else
                            {
                                sp.HandleLogFile();
                            }

                            // Progress is updated only while the form is alive, since Invoke needs
                            // its handle.
                            if (this._disposed == false)
                            {
                                try
                                {
                                    //Update the progress meter.
                                    TALDANEXClient.UIHelper.MarshallThisFunc dynPerformStep = new TALDANEXClient.UIHelper.MarshallThisFunc(this.ProgressMeterPerformStep);
                                    this.Invoke(dynPerformStep);

                                    // length is where the chunk just sent starts, so this counts
                                    // the bytes sent. For the 70000-byte file it shows 32768, then
                                    // 65536, then 70000 over the total.
                                    string progressMessage = Convert.ToString(logStream.Length - length) + " / " + logStream.Length.ToString() + " Bytes";
                                    TALDANEXClient.UIHelper.MarshallThisFuncString dynUpdateLabel = new TALDANEXClient.UIHelper.MarshallThisFuncString(this.UpdateProgressLabel);
                                    this.Invoke(dynUpdateLabel, new object[] { progressMessage });
                                }
                                catch (ObjectDisposedException ode)
                                {
                                    // The form was shut-down and disposed.  Don't bother going any further.
                                    Logger.Log("ExceptionForm : CallSubmitLogFileWebService : Exception - " + ode.Message);
                                    break;
                                }
                            }
                        }
                    }
                    finally
                    {
                        // The stream is closed even if a server call or an Invoke throws inside
                        // the loop.
                        if (logStream != null)
                            logStream.Close();
                    }

                    // The final view is shown even when the loop stopped early. If the form is
                    // already gone, Invoke throws InvalidOperationException, which is only logged.
                    try
                    {
                        TALDANEXClient.UIHelper.MarshallThisFuncString dynSetCompleteState = new TALDANEXClient.UIHelper.MarshallThisFuncString(this.SetExceptionFormCompleteState);
                        this.Invoke(dynSetCompleteState, new object[] { this._resultMessage });
                    }
                    catch (InvalidOperationException invOpExp)
                    {
                        // The form was shut-down and disposed.  Don't bother going any further.
                        Logger.Log("ExceptionForm : CallSubmitLogFileWebService : Exception - " + invOpExp.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Worker-thread body: packs the report fields with product, machine and license details
        /// into ExceptionInfo, then calls HandleException. The handlers are attached before the
        /// call so its outcome reaches the form.
        /// </summary>
        private void CallExceptionWebService()
        {
            TALDANEXClient.UIHelper.ExceptionInfo exceptionInfo = new TALDANEXClient.UIHelper.ExceptionInfo(this.message, this.source, this.stacktrace, this.methodname, TALDANEXSettings.ProductGuid, TALDANEXSettings.DevToken, this.dataStore.UniqueMachineID, this.dataStore.GetLicenseLevel.LicenseLevel, this, " ");

            sp = new TALDANEXClient.UIHelper.Serverprocessing(exceptionInfo);
            sp.ProcessingcompleteIntResult += new System.EventHandler<TALDANEXClient.UIHelper.ProcessingCompletedEventIntResult>(this.ExceptionForm_ProccessingComplete);
            sp.Processingfailed += new System.EventHandler<TALDANEXClient.UIHelper.ProcessingFailedEvent>(this.ExceptionForm_ProccessingFailed);

            sp.HandleException();
        }

        /// <summary>
        /// Invoke needs a window handle, hence the IsHandleCreated check.
        /// SetExceptionProcessingComplete then runs on the UI thread with the message and the
        /// report id taken from e.Result.
        /// </summary>
        private void ExceptionForm_ProccessingComplete(object sender, TALDANEXClient.UIHelper.ProcessingCompletedEventIntResult e)
        {
            TALDANEXClient.UIHelper.MarshallThisFuncStringInt dynamicMethod = new TALDANEXClient.UIHelper.MarshallThisFuncStringInt(this.SetExceptionProcessingComplete);

            // Make sure the form still exists.
            if (e.FormReference.IsHandleCreated == true)
            {
                e.FormReference.Invoke(dynamicMethod, new object[] { e.Message, e.Result });
            }
        }

        /// <summary>
        /// Stores the id and message first, because the upload thread reads both. It then either
        /// starts the upload, which shows the message when it finishes, or shows the message now.
        /// </summary>
        private void SetExceptionProcessingComplete(string message, int exceptionID)
        {

            this._exceptionID = exceptionID;
            this._resultMessage = message;

            if (this.uploadLogFile.Checked)
            {
                if (File.Exists(_logFilePath))
                {
                    ThreadStart callSubmitLogFileWebService = new ThreadStart(this.CallSubmitLogFileWebService);
                    Thread t = new Thread(callSubmitLogFileWebService);
                    t.Start();
                    return;
                }
            }

            // Without an upload, the result is shown at once.
            SetExceptionFormCompleteState(this._resultMessage);
        }

        /// <summary>
        /// Shows the final success view: the result text is sized the same way as in submit_Click,
        /// the progress controls are hidden, Submit stays disabled and Cancel becomes Close.
        /// </summary>
        private void SetExceptionFormCompleteState(string message)
        {
            this.statusText.Text = message;
            Graphics g = this.CreateGraphics();

            SizeF s = g.MeasureString(statusText.Text, this.statusText.Font, 300);
            g.Dispose();
            // Only the height is recalculated; the width stays as submit_Click set it.
            this.statusText.Height = Convert.ToInt32(s.Height);
            this.statusText.Location = new Point(TALDANEXUtils.CenterChildHorizontal(statusText), TALDANEXUtils.CenterChildVertical(statusText));

            this.progressBar1.Visible = false;
            this.progressLabel.Visible = false;
            this.submit.Enabled = false;
            this.cancel.Text = "Close";
        }

        /// <summary>
        /// This is the failure counterpart of ExceptionForm_ProccessingComplete, with the same
        /// handle check before Invoke.
        /// </summary>
        private void ExceptionForm_ProccessingFailed(object sender, TALDANEXClient.UIHelper.ProcessingFailedEvent e)
        {
            TALDANEXClient.UIHelper.MarshallThisFuncFailureInfo dynamicMethod = new TALDANEXClient.UIHelper.MarshallThisFuncFailureInfo(this.SetExceptionProcessingFailed);

            // Make sure the form still exists.
            if (e.FormReference.IsHandleCreated == true)
            {
                e.FormReference.Invoke(dynamicMethod, new object[] { e.FailureInformation });
            }
        }

        /// <summary>
        /// Shows the failure message in the same layout as the success view.
        /// </summary>
        private void SetExceptionProcessingFailed(TALDANEXClient.UIHelper.FailureInfo failureInfo)
        {
            this.statusText.Text = failureInfo.Message;
            Graphics g = this.CreateGraphics();

            SizeF s = g.MeasureString(statusText.Text, this.statusText.Font, 300);
            g.Dispose();
            // The label gets 50 pixels more height than the measured text needs.
            this.statusText.Height = Convert.ToInt32(s.Height) + 50;
            this.statusText.Location = new Point(TALDANEXUtils.CenterChildHorizontal(statusText), TALDANEXUtils.CenterChildVertical(statusText));

            this.progressBar1.Visible = false;
            this.progressLabel.Visible = false;
            this.submit.Enabled = false;
            this.cancel.Text = "Close";

            // Only a failure to reach the web service adds the hint about its port.
            if (failureInfo.Alert == FailureInfo.AlertType.Port)
            {
                MessageBox.Show("If the web service cannot be reached please verify that the ASP .NET development port matches the port configured in the application web reference and update as necessary.  The application will need to be restarted after the configuration change.");
            }
        }

        /// <summary>
        /// Sets _disposed while the form is closing, so the upload loop stops at its next chunk,
        /// and cancels the stored server call if there is one.
        /// </summary>
        private void ExceptionForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            _disposed = true;

            if (sp != null)
                sp.Cancelprocessing();
        }

        /// <summary>
        /// This handler is empty; the Exception constructor adds its own Load handler when there
        /// are no payment settings.
        /// </summary>
        private void ExceptionForm_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Saves each change to the DataStore immediately, not when Submit is clicked.
        /// </summary>
        private void uploadLogFile_CheckedChanged(object sender, System.EventArgs e)
        {
            this.dataStore.UploadLogFile = uploadLogFile.Checked;
        }

        /// <summary>
        /// Saves the setting, then applies it at once through TALDANEXUtils.SetLoggingValue.
        /// </summary>
        private void enableLogging_CheckedChanged(object sender, System.EventArgs e)
        {
            this.dataStore.EnableLogging = enableLogging.Checked;

            TALDANEXUtils.SetLoggingValue(enableLogging.Checked);
        }
    }
}
