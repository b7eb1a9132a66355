using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Evvinia.CEApp;
using Xunit;
using Xunit.Abstractions;

namespace IM2.Tests
{
	public class ScratchTests1
	{
		private readonly ITestOutputHelper output;
		public ScratchTests1(ITestOutputHelper output) { this.output = output; }

		private static readonly string[] DesignerForms =
		{
			"Evvinia.CEApp.Forms.UserActivities.ViewTimeLogTaskForm",
			"Evvinia.WindowsCE.Controls.BatteryMeter",
			"Evvinia.CEApp.Forms.CommsStatusForm",
			"Evvinia.CEApp.Forms.SignatureCapture.NameEntryForm",
			"Evvinia.CEApp.Forms.SystemSettingsForm",
			"Evvinia.CEApp.Forms.ScreenLock.ScreenLock",
			"Evvinia.CEApp.Forms.AboutForm",
			"Evvinia.CEApp.Forms.SignatureCaptureForm",
			"Evvinia.CEApp.Forms.ImageCapture.ImageCaptureForm",
			"Evvinia.CEApp.Forms.PhoneDiallerForm",
			"Evvinia.CEApp.Forms.ValidateLocation",
			"Evvinia.CEApp.Forms.ItemIdentification.ItemScanningForm",
			"Evvinia.CEApp.Forms.TaskListForm",
			"Evvinia.CEApp.Forms.JobSummaryForm",
			"Evvinia.CEApp.Forms.DebriefForm",
			"Evvinia.CEApp.Forms.MessagingForm",
			"Evvinia.CEApp.Forms.JobList",
		};

		[Fact]
		public void Explore()
		{
			typeof(Program).GetProperty("BackingForm").SetValue(null, new Evvinia.CEApp.Forms.BackingForm());
			Program.IM2PreInitialise();
			Program.BaseConfig = new BaseConfigurationData();
			IM2.MAIN.Events.Sync.Completed.AddHandler(Evvinia.CEApp.AppWide.TimeZoneControl.OnSyncChanges, "TimeZoneControl.OnSyncChanges");
			Evvinia.CEApp.AudioQueue.ChangeLanguage(Program.BaseConfig.ActiveSettings.DefaultLanguageCode);
			Program.DeviceSpecificInitialise();
			output.WriteLine("tz " + Evvinia.CEApp.AppWide.TimeZoneControl.SetTimeZoneIfDifferent(false));
			output.WriteLine("init " + Program.IM2Initialise(null));
			output.WriteLine("mc " + Program.MenuController);
			var failures = new List<string>();
			Application.ThreadException += (a, b) => failures.Add("load: " + b.Exception.ToString().Split('\n').Take(8).Aggregate((x,y)=>x+"\n"+y));
			foreach (var name in DesignerForms)
			{
				var type = typeof(Program).Assembly.GetType(name);
				if (type == null) { failures.Add(name + ": no type"); continue; }
				try
				{
					var c = (Control)Activator.CreateInstance(type);
					var f = c as Form;
					if (f != null) { output.WriteLine(name + " menu=" + (f.Menu != null) + " handle=" + f.IsHandleCreated); f.HandleCreated += (a,b) => output.WriteLine("hc menu=" + (f.Menu != null));   f.Load += (a,b) => output.WriteLine("load" + Environment.StackTrace); var t = new Timer { Interval = 300 }; t.Tick += (a,b) => { t.Stop(); output.WriteLine("closing " + f.Visible); f.Close(); }; t.Start(); f.ShowDialog(); output.WriteLine("closed"); }
					c.Dispose();
				}
				catch (Exception ex) { failures.Add(name + ": " + (ex.InnerException ?? ex).ToString().Split('\n').Take(30).Aggregate((a,b)=>a+"\n"+b)); }
			}
			foreach (var f in failures) output.WriteLine(f);
			Assert.Empty(failures);
		}
	}
}
