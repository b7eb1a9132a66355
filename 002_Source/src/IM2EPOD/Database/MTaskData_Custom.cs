/*
 * Loads task rows into this collection, either every task of one job or the tasks of one type
 * across a job set that have a recorded result. Both methods build the same EntitySpaces join. It
 * links task data to its task type, the type's description in one language, the task's UTaskData
 * row, the CTaskData row that record points to (left join) and the job's UJobData row. They differ
 * only in the Where clause. Each sorts by display order and then calls Load, which binds the query
 * to the collection and runs it, so the joined columns arrive on each MTaskData row beside its
 * own.
 */
using System;
using System.Linq;
using EntitySpaces.DynamicQuery;

namespace BraneRio
{
    public partial class MTaskDataCollection
    {
			/// <summary>
			/// The inner joins drop a task in four cases: it has no task type, it has no TSK
			/// description in defaultLanguage, it has no UTaskData row, or its job has no UJobData
			/// row. A task with no captured CTaskData record still appears, with null status and
			/// result columns.
			/// </summary>
			public void LoadTaskDataQueue(String internalJobID, String defaultLanguage)
			{
                MTaskDataQuery q = new MTaskDataQuery("TD");
                STaskTypeQuery qTT = new STaskTypeQuery("TT");
                STypeDescriptionQuery qSTD = new STypeDescriptionQuery("STD");
                UTaskDataQuery qUTD = new UTaskDataQuery("UTD");
                CTaskDataQuery qCTD = new CTaskDataQuery("CTDL");
                UJobDataQuery qUJD = new UJobDataQuery("UJD");

                q.Select(q.DisplayedTaskID,
                    qTT.ClassName, qTT.TaskTypeID, qTT.Direction, qTT.ImpliesJobStarted, qTT.AutoStartTaskOnArrival, qTT.TaskTypeCategory,
                    q.TaskType, q.DisplayedTaskID, q.InternalJobID, q.InternalJobSetID,
                    q.InternalTaskID, q.OnceOnlyTask, q.SignatureRequired, q.PhotoRequired,
                    q.TaskAttributes, q.TaskDisplayOrder, q.TaskPreRequisites, q.TaskSubType);

                q.Select(qSTD.LongText, qSTD.ShortText);

                q.Select(qCTD.TaskStatus, qCTD.ResultSummary, qCTD.TaskActualEnd, qCTD.JobCapturedID);

                // Aliased so the job's current captured record id appears on each loaded row under
                // the name CurrentCapturedJobRecordID.
                q.Select(qUJD.CurrentCapturedRecordID.As("CurrentCapturedJobRecordID"));

                q.InnerJoin(qTT).On(q.TaskType == qTT.TaskTypeID);
                q.InnerJoin(qSTD).On(qTT.TaskTypeID == qSTD.CodeID);
                q.InnerJoin(qUTD).On(q.InternalTaskID == qUTD.InternalTaskID);
                // Left join: the CTaskData columns come back null when the task's current captured
                // record id matches no CTaskData row.
                q.LeftJoin(qCTD).On(qCTD.Id == qUTD.CurrentCapturedRecordID);
                q.InnerJoin(qUJD).On(q.InternalJobID == qUJD.InternalJobID);

                q.Where(q.InternalJobID == internalJobID
                    && qSTD.LanguageID == defaultLanguage && qSTD.ParentTable == "TSK"
                    );

                // TaskDisplayOrder is typed Int32, so the order is numeric: 2 sorts before 10.
                q.OrderBy(q.TaskDisplayOrder.Ascending);

                Load(q);
			}

            /// <summary>
            /// Same select list and joins as LoadTaskDataQueue, but filtered by job set and task
            /// type instead of by one job.
            /// </summary>
            public void LoadCompletedTaskData(String internalJobSetID, String taskType, String defaultLanguage)
            {
                MTaskDataQuery q = new MTaskDataQuery("TD");
                STaskTypeQuery qTT = new STaskTypeQuery("TT");
                STypeDescriptionQuery qSTD = new STypeDescriptionQuery("STD");
                UTaskDataQuery qUTD = new UTaskDataQuery("UTD");
                CTaskDataQuery qCTD = new CTaskDataQuery("CTDL");
                UJobDataQuery qUJD = new UJobDataQuery("UJD");

                q.Select(q.DisplayedTaskID,
                    qTT.ClassName, qTT.TaskTypeID, qTT.Direction, qTT.ImpliesJobStarted, qTT.AutoStartTaskOnArrival, qTT.TaskTypeCategory,
                    q.TaskType, q.DisplayedTaskID, q.InternalJobID, q.InternalJobSetID,
                    q.InternalTaskID, q.OnceOnlyTask, q.SignatureRequired, q.PhotoRequired,
                    q.TaskAttributes, q.TaskDisplayOrder, q.TaskPreRequisites, q.TaskSubType);

                q.Select(qSTD.LongText, qSTD.ShortText);

                q.Select(qCTD.TaskStatus, qCTD.ResultSummary, qCTD.TaskActualEnd, qCTD.JobCapturedID);

                q.Select(qUJD.CurrentCapturedRecordID.As("CurrentCapturedJobRecordID"));

                q.InnerJoin(qTT).On(q.TaskType == qTT.TaskTypeID);
                q.InnerJoin(qSTD).On(qTT.TaskTypeID == qSTD.CodeID);
                q.InnerJoin(qUTD).On(q.InternalTaskID == qUTD.InternalTaskID);
                q.LeftJoin(qCTD).On(qCTD.Id == qUTD.CurrentCapturedRecordID);
                q.InnerJoin(qUJD).On(q.InternalJobID == qUJD.InternalJobID);

                // The IsNotNull test on ResultSummary also discards rows where the left join found
                // no captured record, so only tasks of this type with a recorded result remain.
                q.Where(q.InternalJobSetID == internalJobSetID && q.TaskType == taskType &&
                    qCTD.ResultSummary.IsNotNull() && qSTD.LanguageID == defaultLanguage && qSTD.ParentTable == "TSK");

                q.OrderBy(q.TaskDisplayOrder.Ascending);

                Load(q);
            }
    }
}
