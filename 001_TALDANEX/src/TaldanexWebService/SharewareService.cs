namespace TALDANEX.TaldanexWebService
{
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SharewareServiceSoap", Namespace="http://tempuri.org/")]
    public partial class SharewareService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public SharewareService() {
            this.Url = global::TALDANEXInitializer.TALDANEXSettings.TALDANEX_TaldanexWebService_SharewareService;
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDefaultDataStore", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ClientAppConfig GetDefaultDataStore(string devToken, string productName, string uniqueMachineID, System.DateTime startDateTime) {
            object[] results = this.Invoke("GetDefaultDataStore", new object[] {
                        devToken,
                        productName,
                        uniqueMachineID,
                        startDateTime});
            return ((ClientAppConfig)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetRegistrationKey", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetRegistrationKey(string devToken, string productGuid, string invoice, string licenseLevel, string uniqueMachineID, bool isProductKey, out string resultMessage) {
            object[] results = this.Invoke("GetRegistrationKey", new object[] {
                        devToken,
                        productGuid,
                        invoice,
                        licenseLevel,
                        uniqueMachineID,
                        isProductKey});
            resultMessage = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SubmitException", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int SubmitException(string devToken, string productName, string uniqueMachineID, string licenseLevel, string message, string source, string stackTrace, string methodName, string blob, out string resultMessage) {
            object[] results = this.Invoke("SubmitException", new object[] {
                        devToken,
                        productName,
                        uniqueMachineID,
                        licenseLevel,
                        message,
                        source,
                        stackTrace,
                        methodName,
                        blob});
            resultMessage = ((string)(results[1]));
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SubmitLogFile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int SubmitLogFile(string devToken, string productGuid, int exceptionID, int logID, string logData, out string resultMessage) {
            object[] results = this.Invoke("SubmitLogFile", new object[] {
                        devToken,
                        productGuid,
                        exceptionID,
                        logID,
                        logData});
            resultMessage = ((string)(results[1]));
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CheckForUpdate", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ProductVersion CheckForUpdate(string devToken, string productGuid, string currentVersion) {
            object[] results = this.Invoke("CheckForUpdate", new object[] {
                        devToken,
                        productGuid,
                        currentVersion});
            return ((ProductVersion)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/RegisterUser", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int RegisterUser(string devToken, string productName, string licenseLevel, string uniqueMachineID, string firstName, string lastName, string email, string address, string city, string state, string zipcode, string phone, out string resultMessage) {
            object[] results = this.Invoke("RegisterUser", new object[] {
                        devToken,
                        productName,
                        licenseLevel,
                        uniqueMachineID,
                        firstName,
                        lastName,
                        email,
                        address,
                        city,
                        state,
                        zipcode,
                        phone});
            resultMessage = ((string)(results[1]));
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SubmitFeedback", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int SubmitFeedback(string devToken, string productName, string licenseLevel, string firstName, string lastName, string email, string description, out string resultMessage) {
            object[] results = this.Invoke("SubmitFeedback", new object[] {
                        devToken,
                        productName,
                        licenseLevel,
                        firstName,
                        lastName,
                        email,
                        description});
            resultMessage = ((string)(results[1]));
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/VerifyConnection", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool VerifyConnection() {
            object[] results = this.Invoke("VerifyConnection", new object[0]);
            return ((bool)(results[0]));
        }
    }
}
