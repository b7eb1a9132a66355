/*
 * Sets up the shared start/end span process for the working day, supplying the current user's span
 * context, the customer logo and disclaimer settings read from the "Config" section.
 */
using System.Drawing;
using Evvinia.CEApp.ConcreteMenuItems;
using Evvinia.CEApp.Forms.UserActivities;

namespace Evvinia.CEApp.Processes.UserActivities
{
	public class StartEndDayTaskProcess : StartEndSpanTaskProcessBase<StartDayTaskForm, EndDayTaskForm>
	{
		public StartEndDayTaskProcess() : base(IM2.MAIN.Events.Span.Day, new StartEndDayMenuItem() )
		{
		}

		public override ISpanEventContext EventContext
		{
			get { return UserActivity.UserStrategy.CurrentUserContext; }
		}

		public override Bitmap DisclaimerIcon
		{
			get { return Program.BaseConfig.CustomerLogo; }
		}

		public override string DisclaimerText
		{
			get
			{
				var config = new ConfigurationLoader("Config");
			    // Falls back to "Standard" when the key has no value.
			    return config["StartOfDayDisclaimerText"] ?? "Standard";
			}
		}

		public override bool IsDisclaimerRequired
		{
			get
			{
				var config = new ConfigurationLoader("Config");
                // A new loader is made on each read, so the value is read afresh each time.
                return config.BoolConfigValue("StartOfDayShowDisclaimer");
			}
		}
	}
}
