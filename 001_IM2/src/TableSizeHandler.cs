/*
 * Handles queued "Z" row-count requests. The payload is an acknowledgement id followed by
 * comma-separated table names. One UNION query counts every table, and the results go back as an
 * "R" message prefixed with the id.
 */
using System;
using System.Linq;
using Evvinia.Synchronization.Client;

namespace Evvinia.CEApp.Communications.DataQueueHandlers
{
    public class TableSizeHandler : IDataQueueHandler
    {
        #region IDataQueueHandler Members

        public string Header
        {
            get { return "Z"; }
        }

        public void Begin()
        {
        }

        public void Handle(string payload)
        {
            int pos = payload.IndexOf(',');
            // The payload must contain a comma. The id before it is acknowledged before the query
            // runs.
            string ack = payload.Substring(0, pos);
            DataQueue.AddAcknowledgement(ack);
            string tables = payload.Substring(pos + 1);
            string joinQuery = " union ";
            var list = tables.Split(',');
            // For "7,A,B" this builds select 'A' as [Table], count(*) as [Rows] from [A] union
            // select 'B' ... from [B]. Quotes in the literal and ] in the bracketed name are
            // doubled. Only the bracketed name is trimmed, and UNION merges identical rows, so a
            // table listed twice returns one row.
            var query = string.Join(joinQuery, (from table in list
                                                select "select '" + table.Replace("'", "''") + "' as [Table], count(*) as [Rows] from [" + table.Trim().Replace("]", "]]") + "]"
                                                ).ToArray());
            var results = SyncSchema.DebugQuery(query);

            DataQueue.AddData(new SimpleMessage()
            {
                DataType = "R",
                Payload = string.Format("{0},{1}", ack, results)
            });
        }

        public void Commit()
        {
        }

        #endregion
    }
}
