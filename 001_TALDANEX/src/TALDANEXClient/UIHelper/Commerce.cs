/*
 * Opens a payment page for one invoice. The constructor keeps the invoice string and
 * TALDANEXSettings.DevToken and creates a DataStore for the given form. Handlepayment builds the
 * address from these and passes it to Process.Start. The base URL comes from the DataStore's
 * PaymentSettings, and the product GUID is read from TALDANEXSettings when the URL is built.
 */
using System.Text;
using System.Web;
using TALDANEX.TALDANEXClient.ClientStorage;
using TALDANEXInitializer;
using System.Diagnostics;
using System.Windows.Forms;

namespace TALDANEX.TALDANEXClient.UIHelper
{
    using TALDANEXSettings = TALDANEXInitializer.TALDANEXSettings;

    public class Commerce
    {
        string _invoice, _devID;
        DataStore dataStore;
        /// <summary>
        /// constructor of Commerce class
        /// </summary>
        /// <param name="tguid"></param>
        /// <param name="formRef"></param>
        public Commerce(string tguid, Form formRef)
        {
            dataStore = new DataStore(formRef);
            _devID = TALDANEXSettings.DevToken;
            _invoice = tguid;
        }
        /// <summary>
        /// to open cart in a browser for payment
        /// </summary>
        public void Handlepayment()
        {
            Process.Start(generateCommerceURL());
        }
        /// <summary>
        /// internal method to generate URL for commerce 
        /// </summary>
        private string generateCommerceURL()
        {
            StringBuilder url = new StringBuilder();
            if (!string.IsNullOrEmpty(_devID))
            {
                // Each value is URL-encoded before it is appended, so a token "a b" becomes
                // "devToken=a+b"; the base URL and the "?" are added only together with a
                // non-empty dev token, and the later parameters are appended with "&".
                url.AppendFormat(dataStore.PaymentSettings.PaymentURL + "?devToken={0}", HttpUtility.UrlEncode(_devID));
            }
            if (!string.IsNullOrEmpty(_invoice))
            {
                url.AppendFormat("&TransactionInvoice={0}", HttpUtility.UrlEncode(_invoice));
            }
            if (!string.IsNullOrEmpty(TALDANEXSettings.ProductGuid))
            {
                url.AppendFormat("&ProductGuid={0}", HttpUtility.UrlEncode(TALDANEXSettings.ProductGuid));
            }
            return url.ToString();
        }
    }
}
