using System.Windows.Forms;

using TALDANEX.TALDANEXClient.UIHelper;

namespace TALDANEX.TALDANEXClient.TALDANEXForms
{
    /// <summary>
    /// Sends the user's name, address and contact details to the web service. A registration the
    /// server accepts marks the user as registered in the data store.
    /// </summary>
    public class RegisterForm : SubmitInfoForm
    {
        private TextBox firstName, lastName, email, phone, address, city, state, zipCode;

        public RegisterForm()
            : base(TALDANEXInitializer.TALDANEXSettings.RegisterForm_Header, TALDANEXInitializer.TALDANEXSettings.RegisterForm_Title)
        {
            this.firstName = AddField("First name:", "firstName", 0, 0);
            this.lastName = AddField("Last name:", "lastName", 1, 0);
            this.email = AddField("Email:", "email", 0, 1);
            this.phone = AddField("Phone:", "phone", 1, 1);
            this.address = AddField("Address:", "address", 0, 2);
            this.city = AddField("City:", "city", 1, 2);
            this.state = AddField("State:", "state", 0, 3);
            this.zipCode = AddField("Zip code:", "zipCode", 1, 3);
        }

        protected override Serverprocessing CreateRequest()
        {
            // The names and the email are required. Every field is checked, so all the error
            // icons show at once.
            bool valid = FormValidator.Fieldisvalid(errorProvider, firstName, "Please enter your first name.", FormValidator.Hastextvalidator);
            valid &= FormValidator.Fieldisvalid(errorProvider, lastName, "Please enter your last name.", FormValidator.Hastextvalidator);
            valid &= FormValidator.Fieldisvalid(errorProvider, email, "Please enter a valid email address.", FormValidator.Isemailvalidator);
            if (!valid)
                return null;

            return new Serverprocessing(new RegisterInfo(TALDANEXInitializer.TALDANEXSettings.ProductName, dataStore.GetLicenseLevel.LicenseLevel,
                email.Text, firstName.Text, lastName.Text, TALDANEXInitializer.TALDANEXSettings.DevToken,
                address.Text, city.Text, state.Text, zipCode.Text, phone.Text, dataStore.UniqueMachineID, this));
        }

        protected override void Send(Serverprocessing request)
        {
            request.HandleRegister();
        }
    }
}
