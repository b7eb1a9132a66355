/*
 * Registers M_Questionnaire with a sync group as a download-only table with ResetOnFilterChange
 * off, unlike the other M_ tables, which set it on.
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
	class M_QuestionnaireSyncTable : IM2SyncTable
	{
		public M_QuestionnaireSyncTable(SyncGroup group): base(group,"M_Questionnaire") 
		{
			SyncDirection = SyncDirection.DownloadOnly ;
            ResetOnFilterChange = false;
		}
	}
}
