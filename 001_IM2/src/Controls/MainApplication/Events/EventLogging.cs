/*
 * Defines fixed sets of named span, instant and sync events, each created once in its class's
 * static constructor. They are exposed through static properties with private setters. Callers
 * share the same event instance wherever they refer to, for example, Span.Lunch or Sync.Failed.
 */
using System;
using Evvinia.CEApp;

namespace IM2.MAIN.Events
{
	// Span item with no event attributes
	public static class Span
	{
		/// <summary>
		/// The body is empty, but calling it triggers the static constructor, so every span event
		/// is built at a moment the caller chooses rather than on first property access.
		/// </summary>
		public static void Initialise()
		{
		}

		/// <summary>
		/// Runs once before any member is used; Break and Lunch pass true as a second argument,
		/// while Day, Logon and POA pass only a name.
		/// </summary>
		static Span()
		{
			Break = new SpanEvent("Break", true);
			Lunch = new SpanEvent("Lunch", true);
			Day = new SpanEvent("Day");
			Logon = new SpanEvent("Logon");
			POA = new SpanEvent("POA");
		}

		/// <summary>
		/// Only the static constructor assigns these properties, so each one returns the same
		/// instance for the life of the process.
		/// </summary>
		public static SpanEvent Break {get; private set;}
		public static SpanEvent Lunch {get; private set;}
		public static SpanEvent Day {get; private set;}
		public static SpanEvent Logon {get; private set;}
		public static SpanEvent POA { get; private set; }
	}

	// Instant item with no event attributes
	public static class Instant
	{
    	/// <summary>
    	/// Holds string constants naming kinds of emergency; only ButtonPressed is defined here.
    	/// </summary>
    	public static class EmergencyTypes
		{
			public const String ButtonPressed = "EmergencyButton";
		}

		/// <summary>
		/// Like Span.Initialise, this exists only to force the static constructor below to run.
		/// </summary>
		public static void Initialise()
		{
		}

		/// <summary>
		/// Ten events pass only a name, and the last six (UniversalScopeChanged to ClockSet) also
		/// pass false as a second argument.
		/// </summary>
		static Instant()
		{
			Emergency = new InstantEvent("Emergency");
			OperatingSiteSelected = new InstantEvent("OperatingSiteSelected");
			PreviousUserLoggingOn = new InstantEvent("PreviousUserLoggingOn");
			ApplicationStop = new InstantEvent("ApplicationStop");
			SignatureRecorded = new InstantEvent("SignatureRecorded");
			PhoneCall = new InstantEvent("PhoneCall");
			ApplicationStart = new InstantEvent("ApplicationStart");
			UpdateSuccessful = new InstantEvent("UpdateSuccessful");
			UpdateFailed = new InstantEvent("UpdateFailed");
			HHTError = new InstantEvent("HHTError");
			UniversalScopeChanged = new InstantEvent("UniversalScopeChanged", false);
			SyncIconClicked = new InstantEvent("SyncIconClicked", false);
			PowerConnected = new InstantEvent("PowerConnected", false);
			UsageMetricsSaved = new InstantEvent("UsageMetricsSaved", false);
			NewHHT = new InstantEvent("NewHHT", false);
			ClockSet = new InstantEvent("ClockSet", false);
		}

		public static InstantEvent OperatingSiteSelected { get; private set; }
		public static InstantEvent PreviousUserLoggingOn { get; private set; }
		public static InstantEvent ApplicationStop { get; private set; }
		public static InstantEvent SignatureRecorded { get; private set; }
		public static InstantEvent PhoneCall { get; private set; }
		public static InstantEvent ApplicationStart { get; private set; }
		public static InstantEvent UpdateSuccessful { get; private set; }
		public static InstantEvent UpdateFailed { get; private set; }
		public static InstantEvent HHTError { get; private set; }
		public static InstantEvent UniversalScopeChanged { get; private set; }
        public static InstantEvent SyncIconClicked { get; private set; }
        public static InstantEvent PowerConnected { get; private set; }
	    public static InstantEvent UsageMetricsSaved { get; private set; }
	    public static InstantEvent Emergency { get; private set; }
	    public static InstantEvent NewHHT { get; private set; }
	    public static InstantEvent ClockSet { get; private set; }
	}

	// Sync item with no event attributes
	public class Sync
	{
		/// <summary>
		/// Unlike Span and Instant, Sync is not static and has no Initialise method, so its events
		/// are built when a Sync member is first accessed or an instance is created.
		/// </summary>
		static Sync()
		{
			Started = new SyncEvent("Started");
			ApplyingChanges = new SyncEvent("ApplyingChanges");
			GotChanges = new SyncEvent("GotChanges");
			Feedback = new SyncEvent("Feedback");
			Completed = new SyncEvent("Completed");
			Failed = new SyncEvent("Failed");
			NoFilter = new SyncEvent("NoFilter");
			CompletedNoAction = new SyncEvent("CompletedNoAction");
			NoRoute = new SyncEvent("NoRoute");
		}

		/// <summary>
		/// These nine properties also have private setters, so the sync events stay fixed once
		/// built.
		/// </summary>
		public static SyncEvent Started { get; private set; }
		public static SyncEvent ApplyingChanges { get; private set; }
		public static SyncEvent GotChanges { get; private set; }
		public static SyncEvent Feedback { get; private set; }
		public static SyncEvent Completed { get; private set; }
		public static SyncEvent Failed { get; private set; }
		public static SyncEvent NoFilter { get; private set; }
		public static SyncEvent CompletedNoAction { get; private set; }
		public static SyncEvent NoRoute { get; private set; }
	}
}
