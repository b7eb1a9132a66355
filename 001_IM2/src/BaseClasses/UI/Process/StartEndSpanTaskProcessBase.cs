/*
 * Generic task process that either starts or ends a span event, with TStartForm and TEndForm as
 * the forms for each direction. The constructor decides the direction once from the event context
 * and builds a questionnaire handler for that direction. Type, Version and DataSources are
 * delegated to that handler. The workflow runs an optional disclaimer, the chosen form, an
 * optional event questionnaire and finally the recording step. Update captures the event time from
 * forms that supply one, and Loading fills disclaimer forms with this class's icon and text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.Menu;
using Evvinia.CEApp.Process;
using Evvinia.CEApp.Processes.Events;
using Evvinia.CEApp.ProcessControl;

namespace Evvinia.CEApp.Processes
{
  public abstract class StartEndSpanTaskProcessBase<TStartForm, TEndForm> : QuestionnaireEmbedderTaskProcessBase, IStartEndEventObserver, IDisclaimerSource, IEventCollector
    where TStartForm : TaskProcessForm where TEndForm : TaskProcessForm
  {
    private SpanEvent spanEvent;
    private bool isStart;
    private DateTime startOrEndTime;
    private readonly MenuItem menuItem;

    private readonly EventQuestionnaireHandler eventQuestionnaireHandler;

    /// <summary>
    /// Read in the base constructor before the subclass constructor body runs, so the override must
    /// not depend on fields set there.
    /// </summary>
    public abstract ISpanEventContext EventContext 
    {
      get;
    }

    public SpanEvent Event
    {
      get
      {
        return this.spanEvent;
      }
      private set
      {
        this.spanEvent = value;
      }
    }

    public bool IsStart
    {
      get
      {
        return this.isStart;
      }
      set
      {
        this.isStart = value;
      }
    }

    public DateTime StartOrEndTime
    {
      get
      {
        return this.startOrEndTime;
      }
      set
      {
        this.startOrEndTime = value;
      }
    }
    /// <summary>
    /// Defaults to no disclaimer; subclasses can override this together with DisclaimerText and
    /// DisclaimerIcon.
    /// </summary>
    public virtual bool IsDisclaimerRequired
    {
      get
      {
        return false;
      }
    }
    public virtual string DisclaimerText
    {
      get
      {
        return string.Empty;
      }
    }
    public virtual Bitmap DisclaimerIcon
    {
      get
      {
        return null;
      }
    }

    public override string Type
    {
      get
      {
        return eventQuestionnaireHandler.Type;
      }
    }

    public override string Version
    {
      get
      {
        return eventQuestionnaireHandler.Version;
      }
    }

    public override IEnumerable<DataSources.IDataInterchange> DataSources
    {
      get
      {
        return eventQuestionnaireHandler.DataSources;
      }
    }

    /// <summary>
    /// Never replaced; RecordedEvents returns this same list instance, so callers add to it
    /// directly.
    /// </summary>
    private readonly List<RecordedEvent> recordedEvents = new List<RecordedEvent>();

    protected StartEndSpanTaskProcessBase(SpanEvent spanType, MenuItem menuItem)
    {
      Event = spanType;
      this.menuItem = menuItem;
      // IsStartOfEvent result 0 leads to the disclaimer check and 1 to the end form. The
      // disclaimer check's 0 shows the disclaimer before the start form, and 1 goes straight to
      // it. Both forms then either embed and save the event questionnaire or, when none is
      // present, go straight to recording the event.
      flowControl = new WorkBranches
      {
        WorkBranch.Inst<IsStartOfEvent>().When( 0 ).Go<CheckIfDisclaimerRequired>().When( 1 ).Go<TEndForm>(),
        WorkBranch.Inst<CheckIfDisclaimerRequired>().When( 0 ).Go<DisclaimerTaskForm>().When( 1 ).Go<TStartForm>(),
        WorkBranch.Inst<DisclaimerTaskForm>().Next<TStartForm>(),
        WorkBranch.Inst<TStartForm>().Next<CheckIfNeedToShowEventQuestionaire>(),
        WorkBranch.Inst<TEndForm>().Next<CheckIfNeedToShowEventQuestionaire>(),
        WorkBranch.Inst<CheckIfNeedToShowEventQuestionaire>().When(Constants.WorkFlowResultNext).Go<EmbedStandardQuestionnaireProcess>().When(Constants.WorkFlowResultQuestionNotPresent).Go<RecordStartEndSpanEvent>(),
        WorkBranch.Inst<EmbedStandardQuestionnaireProcess>().Next<SaveStandardQuestionnaireProcess>(),
        WorkBranch.Inst<SaveStandardQuestionnaireProcess>().Next<RecordStartEndSpanEvent>(),
        WorkBranch.Inst<RecordStartEndSpanEvent>()
      };
      // No span info yet, or a span that has already ended, means this run starts a new span; an
      // open span means this run ends it.
      StartAndEndOfInfo spanInfo = EventContext.GetSpanInfo(Event);
      IsStart = (spanInfo == null || spanInfo.EndedAt.HasValue);

      // The handler captures IsStart as it is now. Setting IsStart later does not rebuild it, so
      // Type, Version and DataSources keep this choice.
      this.eventQuestionnaireHandler = new EventQuestionnaireHandler(this.IsStart, this.Event);
    }
    public override void Update(IProcessControlUI f)
    {
      // Only forms implementing IEventTimeSource supply a time. For any other form StartOrEndTime
      // keeps its previous value, which is DateTime.MinValue if it was never set.
      IEventTimeSource eventTimeSource = f as IEventTimeSource;

      if (eventTimeSource != null)
      {
        StartOrEndTime = eventTimeSource.EventTime;
      }
    }

    public override void Loading(IProcessControlUI f)
    {
      // Only disclaimer forms are filled. By default they get a null icon and empty text.
      IDisclaimerForm disclaimerForm = f as IDisclaimerForm;
      if (disclaimerForm != null)
      {
        disclaimerForm.ShowImage(DisclaimerIcon);
        disclaimerForm.DisclaimerText(DisclaimerText);
      }

    }

    public override MenuItem PreferredMenuItem()
    {
      return menuItem;
    }

    public List<RecordedEvent> RecordedEvents
    {
      get
      {
        return recordedEvents;
      }
    }
  }
}
