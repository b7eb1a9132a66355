/*
 * Gathers job-level operations behind one contract. These cover the job id and its captured
 * record, and the arrived, started, paused, retrying and completed states. They also cover ETA
 * updates with an optional reason, saving, the signature image group, the final sequence,
 * accepting or rejecting with a Code, and failing the whole job with a Status.
 */
using System;
using BraneRio;
using Evvinia.CEApp.Processes;

namespace Evvinia.CEApp {
	/// <summary>
	/// Contract for working with a job
	/// </summary>
	public interface IJobAPI {
		string InternalJobID							{ get; }
		Guid? CapturedJobRecordID						{ get; }
		void InitialiseCapturedJobRecord();
		bool ArrivedAtJob								{ get; set; }
		bool IsJobStarted								{ get; }
		bool IsJobComplete								{ get; }

		void SetJobAsStarted();
		void UpdateJobDriverETA(DateTime etaTime);
		void UpdateJobDriverETA(DateTime etaTime, string etaReason);
		void UpdateCapturedJobData(string capturedData);
		void SaveJob();
		void SetJobAsDone(string capturedStatus);
		void SetJobAsPaused();
		void SetJobAsResumed();
		bool IsJobPaused();
		void FailWholeJob(Status selectedStatus);
		bool JobRetrying								{ get; set; }
		void SetJobAsRetried();
		void SetJobSignature(Guid signatureImageGroupID);
		void SetFinalJobSequence(decimal sequence);

		bool HasImpliedJobStart(MTaskDataCollection taskDataCollection);

		void AcceptJob(Code acceptCode);
		void RejectJob(Code rejectCode);

		bool JobPaused									{ get; set; }
		Context GetContext();
		bool UseStartInsteadOfArrived			{ get; }
		Evvinia.EPOD.Processes.Permission ShouldCheckAndMarkInProgress {get;}
		RequestResult CheckSyncedAndRecordInProgress();
	}

	/// <summary>
	/// Returned by CheckSyncedAndRecordInProgress, so the caller can tell an error or an
	/// in-progress-elsewhere answer apart from a plain true or false.
	/// </summary>
	public enum RequestResult { True, False, Error, InProgressOnOtherDevice }
}
