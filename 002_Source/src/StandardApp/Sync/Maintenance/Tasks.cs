using System;
using System.Data.SqlServerCe;
using Evvinia.Synchronization.Client;

namespace Evvinia.CEApp.Maintenance
{	
	/// <remarks>Deletes old Operator Messages</remarks>
	public class Messages : MaintenanceTaskBase, IDBMaintenanceTask
	{
		public int Order
		{
			get { return 100; }
		}

		public void SetConnection(string newConnectionString)
		{
			this.connectionString = newConnectionString;
		}

		private string connectionString;
	
		// Read messages are kept with a flag until they expire.
	
		private void DeleteMessages(int expiryDays)
		{
			DateTime expiryDate = Clock.Now.AddDays(expiryDays);

			using (SqlCeConnection conn = new SqlCeConnection(this.connectionString))
			{
				conn.Open();

				using (SqlCeCommand cmd = conn.CreateCommand())            
				{
					cmd.CommandText = "DELETE FROM M_Messages WHERE Deleted = 'Y' AND MessageDate < ?";
					cmd.Parameters.Add("expiryDate", System.Data.SqlDbType.DateTime).Value = expiryDate;
					cmd.ExecuteNonQuery();
				}
			}
		}
	
		public void Run(ConfigurationLoader config)
		{
			if (SyncSchema.TableExists("M_Messages"))
			{
				int expiryDays = -config.IntConfigValue("Messages.ExpiryDays", 7);  // days
				int unsyncedExpiryDays = -config.IntConfigValue("Messages.UnsyncedExpiryDays", 14);  // days
				bool checkSync = config.BoolConfigValue("Messages.CheckSync", false);

				// Delete all really old messages, synchronized or not.
				this.DeleteMessages(unsyncedExpiryDays);

				// if the device has already synchronized these messages, 
				// we no longer need to hang on to them - messages are transient.
				if (!checkSync || !SyncSchema.TableIsDirty("M_Messages", "C_MessageAcknowledgement")) 
					this.DeleteMessages(expiryDays);
			}
		}
	}


	/// <remarks>Cleans out related orphaned data, leaving a unit ready for a fresh job list to be downloaded.</remarks>
	public class OrphanedJobSetData : IMaintenanceTask
	{
		public string Name
		{
			get { return "OrphanedData.JobSet"; }
		}

		public int Order
		{
			get { return 200; }
		}

		public void Run(ConfigurationLoader config)
		{
			// Only run this if the job set tables are present.
			if (SyncSchema.TableExists("U_JobSetData"))
			{
				// If none of the Client and reference tables involved have changes...
				if (!SyncSchema.TableIsDirty(
					"U_JobSetData", "C_JobSetData",
					"U_JobData", "C_JobData", 
					"U_TaskData", "C_TaskData",
					"U_ItemData", "C_ItemData", "C_ItemStatusQuantity", 
					"C_IndividualItem"
				))
				{
					SyncSchema.DeleteOrphans("U_JobSetData", "M_JobSetData", "InternalJobSetID", "InternalJobSetID");
					SyncSchema.DeleteOrphans("C_JobSetData", "M_JobSetData", "InternalJobSetID", "InternalJobSetID");
					SyncSchema.DeleteOrphans("U_JobData", "M_JobData", "InternalJobID", "InternalJobID");
					SyncSchema.DeleteOrphans("C_JobData", "M_JobData", "InternalJobID", "InternalJobID");
					SyncSchema.DeleteOrphans("U_TaskData", "M_TaskData", "InternalTaskID", "InternalTaskID");
					SyncSchema.DeleteOrphans("C_TaskData", "M_TaskData", "InternalTaskID", "InternalTaskID");
					SyncSchema.DeleteOrphans("U_ItemData", "M_ItemData", "InternalItemID", "InternalItemID");
					SyncSchema.DeleteOrphans("C_ItemData", "M_ItemData", "InternalItemID", "InternalItemID");
					SyncSchema.DeleteOrphans("C_ItemStatusQuantity", "C_ItemData", "CapturedItemID", "ID");
					SyncSchema.DeleteOrphans("C_IndividualItem", "C_ItemStatusQuantity", "ItemStatusQuantityID", "ID");
				}
			}
		}
	}
	
}
