/*
 * Keeps the local message table in step with the server's. Initialise hooks
 * OnMessagingCriteriaChanged to operating site selection, job set selection and clearing, and
 * logon start and end. On any of these it reactivates the Messages sync profile at express
 * priority, filtered by the current job set, site, user and device serial. When a sync completes
 * with EventText "Messages", server rows missing locally are inserted first, then rows that differ
 * are updated or deleted, and LMessagesChanged fires if the reported count is positive.
 */
using System;
using BraneRio;
using Evvinia.CEApp.Processes.UserActivities;
using Evvinia.Synchronization.Client;

namespace Evvinia.CEApp.Processes
{
	public class Messaging
	{
		public static void Initialise() 
		{
			IM2.MAIN.Events.Instant.OperatingSiteSelected.AddHandler(OnMessagingCriteriaChanged, "Messaging.CriteriaChanged (OOS)");
			EPOD.Events.Instant.JobSetSelected.AddHandler(OnMessagingCriteriaChanged, "Messaging.CriteriaChanged (JSS)");
			EPOD.Events.Instant.JobSetCleared.AddHandler(OnMessagingCriteriaChanged, "Messaging.CriteriaChanged (JSC");
			IM2.MAIN.Events.Span.Logon.Start.AddHandler(OnMessagingCriteriaChanged, "Messaging.CriteriaChanged (Logon)");
			IM2.MAIN.Events.Span.Logon.End.AddHandler(OnMessagingCriteriaChanged, "Messaging.CriteriaChanged (Logoff)");
			IM2.MAIN.Events.Sync.Completed.AddHandler(OnSyncCompleted, "Messaging");
		}
		
		
		internal static void OnMessagingCriteriaChanged(CEvents Event)
		{
			var user = UserActivity.UserAPI.PrimaryUser;
			// A missing user, as after logoff, sends an empty UserID in the filter rather than
			// null, as do the other null-coalesced fields.
			var userId = user == null ? "" : user.UserID;
			var profile = SyncProfiles.Messages;
			var syncPriorityClass = Synchronisation.SyncPriorityClass.Express;
			var forceClassFallback = false;
			
			var filter = new SyncFilter();
			filter.Add("InternalJobSetID", RunActivity.JobSetStrategy.CurrentInternalJobSetID ?? "");
			filter.Add("OperatingSiteID", Program.BaseConfig.ActiveSettings.OperatingSite ?? "");
			filter.Add("UserID", userId);
			filter.Add("SerialNo", HHT.Hardware.Instance.Device.ESN ?? "");
			
			IM2SyncManager.ActivateProfile
				(
					profile,
					syncPriorityClass,
					forceClassFallback,
					filter
				);
		}
		
		
		public delegate void LMessagesChangedHandler(EventArgs args);
		
		
		public static event LMessagesChangedHandler LMessagesChanged;
		private static void OnSyncCompleted(CEvents Event)
		{
			try
			{
				// The completion event is shared by all sync profiles, so only completions whose
				// text is "Messages" touch the local table.
				if (Event.EventText == "Messages")
				{
					AddNewMessages();
					UpdateExistingMessages();
					
					// If Additional1 is not a number, int.Parse throws after both table updates
					// have already been saved; the empty catch then drops the exception and no
					// change event is raised.
					if (LMessagesChanged != null && int.Parse(Event.Additional1) > 0)
						LMessagesChanged(new EventArgs());
				}
			}
			catch(Exception) { }
		}
		
		/// <summary>
		/// The left join with a null local MessageID is meant to pick server messages that have no
		/// local copy yet. Rows whose Deleted is "Y" are never inserted, and each new row is saved
		/// as soon as it is copied.
		/// </summary>
		private static void AddNewMessages()
		{
			//First: add new msgs to the local dbase
			var serverMsgs = new MMessagesQuery("m");
			var localMsgs = new LMessagesQuery("l");
			var serverMsgsOnly = serverMsgs
				.SelectAll()
				.LeftJoin(localMsgs)
				.On(serverMsgs.MessageID == localMsgs.MessageID);
			serverMsgsOnly.Where(localMsgs.MessageID.IsNull());
			
			using (var data = new MMessagesCollection())
			{
				data.Load(serverMsgs);
				
				using (var dataNew = new LMessagesCollection())
				{
					foreach (var srv in data)
					{
						if (srv.Deleted != "Y")	//Ignore soft deletes
						{
							var local = dataNew.AddNew();
							
							local.CopyFromMMessage(srv);
							dataNew.Save();
						}
					}
				}
			}
		}
		
		private static void UpdateExistingMessages()
		{
			//Second: sync existing messages...
			var serverMsgs = new MMessagesQuery("m");
			var localMsgs = new LMessagesQuery("l");
			serverMsgs.SelectAll();
			// OR is the default conjunction here, so a row is picked when any one of the five
			// compared columns differs, not only when all of them do.
			serverMsgs.es.DefaultConjunction = EntitySpaces.DynamicQuery.esConjunction.Or;
			var commonMessages = serverMsgs
				.InnerJoin(localMsgs)
				.On(serverMsgs.MessageID == localMsgs.MessageID);
			commonMessages.Where(serverMsgs.Sender != localMsgs.Sender,
				serverMsgs.MessageDate != localMsgs.MessageDate,
				serverMsgs.MessageTitle != localMsgs.MessageTitle,
				serverMsgs.MessageText != localMsgs.MessageText,
				serverMsgs.Deleted != localMsgs.Deleted);
			
			using (var data = new MMessagesCollection())
			{
				data.Load(serverMsgs);
			
				foreach (var srv in data)
				{
					var dataLocal = new LMessages();
				
					// Rows that cannot be loaded locally are skipped; AddNewMessages is what
					// inserts rows, and it runs first.
					if (dataLocal.LoadByPrimaryKey(srv.MessageID))
					{
						// A server soft delete, with Deleted "Y", becomes a real delete of the
						// local row; any other difference overwrites the local fields.
						if (srv.Deleted == "Y")
							dataLocal.MarkAsDeleted();
						else
							dataLocal.UpdateFromMMessage(srv);
					
						dataLocal.Save();
					}
				}
			}
		}
	}
}
