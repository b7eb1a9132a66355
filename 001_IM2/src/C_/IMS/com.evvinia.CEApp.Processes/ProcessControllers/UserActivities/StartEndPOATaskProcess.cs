/*
 * Runs the start/end POA workflow: the startup check picks the start or end form, and Update
 * records a start or end through the current user's context depending on which source interface
 * the form implements. Each event returned is kept in RecordedEvents, which this class exposes as
 * an IEventCollector.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using Evvinia.CEApp.ConcreteMenuItems;
using Evvinia.CEApp.Forms.UserActivities;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.ProcessControl;
using Evvinia.CEApp.Processes.Events;
using Evvinia.CEApp.Processes;
using BraneRio;

namespace Evvinia.CEApp.Processes.UserActivities
{
	/// <summary>
	/// Branch codes set by StartEndPOAStartupChecks and matched by the When clauses below.
	/// </summary>
	public class StartEndPOAWF : WF
	{
		public const int NextStartPOA = 0;
		public const int NextEndPOA = 1;
	}

	public class StartEndPOATaskProcess : StandardProcessControllerBaseX, IEventCollector
	{
		private readonly List<RecordedEvent> recordedEvents = new List<RecordedEvent>();

		public List<RecordedEvent> RecordedEvents
		{
			get { return recordedEvents; }
		}

		public override string Name
		{
			get { return "StartEndPOATaskProcess"; }
		}

		public override void Update(IProcessControlUI f)
		{
			var spoa = f as IStartPOASource;
			var epoa = f as IEndPOASource;
			RecordedEvent retEvent = null;

			if (spoa != null)
			{
				retEvent = UserActivity.UserStrategy.CurrentUserContext.StartPOA(spoa);
			}

			if (epoa != null)
			{
				retEvent = UserActivity.UserStrategy.CurrentUserContext.EndPOA(epoa);
			}

			// Null results are not kept; a form implementing both interfaces runs both calls, but
			// only the end event is recorded.
			if (retEvent != null) RecordedEvents.Add(retEvent);
		}

		public override void Loading(IProcessControlUI f)
		{
		}

		public override Menu.MenuItem PreferredMenuItem()
		{
			return new StartEndPOAMenuItem();
		}

		public StartEndPOATaskProcess()
		{
			// The check runs first and branches by its code; the two forms are also listed as
			// steps so the branches have targets.
			flowControl = new WorkBranches
			                  {
			                  	WorkBranch.Inst<StartEndPOAStartupChecks>()
			                  		.When(StartEndPOAWF.NextStartPOA).Go<StartPOATaskForm>()
			                  		.When(StartEndPOAWF.NextEndPOA).Go<EndPOATaskForm>(),
			                  	WorkBranch.Inst<StartPOATaskForm>(),
			                  	WorkBranch.Inst<EndPOATaskForm>(),
			                  };
		}
	}
}
