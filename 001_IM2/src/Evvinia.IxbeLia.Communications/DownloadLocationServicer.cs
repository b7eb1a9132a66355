/*
 * Calls a remote SOAP service over HTTP to ask which files and images to download and to fetch
 * image data, using the standard SoapHttpClientProtocol machinery. Each of the five operations has
 * a blocking method and a Begin/End pair. All three forward to Invoke, BeginInvoke or EndInvoke
 * under the same operation name. FQ is the element type sent in the file query array. Its
 * CSpecified and FVSpecified flags decide whether C and FV are written at all, since the XML
 * serializer leaves out a value field whose companion Specified flag is false. The only state is
 * the URL and timeout set by the constructor, which every call on the instance shares.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Evvinia.CEApp.Communications
{

	/// <remarks/>
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fieldservice.example")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	public class FQ {
    
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string N;
    
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public string SV;
    
		/// <remarks/>
		public int C;
    
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool CSpecified;
    
		/// <remarks/>
		public int FV;
    
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool FVSpecified;
	}


	/// <remarks/>
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Web.Services.WebServiceBindingAttribute(Name="BasicHttpBinding_IDownloadLocationService", Namespace="http://www.fieldservice.example")]
	public class DownloadLocationService : System.Web.Services.Protocols.SoapHttpClientProtocol {
		/// <remarks/>
		public DownloadLocationService(string url, int timeout)
		{
			// Every operation posts to this address, so one instance talks to exactly one endpoint
			// until Url is changed.
			this.Url = url;
			// The value is in milliseconds, so passing 30 gives a thirty-millisecond wait, not
			// thirty seconds.
			this.Timeout = timeout;
		}
    
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.fieldservice.example/IDownloadLocationService/FilesToDownload", RequestNamespace="http://www.fieldservice.example", ResponseNamespace="http://www.fieldservice.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		[return: System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
		public FR[] FilesToDownload([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string siteID, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string logicalSchemaVersion, [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] FQ[] fileQuerySet) {
			// Invoke finds the method by this name and reads its SOAP attributes, then maps the
			// array entries onto its parameters by position. The names and the order must
			// therefore match the method signature. A server fault arrives as a SoapException, and
			// a network failure as a WebException.
			object[] results = this.Invoke("FilesToDownload", new object[] {
						siteID,
						logicalSchemaVersion,
						fileQuerySet});
			// The first result slot holds the deserialized return value. Because the response
			// array is nullable, this can be null rather than an empty array.
			return ((FR[])(results[0]));
		}
    
		/// <remarks/>
		public System.IAsyncResult BeginFilesToDownload(string siteID, string logicalSchemaVersion, FQ[] fileQuerySet, System.AsyncCallback callback, object asyncState) {
			// Returns at once. The callback, if given, runs when the reply arrives, and the same
			// IAsyncResult must be passed to EndFilesToDownload to get the result.
			return this.BeginInvoke("FilesToDownload", new object[] {
						siteID,
						logicalSchemaVersion,
						fileQuerySet}, callback, asyncState);
		}
    
		/// <remarks/>
		public FR[] EndFilesToDownload(System.IAsyncResult asyncResult) {
			// EndInvoke blocks until the call finishes and rethrows here any fault or transport
			// error from the request.
			object[] results = this.EndInvoke(asyncResult);
			// Same cast as the blocking version, so a nil reply also yields null here.
			return ((FR[])(results[0]));
		}
    
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.fieldservice.example/IDownloadLocationService/ImagesToDownload", RequestNamespace="http://www.fieldservice.example", ResponseNamespace="http://www.fieldservice.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		[return: System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
		[return: System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
		public string[] ImagesToDownload([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string brandCode, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string styleCode, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string colourCode, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string variantCode) {
			// The four codes are sent as separate wrapped elements, in this order.
			object[] results = this.Invoke("ImagesToDownload", new object[] {
						brandCode,
						styleCode,
						colourCode,
						variantCode});
			// The array items are read from the serialization-arrays namespace named on the return
			// attribute. Items in any other namespace would not be picked up.
			return ((string[])(results[0]));
		}
    
		/// <remarks/>
		public System.IAsyncResult BeginImagesToDownload(string brandCode, string styleCode, string colourCode, string variantCode, System.AsyncCallback callback, object asyncState) {
			// Pairs with EndImagesToDownload, which must receive the returned IAsyncResult.
			return this.BeginInvoke("ImagesToDownload", new object[] {
						brandCode,
						styleCode,
						colourCode,
						variantCode}, callback, asyncState);
		}
    
		/// <remarks/>
		public string[] EndImagesToDownload(System.IAsyncResult asyncResult) {
			// Any error from the asynchronous request surfaces from this call, not from the Begin
			// call.
			object[] results = this.EndInvoke(asyncResult);
			return ((string[])(results[0]));
		}
    
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.fieldservice.example/IDownloadLocationService/MainImage", RequestNamespace="http://www.fieldservice.example", ResponseNamespace="http://www.fieldservice.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		[return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary", IsNullable=true)]
		public byte[] MainImage([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string brandCode, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string styleCode, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string colourCode, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string variantCode) {
			// Takes the same four-code argument list as ImagesToDownload, but the reply is raw
			// bytes rather than a list.
			object[] results = this.Invoke("MainImage", new object[] {
						brandCode,
						styleCode,
						colourCode,
						variantCode});
			// The base64Binary reply is decoded into bytes, and a nil element gives null.
			return ((byte[])(results[0]));
		}
    
		/// <remarks/>
		public System.IAsyncResult BeginMainImage(string brandCode, string styleCode, string colourCode, string variantCode, System.AsyncCallback callback, object asyncState) {
			// Arguments must stay in the same order as in the blocking MainImage call.
			return this.BeginInvoke("MainImage", new object[] {
						brandCode,
						styleCode,
						colourCode,
						variantCode}, callback, asyncState);
		}
    
		/// <remarks/>
		public byte[] EndMainImage(System.IAsyncResult asyncResult) {
			// Blocks until the MainImage request completes.
			object[] results = this.EndInvoke(asyncResult);
			return ((byte[])(results[0]));
		}
    
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.fieldservice.example/IDownloadLocationService/GetImage", RequestNamespace="http://www.fieldservice.example", ResponseNamespace="http://www.fieldservice.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		[return: System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary", IsNullable=true)]
		public byte[] GetImage([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string imageID) {
			// A single identifier is the only argument, sent as one nullable element.
			object[] results = this.Invoke("GetImage", new object[] {
						imageID});
			// Decoded from base64. Expect null when the server returns a nil element.
			return ((byte[])(results[0]));
		}
    
		/// <remarks/>
		public System.IAsyncResult BeginGetImage(string imageID, System.AsyncCallback callback, object asyncState) {
			// Finish with EndGetImage using the returned IAsyncResult.
			return this.BeginInvoke("GetImage", new object[] {
						imageID}, callback, asyncState);
		}
    
		/// <remarks/>
		public byte[] EndGetImage(System.IAsyncResult asyncResult) {
			// Rethrows any fault from the GetImage request.
			object[] results = this.EndInvoke(asyncResult);
			return ((byte[])(results[0]));
		}
    
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.fieldservice.example/IDownloadLocationService/ImageWithList", RequestNamespace="http://www.fieldservice.example", ResponseNamespace="http://www.fieldservice.example", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		[return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public MI ImageWithList([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string brandCode, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string styleCode, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string colourCode, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string variantCode) {
			// Sends the same four codes as MainImage, but the reply is one MI object, not bytes.
			object[] results = this.Invoke("ImageWithList", new object[] {
						brandCode,
						styleCode,
						colourCode,
						variantCode});
			// The cast to MI assumes the deserializer produced that type for the return element,
			// and the result may be null.
			return ((MI)(results[0]));
		}
    
		/// <remarks/>
		public System.IAsyncResult BeginImageWithList(string brandCode, string styleCode, string colourCode, string variantCode, System.AsyncCallback callback, object asyncState) {
			// Finish with EndImageWithList using the returned IAsyncResult.
			return this.BeginInvoke("ImageWithList", new object[] {
						brandCode,
						styleCode,
						colourCode,
						variantCode}, callback, asyncState);
		}
    
		/// <remarks/>
		public MI EndImageWithList(System.IAsyncResult asyncResult) {
			// Blocks until the ImageWithList reply arrives and rethrows any failure.
			object[] results = this.EndInvoke(asyncResult);
			return ((MI)(results[0]));
		}
	}
}
