using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Evvinia;
using Evvinia.CEApp;
using Evvinia.CEApp.AppWide;
using Evvinia.CEApp.Forms;
using Evvinia.CEApp.ProcessControl;
using Evvinia.Controls;
using Xunit;

namespace IM2.Tests
{
	/// <summary>
	/// The screens whose designer code reads resources (build/Resources.props), opened on the started program once the
	/// start-up synchronisation has brought the texts and tables they read; and the icons of the main menu's items.
	/// </summary>
	[Collection("Program")]
	public class ResourcesTests
	{
		private readonly ProgramFixture program;

		public ResourcesTests(ProgramFixture program)
		{
			this.program = program;
		}

		/// <summary>Screens that open on the started program, with the process that shows them as their observer.</summary>
		private static readonly string[][] Screens =
		{
			new[] { "Evvinia.CEApp.Forms.UserActivities.ViewTimeLogTaskForm", "Evvinia.CEApp.Processes.UserActivities.ViewTimeLogTaskProcess" },
			new[] { "Evvinia.CEApp.Forms.CommsStatusForm", "Evvinia.CEApp.Processes.SynchronisationProcess" },
			new[] { "Evvinia.CEApp.Forms.SystemSettingsForm", "Evvinia.CEApp.Processes.SystemSettingsProcess" },
			new[] { "Evvinia.CEApp.Forms.ScreenLock.ScreenLock", null },
			new[] { "Evvinia.CEApp.Forms.AboutForm", "Evvinia.CEApp.Processes.AboutProcess" },
			new[] { "Evvinia.CEApp.Forms.JobList", "Evvinia.CEApp.Processes.JobListProcess" },
		};

		/// <summary>
		/// Screens of a job's tasks, and the messages screen (which its sentry opens only on messages): their processes fill
		/// them from the job or the messages, so here they are only built.
		/// </summary>
		private static readonly string[] JobScreens =
		{
			"Evvinia.CEApp.Forms.SignatureCapture.NameEntryForm",
			"Evvinia.CEApp.Forms.SignatureCaptureForm",
			"Evvinia.CEApp.Forms.ImageCapture.ImageCaptureForm",
			"Evvinia.CEApp.Forms.ValidateLocation",
			"Evvinia.CEApp.Forms.ItemIdentification.ItemScanningForm",
			"Evvinia.CEApp.Forms.TaskListForm",
			"Evvinia.CEApp.Forms.JobSummaryForm",
			"Evvinia.CEApp.Forms.DebriefForm",
			"Evvinia.CEApp.Forms.MessagingForm",
		};

		[Fact]
		public void ScreensOpenWithTheirDesignerResourcesAndEveryMainMenuItemHasAnIcon()
		{
			Assert.True(program.WaitForStartupSync(TimeSpan.FromSeconds(90)), "start-up synchronisation not complete");
			var errors = new List<string>();
			ThreadExceptionEventHandler onError = (sender, e) => errors.Add(e.Exception.ToString());
			Application.ThreadException += onError;
			try
			{
				foreach (string screen in JobScreens)
					((Form)Activator.CreateInstance(Internal.Type(screen))).Dispose();

				// Without a job set the job list says it has no jobs yet.
				using (new FormDriver(20).Answer<MessageBoxOverlay>(f => MessageBoxMN.KeySelect(1)))
				{
					foreach (string[] screen in Screens)
					{
						using (var form = (Form)Activator.CreateInstance(Internal.Type(screen[0])))
						{
							if (screen[1] != null)
								((IProcessControl)form).Attach((IProcessObserver)Activator.CreateInstance(Internal.Type(screen[1])));
							var screenForm = form as IProcessControlUI;
							if (screenForm != null)
								AppGlobals.PushActiveForm(screenForm);
							try
							{
								form.Show();
								Application.DoEvents();
								form.Close();
							}
							finally
							{
								if (screenForm != null)
									AppGlobals.PopActiveForm();
							}
						}
					}
				}

				// The phone dialler, as the green key opens it.
				using (var driver = new FormDriver(20).Answer<PhoneDiallerForm>(f => Back(f)))
				{
					Program.AppEntryPoint.ShowPhoneDialler(Program.BackingForm, false);
					Assert.Equal(new[] { "PhoneDiallerForm" }, driver.Shown);
				}
			}
			finally
			{
				Application.ThreadException -= onError;
			}
			Assert.Empty(errors);

			var mainMenu = XDocument.Load(System.IO.Path.Combine(AppFolders.ConfigurationFileFolder, "IM2-Menus.xml")).Root
				.Elements("Menu").Single(menu => (string)menu.Attribute("Name") == "MainMenu");
			foreach (XElement item in mainMenu.Elements("MenuItem"))
			{
				var menuItem = FactoryX.Create<Evvinia.CEApp.Menu.MenuItem>((string)item.Attribute("Name"));
				menuItem.Activate();
				Bitmap icon = (Bitmap)menuItem.Icon;
				Assert.True(icon != null, item.Attribute("Name") + " has no icon");
			}
		}

		private static void Back(LayoutBaseForm form)
		{
			form.BeginInvoke(new Action(() => form.LeftSoftKeyAction.Children.First(key => key.Text == "Back").Handler(form, EventArgs.Empty)));
		}
	}
}
