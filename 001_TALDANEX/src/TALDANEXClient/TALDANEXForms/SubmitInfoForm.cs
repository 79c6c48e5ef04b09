/*
 * Supplies the shared frame for the info dialogs. A subclass calls the base constructor with its
 * header and title, adds fields through AddField, and implements CreateRequest and Send. A Submit
 * click builds the request on the UI thread, subscribes to its completion and failure events and
 * starts a thread that runs Send. The handlers, raised on that thread, Invoke back onto the form
 * to update the status line and buttons. Closing the form sets a flag that drops late results and
 * cancels the request in flight.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using TALDANEX.TALDANEXClient.ClientStorage;
using TALDANEX.TALDANEXClient.UIHelper;

namespace TALDANEX.TALDANEXClient.TALDANEXForms
{
    /// <summary>
    /// What the register and feedback dialogs share: their fields in two columns on the top panel,
    /// Submit and Cancel below, the request sent off the UI thread and the server's answer shown in
    /// the status line.
    /// </summary>
    public abstract class SubmitInfoForm : Form
    {
        private System.ComponentModel.IContainer components;
        private SplitContainer splcTBsmall;
        private Label lblTitle;
        /// <summary>
        /// Protected so that a subclass can move or resize the status line around its own fields.
        /// </summary>
        protected Label statusText;
        private Button submit;
        private Button cancel;
        protected ErrorProvider errorProvider;
        /// <summary>
        /// Created in the constructor and read by subclasses when they build requests, for example
        /// for the license level.
        /// </summary>
        protected DataStore dataStore;
        /// <summary>
        /// The request in flight, kept so that closing the form can cancel it. It stays null until
        /// the first Submit that passes the checks.
        /// </summary>
        private Serverprocessing sp;
        /// <summary>
        /// Set on the UI thread when the form closes and read by the event handlers, which run on
        /// the worker thread.
        /// </summary>
        private bool _closing = false;

        protected SubmitInfoForm(string header, string title)
        {
            InitializeComponent();
            // The images, icon and texts are read from the settings, so Initialize must have run
            // before any of these forms is built.
            this.splcTBsmall.Panel1.BackgroundImage = TALDANEXInitializer.TALDANEXSettings.DialogBackgroundTopSmall;
            this.Icon = TALDANEXInitializer.TALDANEXSettings.DialogIcon;
            this.Text = header;
            this.lblTitle.Text = title;

            dataStore = new DataStore(this);
            if (dataStore == null)
                throw new DataStoreAppConfigException("You Cannot use this form until a valid datastore has been received from the web service.");
        }

        #region Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splcTBsmall = new SplitContainer();
            this.lblTitle = new Label();
            this.statusText = new Label();
            this.submit = new Button();
            this.cancel = new Button();
            this.errorProvider = new ErrorProvider(this.components);
            this.splcTBsmall.SuspendLayout();
            this.SuspendLayout();

            this.splcTBsmall.BackColor = Color.DimGray;
            this.splcTBsmall.Dock = DockStyle.Fill;
            this.splcTBsmall.FixedPanel = FixedPanel.Panel2;
            this.splcTBsmall.IsSplitterFixed = true;
            this.splcTBsmall.Orientation = Orientation.Horizontal;
            this.splcTBsmall.Size = new Size(534, 260);
            this.splcTBsmall.SplitterDistance = 219;
            this.splcTBsmall.SplitterWidth = 1;
            this.splcTBsmall.Panel1.BackColor = Color.LightGray;
            this.splcTBsmall.Panel2.BackgroundImage = global::TALDANEX.Properties.Resources.tsbg_bottom_large;
            this.splcTBsmall.Panel2.Controls.Add(this.submit);
            this.splcTBsmall.Panel2.Controls.Add(this.cancel);

            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = Color.Transparent;
            this.lblTitle.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
            this.lblTitle.Location = new Point(12, 12);
            this.splcTBsmall.Panel1.Controls.Add(this.lblTitle);

            this.statusText.BackColor = Color.Transparent;
            this.statusText.Location = new Point(12, 165);
            this.statusText.Name = "statusText";
            this.statusText.Size = new Size(510, 45);
            this.splcTBsmall.Panel1.Controls.Add(this.statusText);

            this.submit.BackColor = SystemColors.Control;
            this.submit.Location = new Point(316, 9);
            this.submit.Name = "submit";
            this.submit.Size = new Size(100, 23);
            this.submit.Text = "Submit";
            this.submit.Click += new EventHandler(this.submit_Click);

            this.cancel.BackColor = SystemColors.Control;
            this.cancel.Location = new Point(422, 9);
            this.cancel.Name = "cancel";
            this.cancel.Size = new Size(100, 23);
            this.cancel.Text = "Cancel";
            this.cancel.Click += new EventHandler(this.cancel_Click);

            this.ClientSize = new Size(534, 260);
            this.Controls.Add(this.splcTBsmall);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.FormClosing += new FormClosingEventHandler(this.SubmitInfoForm_FormClosing);
            this.splcTBsmall.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Places a caption and its text box in one of the top panel's two columns.
        /// </summary>
        protected TextBox AddField(string caption, string name, int column, int row)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.BackColor = Color.Transparent;
            // The label sits 3 pixels below the top of its box so that their text lines up. For
            // column 1, row 1, the label goes to (274, 81) and the box to (352, 78).
            label.Location = new Point(12 + column * 262, 53 + row * 28);
            label.Text = caption;
            TextBox textBox = new TextBox();
            textBox.Location = new Point(90 + column * 262, 50 + row * 28);
            textBox.Name = name;
            textBox.Size = new Size(160, 20);
            this.splcTBsmall.Panel1.Controls.Add(label);
            this.splcTBsmall.Panel1.Controls.Add(textBox);
            return textBox;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Checks the fields, showing an error icon beside each one that is wrong, and returns
        /// the request to send, or null when a field is wrong and nothing may be sent.
        /// </summary>
        protected abstract Serverprocessing CreateRequest();

        /// <summary>
        /// Runs the request's Handle method on a worker thread.
        /// </summary>
        protected abstract void Send(Serverprocessing request);

        private void cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void submit_Click(object sender, EventArgs e)
        {
            // The request is built from the controls here, on the UI thread; only the web call
            // runs on the worker thread.
            sp = CreateRequest();
            if (sp == null)
                return;

            // Disabling Submit here stops a second click from starting another thread while this
            // one runs.
            this.submit.Enabled = false;
            this.statusText.Text = "Your information is being submitted.  This may take a few moments.";
            // The handlers are attached before the thread starts, so no result can be raised
            // before anyone is listening.
            sp.ProcessingcompleteIntResult += new EventHandler<ProcessingCompletedEventIntResult>(this.SubmitInfoForm_ProcessingComplete);
            sp.Processingfailed += new EventHandler<ProcessingFailedEvent>(this.SubmitInfoForm_ProcessingFailed);
            new Thread(delegate () { Send(sp); }).Start();
        }

        private void SubmitInfoForm_ProcessingComplete(object sender, ProcessingCompletedEventIntResult e)
        {
            // Results that arrive after the form started closing are dropped.
            if (!_closing && e.FormReference.IsHandleCreated)
                e.FormReference.Invoke(new MarshallThisFuncStringInt(this.SetProcessingComplete), new object[] { e.Message, e.Result });
        }

        private void SubmitInfoForm_ProcessingFailed(object sender, ProcessingFailedEvent e)
        {
            if (!_closing && e.FormReference.IsHandleCreated)
                e.FormReference.Invoke(new MarshallThisFuncFailureInfo(this.SetProcessingFailed), new object[] { e.FailureInformation });
        }

        private void SetProcessingComplete(string message, int resultID)
        {
            // Submit stays disabled so the information cannot be sent twice.
            this.statusText.Text = message;
            this.submit.Enabled = false;
            this.cancel.Text = "Close";
        }

        /// <summary>
        /// A failure ends the dialog the same way a success does: the failure message goes in the
        /// status line and the ID is ignored.
        /// </summary>
        private void SetProcessingFailed(FailureInfo failureInfo)
        {
            SetProcessingComplete(failureInfo.Message, 0);
        }

        private void SubmitInfoForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The flag is set before cancelling, so the handlers drop any result raised while the
            // request aborts.
            _closing = true;
            if (sp != null)
                sp.Cancelprocessing();
        }
    }
}
