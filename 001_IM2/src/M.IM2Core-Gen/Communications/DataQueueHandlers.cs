using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Evvinia.Synchronization.Client;
using Evvinia.CEApp.Synchronisation;

namespace Evvinia.CEApp.Communications.DataQueueHandlers
{
	/// <summary>
	/// Handles the setting of the clock. A date/time sent will set the clock on the device.
	/// </summary>
	public class ClockSetHandler : IDataQueueHandler
	{
		public string Header { get { return "C"; } }

		public void Begin() { }

		public void Handle( string payload )
		{
			string[] segments = payload.Split( ',' );

			if( segments.Length >= 1 )
			{
				// Set the clock for the time received from the server
				var config = new ConfigurationLoader( ConfigurationLoader.GroupName.Config );
				var minimumClockSetChange = config.IntConfigValue( "MinimumClockSetChange", 30 );
				DateTime deviceTime =
					DateTime.ParseExact( segments[0], "yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture );
				DateTime localDeviceTime = deviceTime.ToLocalTime();
				var timeDiff = localDeviceTime.Subtract( Clock.Now );
				if( Math.Abs( timeDiff.TotalSeconds ) > minimumClockSetChange )
				{
					Clock.Now = localDeviceTime;
				}
			}
		}

		public void Commit() { }
	}

	/// <summary>
	/// Handles the gathering of directory listings. 
	/// </summary>
	public class DirectoryListingHandler : IDataQueueHandler
	{
		public string Header { get { return "D"; } }

		public void Begin() { }

		public void Handle( string payload )
		{
			string[] segments = payload.Split( ',' );
			if( segments.Length >= 2 )
			{
				string correlationId = segments[0];
				DataQueue.AddAcknowledgement( correlationId );

				string directory = segments[1];

				var fileInfoList = FileManager.GetIM2FolderListing( directory );
				var listingContent =
					new List<FileInfo>( fileInfoList ).ConvertAll( f => string.Format( "({0} - {1})", f.Name, f.Length ) ).ToArray();

				DataQueue.AddData( new SimpleMessage
				{
					DataType = "R",
					Payload = string.Format( "{0},{1}", correlationId, string.Join( ",", listingContent ) )
				} );
			}
		}

		public void Commit() { }
	}

	/// <summary>
	/// Handles the syncing when the server requests it.
	/// </summary>
	public class SyncHandler : IDataQueueHandler
	{
		/// <summary>
		/// Initializes the SyncHandler class.
		/// </summary>
		public SyncHandler()
		{
			this.profilesToSync = new List<SyncProfiles>();
		}

		/// <summary>
		/// Gets the header (in this case "S")
		/// </summary>
		public string Header { get { return "S"; } }

		/// <summary>
		/// Start processing.
		/// </summary>
		public void Begin()
		{
			this.profilesToSync.Clear();
		}

		/// <summary>
		/// Processes a sync packet.
		/// </summary>
		/// <param name="payload">The sync packet payload.</param>
		public void Handle( string payload )
		{
			string[] segments = payload.Split( ',' );
			if( segments.Length >= 1 )
			{
				string correlationId = segments[0];
				for( int i = 1; i < segments.Length; ++i )
				{
					SyncProfiles syncProfile;
					if( SyncProfiles.TryLookup( segments[i], out syncProfile ) )
					{
						if( !this.profilesToSync.Contains( syncProfile ) )
						{
							this.profilesToSync.Add( syncProfile );
						}
					}
				}

				DataQueue.AddAcknowledgement( correlationId );
			}
		}

		/// <summary>
		/// Completes processing of profiles to sync.
		/// </summary>
		public void Commit()
		{
			foreach( SyncProfiles profile in this.profilesToSync )
				IM2SyncManager.ActivateProfile( profile, SyncPriorityClass.Normal );
		}

		/// <summary>
		/// The list of profiles to sync.
		/// </summary>
		private readonly List<SyncProfiles> profilesToSync;
	}

	/// <summary>
	/// Manages requests for file uploads
	/// </summary>
	public class FileRequestHandler : IDataQueueHandler
	{
		#region IDataQueueHandler Members

		public string Header
		{
			get { return "F"; }
		}

		public void Begin() { }

		/// <summary>
		/// Handle a request for a file from a user
		/// </summary>
		/// <param name="payload">The messages sent to the client as a comma sparated string</param>
		public void Handle( string payload )
		{
			string[] segments = payload.Split( ',' );
			if( segments.Length >= 3 )
			{
				//Get the message correlation id
				string correlationId = segments[0];
				DataQueue.AddAcknowledgement( correlationId );

				//Queue the upload to the server
				FileManager.FileUploadRequest request = new FileManager.FileUploadRequest();
				request.FileType = segments[1];
				request.FileName = segments[2];
				FileManager.QueueUpload( request );
			}
		}

		public void Commit() { }
		#endregion
	}

	/// <summary>
	/// Manages queries
	/// </summary>
	public class QueryHandler : IDataQueueHandler
	{
		#region IDataQueueHandler Members

		public string Header
		{
			get { return "Q"; }
		}

		public void Begin() { }

		/// <summary>
		/// Acknowledges a query from the server
		/// </summary>
		/// <param name="payload">The messages sent to the client as a comma sparated string</param>
		public void Handle( string payload )
		{
			//Get the message correlation id
			var commaPos = payload.IndexOf(',');
			var correlationId = commaPos < 0 ? payload : payload.Substring(0, commaPos);

			DataQueue.AddAcknowledgement(correlationId);
		}

		public void Commit() { }
		#endregion
	}
}
