/*
 * A SOAP client for a remote data service. DataService extends SoapHttpClientProtocol and offers
 * each remote operation in two forms: a blocking method, and a Begin/End pair for asynchronous
 * calls. Each blocking method packs its parameters into an object array in declaration order,
 * passes it to Invoke under its own method name, and casts element 0 of the returned array to its
 * return type. The Begin methods pass the same array to BeginInvoke, and the End methods cast
 * element 0 of what EndInvoke returns. The classes after the proxy are plain field holders that
 * XmlSerializer writes as elements in the service namespace.
 */
using System;
using System.Web.Services;

namespace Evvinia.CEApp.Communications {
	
	/// <summary>
	/// The binding attribute names the binding and namespace that every SoapDocumentMethod
	/// attribute below belongs to. DesignerCategory "code" makes Visual Studio open this component
	/// class in the code editor instead of a design surface.
	/// </summary>
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Web.Services.WebServiceBindingAttribute(Name="BasicHttpBinding_IDataService", Namespace="http://dataservice.example/")]
	public class DataService : System.Web.Services.Protocols.SoapHttpClientProtocol {

		/// <summary>
		/// Backing field for BaseUrl, written only through the private setter from the constructor.
		/// </summary>
		private string BaseUrlField;
		/// <summary>
		/// Holds the address given to the constructor. It is separate from the inherited Url, so if
		/// Url is reassigned later, BaseUrl still reports the original address.
		/// </summary>
		public string BaseUrl {
			get {
				return this.BaseUrlField;
			}
			private set {
				this.BaseUrlField = value;
			}
		}

		/// <summary>
		/// Sets both BaseUrl and the inherited Url, which is where Invoke and BeginInvoke send
		/// requests. The address is not checked here.
		/// </summary>
		public DataService(string url) {
			BaseUrl = url;
			this.Url = BaseUrl;
		}

		/// <summary>
		/// Document/literal wrapped style: the parameters go out as child elements of a wrapper
		/// element named after the operation in the request namespace. Invoke finds this attribute
		/// by looking up the method whose name is passed to it, so the string "Record" and the
		/// method name must stay the same.
		/// </summary>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://dataservice.example/IDataService/Record", RequestNamespace="http://dataservice.example/", ResponseNamespace="http://dataservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public D[] Record(string s, D[] d) {
			// The array must list s and then d, the same order as the parameters, because values
			// are matched to parameters by position. results[0] holds the response's return value.
			object[] results = this.Invoke("Record", new object[] {s, d});
			return ((D[])(results[0]));
		}

		/// <summary>
		/// Sends the same Record request without blocking. callback runs when the call finishes,
		/// and asyncState comes back through the IAsyncResult.
		/// </summary>
		public System.IAsyncResult BeginRecord(string s, D[] d, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("Record", new object[] {s, d}, callback, asyncState);
		}

		/// <summary>
		/// Takes the IAsyncResult returned by BeginRecord and blocks until the response is in. A
		/// SOAP fault or transport error from the call is thrown here, not from BeginRecord.
		/// </summary>
		public D[] EndRecord(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((D[])(results[0]));
		}

		/// <summary>
		/// With XmlElement(IsNullable=true) on preferredDate, a null date is sent as an element
		/// marked xsi:nil instead of being left out of the request.
		/// </summary>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://dataservice.example/IDataService/GetInternalJobSetID", RequestNamespace="http://dataservice.example/", ResponseNamespace="http://dataservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public string GetInternalJobSetID(string operatingSiteId, string userId, string customerJobSetId, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> preferredDate, JobSetDateMatchType dateMatchType) {
			// The five values must stay in the parameter order of this method.
			object[] results = this.Invoke("GetInternalJobSetID", new object[] {
						operatingSiteId,
						userId,
						customerJobSetId,
						preferredDate,
						dateMatchType});
			return ((string)(results[0]));
		}

		/// <summary>
		/// This asynchronous form carries no IsNullable attribute. BeginInvoke serializes using the
		/// metadata of GetInternalJobSetID, the method named in its first argument, so a null
		/// preferredDate is sent the same way.
		/// </summary>
		public System.IAsyncResult BeginGetInternalJobSetID(string operatingSiteId, string userId, string customerJobSetId, System.Nullable<System.DateTime> preferredDate, JobSetDateMatchType dateMatchType, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("GetInternalJobSetID", new object[] {
						operatingSiteId,
						userId,
						customerJobSetId,
						preferredDate,
						dateMatchType}, callback, asyncState);
		}

		public string EndGetInternalJobSetID(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((string)(results[0]));
		}

		/// <summary>
		/// inProgress is sent as a string rather than a bool, so the service receives exactly the
		/// text the caller passes.
		/// </summary>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://dataservice.example/IDataService/SetJobInProgressFlag", RequestNamespace="http://dataservice.example/", ResponseNamespace="http://dataservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public bool SetJobInProgressFlag(string internalJobId, string inProgress, System.DateTime lastSyncAnchorTime) {
			object[] results = this.Invoke("SetJobInProgressFlag", new object[] {
						internalJobId,
						inProgress,
						lastSyncAnchorTime});
			return ((bool)(results[0]));
		}

		public System.IAsyncResult BeginSetJobInProgressFlag(string internalJobId, string inProgress, System.DateTime lastSyncAnchorTime, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("SetJobInProgressFlag", new object[] {
						internalJobId,
						inProgress,
						lastSyncAnchorTime}, callback, asyncState);
		}

		public bool EndSetJobInProgressFlag(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((bool)(results[0]));
		}

		/// <summary>
		/// Unlike the flag version, this call returns a SetJobInProgressResult object read from the
		/// response instead of a bool.
		/// </summary>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://dataservice.example/IDataService/SetJobInProgress", RequestNamespace="http://dataservice.example/", ResponseNamespace="http://dataservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public SetJobInProgressResult SetJobInProgress(string internalJobId, System.DateTime lastSyncAnchorTime, System.Guid syncClientId, string clientSerialNo) {
			// Guid values are written in their standard hyphenated string form. All four values
			// keep the declared parameter order.
			object[] results = this.Invoke("SetJobInProgress", new object[] {
						internalJobId,
						lastSyncAnchorTime,
						syncClientId,
						clientSerialNo});
			return ((SetJobInProgressResult)(results[0]));
		}

		public System.IAsyncResult BeginSetJobInProgress(string internalJobId, System.DateTime lastSyncAnchorTime, System.Guid syncClientId, string clientSerialNo, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("SetJobInProgress", new object[] {
						internalJobId,
						lastSyncAnchorTime,
						syncClientId,
						clientSerialNo}, callback, asyncState);
		}

		public SetJobInProgressResult EndSetJobInProgress(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((SetJobInProgressResult)(results[0]));
		}

		/// <summary>
		/// Sends the job id and client serial number, and returns the service's bool reply.
		/// </summary>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://dataservice.example/IDataService/ClearJobInProgress", RequestNamespace="http://dataservice.example/", ResponseNamespace="http://dataservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public bool ClearJobInProgress(string internalJobId, string clientSerialNo) {
			object[] results = this.Invoke("ClearJobInProgress", new object[] {
						internalJobId,
						clientSerialNo});
			return ((bool)(results[0]));
		}

		public System.IAsyncResult BeginClearJobInProgress(string internalJobId, string clientSerialNo, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("ClearJobInProgress", new object[] {
						internalJobId,
						clientSerialNo}, callback, asyncState);
		}

		public bool EndClearJobInProgress(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((bool)(results[0]));
		}

		/// <summary>
		/// capturedJobSetId is a Guid chosen by the caller. The bool result is whatever the service
		/// sends back.
		/// </summary>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://dataservice.example/IDataService/CreateCapturedJobSetRecord", RequestNamespace="http://dataservice.example/", ResponseNamespace="http://dataservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public bool CreateCapturedJobSetRecord(string internalJobSetId, System.Guid capturedJobSetId, string primaryUserId, string status, string serialNo) {
			object[] results = this.Invoke("CreateCapturedJobSetRecord", new object[] {
						internalJobSetId,
						capturedJobSetId,
						primaryUserId,
						status,
						serialNo});
			return ((bool)(results[0]));
		}

		public System.IAsyncResult BeginCreateCapturedJobSetRecord(string internalJobSetId, System.Guid capturedJobSetId, string primaryUserId, string status, string serialNo, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("CreateCapturedJobSetRecord", new object[] {
						internalJobSetId,
						capturedJobSetId,
						primaryUserId,
						status,
						serialNo}, callback, asyncState);
		}

		public bool EndCreateCapturedJobSetRecord(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((bool)(results[0]));
		}

		/// <summary>
		/// Six parameters, including two DateTime values and a Guid. Their order in the array below
		/// must match this signature exactly.
		/// </summary>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://dataservice.example/IDataService/SetJobAccept", RequestNamespace="http://dataservice.example/", ResponseNamespace="http://dataservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public bool SetJobAccept(string internalJobId, string jobAcceptAnswer, string jobAcceptReason, System.DateTime jobAcceptTime, System.Guid jobAcceptGPS, System.DateTime lastSyncAnchorTime) {
			// Swapping jobAcceptTime and lastSyncAnchorTime here would compile but send each value
			// under the other's element.
			object[] results = this.Invoke("SetJobAccept", new object[] {
						internalJobId,
						jobAcceptAnswer,
						jobAcceptReason,
						jobAcceptTime,
						jobAcceptGPS,
						lastSyncAnchorTime});
			return ((bool)(results[0]));
		}

		public System.IAsyncResult BeginSetJobAccept(string internalJobId, string jobAcceptAnswer, string jobAcceptReason, System.DateTime jobAcceptTime, System.Guid jobAcceptGPS, System.DateTime lastSyncAnchorTime, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("SetJobAccept", new object[] {
						internalJobId,
						jobAcceptAnswer,
						jobAcceptReason,
						jobAcceptTime,
						jobAcceptGPS,
						lastSyncAnchorTime}, callback, asyncState);
		}

		public bool EndSetJobAccept(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((bool)(results[0]));
		}

		/// <summary>
		/// uJobUpdatedFlag travels as a string, next to the job id and the received time.
		/// </summary>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://dataservice.example/IDataService/SetJobReceived", RequestNamespace="http://dataservice.example/", ResponseNamespace="http://dataservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public bool SetJobReceived(string internalJobId, string uJobUpdatedFlag, System.DateTime jobReceivedTime) {
			object[] results = this.Invoke("SetJobReceived", new object[] {
						internalJobId,
						uJobUpdatedFlag,
						jobReceivedTime});
			return ((bool)(results[0]));
		}

		public System.IAsyncResult BeginSetJobReceived(string internalJobId, string uJobUpdatedFlag, System.DateTime jobReceivedTime, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("SetJobReceived", new object[] {
						internalJobId,
						uJobUpdatedFlag,
						jobReceivedTime}, callback, asyncState);
		}

		public bool EndSetJobReceived(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((bool)(results[0]));
		}

		/// <summary>
		/// This operation takes ten parameters. Only cutOff may be null, and it is then sent as
		/// xsi:nil because of its IsNullable attribute; null strings are omitted by the serializer.
		/// </summary>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://dataservice.example/IDataService/CreateProductList", RequestNamespace="http://dataservice.example/", ResponseNamespace="http://dataservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public System.Guid CreateProductList(string operatingSiteID, string listType, string listTitle, string brandCode, string divisionCode, string departmentCode, string shared, string userID, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> cutOff, string stockAvailable) {
			object[] results = this.Invoke("CreateProductList", new object[] {
						operatingSiteID,
						listType,
						listTitle,
						brandCode,
						divisionCode,
						departmentCode,
						shared,
						userID,
						cutOff,
						stockAvailable});
			return ((System.Guid)(results[0]));
		}

		public System.IAsyncResult BeginCreateProductList(string operatingSiteID, string listType, string listTitle, string brandCode, string divisionCode, string departmentCode, string shared, string userID, System.Nullable<System.DateTime> cutOff, string stockAvailable, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("CreateProductList", new object[] {
						operatingSiteID,
						listType,
						listTitle,
						brandCode,
						divisionCode,
						departmentCode,
						shared,
						userID,
						cutOff,
						stockAvailable}, callback, asyncState);
		}

		public System.Guid EndCreateProductList(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((System.Guid)(results[0]));
		}

		/// <summary>
		/// The return attribute lets the response carry a nil element, which arrives as a null Guid
		/// instead of causing a deserialization failure.
		/// </summary>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://dataservice.example/IDataService/AddEvent", RequestNamespace="http://dataservice.example/", ResponseNamespace="http://dataservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		[return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
		public System.Nullable<System.Guid> AddEvent(EventData eventData, GpsData gpsData) {
			object[] results = this.Invoke("AddEvent", new object[] {
						eventData,
						gpsData});
			// Unboxing a null element 0 into Nullable<Guid> gives null rather than throwing, so
			// callers must check HasValue.
			return ((System.Nullable<System.Guid>)(results[0]));
		}

		public System.IAsyncResult BeginAddEvent(EventData eventData, GpsData gpsData, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("AddEvent", new object[] {
						eventData,
						gpsData}, callback, asyncState);
		}

		public System.Nullable<System.Guid> EndAddEvent(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((System.Nullable<System.Guid>)(results[0]));
		}

		/// <summary>
		/// Returns the configuration string that the service sends back for the given device type
		/// and version.
		/// </summary>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://dataservice.example/IDataService/GetMSDConfig", RequestNamespace="http://dataservice.example/", ResponseNamespace="http://dataservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public string GetMSDConfig(string hhtType, string versionNumber) {
			object[] results = this.Invoke("GetMSDConfig", new object[] {
						hhtType,
						versionNumber});
			return ((string)(results[0]));
		}

		public System.IAsyncResult BeginGetMSDConfig(string hhtType, string versionNumber, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("GetMSDConfig", new object[] {
						hhtType,
						versionNumber}, callback, asyncState);
		}

		public string EndGetMSDConfig(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((string)(results[0]));
		}

		/// <summary>
		/// Both the argument and the result are UpdateMode enum values, serialized by their XML
		/// enum names.
		/// </summary>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://dataservice.example/IDataService/CheckForPendingUpdateModeChange", RequestNamespace="http://dataservice.example/", ResponseNamespace="http://dataservice.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public UpdateMode CheckForPendingUpdateModeChange(string serialNo, UpdateMode currentMode) {
			object[] results = this.Invoke("CheckForPendingUpdateModeChange", new object[] {
						serialNo,
						currentMode});
			return ((UpdateMode)(results[0]));
		}

		public System.IAsyncResult BeginCheckForPendingUpdateModeChange(string serialNo, UpdateMode currentMode, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("CheckForPendingUpdateModeChange", new object[] {
						serialNo,
						currentMode}, callback, asyncState);
		}

		public UpdateMode EndCheckForPendingUpdateModeChange(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((UpdateMode)(results[0]));
		}
	}

	/// <summary>
	/// Serialized as an XML type in the service namespace. The public fields T and P become string
	/// elements, and a null field is omitted. DebuggerStepThrough makes the debugger step over this
	/// type's members.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dataservice.example/")]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	public class D {

		public string T;

		public string P;
	}

	/// <summary>
	/// Motion extras for a GPS reading. All three fields are value types, so they are always
	/// written, with 0 when unset.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dataservice.example/")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class GPSAdditional {

		public double Velocity;

		public float Heading;

		public float AboveSeaLevel;
	}

	/// <summary>
	/// Three float precision figures for a GPS reading, always serialized because they are value
	/// types.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dataservice.example/")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class GPSPrecision {

		public float Positional;

		public float Horizontal;

		public float Vertical;
	}

	/// <summary>
	/// Timestamp and coordinates of a GPS reading. GPSDateTime is always written, defaulting to
	/// DateTime.MinValue if never set.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dataservice.example/")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class GPSKey {

		public System.DateTime GPSDateTime;

		public double SignedLatitude;

		public double SignedLongitude;
	}

	/// <summary>
	/// The GPS payload passed to AddEvent. Location, Precision and Additional become nested
	/// elements, and any that are null are left out. DeviceTime is a separate timestamp from
	/// Location.GPSDateTime.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dataservice.example/")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class GpsData {

		public GPSKey Location;

		public GPSPrecision Precision;

		public GPSAdditional Additional;

		public string FixType;

		public string FixQuality;

		public System.DateTime DeviceTime;

		public string VehicleID;
	}

	/// <summary>
	/// The event payload passed to AddEvent together with GpsData. String fields left null are
	/// omitted from the request, while EventTime is always written.
	/// </summary>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dataservice.example/")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class EventData {

		public string EventType;

		public string SerialNo;

		public System.DateTime EventTime;

		public string EventPointType;

		public System.Nullable<System.Guid> RelatedStartEvent;

		public string PrimaryUserID;

		public string OperatingSiteID;

		public string InternalJobSetID;

		public string InternalJobID;

		public string InternalTaskID;

		public string InternalItemID;

		public string QuestionnaireID;

		public string EventText;

		public string Additional1;

		public string Additional2;

		public string Context;
	}
}
