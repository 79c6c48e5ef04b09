/*
 * Specialised completion arguments derived from ProcessingCompletedEvent: one adds an integer
 * result alongside a message and form, the other a ProductVersion with its form. Both call the
 * parameterless base constructor and then set the inherited Message and FormReference through the
 * protected setters, so ArgsObject stays null.
 */
using TALDANEX.TaldanexWebService;
using System.Windows.Forms;

namespace TALDANEX.TALDANEXClient.UIHelper
{
    public class ProcessingCompletedEventIntResult : ProcessingCompletedEvent
    {
        private int _result;

        public ProcessingCompletedEventIntResult() : base() { }

        public ProcessingCompletedEventIntResult(int result, Form form, string message)
            : base()
        {
            this.FormReference = form;
            this._result = result;
            this.Message = message;
        }

        public int Result
        {
            get { return this._result; }
        }
    }

    public class ProcessingCompletedEventUpgradeVersion : ProcessingCompletedEvent
    {
        private ProductVersion _productVersion;

        public ProcessingCompletedEventUpgradeVersion() : base() { }

        public ProcessingCompletedEventUpgradeVersion(ProductVersion productVersion, Form form)
            : base()
        {
            this.FormReference = form;
            this._productVersion = productVersion;
        }

        /// <summary>
        /// Null when the parameterless constructor was used.
        /// </summary>
        public ProductVersion VersionInfo
        {
            get { return this._productVersion; }
        }
    }
}
