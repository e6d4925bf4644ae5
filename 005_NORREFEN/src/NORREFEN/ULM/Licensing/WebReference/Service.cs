namespace NORREFEN.ULM.Licensing.WebReference
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    /// <summary>
    /// Client proxy of the licence web service (SOAP 1.1, document/literal, namespace
    /// http://tempuri.org/), with the web methods the program calls. The address comes from the
    /// program's setting unless a caller sets Url.
    /// </summary>
    [GeneratedCode("System.Web.Services", "4.0.30319.17929")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "ServiceSoap", Namespace = "http://tempuri.org/")]
    public partial class Service : SoapHttpClientProtocol
    {
        public Service()
        {
            this.Url = global::NORREFEN.ULM.Licensing.Properties.Settings.Default.NORREFEN_ULM_License_WebReference_Service;
        }

        [SoapDocumentMethod("http://tempuri.org/Hello", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void Hello()
        {
            this.Invoke("Hello", new object[0]);
        }

        [SoapDocumentMethod("http://tempuri.org/CheckDate", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public bool CheckDate(string date)
        {
            object[] results = this.Invoke("CheckDate", new object[] { date });
            return (bool)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/RunStoredProcedureV2", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public object RunStoredProcedureV2(string storedProcedure, object[] parameters, string rndKey)
        {
            object[] results = this.Invoke("RunStoredProcedureV2", new object[] { storedProcedure, parameters, rndKey });
            return results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/ValidateLicenseV2", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string ValidateLicenseV2(string license, string hardwareId, string hardwareIdV2, string client, bool setHardwareId, string key, int trialDays)
        {
            object[] results = this.Invoke("ValidateLicenseV2", new object[] { license, hardwareId, hardwareIdV2, client, setHardwareId, key, trialDays });
            return (string)results[0];
        }
    }

    [GeneratedCode("System.Web.Services", "4.0.30319.17929")]
    public partial class CheckDateCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal CheckDateCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public bool Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return (bool)this.results[0];
            }
        }
    }

    [GeneratedCode("System.Web.Services", "4.0.30319.17929")]
    public partial class RunStoredProcedureCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal RunStoredProcedureCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public object Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return this.results[0];
            }
        }
    }

    [GeneratedCode("System.Web.Services", "4.0.30319.17929")]
    public partial class RunStoredProcedureV2CompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal RunStoredProcedureV2CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public object Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return this.results[0];
            }
        }
    }

    [GeneratedCode("System.Web.Services", "4.0.30319.17929")]
    public partial class ValidateLicenseCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal ValidateLicenseCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return (string)this.results[0];
            }
        }
    }

    [GeneratedCode("System.Web.Services", "4.0.30319.17929")]
    public partial class ValidateLicenseV2CompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal ValidateLicenseV2CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return (string)this.results[0];
            }
        }
    }
}
