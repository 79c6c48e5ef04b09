#region Using Directives

using System;
using System.Windows.Forms;
using System.Net;

#endregion // Using Directives

namespace TALDANEX.TALDANEXClient.UIHelper
{
    #region ExceptionInfo

    /// <summary>
    /// Exception information class.
    /// </summary>
    public class ExceptionInfo
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">An error message.</param>
        /// <param name="source">The source.</param>
        /// <param name="stackTrace">The stack trace details.</param>
        /// <param name="methodName">Method name.</param>
        /// <param name="productName">Product name.</param>
        /// <param name="devToken">The product dev token.</param>
        /// <param name="uniqueMachineId">The Unique machine identifier.</param>
        /// <param name="licenseLevel">License level.</param>
        /// <param name="form">Form which called this.</param>
        public ExceptionInfo (  string message,
                                string source,
                                string stackTrace,
                                string methodName,
                                string productName,
                                string devToken,
                                string uniqueMachineId,
                                string licenseLevel,
                                Form form,
                                string blob )
        {
            // Stores every argument exactly as passed, with no null or empty check, so any getter
            // below may return null. There are no setters, so an ExceptionInfo cannot be changed
            // after construction.
            _message = message;
            _source = source;
            _stacktrace = stackTrace;
            _methodname = methodName;
            _productname = productName;
            _devToken = devToken;
            _uniqueMachineID = uniqueMachineId;
            _licenseLevel = licenseLevel;
            _formReference = form;
            _blob = blob;
        }

        /// <summary>
        /// The referances to the form that was current when the exception
        /// was thrown.
        /// </summary>
        public Form FormRef
        {
            // Holding the form here keeps it reachable for as long as this ExceptionInfo is
            // referenced.
            get { return _formReference; }
        }

        /// <summary>
        /// The error message.
        /// </summary>
        public string Message
        {
            get { return _message; }
        }

        /// <summary>
        /// The exception source.
        /// </summary>
        public string Source
        {
            get { return _source; }
        }

        /// <summary>
        /// The stack trace.
        /// </summary>
        public string StackTrace
        {
            get { return _stacktrace; }
        }

        /// <summary>
        /// The method name.
        /// </summary>
        public string MethodName
        {
            get { return _methodname; }
        }

        /// <summary>
        /// The product name.
        /// </summary>
        public string ProductName
        {
            get { return _productname; }
        }

        /// <summary>
        /// The developer token.
        /// </summary>
        public string DevToken
        {
            get { return _devToken; }
        }

        /// <summary>
        /// The unique machine ID.
        /// </summary>
        public string UniqueMachineID
        {
            get { return _uniqueMachineID; }
        }

        /// <summary>
        /// The license level.
        /// </summary>
        public string LicenseLevel
        {
            get { return _licenseLevel; }
        }

        /// <summary>
        /// The blob.
        /// </summary>
        public string Blob
        {
            get { return _blob; }
        }

        /// <summary>
        /// Each field is assigned only in the constructor.
        /// </summary>
        private string  _message;
        private string  _source;
        private string  _stacktrace;
        private string  _methodname;
        private string  _productname;
        private string  _devToken;
        private string  _uniqueMachineID;
        private string  _licenseLevel;
        private string  _blob;
        private Form    _formReference;
    }

    #endregion // ExceptionInfo

    #region SubmitLogFileInfo

    /// <summary>
    /// Submit log file information class.
    /// </summary>
    public class SubmitLogFileInfo
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public SubmitLogFileInfo(   int exceptionID,
                                    int logID,
                                    string logData,
                                    Form form )
        {
            // The two IDs and the form are fixed here. Only the log data can change later, through
            // UpdateLogData.
            _exceptionID = exceptionID;
            _logID = logID;
            _logData = logData;
            _form = form;
        }

        /// <summary>
        /// Update the log data.
        /// </summary>
        /// <param name="logData">the data.</param>
        public void UpdateLogData ( string logData )
        {
            // Replaces the previous log data instead of appending to it. A null argument is stored
            // as it is.
            _logData = logData;
        }

        /// <summary>
        /// Get a reference to the form.
        /// </summary>
        public Form FormRef
        {
            get { return _form; }
        }

        /// <summary>
        /// Get the exception Id.
        /// </summary>
        public int ExceptionID
        {
            get { return _exceptionID; }
        }

        /// <summary>
        /// Get the log Id.
        /// </summary>
        public int LogID
        {
            get { return _logID; }
        }

        /// <summary>
        /// Get the log data.
        /// </summary>
        public string LogData
        {
            get { return _logData; }
        }

        private int     _exceptionID;
        private int     _logID;
        private string  _logData;
        private Form    _form;
    }

    #endregion // SubmitLogFileInfo

    #region UpgradeVersionInfo

    /// <summary>
    /// Upgrade version information class.
    /// </summary>
    public class UpgradeVersionInfo
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public UpgradeVersionInfo ()
        {
            // Reads ProductVersion once, when the object is created. Later changes to that setting
            // do not show up in CurrentVersion.
            _currentVersion = TALDANEXInitializer.TALDANEXSettings.ProductVersion;
        }

        /// <summary>
        /// The current version.
        /// </summary>
        public string CurrentVersion
        {
            get { return _currentVersion; }
        }

        private string _currentVersion;
    }

    #endregion // UpgradeVersionInfo

    #region FeedbackInfo

    /// <summary>
    /// Feedback information.
    /// </summary>
    public class FeedbackInfo
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public FeedbackInfo(    string productName,
                                string licenseLevel,
                                string email,
                                string firstName,
                                string lastName,
                                string description,
                                string devtoken,
                                Form form )
        {
            // Stores the values as given. Email, names and description are not validated or
            // trimmed, so empty or null values pass through.
            _productname = productName;
            _licenselevel = licenseLevel;
            _email = email;
            _firstname = firstName;
            _lastname = lastName;
            _description = description;
            _devToken = devtoken;
            _formReference = form;
        }

        /// <summary>
        /// The Form reference.
        /// </summary>
        public Form FormRef
        {
            get { return _formReference; }
        }

        /// <summary>
        /// The product name.
        /// </summary>
        public string ProductName
        {
            get { return _productname; }
        }

        /// <summary>
        /// The license level.
        /// </summary>
        public string LicenseLevel
        {
            get { return _licenselevel; }
        }

        /// <summary>
        /// The email.
        /// </summary>
        public string Email
        {
            get { return _email; }
        }

        /// <summary>
        /// The first name.
        /// </summary>
        public string FirstName
        {
            get { return _firstname; }
        }

        /// <summary>
        /// The last name.
        /// </summary>
        public string LastName
        {
            get { return _lastname; }
        }

        /// <summary>
        /// The description.
        /// </summary>
        public string Description
        {
            get { return _description; }
        }

        /// <summary>
        /// The dev token.
        /// </summary>
        public string DevToken
        {
            get { return _devToken; }
        }

        private string  _productname;
        private string  _licenselevel;
        private string  _email;
        private string  _firstname;
        private string  _lastname;
        private string  _description;
        private string  _devToken;
        private Form    _formReference;
    }

    #endregion // FeedbackInfo

    #region RegisterInfo

    /// <summary>
    /// Register information.
    /// </summary>
    public class RegisterInfo
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public RegisterInfo(    string productName,
                                string licenseLevel,
                                string email,
                                string firstName,
                                string lastName,
                                string devtoken,
                                string address,
                                string city,
                                string state,
                                string zipcode,
                                string phone,
                                string uniqueMachineID,
                                Form form )
        {
            // Stores the values as given, with no checks. The address fields are separate strings
            // and are never combined or formatted here.
            _productname = productName;
            _licenselevel = licenseLevel;
            _email = email;
            _firstname = firstName;
            _lastname = lastName;
            _devToken = devtoken;
            _address = address;
            _city = city;
            _state = state;
            _zipcode = zipcode;
            _phone = phone;
            _uniqueMachineID = uniqueMachineID;
            _formReference = form;
        }

        /// <summary>
        /// The form reference.
        /// </summary>
        public Form FormRef
        {
            get { return _formReference; }
        }

        /// <summary>
        /// The product name.
        /// </summary>
        public string ProductName
        {
            get { return _productname; }
        }

        /// <summary>
        /// The license level.
        /// </summary>
        public string LicenseLevel
        {
            get { return _licenselevel; }
        }

        /// <summary>
        /// The email.
        /// </summary>
        public string Email
        {
            get { return _email; }
        }

        /// <summary>
        /// The first name.
        /// </summary>
        public string FirstName
        {
            get { return _firstname; }
        }

        /// <summary>
        /// The last name.
        /// </summary>
        public string LastName
        {
            get { return _lastname; }
        }

        /// <summary>
        /// The dev token.
        /// </summary>
        public string DevToken
        {
            get { return _devToken; }
        }

        public string Address
        {
            get { return _address; }
        }

        public string City
        {
            get { return _city; }
        }

        public string State
        {
            get { return _state; }
        }

        public string Zipcode
        {
            get { return _zipcode; }
        }

        public string Phone
        {
            get { return _phone; }
        }

        /// <summary>
        /// The unique machine ID.
        /// </summary>
        public string UniqueMachineID
        {
            get { return _uniqueMachineID; }
        }

        private string  _productname;
        private string  _licenselevel;
        private string  _email;
        private string  _firstname;
        private string  _lastname;
        private string  _devToken;
        private string  _uniqueMachineID;
        private string  _address;
        private string  _city;
        private string  _state;
        private string  _zipcode;
        private string  _phone;
        private Form    _formReference;
    }

    #endregion // RegisterInfo

    #region FailureInfo

    /// <summary>
    /// Unlike the other holders in this file, every property here has a setter, so a FailureInfo
    /// can be filled in bit by bit after construction.
    /// </summary>
    public class FailureInfo
    {
        #region Public enumeration

        /// <summary>
        /// Port is the first member, so it has the value 0, which is the default for an enum field.
        /// Reordering the members changes what an unset Alert means.
        /// </summary>
        public enum AlertType
        {
            Port,
            None
        }

        #endregion

        #region .Ctors

        /// <summary>
        /// FailureInfo ctor.
        /// </summary>
        public FailureInfo()
        {
        }

        /// <summary>
        /// FailureInfo ctor.
        /// </summary>
        public FailureInfo(AlertType alertType)
        {
            _alert = alertType;
        }

        #endregion

        #region Public properties

        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        public AlertType Alert
        {
            get { return _alert; }
            set { _alert = value; }
        }

        /// <summary>
        /// Stays null unless a caller assigns it. Readers must handle a failure that carries no
        /// WebException.
        /// </summary>
        public WebException WebServiceException
        {
            get { return _webServiceException; }
            set { _webServiceException = value; }
        }

        #endregion

        #region Private member

        private string _message;

        /// <summary>
        /// When the parameterless constructor is used, this stays at its default value, Port, until
        /// Alert is set.
        /// </summary>
        private AlertType _alert;

        private WebException _webServiceException;

        #endregion
    }

    #endregion // FailureInfo

    #region DataStoreInfo

    /// <summary>
    /// Information relating to the data store.
    /// </summary>
    public class DataStoreInfo
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public DataStoreInfo(   string devId,
                                string productName,
                                string uniqueClientId,
                                DateTime startDateTime,
                                Form form )
        {
            // DateTime is a value type, so the start time is copied. Its Kind, local or UTC, is
            // kept as the caller supplied it.
            _devId = devId;
            _productname = productName;
            _uniqueClientId = uniqueClientId;
            _dateTime = startDateTime;
            _form = form;
        }

        /// <summary>
        /// The form reference.
        /// </summary>
        public Form FormRef
        {
            get { return _form; }
        }

        /// <summary>
        /// Returns the stored time unchanged, with no conversion between local time and UTC.
        /// </summary>
        public DateTime StartDateTime
        {
            get { return _dateTime; }
        }

        /// <summary>
        /// the dev id.
        /// </summary>
        public string DevId
        {
            get { return _devId; }
        }

        /// <summary>
        /// the product name.
        /// </summary>
        public string ProductName
        {
            get { return _productname; }
        }

        /// <summary>
        /// The unique client id.
        /// </summary>
        public string UniqueClientId
        {
            get { return _uniqueClientId; }
        }

        /// <summary>
        /// Private access data.
        /// </summary>
        private string  _devId;
        private string  _productname;
        private string  _uniqueClientId;
        private DateTime _dateTime;
        private Form _form;
    }
    #endregion // DataStoreInfo
}
