/*
 * Runs the item scanning process inside a task. Task members and signee data are read through the
 * observer given to the constructor. IsItemDueForHandlingElsewhere checks the local data for the
 * same serialised item on other tasks of the same direction whose captured status behaviour is not
 * yet done.
 */
using System.Linq;

using Evvinia.CEApp.Processes.SignatureCapture;
using Evvinia.CEApp.ProcessControl.ProcessControllerBases;

using BraneRio;

namespace Evvinia.CEApp.Processes.ItemIdentification
{
	public class ItemScanningProcessTaskAdapter : ItemScanningProcess, ITaskProcessObserver
	{
		/// <summary>
		/// Wrapped observer; every forwarding member reads it on each call, so nothing is cached.
		/// </summary>
		private readonly ITaskProcessObserver taskProcessObserver;

		public ItemScanningProcessTaskAdapter(ITaskProcessObserver taskProcessObserver)
		{
			this.taskProcessObserver = taskProcessObserver;
		}

		public override ISigneeData SigneeData
		{
			// Signee data is looked up in the job controller for the currently selected task.
			get { return taskProcessObserver.JobController.JobSigneeData.SigneeData(taskProcessObserver.SelectedTask); }
		}

		public JobProcessControllerBase JobController
		{
			get { return taskProcessObserver.JobController; }
		}


		public MTaskData SelectedTask
		{
			get { return taskProcessObserver.SelectedTask; }
		}

		public CTaskData CapturedTaskRecord
		{
			get { return taskProcessObserver.CapturedTaskRecord; }
		}

		public void SetDefaultDoneStatus()
		{
			taskProcessObserver.SetDefaultDoneStatus();
		}

		public override bool IsItemDueForHandlingElsewhere(string itemId)
		{
			var itemsQ = new MItemDataQuery("MI");
			var capturedItemQ = new CItemDataQuery("CI");
			var capturedItemStatusQ = new CItemStatusQuantityQuery("ISQ");
			var itemStatusCodesQ = new SCodesQuery("CD");
			var mTaskQ = new MTaskDataQuery("MT");
			var taskTypeQ = new STaskTypeQuery("TT");

			// Only the status code's Behaviour column is selected, one row per joined combination.
			itemsQ.Select(itemStatusCodesQ.Behaviour);
			// Left joins keep items with no captured record or no status; such rows come back with
			// a null Behaviour.
			itemsQ
				.LeftJoin(capturedItemQ)
				.On(capturedItemQ.InternalItemID == itemsQ.InternalItemID);
			itemsQ
				.LeftJoin(capturedItemStatusQ)
				.On(capturedItemStatusQ.CapturedItemID == capturedItemQ.Id);
			itemsQ
				.LeftJoin(itemStatusCodesQ)
				.On(itemStatusCodesQ.StatusCode == capturedItemStatusQ.ItemStatus);
			// Inner joins drop items whose task or task type is not found.
			itemsQ
				.InnerJoin(mTaskQ)
				.On(mTaskQ.InternalTaskID == itemsQ.InternalTaskID);
			itemsQ
				.InnerJoin(taskTypeQ)
				.On(taskTypeQ.TaskTypeID == mTaskQ.TaskType);
			// Same item ID, serialised match mode, a task type with this process's TaskDirection,
			// and any task except the selected one.
			itemsQ
				.Where(
					itemsQ.ItemID == itemId,
					itemsQ.ItemIDMatchMode == MatchMode.Serialised,
					taskTypeQ.Direction == TaskDirection,
					mTaskQ.InternalTaskID != SelectedTask.InternalTaskID);

			using (var behaviours = new MItemDataCollection())
			{
				behaviours.Load(itemsQ);

				// Behaviour is a semicolon list and needs an exact DONE token: "SCAN;DONE" is
				// handled, "SCAN" or null is outstanding. No rows gives false.
				return behaviours
					.Select(row => row.GetValue<string>("Behaviour"))
					.Any(
						behaviour =>
						behaviour == null || !behaviour.Split(';').Contains("DONE"));
			}
		}
	}
}
