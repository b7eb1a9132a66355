/*
 * Registers M_PhoneNumbers with a sync group as a download-only table and sets ResetOnFilterChange
 * to true rather than false.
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
	class M_PhoneNumbersSyncTable : IM2SyncTable
	{
		public M_PhoneNumbersSyncTable(SyncGroup group): base(group,"M_PhoneNumbers") 
		{
			SyncDirection = SyncDirection.DownloadOnly ;
            // Set to true, matching M_Messages and M_User but not the other M_ table,
            // M_Questionnaire.
            ResetOnFilterChange = true;
		}
	}
}
