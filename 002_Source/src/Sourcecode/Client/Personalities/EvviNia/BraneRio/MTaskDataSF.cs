namespace BraneRio
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Data.SqlServerCe;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using System.Xml;
	using EntitySpaces.Core;
	using EntitySpaces.Interfaces;
	using EntitySpaces.DynamicQuery;
	using log4net;
	using Evvinia;
	using Evvinia.CEApp;
	using Evvinia.Controls;
	using Evvinia.Resources;
	using Renvaren.Controls.DetailView;

    /// <summary>
    /// Encapsulates the 'MTaskData' table
    /// </summary>

	public partial class MTaskData : esMTaskData
	{
		#region Class Fields
		private static readonly IEntityCache<STaskType> TaskTypeCache;
		private AttributeHandler<Attribute> attributeHandler;
		private STaskType taskTypeEntity;
		private MTaskDataQuery query;
		/// <summary>
		/// Format provider for use by the TaskData class, which offers insight through its ICustomFormatter 
        /// implementation into how to display the various bits of data it holds.
		/// </summary>
		public static IFormatProvider TaskDataFormatProvider { get; private set; }
		#endregion
		#region Class Methods
		private AttributeHandler<Attribute> Attributes =>
			attributeHandler ?? (attributeHandler = new AttributeHandler<Attribute>(TaskAttributes));
		#endregion
		#region Properties
		/// <summary>
		/// The STaskType entity for this task
		/// </summary>
		public STaskType TaskTypeEntity => taskTypeEntity ?? (taskTypeEntity = TaskTypeCache[TaskType]);
		/// <summary>
		/// Flags that the owner of the TaskData instance is in read only mode, for access to the attributes,
        /// stored in this task
		/// </summary>
		public bool ReadOnly { get; set; }

		protected override List<esPropertyDescriptor> GetLocalBindingProperties() => new List<esPropertyDescriptor>
		{
			new esPropertyDescriptor(this, "FullLongTaskType", typeof(string)),
			new esPropertyDescriptor(this, "TaskStatusDisplay", typeof(string)),
			new esPropertyDescriptor(this, "TaskTypeCategory", typeof(string)),
			new esPropertyDescriptor(this, "ClassName", typeof(string)),
			new esPropertyDescriptor(this, "ReadableSummary", typeof(string)),
			new esPropertyDescriptor(this, "TaskActualEndDisplay", typeof(string)),
			new esPropertyDescriptor(this, "TaskSize", typeof(string)),
			new esPropertyDescriptor(this, "TaskSizeDisplay", typeof(string)),
			new esPropertyDescriptor(this, "HouseNumber", typeof(string))
		};

		/// <summary>
		/// The class name set on the DataGridView associated with this task
		/// </summary>
		public string ClassName => (GetColumn("ClassName") ?? string.Empty) as string;
		/// <summary>
		/// The full task type, possibly with something appended to it
		/// </summary>
		public string FullTaskType { get; private set; }
		/// <summary>
		/// Long text for the task type
		/// </summary>
		public string FullLongTaskType => GetColumn("LongText")?.ToString() ?? string.Empty;
		/// <summary>
		/// Flag that indicates this task is a job start task
		/// </summary>
		public bool IsJobStartTask => TaskType == "JST";
		/// <summary>
		/// Yes or no answer to whether the task type implies the job has started, when processed
		/// </summary>
		public string TaskTypeCategory => GetColumn("TaskTypeCategory")?.ToString() ?? string.Empty;
		/// <summary>
		/// The captured task record for the current visit, if there is one
		/// </summary>
		public CTaskData CurrentVisitCapturedTaskRecord { get; set; }
		/// <summary>
		/// A translated presentation of the task status. For task statuses with code IDs, this is drawn from a special
        /// translation list intended for use with this task status.
		/// </summary>
		public string TaskStatusDisplay {
			get {
				var code = CodesLoader.Code(CurrentTaskStatus, ApplicableFunctions.TaskStatus);
				return code == null ? string.Format(TaskDataFormatProvider, "{0:TNS}", this) : code.LongText;
			}
		}
		/// <summary>
		/// The current result summary, if captured, is identified by this property
		/// </summary>
		public string CurrentResultSummary => CurrentVisitCapturedTaskRecord != null ?
			CurrentVisitCapturedTaskRecord.ResultSummary : null;
		/// <summary>
		/// The latest result summary, even if not part of the current visit is identified by this property; 
        /// this may be blank if there is no latest result summary around
		/// </summary>
		public string LatestResultSummary => CurrentResultSummary ?? GetValue<string>("ResultSummary");
		/// <summary>
		/// If a readable result summary is present on the summary, this property contains its text
		/// </summary>
		public string ReadableSummary {
			get {
				var summary = GetColumn("ResultSummary");
				if (summary is string)
				{
					XmlDocument doc = new XmlDocument();
					doc.XmlResolver = null;
					doc.LoadXml(summary as string);
					var readable = doc.SelectSingleNode("result");
					if (readable != null)
						return Evvinia.Utils.Xml.ReadAttribute(readable, "readable", string.Empty);
				}
				return string.Empty;
			}
		}
		/// <summary>
		/// When a task is completed, it has a datetime completed, which can later be displayed to the
		/// user. This property provides access to that information, if available; if not, it returns an empty string
		/// </summary>
		public string TaskActualEndDisplay {
			get {
				var actualEnd = GetValue<System.DateTime?>("TaskActualEnd");
				return actualEnd.HasValue ? actualEnd.Value.ToLocalTime().ToShortTimeString() : string.Empty;
			}
		}
		/// <summary>
		/// The name of the current location for this task
		/// </summary>
		public string Location => Attributes.Value(Attribute.Location);
		/// <summary>
		/// A presentation oriented getter of the task size attribute
		/// </summary>
		public string TaskSize => Attributes.Value(Attribute.TaskSize);
		/// <summary>
		/// The size of the task, formatted in such a way as to be presentable to the user
		/// </summary>
		public string TaskSizeDisplay => string.Format(TaskDataFormatProvider, "{0:TSZ}", this);
		/// <summary>
		/// A boolean value on task data indicating whether additional items are allowed or not
		/// </summary>
		public string AdditionalItemsAllowed => Attributes.Value(Attribute.AdditionalItemsAllowed);

		/// <summary>
		/// The source, perhaps a filter, from where the "Signee" attribute is drawn
		/// </summary>
		public string SigneeSource => Attributes.Value(Attribute.SigneeSource, TaskTypeEntity.SigneeSource);
		/// <summary>
		/// Enumerates current single-line "Signee" attributes for this task
		/// </summary>
		public IEnumerable<string> Signees => Attributes.Values(Attribute.Signee);
		/// <summary>
		/// The item types allowed from the "AdditionalItemType" attributes of this task
		/// </summary>
		public IList<string> AdditionalItemTypes => Attributes.Values(Attribute.AdditionalItemType).ToList();
		/// <summary>
		/// The "match mode" for determining SKU type, by either theirs or matched on the captured order line
		/// </summary>
		public string AdditionalItemMatchMode => Attributes.Value(Attribute.AdditionalItemMatchMode);
		/// <summary>
		/// The AdditionalItemIdentifier attribute
		/// </summary>
		public string AdditionalItemIdentifier => Attributes.Value(Attribute.AdditionalItemIdentifier);
		/// <summary>
		/// The AdditionalItemDonePrompt, which indicates whether a prompt is presented when user indicates "done" while
        /// capturing additional items
		/// </summary>
		public bool AdditionalItemDonePrompt => Attributes.BoolValue(Attribute.AdditionalItemDonePrompt, false);
		/// <summary>
		/// The message displayed for the prompt when user indicates "done" while capturing additional items
		/// </summary>
		public string AdditionalItemDonePromptMessage =>
			Evvinia.Utils.Xml.AttributeValue(Attributes.Element(Attribute.AdditionalItemDonePrompt), "Message");
		/// <summary>
		/// Flags that the prompt is intended only to be shown when the user has captured no items; this flag is
        /// combined with the prompt flag to determine whether or not to prompt
		/// </summary>
		public bool AdditionalItemDonePromptIfNone =>
			ConvertBool(Evvinia.Utils.Xml.AttributeValue(Attributes.Element(Attribute.AdditionalItemDonePrompt), "IfNone") ?? string.Empty);
        /// <summary>
        /// The allow additional items from other tasks.
        /// </summary>
        public string AllowAdditionalItemsFromOtherTasks => Attributes.Value(Attribute.AllowAdditionalItemsFromOtherTasks);

		/// <summary>
		/// Returns the setstatus all status code.
		/// </summary>
		public string SetStatusAllStatusCode => Attributes.Value(Attribute.SetStatusAllStatusCode);

		/// <summary>
		/// Returns the setstatus all minimum items required.
		/// </summary>
		public string SetStatusAllMinimumItemsRequired => Attributes.Value(Attribute.SetStatusAllMinimumItemsRequired);

		/// <summary>
		/// The status value, as of the latest status, whatever that was; this differs
		/// from CurrentTaskStatus, which focuses on the current stage of the job life cycle
		/// </summary>
		public string LatestTaskStatus => GetValue<string>("TaskStatus") ?? string.Empty;
		/// <summary>
		/// Read by CurrentTaskStatus, this captured job from the record, along with the currently
		/// captured job, help to determine if a task status is applicable at this point in the job life cycle
		/// </summary>
		private Guid? LatestRecordedCapturedJobId => GetValue<Guid?>("JobCapturedID");
		/// <summary>
		/// Read by CurrentTaskStatus, this captured job ID, along with the latest captured job ID, help
		/// to determine if a task status is applicable at this point in the job life cycle
		/// </summary>
		private Guid? CurrentCapturedJobId => GetValue<Guid?>(ColumnNames.CurrentCapturedJobRecordID);
		/// <summary>
		/// The flag HasEverBeenCompleted provides a quick way to determine if this record-only task has ever
        /// been completed at some time in the past. If it has, it will have a status; if not, it will be blank.
		/// </summary>
		public bool HasEverBeenCompleted => !string.IsNullOrEmpty(LatestTaskStatus);

		/// <summary>
		/// CurrentTaskStatus provides access to the most recent, applicable status of this record-only task; if
		/// the task has not yet been completed or if the completion status of the task is not applicable to the
        /// life cycle stage we are in, this value will be null.
		/// </summary>
		public string CurrentTaskStatus {
			get {
				string current = null;
				if (CurrentVisitCapturedTaskRecord != null)
					current = CurrentVisitCapturedTaskRecord.TaskStatus;
				if (current == null && CurrentCapturedJobId == LatestRecordedCapturedJobId)
					current = LatestTaskStatus;
				return current;
			}
		}
		/// <summary>
		/// IsCurrentlyComplete tells us if this task is completed, for the purpose of the current life cycle stage
		/// of the job we are currently processing; a task might not always be "completed" because certain task statuses
        /// are restricted to applicable stages of the job life cycle.
		/// </summary>
		public bool IsCurrentlyComplete => !string.IsNullOrEmpty(CurrentTaskStatus);
		/// <summary>
		/// Gets a value indicating whether [is first attempt].
		/// </summary>
		/// <value><c>true</c> if [is first attempt]; otherwise, <c>false</c>.</value>
		public bool IsFirstAttempt => string.IsNullOrEmpty(LatestTaskStatus);
		/// <summary>
		/// Returns the task direction.
		/// </summary>
		/// <value>The task direction.</value>
		public string TaskDirection => GetValue<string>("Direction");

        /// <summary>
        /// Gets a value indicating whether this <see cref="MTaskData"/> task type implies that the job
        /// has started, once processed.
        /// </summary>
        public bool ImpliesJobStarted {
			get {
				var implies = (GetColumn("ImpliesJobStarted") ?? "N") as string;
				return ConvertBool(implies);
			}
		}

		/// <summary>
		/// Gets a value indicating whether this <see cref="MTaskData"/> is configured to start this task
		/// when the driver indicates that they have arrived at the task.
		/// </summary>
		public bool AutoStartTask
		{
			get
			{
				var autoStart = (GetColumn("AutoStartTaskOnArrival") ?? "N") as string;
				return ConvertBool(autoStart);
			}
		}

		/// <summary>
		/// Additional information available by calling up the task header and header details fields
		/// </summary>
		public string AdditionalTaskInformation => Attributes.Value(Attribute.AdditionalTaskInformation);

		/// <summary>
		/// Denotes whether the task has additional task information attached
		/// </summary>
		public bool HasAdditionalTaskInformation => !string.IsNullOrEmpty(AdditionalTaskInformation);

		/// <summary>
		/// Override that enables this task to be auto started
		/// </summary>
		public bool AutoStartTaskOverride => Attributes.BoolValue(Attribute.AutoStartTaskOverride, TaskTypeEntity.AutoStartTaskOverride || this.AutoStartTask);

		/// <summary>
		/// Enable/Disable Enter key usage as Scan button
		/// </summary>
		public bool DisableEnterAsScan => Attributes.BoolValue(Attribute.DisableEnterAsScan, TaskTypeEntity.DisableEnterAsScan);

		/// <summary>
		/// Used to flag if the driver has opened the Task Information view
		/// </summary>
		public bool TaskInformationViewed { get; set; }

		/// <summary>
		/// Returns the house number
		/// </summary>
		public string HouseNumber => Attributes.Value(Attribute.HouseNumber, string.Empty);

		/// <summary>
		/// Returns the task's questionnaire attribute, or the task type's questionnaire template if blank.
		/// </summary>
		XmlElement Questionnaire => Attributes.Element(Attribute.Questionnaire)
									?? TaskTypeEntity.Questionnaire;

		/// <summary>
		/// Gets the type of the questionnaire
		/// </summary>
		public string QuestionnaireType => Questionnaire?.GetElementsByTagName("Type")
					.Cast<XmlElement>().Select(e => Evvinia.Utils.Xml.Text(e)).FirstOrDefault();

		/// <summary>
		/// Gets the qustionnaire version
		/// </summary>
		public string QuestionnaireVersion => Questionnaire?.GetElementsByTagName("Version")
					.Cast<XmlElement>().Select(e => Evvinia.Utils.Xml.Text(e)).FirstOrDefault();

		// Attribute values for other elements
		/// <summary>
		/// Pass in an element name and a default value to look up the element value of any attribute
		/// that is not currently covered in the table of read only properties of this class.
		/// </summary>
		/// <param name="elementName">Element Name.</param>
		/// <param name="defaultValue">Default Value.</param>
		/// <returns>The element's content readable as a string value</returns>
		public string CustomAttributeValue(string elementName, string defaultValue) =>
			Attributes.CustomValue(elementName, defaultValue);

		#endregion

		/// <summary>
		/// Returns the properties that will form the values used by ChoiceList and ListBox control bindings.
		/// </summary>
		/// <returns></returns>
		protected override List<esPropertyDescriptor> GetHierarchicalProperties() {
			var descriptors = new List<esPropertyDescriptor>();
			return descriptors;
		}

		protected override void ApplyPreSaveKeys() { }
		protected override void ApplyPostSaveKeys() { }
		protected override void ApplyPostOneSaveKeys() { }

		static MTaskData()
		{
			TaskTypeCache = Program.EntityCacheManager.GetCache<STaskType>();
			TaskDataFormatProvider = FactoryX.Create<IFormatProvider>("TaskData");
		}

		/// <summary>
		/// An attribute, either simple or questionnaire oriented, found on the task.
		/// </summary>
		public enum Attribute
		{
			/// <summary>
			/// Named location; this is intended to make space for vessels, and other carriers that can be named
			/// by their driver, optionally logging signatures at cessation of stock changes.
			/// </summary>
			Location,
			/// <summary>
			/// A shortcut to access the questionnaire element attached (optionally) to the task
			/// </summary>
			Questionnaire,
			/// <summary>
			/// The a size indicator, which can perhaps be used to direct the view to limit the amount of
			/// information downloaded before it is viewed.
			/// </summary>
			TaskSize,
			/// <summary>
			/// This boolean attribute indicates whether the task implied additional item handling or not. If this field
			/// is not specified the behavior does not change from implied pickup and deliver
			/// </summary>
			AdditionalItemsAllowed,
			/// <summary>
			/// This is available if the additional items are allowed on the task; it decides whether
			/// a prompt is given to the driver when they indicate that they are done processing additional items
			/// </summary>
			AdditionalItemDonePrompt,
			/// <summary>
			/// This is available if the additional items are allowed on the task; it decides how the app
			/// knows which SKU is the actual breakable (optional, or defaults to SKU)
			/// </summary>
			AdditionalItemIdentifier,
			/// <summary>
			/// This describes how the item will be classified as an additional entry on the run sheet.
			/// </summary>
			AdditionalItemMatchMode,
			/// <summary>
			/// This describes (one possibility in a definition of possibilities) which item types are entitled
			/// to be processed on this task
			/// </summary>
			AdditionalItemType,
			/// <summary>
			/// Allows additional items attached to the job to be delivered or collected from the current task.
			/// </summary>
			AllowAdditionalItemsFromOtherTasks,
			/// <summary>
			/// Additional information available by calling up the task header and header details fields
			/// </summary>
			AdditionalTaskInformation,
			/// <summary>
			/// Override that enables this task to be auto started
			/// </summary>
			AutoStartTaskOverride,
			/// <summary>
			/// Forces the user to use a button click instead of the Enter key
			/// </summary>
			DisableEnterAsScan,
			/// <summary>
			/// House number for map drawing when the map is in "Job Start" mode.
			/// </summary>
			HouseNumber,
			/// <summary>
			/// Either S for signature, T for typed name, P for proof of identity, or N for none; if this field
			/// is not supplied, the default behavior for this task type is to use the task type setting.
			/// </summary>
			SigneeSource,
			/// <summary>
			/// This filter determines whether the signee is allowed to sign optionally on the task; if this field
			/// is not supplied, the default behavior for this task type is to use the task type setting.
			/// </summary>
			Signee,
			/// <summary>
			/// The status code applied to all SKUS in the run sheet
			/// </summary>
			SetStatusAllStatusCode,
			/// <summary>
			/// The minimum number of items that need to be completed for this status code.
			/// </summary>
			SetStatusAllMinimumItemsRequired
		}

		/// <summary>
		/// Common column names for bindings
		/// </summary>
		public static class ColumnNames
		{
			/// <summary>
			/// The full task type; this may have a removal block code appended to it
			/// </summary>
			public const string FullTaskType = "FullTaskType";
			/// <summary>
			/// The long text that is related to the FullTaskType
			/// </summary>
			public const string FullLongTaskType = "FullLongTaskType";
			/// <summary>
			/// The job captured ID to be displayed for record-only tasks
			/// </summary>
			public const string CurrentCapturedJobRecordID = "CurrentCapturedJobRecordID";
			/// <summary>
			/// Display the status of a task, with special overrides per specified task status implementation, if
			/// so defined in the codes table
			/// </summary>
			public const string TaskStatusDisplay = "TaskStatusDisplay";
			/// <summary>
			/// The text of any readable result summary associated with this job
			/// </summary>
			public const string ReadableSummary = "ReadableSummary";
			/// <summary>
			/// When the task was completed, if know by this device
			/// </summary>
			public const string TaskActualEndDisplay = "TaskActualEndDisplay";
			/// <summary>
			/// The <see cref="TaskSize"/> property
			/// </summary>
			public const string TaskSize = "TaskSize";
			/// <summary>
			/// The <see cref="TaskSizeDisplay"/> property
			/// </summary>
			public const string TaskSizeDisplay = "TaskSizeDisplay";
			/// <summary>
			/// The <see cref="AutoStartTaskOverride"/> property
			/// </summary>
			public const string AutoStartTaskOverride = "AutoStartTaskOverride";
			/// <summary>
			/// The house number
			/// </summary>
			public const string HouseNumber = "HouseNumber";
		}
	}
}
