/*
 * Client proxy for a SOAP web service with two operations, CheckVersion and Register. Each can be
 * called synchronously or as a Begin/End pair. The SoapHttpClientProtocol base serializes the
 * arguments and posts them to the Url set in the constructor. It returns the response values in an
 * array whose first element is the operation's result.
 */
namespace GALVEFEN.au.com.cynenor.www1 {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="TTWebHostSoap", Namespace="http://tempuri.org/")]
    public class TTWebHost : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public TTWebHost() {
            // Callers may set Url afterwards to point the proxy at another endpoint.
            this.Url = "http://www.tradehost.example/TTWebHost.asmx";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CheckVersion", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int CheckVersion() {
            object[] results = this.Invoke("CheckVersion", new object[0]);
            // The result is cast straight to int; a response of another type throws
            // InvalidCastException.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginCheckVersion(System.AsyncCallback callback, object asyncState) {
            // The IAsyncResult returned here must be passed to EndCheckVersion, which blocks until
            // the call completes and then yields the same int.
            return this.BeginInvoke("CheckVersion", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public int EndCheckVersion(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Register", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string Register(string name, string ipAddress, string emailAddress, string version) {
            // The arguments go into the array in this order, which must match the order of the
            // service's parameters.
            object[] results = this.Invoke("Register", new object[] {
                        name,
                        ipAddress,
                        emailAddress,
                        version});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginRegister(string name, string ipAddress, string emailAddress, string version, System.AsyncCallback callback, object asyncState) {
            // Pass the returned IAsyncResult to EndRegister to get the reply string.
            return this.BeginInvoke("Register", new object[] {
                        name,
                        ipAddress,
                        emailAddress,
                        version}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndRegister(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
    }
}
