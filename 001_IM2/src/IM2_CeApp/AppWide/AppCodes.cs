namespace Evvinia.CEApp.AppWide
{
	public static class AppCodes
	{
		// Job status codes relating to job acceptance
		public const string AcceptRequired = "A";
		public const string Acknowledge = "A";
		public const string AcceptNotRequired = "?";

		// Generic "true/false / yes/no" codes
		public const string Affirmative = "Y";
		public const string Negative = "N";

		// Job status codes relating to job acceptance
		public const string AcceptedNotConfirmed = "N";

		// Job status codes relating to job termination reasons
		public const string JobLost = "L";
		public const string JobCancelled = "C";

		public const string Yes = "Y";
		public const string No = "N";

		public const string Job = "JOB";

		public const string RequiredTime = "REQT";

		public const string Task = "TSK";

		public const string PauseCode = "PAUSED";

		public const string TaskStatusFunction = "TaskStatus";

		public const string JobStartTask = "JST";

		public const string JobStatusFunction = "JobStatus";

		public const string SystemTask = "S";	// always RO task.  Cannot be completed by user
		
		public const string Item = "TYP";

		public static class IM2
		{
			public const string ConfirmLocationTask = "CLT";
			public const string ScanVehicleTask = "SCANVEHICLE";
			public const string SignatureCaptureTask = "SCT";
		}
	}
}
