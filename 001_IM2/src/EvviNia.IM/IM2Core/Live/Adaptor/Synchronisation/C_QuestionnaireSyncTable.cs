/*
 * Registers the C_Questionnaire table with a sync group through IM2SyncTable, with
 * ResetOnFilterChange left off.
 */
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using Microsoft.Synchronization.Data;
using Microsoft.Synchronization.Data.SqlServerCe;
using System.Web.Services.Protocols;

using System.Data.SqlClient;

namespace Evvinia.Synchronization.Client
{
	class C_QuestionnaireSyncTable : IM2SyncTable
	{
		public C_QuestionnaireSyncTable(SyncGroup group): base(group,"C_Questionnaire") 
		{
			// UploadOnly sends client changes to the server and never downloads server changes
			// into this table.
			SyncDirection = SyncDirection.UploadOnly ;
            ResetOnFilterChange = false;
        }
	}
}
