/*
 * Builds the feedback dialog on top of SubmitInfoForm. The constructor lays four fields onto the
 * shared top panel. CreateRequest checks them and packs them, with the product name, the data
 * store's license level and the developer token, into a request. Send hands that request to the
 * feedback call, which the base form runs on a worker thread and whose answer it shows in its
 * status line.
 */
using System.Drawing;
using System.Windows.Forms;

using TALDANEX.TALDANEXClient.UIHelper;

namespace TALDANEX.TALDANEXClient.TALDANEXForms
{
    /// <summary>
    /// Sends the user's feedback with their name and email to the web service.
    /// </summary>
    public class FeedbackForm : SubmitInfoForm
    {
        /// <summary>
        /// The four input boxes. AddField places them and this form keeps the references only to
        /// read their text and to flag errors on them.
        /// </summary>
        private TextBox firstName, lastName, email, description;

        public FeedbackForm()
            : base(TALDANEXInitializer.TALDANEXSettings.FeedbackForm_Header, TALDANEXInitializer.TALDANEXSettings.FeedbackForm_Title)
        {
            // The column (0 or 1) and row numbers go to AddField, which offsets each box by 262
            // pixels per column and 28 per row, so first and last name share row 0.
            this.firstName = AddField("First name:", "firstName", 0, 0);
            this.lastName = AddField("Last name:", "lastName", 1, 0);
            this.email = AddField("Email:", "email", 0, 1);
            this.description = AddField("Description:", "description", 0, 2);
            this.description.Multiline = true;
            this.description.ScrollBars = ScrollBars.Vertical;
            // At x 90 and 422 wide, the box ends at 512, the right edge of a column 1 box, so it
            // spans both columns. Starting at row 2 (y 106) and 70 tall, it ends at 176, so the
            // status label moves to y 182 and shrinks to 30 to end at 212 inside the top panel.
            this.description.Size = new Size(422, 70);
            this.statusText.Location = new Point(12, 182);
            this.statusText.Size = new Size(510, 30);
        }

        protected override Serverprocessing CreateRequest()
        {
            // Every field is required and checked, so all the error icons show at once.
            bool valid = FormValidator.Fieldisvalid(errorProvider, firstName, "Please enter your first name.", FormValidator.Hastextvalidator);
            valid &= FormValidator.Fieldisvalid(errorProvider, lastName, "Please enter your last name.", FormValidator.Hastextvalidator);
            valid &= FormValidator.Fieldisvalid(errorProvider, email, "Please enter a valid email address.", FormValidator.Isemailvalidator);
            valid &= FormValidator.Fieldisvalid(errorProvider, description, "Please describe your feedback.", FormValidator.Hastextvalidator);
            if (!valid)
                return null;

            // The form reference travels with the request so that its events can be marshalled
            // back to this dialog.
            return new Serverprocessing(new FeedbackInfo(TALDANEXInitializer.TALDANEXSettings.ProductName, dataStore.GetLicenseLevel.LicenseLevel,
                email.Text, firstName.Text, lastName.Text, description.Text, TALDANEXInitializer.TALDANEXSettings.DevToken, this));
        }

        protected override void Send(Serverprocessing request)
        {
            request.HandleFeedback();
        }
    }
}
