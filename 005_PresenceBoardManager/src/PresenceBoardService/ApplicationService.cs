/*
 * Client proxy for a SOAP web service's ApplicationListClear operation, whose endpoint URL is
 * given to the constructor. The call runs either synchronously, where any failure is rethrown with
 * a configuration hint, or through a Begin/End pair.
 */
namespace PresenceBoardManager.PresenceBoardService {
    using System.Diagnostics;
    using System.Web.Services;
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ApplicationServiceSoap", Namespace="http://tempuri.org/")]
    public class ApplicationService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <remarks/>
        public ApplicationService(string url) 
        {
            // Every call is sent to this URL, so a wrong value only shows up when an operation is
            // invoked.
            base.Url = url;
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ApplicationListClear", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void ApplicationListClear() 
        {
        	try{
				// The operation takes no arguments and returns nothing, so an empty argument array
				// is passed.
				this.Invoke("ApplicationListClear", new object[0]);
			}
			catch( Exception ex ){
				// Callers get a plain Exception carrying the original message plus a note to check
				// the PresenceBoardUrl value in the application configuration file.
				string strEx = ex.Message + "\n";
				strEx += "アプリケーション設定ファイル内の[PresenceBoardUrl]項目のvalueの値が正しく記述されているかご確認ください。";
	            throw new Exception(strEx);
			}
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginApplicationListClear(System.AsyncCallback callback, object asyncState) {
            // Failures in this asynchronous path surface from EndApplicationListClear without the
            // configuration note.
            return this.BeginInvoke("ApplicationListClear", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public void EndApplicationListClear(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
    }
}
