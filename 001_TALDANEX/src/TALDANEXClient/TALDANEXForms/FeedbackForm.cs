using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using TALDANEX.TALDANEXClient.ClientStorage;
using TALDANEX.TALDANEXClient.UIHelper;

namespace TALDANEX.TALDANEXClient.TALDANEXForms
{
    /// <summary>
    /// Sends the user's feedback with their name and email to the web service.
    /// </summary>
    public class FeedbackForm : Form
    {
        private System.ComponentModel.IContainer components;
        private SplitContainer splcTBsmall;
        private Label lblTitle;
        private Label statusText;
        private TextBox firstName, lastName, email, description;
        private Button submit;
        private Button cancel;
        private ErrorProvider errorProvider;
        private DataStore dataStore;
        private Serverprocessing sp;
        private bool _closing = false;

        public FeedbackForm()
        {
            InitializeComponent();
            ChangeComponent();

            dataStore = new DataStore(this);
            if (dataStore == null)
                throw new DataStoreAppConfigException("You Cannot use this form until a valid datastore has been received from the web service.");
        }

        private void ChangeComponent()
        {
            this.splcTBsmall.Panel1.BackgroundImage = TALDANEXInitializer.TALDANEXSettings.DialogBackgroundTopSmall;
            this.Icon = TALDANEXInitializer.TALDANEXSettings.DialogIcon;
            this.Text = TALDANEXInitializer.TALDANEXSettings.FeedbackForm_Header;
            this.lblTitle.Text = TALDANEXInitializer.TALDANEXSettings.FeedbackForm_Title;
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

            this.firstName = AddField("First name:", "firstName", 0, 0);
            this.lastName = AddField("Last name:", "lastName", 1, 0);
            this.email = AddField("Email:", "email", 0, 1);
            this.description = AddField("Description:", "description", 0, 2);
            this.description.Multiline = true;
            this.description.ScrollBars = ScrollBars.Vertical;
            this.description.Size = new Size(422, 70);

            this.statusText.BackColor = Color.Transparent;
            this.statusText.Location = new Point(12, 182);
            this.statusText.Name = "statusText";
            this.statusText.Size = new Size(510, 30);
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
            this.FormClosing += new FormClosingEventHandler(this.FeedbackForm_FormClosing);
            this.splcTBsmall.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Places a caption and its text box in one of the top panel's two columns.
        /// </summary>
        private TextBox AddField(string caption, string name, int column, int row)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.BackColor = Color.Transparent;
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

        private void cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void submit_Click(object sender, EventArgs e)
        {
            // Every field is required and checked, so all the error icons show at once.
            bool valid = FormValidator.Fieldisvalid(errorProvider, firstName, "Please enter your first name.", FormValidator.Hastextvalidator);
            valid &= FormValidator.Fieldisvalid(errorProvider, lastName, "Please enter your last name.", FormValidator.Hastextvalidator);
            valid &= FormValidator.Fieldisvalid(errorProvider, email, "Please enter a valid email address.", FormValidator.Isemailvalidator);
            valid &= FormValidator.Fieldisvalid(errorProvider, description, "Please describe your feedback.", FormValidator.Hastextvalidator);
            if (!valid)
                return;

            this.submit.Enabled = false;
            this.statusText.Text = "Your feedback is being submitted.  This may take a few moments.";

            // The info is read from the controls here, on the UI thread; only the web call runs
            // on the worker thread.
            FeedbackInfo feedbackInfo = new FeedbackInfo(TALDANEXInitializer.TALDANEXSettings.ProductName, dataStore.GetLicenseLevel.LicenseLevel,
                email.Text, firstName.Text, lastName.Text, description.Text, TALDANEXInitializer.TALDANEXSettings.DevToken, this);
            sp = new Serverprocessing(feedbackInfo);
            sp.ProcessingcompleteIntResult += new EventHandler<ProcessingCompletedEventIntResult>(this.FeedbackForm_ProcessingComplete);
            sp.Processingfailed += new EventHandler<ProcessingFailedEvent>(this.FeedbackForm_ProcessingFailed);
            new Thread(new ThreadStart(sp.HandleFeedback)).Start();
        }

        private void FeedbackForm_ProcessingComplete(object sender, ProcessingCompletedEventIntResult e)
        {
            // Results that arrive after the form started closing are dropped.
            if (!_closing && e.FormReference.IsHandleCreated)
                e.FormReference.Invoke(new MarshallThisFuncStringInt(this.SetFeedbackProcessingComplete), new object[] { e.Message, e.Result });
        }

        private void FeedbackForm_ProcessingFailed(object sender, ProcessingFailedEvent e)
        {
            if (!_closing && e.FormReference.IsHandleCreated)
                e.FormReference.Invoke(new MarshallThisFuncFailureInfo(this.SetFeedbackProcessingFailed), new object[] { e.FailureInformation });
        }

        private void SetFeedbackProcessingComplete(string message, int feedbackID)
        {
            // Submit stays disabled so the feedback cannot be sent twice.
            this.statusText.Text = message;
            this.submit.Enabled = false;
            this.cancel.Text = "Close";
        }

        private void SetFeedbackProcessingFailed(FailureInfo failureInfo)
        {
            SetFeedbackProcessingComplete(failureInfo.Message, 0);
        }

        private void FeedbackForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            _closing = true;
            if (sp != null)
                sp.Cancelprocessing();
        }
    }
}
