/*
 * Client proxy for a SOAP file upload call that sends raw bytes as a base64 element, with the
 * MetaData field carried as a SOAP header on the request. The constructor sets the endpoint and
 * the header. UploadFile then sends synchronously, or BeginUploadFile and EndUploadFile make the
 * same call asynchronously.
 */
namespace Evvinia.CEApp.FileService
{

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="BasicHttpBinding_IFileService", Namespace="http://tempuri.org/")]
    public class FileService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public FileMetaData MetaData;

        /// <remarks/>
        public FileService(string Url, FileMetaData MetaData) 
        {
            this.Url = Url;
            // The SoapHeader attribute on UploadFile names this field, so whatever MetaData holds
            // when a call is made is what goes in the header.
            this.MetaData = MetaData;
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("MetaData")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.evvinia.co.uk/IFileService/UploadFile", RequestElementName="FileUploadMessage", RequestNamespace="http://www.evvinia.co.uk", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped, OneWay=true)]
        public void UploadFile([System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] FileByteStream) {
            // The operation is marked one-way, so Invoke has no reply body to read back.
            this.Invoke("UploadFile", new object[] {
                        FileByteStream});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginUploadFile(byte[] FileByteStream, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UploadFile", new object[] {
                        FileByteStream}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndUploadFile(System.IAsyncResult asyncResult) {
            // Takes the IAsyncResult returned by BeginUploadFile and rethrows any error from that
            // call.
            this.EndInvoke(asyncResult);
        }
    }
}
