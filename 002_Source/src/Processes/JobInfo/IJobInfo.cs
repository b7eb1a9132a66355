using System;
using System.Collections.Generic;
using BraneRio;

namespace Evvinia.CEApp {
	/// <summary>
	/// Contract which the EvviNia component will provide access to the job info class.  This is the interface to our data access layer
	/// </summary>
	public interface IJobInfo {
		string InternalJobSetID						{ get; }
		string InternalJobID							{ get; }
		string DisplayedJobID							{ get; }
		string JobStarted								{ get; }
		string JobCompleted							{ get; }
		string JobShortDescription					{ get; }
		string JobStatusDisplay						{ get; }
		string JobType									{ get; }
		string JobTypeCondensed						{ get; }
		string FullJobType							{ get; }
		string JobSize									{ get; }
		string LegNumber								{ get; }
		string ServiceCode							{ get; }
		string CustomerReference1					{ get; }
		string CustomerReference2					{ get; }
		DateTime? DisplayedETADate					{ get; }
		string LocationIdentifier					{ get; }
		bool LocationIdentifierMandatory			{ get; }
		string Addressee								{ get; }
		string Organisation							{ get; }
		string FullAddress							{ get; }
		string SignatureRequired					{ get; }


		#region Contact Details
		string MediumAddress							{ get; }
		string Postcode								{ get; }
		string ContactName							{ get; }
		string SiteName								{ get; }
		string PhoneNumber1							{ get; }
		string PhoneNumber2							{ get; }
		IEnumerable<string> Signees					{ get; }
		bool HasAllContactData						{ get; }
		bool HasAnyContactData						{ get; }
		#endregion Contact Details

		string RequiredTime							{ get; }
		string RequiredTimeVerbose					{ get; }
		string JobETA									{ get; }
		string CapturedAddress						{ get; }
		string JobAttributes							{ get; }
		string DisplayedJobSequence				{ get; }
		decimal ActualJobSequence					{ get; }

		/// <summary>
		/// Checks for and returns a calculated acceptance state.
		/// </summary>
		UJobData.AcceptanceState CalculateAcceptanceState();

		/// <summary>
		/// Checks for and returns a calculated job state.
		/// </summary>
		UJobData.JobState CalculateJobState();
	}
}
