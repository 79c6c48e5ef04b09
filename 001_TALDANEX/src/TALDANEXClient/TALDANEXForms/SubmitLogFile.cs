using System;
using System.Drawing;
using System.IO;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;

using TALDANEX.TALDANEXClient.UIHelper;
using TALDANEX.Properties;

namespace TALDANEX.TALDANEXClient.TALDANEXForms {
    public partial class SubmitLogFile : Form {
        private string _logfile;
        private Serverprocessing _sp;
        private int _logID;

        private SubmitLogFileInfo _submitLogFileInfo;

        private FileStream _fs;
        private byte[] _fileByteArray;

        /// <summary>
        /// ASCII decoding turns any byte above 0x7F into '?' in the uploaded text.
        /// </summary>
        ASCIIEncoding _enc = new ASCIIEncoding();

        /// <summary>
        /// Chunk size, which the position steps back by on each call. It only shrinks on the final
        /// chunk, after which _fsPosition is 0 and no further call is made.
        /// </summary>
        int _byteCount = 32768;
        private int _fsPosition;

        private bool _formDisposed = false;

        public SubmitLogFile(string logFile) {
            _logfile = logFile;
            InitializeComponent();
            ChangeComponent();
            // The window handle is made before the first chunk goes out, so a reply or failure that
            // comes before the dialog is shown can still be invoked on this form.
            CreateHandle();

            //First ensure the file does exist
            string message;

            if (!File.Exists(_logfile)) {
                FailureInfo failure = new FailureInfo();
                failure.Message = "Sorry, the specified file " + _logfile + " does not exist.";
                SetSubmitLogFileProcessingFailed(failure);
                // Returns before _fs is opened. The failure handler allows for a null stream.
                return;
            }

            try {
                message = "Your log file is being uploaded.  This may take a few minutes.";
                displayText.Text = message;

                //Now we can get the file info
                FileInfo fi = new FileInfo(_logfile);

                message += "\r\n\r\nUploading " + fi.FullName;
                displayText.Text = message;

                // ReadWrite sharing lets the log be opened while another process still has it open
                // for writing.
                _fs = new FileStream(_logfile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                // Reading starts at the end of the file and moves backwards. The cast assumes the
                // length fits in an int.
                _fsPosition = (int)_fs.Length;

                ProgressMeterInit((int)_fs.Length, _byteCount);
                CallSubmitLogFileWebService();
            }
            catch {
                FailureInfo failure = new FailureInfo();
                failure.Message = "Sorry, the specified file does not exist.";
                SetSubmitLogFileProcessingFailed(failure);
            }
        }

        private void ChangeComponent() {
            this.splcTBsmall.Panel1.BackgroundImage = TALDANEXInitializer.TALDANEXSettings.DialogBackgroundTopSmall;

            Icon = TALDANEXInitializer.TALDANEXSettings.DialogIcon;
            this.Text = TALDANEXInitializer.TALDANEXSettings.SubmitLogFileForm_Header;
        }

        #region Button Click Event Handlers
        private void CancelButton_Click(object sender, EventArgs e) {
            Close();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets initial values in the ProgressBar control.
        /// </summary>
        /// <param name="max">Specifies the total size in bytes of the file.</param>
        /// <param name="step">Specifies the step, or increment for each Step</param>
        private void ProgressMeterInit(int max, int step) {
            // Step equals the chunk size, so each completed chunk advances one step. PerformStep
            // stops at Maximum, so the shorter last chunk does not overshoot.
            progressBar1.Value = 0;
            progressBar1.Maximum = max; // In this case, max bytes in the file
            progressBar1.Step = step;
        }

        /// <summary>
        /// Call the Submit Log File Web Service.
        /// </summary>        
        private void CallSubmitLogFileWebService() {
            if (File.Exists(_logfile)) {
                try {
                    // Start at the back of the file!!!
                    _fsPosition -= _byteCount;

                    // If there is less than 32768 bytes left in the file,
                    // we need to reset our _byteCount and have a positive _fsPosition
                    if (_fsPosition < 0) {
                        // Trims the final chunk to the bytes left at the start of the file. For a
                        // 40000-byte file, the first chunk reads bytes 7232 to 40000. The second
                        // step gives -25536, so _byteCount becomes 7232 and the read starts at 0.
                        // For an empty file, _byteCount becomes 0 and one empty chunk is sent.
                        _byteCount += _fsPosition;
                        _fsPosition = 0;
                    }

                    // A fresh buffer sized to _byteCount keeps the shorter last chunk free of
                    // bytes from the previous one.
                    _fileByteArray = new byte[_byteCount];

                    // Seek and read from there to the end of the block
                    _fs.Position = _fsPosition;
                    _fs.Read(_fileByteArray, 0, _byteCount);

                    // The first chunk goes out with _logID still 0. Later chunks carry the
                    // identifier the server returned for it.
                    _submitLogFileInfo = new SubmitLogFileInfo(-1, _logID, _enc.GetString(_fileByteArray), this);

                    // Create a new instance of the ServerProcessing Class
                    _sp = new Serverprocessing(_submitLogFileInfo);

                    // Setup the event handlers that receive notifications of 
                    // when the asynchronous operations have completed.
                    _sp.ProcessingcompleteIntResult += new EventHandler<ProcessingCompletedEventIntResult>(SubmitLogFileForm_ProccessingComplete);
                    _sp.Processingfailed += new EventHandler<ProcessingFailedEvent>(SubmitLogFileForm_ProccessingFailed);

                    // Call the ServerProcessing HandleLogFileAsynch function
                    _sp.HandleLogFileAsynch();
                }
                catch (Exception ex) {
                    // If the service cannot be reached, Log it and display a message to the user
                    Logger.Log("SubmitLogFile : CallSubmitLogFileWebService : Exception - " + ex.Message);

                    FailureInfo failure = new FailureInfo();
                    failure.Message = "There was an error attempting to upload your log file.";
                    SetSubmitLogFileProcessingFailed(failure);
                }
            }
        }

        /// <summary>
        /// Sets the Complete Status in the StatusLabel control.
        /// Gets called by the event handler ProcessingCompleted.
        /// </summary>
        /// <param name="message">Complete message indicating status of the 
        /// processing thread. </param>
        /// <param name="logID">Identifies which log file was uploaded.</param>
        private void SetSubmitLogFileProcessingComplete(string message, int logID) {
            progressBar1.PerformStep();
            statusText.Text = Convert.ToString(_fs.Length - _fsPosition) + " Bytes of " + _fs.Length.ToString() + " Bytes";

            // It can be passed as zero on the first loop!!!
            if (_logID == 0) {
                // Only the first returned identifier is kept. Results from later chunks are
                // ignored.
                _logID = logID;
            }

            // Are we finished with the upload?
            if (_fsPosition > 0) {
                // The next chunk is requested only after the previous one completes, so chunks go
                // one at a time, from the end towards the start.
                CallSubmitLogFileWebService();
            }
            else {
                displayText.Text = message;
                progressBar1.Visible = false;
                btnCancel.Text = "Finish";
                statusText.Visible = false;

                if (_fs != null)
                    _fs.Close();
            }
        }

        /// <summary>
        /// Sets the failed status in the StatusLabel control.
        /// Gets called by the event handler ProccessingFailed.
        /// </summary>
        /// <param name="failure">FailureInfo Class holding one error message 
        /// describing why this Form failed.</param>
        private void SetSubmitLogFileProcessingFailed(FailureInfo failure) {
            displayText.Text = failure.Message;
            Graphics g = CreateGraphics();
            SizeF sizeF = g.MeasureString(displayText.Text, displayText.Font, displayText.Width);
            g.Dispose();
            // Grows the label so a longer failure message wraps within its width.
            displayText.Height = (int)sizeF.Height;

            progressBar1.Visible = false;
            btnCancel.Text = "Finish";
            statusText.Visible = false;

            if (_fs != null)
                _fs.Close();
        }

        #endregion //Methods

        #region Event Handlers

        /// <summary>
        /// Does a thread-safe call to the SetSubmitLogfileProcessingComplete method.
        /// </summary>
        /// <param name="sender">The object which raised the event - ServerProcessing</param>
        /// <param name="e">A copy of the the SubmitLogFileForm object and a result object</param>
        private void SubmitLogFileForm_ProccessingComplete(object sender, ProcessingCompletedEventIntResult e) {
            // _formDisposed is set in FormClosing, so results that arrive after the dialog closes
            // are dropped.
            if (_formDisposed == false) {
                MarshallThisFuncStringInt marshallDelegate = new MarshallThisFuncStringInt(SetSubmitLogFileProcessingComplete);
                // Invoke needs the window handle, which the constructor creates.
                if (e.FormReference.IsHandleCreated)
                    e.FormReference.Invoke(marshallDelegate, new object[] { e.Message, e.Result }); 
            }
        }

        /// <summary>
        /// Does a thread-safe call to the SetSubmitLogfileProcessingFailed method
        /// </summary>
        /// <param name="sender">The object which raised the event - ServerProcessing</param>
        /// <param name="e">A copy of the the SubmitLogFileForm object and the failure 
        /// object</param>
        private void SubmitLogFileForm_ProccessingFailed(object sender, ProcessingFailedEvent e) {
            if (_formDisposed == false) {
                MarshallThisFuncFailureInfo marshallDelegate = new MarshallThisFuncFailureInfo(SetSubmitLogFileProcessingFailed);
                if (e.FormReference.IsHandleCreated)
                    e.FormReference.Invoke(marshallDelegate, new object[] { e.FailureInformation });
            }
        }
        #endregion
    }
}
