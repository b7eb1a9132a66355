using System;
using System.Net;
using System.Threading;
using Evvinia.CEApp.HHT;
using Evvinia.Synchronization.Client;
using static Evvinia.CEApp.Processes.UserActivity;
using Evvinia.CEApp.Processes.UserActivities;
using Evvinia.CEApp.Synchronisation;

namespace Evvinia.CEApp.Communications
{
	/// <summary>
	/// Provides the internal and external endpoints for the data service. 
	/// </summary>
	public class DataServiceProvider : IDataService
	{
		private static readonly log4net.ILog Log = log4net.LogManager.GetLogger( typeof( DataServiceProvider ) );

		/// <summary>
		/// Data service endpoint used on the internal network route.
		/// </summary>
		private DataService internalService;

		/// <summary>
		/// Data service endpoint used on the external network route.
		/// </summary>
		private DataService externalService;
		
		/// <summary>
		/// The configuration loader
		/// </summary>
		private readonly ConfigurationLoader dataServiceConfiguration;

		/// <summary>
		/// Simple lock to ensure the the dataService object remains the same during calls and is not being changed underneath. 
		/// </summary>
		private readonly object dataServiceLock = new object();

		/// <summary>
		/// Sets the timeout, in seconds, of both data service endpoints.
		/// </summary>
		public int Timeout
		{
			set
			{
				// Don't set if it has not been initialised, for ActiveSync compatibility
				if ( this.internalService != null )
				{
					this.internalService.Timeout = value * 1000;
					this.externalService.Timeout = value * 1000;
				}
			}
		}

		/// <summary>
		/// Initializes a new instance of the Communications.DataServiceProvider class.
		/// </summary>
		/// <param name="internalURL">URL for the internal data service.</param>
		/// <param name="externalURL">URL for the external data service.</param>
		public DataServiceProvider( string internalURL, string externalURL )
		{
			// Do not attempt if using ActiveSync
			if ( !string.IsNullOrEmpty( internalURL ) && !string.IsNullOrEmpty( externalURL ) )
			{
				this.internalService = new DataService( internalURL );
				this.externalService = new DataService( externalURL );
			}
			this.dataServiceConfiguration = new ConfigurationLoader( ConfigurationLoader.GroupName.Config );
			consecutiveWebErrors = 0;
		}

		/// <summary>
		/// GetDataService returns the endpoint for the current network route.
		/// </summary>
		/// <returns>The data service for the current network route, or null if none is available.</returns>
		public DataService GetDataService()
		{
			switch( Evvinia.WindowsCE.RadioManager.RadioManager.GetNetworkRoute() )
			{
				case Evvinia.WindowsCE.RadioManager.RadioManager.NetworkRoute.Internal:
					return this.internalService;
				case Evvinia.WindowsCE.RadioManager.RadioManager.NetworkRoute.External:
					return this.externalService;
				default:
					return null;
			}
		}

		/// <summary>
		/// This is a wrapper around all direct Data Service calls
		/// It handles web errors and appends the url with important debugging information
		/// </summary>
		/// <typeparam name="TResult">The result type of the call.</typeparam>
		/// <param name="name">The name of the service call being made (for debugging purposes). Method name if possible</param>
		/// <param name="func">The call to the web service to wrap</param>
		/// <returns>The result of the call.</returns>
		private TResult UseDataService<TResult>( string name, Func<DataService, TResult> func )
		{
			return this.UseDataService( name, func, null );
		}

		/// <summary>
		/// This is a wrapper around all direct Data Service calls
		/// It handles web errors and appends the url with important debugging information
		/// </summary>
		/// <typeparam name="TResult">The result type of the call.</typeparam>
		/// <param name="name">The name of the service call being made (for debugging purposes). Method name if possible</param>
		/// <param name="func">The call to the web service to wrap</param>
		/// <param name="timeoutMs">A custom timeout for this operation. Use with care!</param>
		/// <returns>The result of the call.</returns>
		private TResult UseDataService<TResult>( string name, Func<DataService, TResult> func, int? timeoutMs )
		{
			lock ( dataServiceLock )
			{
				var service = this.GetDataService();

				if ( service == null ) throw new DataServiceConnectionException( "No connection available" );

				int originalTimeout = service.Timeout;
				try
				{
					if( timeoutMs.HasValue ) service.Timeout = timeoutMs.Value;

					User primaryUser = UserAPI.PrimaryUser;
					service.Url = string.Format( "{0}?Method={1};SN={2};Usr={3}", service.BaseUrl, name, Hardware.Instance.Device.ESN ?? string.Empty, primaryUser == null ? string.Empty : primaryUser.UserID );

					var result = func( service );

					consecutiveWebErrors = 0;

					return result;
				}
				catch ( WebException e )
				{
					HandleWebErrors( service );
					throw new DataServiceException( string.Format( "Web error in DataService request to {0},{1}: {2}", service.Url, name, e.Status ), e );
				}
				catch ( System.Web.Services.Protocols.SoapException e )
				{
					consecutiveWebErrors = 0;
					throw new DataServiceException( string.Format( "Soap error in DataService request {0},{1}: {2}", service.Url, name, e.Message ), e );
				}
				finally
				{
					service.Timeout = originalTimeout;
					service.Url = service.BaseUrl;
				}
			}
		}

		/// <summary>
		/// The number of consecutive web errors
		/// </summary>
		private int consecutiveWebErrors;

		/// <summary>
		/// Handle any web errors that can't be dealt with locally
		/// </summary>
		/// <param name="service">The data service that has thrown an error</param>
		private void HandleWebErrors( DataService service )
		{
			int consecErrorLimit = this.dataServiceConfiguration.IntConfigValue( "ConsecutiveWebErrorsBeforeReset", 0 );
			if ( consecErrorLimit <= 0 ) return;
			if ( ++consecutiveWebErrors > consecErrorLimit )
			{
				consecutiveWebErrors = 0;

				try
				{
					Evvinia.WindowsCE.RadioManager.RadioManager.ResetNetworkRadios();
				}
				catch ( Exception ex )
				{
					Log.Error( "Failed to reset radios", ex );
				}

				try
				{
					this.internalService.Dispose();
					this.internalService = new DataService( this.internalService.BaseUrl );
				}
				catch ( Exception ex )
				{
					Log.Error( "Failed to reset internal data service connection", ex );
				}

				try
				{
					this.externalService.Dispose();
					this.externalService = new DataService( this.externalService.BaseUrl );

				}
				catch ( Exception ex )
				{
					Log.Error( "Failed to reset external data service connection", ex );
				}
			}
		}

		bool IDataService.IsInitialised { get { return this.internalService != null && this.externalService != null; } }

		bool IDataService.IsAvailable { get { return this.GetDataService() != null; } }

		D[] IDataService.Record( string s, D[] d ) { return this.UseDataService( "Record", ds => ds.Record( s, d ) ); }

		string IDataService.GetInternalJobSetID( string operatingSiteId, string userId, string customerJobSetId, DateTime? preferredDate, JobSetDateMatchType dateMatchType )
		{
			return this.UseDataService( "GetInternalJobSetID", ds => ds.GetInternalJobSetID( operatingSiteId,
				userId, customerJobSetId,
				preferredDate, dateMatchType ) );
		}

		/// <summary>
		/// This notifies the data service that a client has started working on a job set
		/// </summary>
		/// <param name="internalJobId">The internal job id</param>
		/// <param name="lastSyncAnchorTime">The last sync time</param>
		/// <param name="syncClientId">The sync client id</param>
		/// <param name="clientSerialNo">The client serial no</param>
		/// <returns>The result reported by the data service.</returns>
		public SetJobInProgressResult SetJobInProgress( string internalJobId, DateTime lastSyncAnchorTime, Guid syncClientId, string clientSerialNo )
		{
			return this.UseDataService( "SetJobInProgress", ds => ds.SetJobInProgress( internalJobId, lastSyncAnchorTime, syncClientId, clientSerialNo ) );
		}

		/// <summary>
		/// Clears the in-progress state of a job on the data service.
		/// </summary>
		/// <param name="internalJobId">The internal job id.</param>
		/// <param name="clientSerialNo">The client serial no.</param>
		/// <returns>The result reported by the data service.</returns>
		public bool ClearJobInProgress( string internalJobId, string clientSerialNo )
		{
			return this.UseDataService( "ClearJobInProgress", ds => ds.ClearJobInProgress( internalJobId, clientSerialNo ) );
		}

		/// <summary>
		/// Begins a Create Product List session.
		/// </summary>
		/// <param name="operatingSiteID">The operating site ID.</param>
		/// <param name="listType">Type of the list.</param>
		/// <param name="listTitle">The list title.</param>
		/// <param name="brandCode">The brand code.</param>
		/// <param name="divisionCode">The division code.</param>
		/// <param name="departmentCode">The department code.</param>
		/// <param name="shared">The shared.</param>
		/// <param name="userID">The user ID.</param>
		/// <param name="cutOff">The cut off.</param>
		/// <param name="stockAvailable">The stock available.</param>
		/// <param name="callback">The callback.</param>
		/// <param name="asyncState">State of the async.</param>
		/// <returns>The async result of the call.</returns>
		public IAsyncResult BeginCreateProductList( string operatingSiteID,
		                                            string listType, string listTitle,
		                                            string brandCode, string divisionCode, string departmentCode,
		                                            string shared, string userID, DateTime? cutOff, string stockAvailable,
		                                            AsyncCallback callback, object asyncState )
		{
			return this.UseDataService( "BeginCreateProductList", ds =>
			                                                      ds.BeginCreateProductList( operatingSiteID,
			                                                                                 listType, listTitle,
			                                                                                 brandCode, divisionCode,
			                                                                                 departmentCode,
			                                                                                 shared, userID, cutOff,
			                                                                                 stockAvailable, callback, asyncState ) );
		}




		/// <summary>
		/// Ends the create product list.
		/// </summary>
		/// <param name="asyncResult">The async result.</param>
		/// <returns>The result of the call as a string.</returns>
		public string EndCreateProductList( IAsyncResult asyncResult )
		{
			return this.UseDataService( "EndCreateProductList", ds => ds.EndCreateProductList( asyncResult ).ToString() );
		}

		/// <summary>
		/// Creates the captured job set record.
		/// </summary>
		/// <param name="internalJobSetId">The internal job set id.</param>
		/// <param name="capturedJobSetId">The captured job set id.</param>
		/// <param name="primaryUserId">The primary user id.</param>
		/// <param name="status">The status.</param>
		/// <param name="serialNo">The serial no.</param>
		public void CreateCapturedJobSetRecord( string internalJobSetId, Guid capturedJobSetId, string primaryUserId, string status, string serialNo )
		{
			UseDataService( "CreateCapturedJobSetRecord", ds =>
				ds.BeginCreateCapturedJobSetRecord( internalJobSetId, capturedJobSetId, primaryUserId, status, serialNo, ar =>
					this.IgnoreOptionalAsyncResult( ds.EndCreateCapturedJobSetRecord, ar ), null ) );
		}

		/// <summary>
		/// Reads the MSD config.
		/// </summary>
		/// <param name="hhtType">The HHT type.</param>
		/// <param name="softwareVersion">The software version.</param>
		/// <returns>The configuration.</returns>
		public string GetMSDConfig( string hhtType, string softwareVersion )
		{
			return this.UseDataService( "GetMSDConfig", ds => ds.GetMSDConfig( hhtType, softwareVersion ) );
		}

		/// <summary>
		/// Checks for pending update mode changes.
		/// </summary>
		/// <param name="serialNo">The serial no.</param>
		/// <param name="currentMode">The current mode.</param>
		/// <returns>The update mode to use.</returns>
		public UpdateMode CheckForPendingUpdateModeChange( string serialNo, UpdateMode currentMode )
		{
			return this.UseDataService( "CheckForPendingUpdateModeChange", ds => ds.CheckForPendingUpdateModeChange( serialNo, currentMode ) );
		}

		/// <summary>
		/// Ignores the end result from an asynchronous web service message which is not critical.
		/// I.e. where the outcome does not necessarily need to be handled.
		/// </summary>
		/// <typeparam name="TResult">The result of the web method call (must be the result of one that uses a custom return type).</typeparam>
		/// <param name="endResult">Method to call to retrieve the end result.</param>
		/// <param name="asyncResult">The N.E.T. async result.</param>
		private void IgnoreOptionalAsyncResult<TResult>( Func<IAsyncResult, TResult> endResult, IAsyncResult asyncResult )
		{
			try
			{
				// Get the end result, we aren't interested in the result so simply eat the result.
				endResult( asyncResult );
			}
			catch( WebException e )
			{
				// Web errors are to be expected if the device is not WAP enabled
				Log.DebugFormat( "Optional data service call failed: {0}", e.Status );
			}
			catch( Exception e )
			{
				Log.Warn( "Optional data service call failed", e );
			}
		}

		/// <summary>
		/// Processes the common results from an asynchronous call to the DataService.
		/// What is considered a success is evaluated using the given predicate and
		/// the corresponding method is invoked.
		/// </summary>
		/// <typeparam name="TResult">The result of the web method call (must be the result of one that uses a custom return type).</typeparam>
		/// <param name="endResult">Method to call to retrieve the end result.</param>
		/// <param name="successTest">Predicate apply to the end result to decide success or failure.</param>
		/// <param name="onSuccess">Method to call in the event of a result which satisfies the predicate, may be null.</param>
		/// <param name="onFailure">Method to call in the event of a result which does not the satisfy predicate, may be null.</param>
		/// <param name="asyncResult">The N.E.T. async result.</param>
		private void ProcessAsyncResult<TResult>( Func<IAsyncResult, TResult> endResult,
		                                          Predicate<TResult> successTest, // separate defining parameters from the arguments
		                                          Action onSuccess, Action onFailure,
		                                          IAsyncResult asyncResult )
		{
			bool success = false;

			try
			{
				// Get the end result
				var result = endResult( asyncResult );

				// Test the result to see whether it is a success (by our definition)
				success = successTest( result );
			}
			catch( WebException e )
			{
				// An error from the web-service is handled here! Some may be 'expected' (such as WAP not enabled).
				Log.DebugFormat( "Data service call failed: {0}", e.Status );
			}
			catch( Exception e )
			{
				// Any other unexpected exceptions handled here
				Log.Warn( "Data service call failed", e );
			}

			// Invoke the correct method depending on whether the result was regarded as a success
			if( success )
			{
				// Only invoke methods which are non-null
				if( onSuccess != null ) onSuccess();
			}
			else
			{
				if( onFailure != null ) onFailure();
			}
		}

		/// <summary>
		/// Sends the answer to a job accept request to the data service.
		/// </summary>
		/// <param name="internalJobId">The internal job id.</param>
		/// <param name="jobAcceptAnswer">The answer.</param>
		/// <param name="jobAcceptReason">The reason.</param>
		/// <param name="jobAcceptTime">The time of the answer.</param>
		/// <param name="jobAcceptGPS">The GPS record of the answer.</param>
		/// <param name="lastSyncAnchorTime">The last sync time.</param>
		/// <returns>The result reported by the data service.</returns>
		public bool SetJobAccept( string internalJobId, string jobAcceptAnswer, string jobAcceptReason, DateTime jobAcceptTime, Guid jobAcceptGPS, DateTime lastSyncAnchorTime )
		{
			return this.UseDataService( "SetJobAccept", ds => ds.SetJobAccept( internalJobId, jobAcceptAnswer, jobAcceptReason, jobAcceptTime, jobAcceptGPS, lastSyncAnchorTime ) );
		}

		/// <summary>
		/// Sets the job received.
		/// </summary>
		/// <param name="internalJobId">The internal job id.</param>
		/// <param name="uJobUpdatedFlag">The u job updated flag.</param>
		/// <param name="jobReceivedTime">The job received time.</param>
		public void SetJobReceived( string internalJobId, string uJobUpdatedFlag, DateTime jobReceivedTime )
		{
			this.UseDataService( "SetJobReceived", ds =>
				ds.BeginSetJobReceived( internalJobId, uJobUpdatedFlag, jobReceivedTime, ar =>
					this.IgnoreOptionalAsyncResult( ds.EndSetJobReceived, ar ), null ) );
		}


		/// <summary>
		/// Adds the event.
		/// </summary>
		/// <param name="eventData">The event data.</param>
		/// <param name="gpsData">The GPS data.</param>
		/// <param name="timeoutMs">The timeout ms.</param>
		public void AddEvent( EventData eventData, GpsData gpsData, int timeoutMs )
		{
			UseDataService( "AddEvent", ( ds ) => ds.AddEvent( eventData, gpsData ), timeoutMs );
		}

		/// <summary>
		/// Sends data directly to the data service
		/// If this fails, it falls back to queuing the data
		/// </summary>
		/// <param name="item">The data to send.</param>
		public void AddUrgentData( ICommunicable item )
		{
			string serialNo = Hardware.Instance.Device.ESN;
			var data = new D
			{
				T = item.DataType,
				P = item.Payload
			};

			var inputData = new[] { data };

			try
			{
				UseDataService( "Record", ds => ds.Record( serialNo, inputData ) );
				Log.Info( "Urgent data written to data service" );
			}
			catch ( Exception )
			{
				DataQueue.AddData( item );
				Log.Info( "Urgent data failed added to standard queue" );
			}
		}
	}
}
