using System;
using System.Linq;
using System.Windows.Forms;
using Evvinia.CEApp.Forms.ItemIdentification;
using Xunit;
using Xunit.Abstractions;
using static IM2.Tests.JobTests;

namespace IM2.Tests
{
	/// <summary>
	/// The task types of job set JS1001 that capture data (items, signatures, answers, labels), each through its
	/// own process for DRV1 at DEPOT1, asserting what it saved and that the JobSet sync carries it to the server.
	/// </summary>
	[Collection("Program")]
	public class TaskTests
	{
		private readonly ProgramFixture program;
		private readonly ITestOutputHelper output;

		public TaskTests(ProgramFixture program, ITestOutputHelper output)
		{
			this.program = program;
			this.output = output;
		}

		/// <summary>Keys a barcode into the item scanning screen's entry field and presses Enter, as the driver does.</summary>
		internal static void KeyItem(ItemScanningForm form, string barcode)
		{
			var entry = FormDriver.Find<Evvinia.Controls.BarcodeEnabledMaskedTextBox>(form, "txtItemEntry");
			entry.Text = barcode;
			entry.EnterKeyEvent();
		}

		private static long Count(string sql)
		{
			return Convert.ToInt64(Evvinia.Synchronization.Client.SyncSchema.ExecuteScalar(sql));
		}

		/// <summary>Draws a pen stroke across the signature pad, as the stylus does (down, moves, up), and accepts it.</summary>
		private static void Sign(Evvinia.CEApp.Forms.SignatureCaptureForm f)
		{
			Control pad = FormDriver.Find<Evvinia.CEApp.Forms.IM2Ink>(f, "im2Ink");
			var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
			Action<string, int, int> mouse = (name, x, y) => typeof(Control).GetMethod(name, flags)
				.Invoke(pad, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
			mouse("OnMouseDown", 5, 5);
			for (int x = 10; x <= 60; x += 10)
				mouse("OnMouseMove", x, 5 + x / 3);
			mouse("OnMouseUp", 60, 25);
			PressRight(f);
			if (f.Visible)
				PressRight(f);
		}

		/// <summary>
		/// Syncs the Images profile (as the program's sync queue does), which makes the device's image tables, unless they are there.
		/// </summary>
		private static void ImagesProfile()
		{
			var images = Evvinia.Synchronization.Client.SyncProfiles.Images;
			if (!Evvinia.Synchronization.Client.SyncSchema.SchemaExists(images))
				Evvinia.Synchronization.Client.IM2SyncManager.ActivateProfile(images, Evvinia.CEApp.Synchronisation.SyncPriorityClass.UserBlocking, true);
			DateTime end = DateTime.UtcNow.AddSeconds(20);
			while (!Evvinia.Synchronization.Client.SyncSchema.SchemaExists(images) && DateTime.UtcNow < end)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(100);
			}
			Assert.True(Evvinia.Synchronization.Client.SyncSchema.SchemaExists(images), "the Images profile was not synchronised");
		}

		/// <summary>
		/// Taps the middle of a cell of the list's first row with the stylus, as the window system delivers it: the button's
		/// down and up messages to the list's window.
		/// </summary>
		private static void Tap(Renvaren.Controls.AdvancedList.AdvancedList list, int cell)
		{
			var template = list.Templates[0].CellTemplates[cell];
			int x = template.Location.X + template.Size.Width / 2, y = template.Location.Y + template.Size.Height / 2;
			Send(list, WM_LBUTTONDOWN, MK_LBUTTON, (y << 16) | x);
			Send(list, WM_LBUTTONUP, 0, (y << 16) | x);
		}

		private const int WM_ACTIVATE = 0x0006, WM_LBUTTONDOWN = 0x0201, WM_LBUTTONUP = 0x0202, MK_LBUTTON = 1, WA_ACTIVE = 1;

		/// <summary>Hands a message to the control's window procedure, as the window system delivers it.</summary>
		private static void Send(Control control, int msg, int wParam, int lParam)
		{
			typeof(Control).GetMethod("WndProc", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
				.Invoke(control, new object[] { Message.Create(control.Handle, msg, (IntPtr)wParam, (IntPtr)lParam) });
		}

		/// <summary>Runs the action on the UI thread once the messages now waiting (e.g. posted key presses) are handled.</summary>
		private static void Then(Action action)
		{
			var timer = new Timer { Interval = 300 };
			timer.Tick += (o, e) => { timer.Dispose(); action(); };
			timer.Start();
		}

		/// <summary>Presses the form's right soft key (Confirm, then Next, whatever its text is now).</summary>
		private static void PressRight(Form form)
		{
			Press(form, ((Evvinia.CEApp.ProcessControl.LayoutBaseForm)form).RightSoftKeyAction.Text);
		}

		[Fact]
		public void DeliveryTaskSavesTheScannedItemsAndTheTaskAsDone()
		{
			DriverWithJobSet(program, output);
			using (var driver = new FormDriver(20).Answer<ItemScanningForm>(f =>
			{
				Press(f, "Manual Entry");
				KeyItem(f, "PCL10011");
				KeyItem(f, "PCL10012");
				Press(f, "Done");
			}))
			{
				bool done = RunTask("J1001", "T1001-3");
				output.WriteLine(string.Join(",", driver.Shown));
				Assert.True(done);
				Assert.Equal(0, driver.Unanswered);
			}
			Assert.Equal("TDONE", TaskStatus("T1001-3"));
			Assert.Equal(2L, Count("SELECT COUNT(*) FROM C_ItemData i JOIN C_ItemStatusQuantity s ON s.CapturedItemID = i.ID " +
				"WHERE i.InternalItemID IN ('I1001-1', 'I1001-2') AND s.StatusQuantity = 1"));

			SyncJobSet();
			Assert.Equal(2L, Convert.ToInt64(program.Server.Scalar("SELECT COUNT(*) FROM C_ItemData WHERE InternalItemID IN ('I1001-1', 'I1001-2')")));
		}

		[Fact]
		public void DeliveryItemMarkedDamagedTakesTwoPhotosForIt()
		{
			DriverWithJobSet(program, output);
			int photos = -1;
			var driver = new FormDriver(20).Answer<ItemScanningForm>(f =>
			{
				FormDriver.Find<Renvaren.Controls.AdvancedList.AdvancedList>(f, "listItems").ActiveRowIndex = 0;
				Press(f, "Set Status");
			})
				// "Not handled", then its first status, Damaged (behaviour PHTO: it asks for photos)
				.Answer<Evvinia.CEApp.Forms.StatusSelectionForm>(f =>
				{
					FormDriver.Find<Renvaren.Controls.AdvancedList.AdvancedList>(f, "listCodes").ActiveRowIndex = 1;
					Press(f, "Select");
				})
				.Answer<Evvinia.CEApp.Forms.StatusSelectionForm>(f => Press(f, "Select"))
				.Answer<ItemScanningForm>(f =>
				{
					Press(f, "Manual Entry");
					KeyItem(f, "PCL10011");
				});
			// an item the delivery test has delivered: "change its status to Damaged?" Yes
			if (TaskStatus("T1001-3") != null)
				driver.Answer<Evvinia.Controls.MessageBoxOverlay>(m => Choose(m, DialogResult.Yes));
			// the capture screen takes a photo as it opens and previews it (the imaging factory), ENT takes another
			driver.Answer<Evvinia.CEApp.Forms.ImageCapture.ImageCaptureForm>(f => Then(() =>
			{
				MessagesPhoneSatNavTests.PressKey(f, Keys.Enter);
				PressRight(f);
			}))
				// back on the list with the photos, left without saving (the delivery test's items stay as they are)
				.Answer<ItemScanningForm>(f =>
				{
					photos = ((Evvinia.CEApp.Processes.ItemIdentification.IItemScanningProcessObserver)f.ProcessObserver).ImageTable.Values.Sum(l => l.Count);
					Press(f, "Back");
				})
				.Answer<Evvinia.Controls.MessageBoxOverlay>(m => Choose(m, DialogResult.Yes));
			using (driver)
			{
				RunTask("J1001", "T1001-3");
				output.WriteLine(string.Join(",", driver.Shown));
				Assert.Equal(0, driver.Unanswered);
			}
			Assert.Equal(2, photos);
		}

		[Fact]
		public void SignatureTaskSavesTheSignedImageAndTheTaskAsDone()
		{
			DriverWithJobSet(program, output);
			ImagesProfile();
			using (var driver = new FormDriver(20).Answer<Evvinia.CEApp.Forms.SignatureCaptureForm>(Sign)
				// the job asks for a signature, so the name is optional: no name, and "skip the name?" Yes
				.Answer<Evvinia.CEApp.Forms.SignatureCapture.NameEntryForm>(f => Press(f, "Next"))
				.Answer<Evvinia.Controls.MessageBoxOverlay>(f => Choose(f, DialogResult.Yes)))
			{
				bool done = RunTask("J1001", "T1001-5");
				output.WriteLine(string.Join(",", driver.Shown));
				Assert.True(done);
				Assert.Equal(0, driver.Unanswered);
			}
			Assert.Equal("TDONE", TaskStatus("T1001-5"));
			string group = Convert.ToString(Evvinia.Synchronization.Client.SyncSchema.ExecuteScalar(
				"SELECT SignatureImageGroupID FROM C_TaskData WHERE InternalTaskID = 'T1001-5' AND SignatureImageGroupID IS NOT NULL"));
			Assert.NotEmpty(group);
			Assert.Equal(1L, Count("SELECT COUNT(*) FROM C_Image WHERE ImageGroupID = '" + group + "' AND length(Image) > 0"));

			// The task's record goes with the JobSet profile, its signature image with the Images profile (the Main sync's).
			SyncJobSet();
			Assert.Equal(group, Convert.ToString(program.Server.Scalar("SELECT SignatureImageGroupID FROM C_TaskData WHERE InternalTaskID = 'T1001-5' AND SignatureImageGroupID IS NOT NULL")));
			Evvinia.Synchronization.Client.IM2SyncManager.ActivateProfile(Evvinia.Synchronization.Client.SyncProfiles.Images, Evvinia.CEApp.Synchronisation.SyncPriorityClass.UserBlocking, true);
			DateTime end = DateTime.UtcNow.AddSeconds(20);
			while (Convert.ToInt64(program.Server.Scalar("SELECT COUNT(*) FROM C_Image WHERE ImageGroupID = '" + group + "'")) == 0 && DateTime.UtcNow < end)
				System.Threading.Thread.Sleep(200);
			Assert.Equal(1L, Convert.ToInt64(program.Server.Scalar("SELECT COUNT(*) FROM C_Image WHERE ImageGroupID = '" + group + "'")));
			// the attributes sent with the image give its height and width as drawn
			using (var drawn = new System.Drawing.Bitmap(new System.IO.MemoryStream((byte[])program.Server.Scalar("SELECT Image FROM C_Image WHERE ImageGroupID = '" + group + "'"))))
				Assert.Equal(string.Format("<imageattributes height='{0}' width='{1}' />", drawn.Height, drawn.Width),
					Convert.ToString(program.Server.Scalar("SELECT ImageAttributes FROM C_Image WHERE ImageGroupID = '" + group + "'")));
		}

		[Fact]
		public void SignatureTaskAsksForTheSignatorysNameAndSavesSignedByIt()
		{
			DriverWithJobSet(program, output);
			ImagesProfile();
			using (var driver = new FormDriver(20).Answer<Evvinia.CEApp.Forms.SignatureCaptureForm>(Sign)
				.Answer<Evvinia.CEApp.Forms.SignatureCapture.NameEntryForm>(f =>
				{
					FormDriver.Find<Evvinia.Controls.BarcodeEnabledMaskedTextBox>(f, "txtName").Text = "Bob Brown";
					Press(f, "Next");
				}))
			{
				bool done = RunTask("J1002", "T1002-3");
				output.WriteLine(string.Join(",", driver.Shown));
				Assert.True(done);
				Assert.Equal(0, driver.Unanswered);
			}
			Assert.Equal("TDONE", TaskStatus("T1002-3"));
			Assert.Contains("Signed by Bob Brown", (string)Evvinia.Synchronization.Client.SyncSchema.ExecuteScalar(
				"SELECT c.ResultSummary FROM U_TaskData u JOIN C_TaskData c ON c.ID = u.CurrentCapturedRecordID WHERE u.InternalTaskID = 'T1002-3'"));
		}

		[Fact]
		public void CollectionTaskCollectsTheItemsAsCollectedByDefault()
		{
			DriverWithJobSet(program, output);
			using (var driver = new FormDriver(20).Answer<ItemScanningForm>(f =>
			{
				Press(f, "Manual Entry");
				KeyItem(f, "PCL10021");
				Press(f, "Done");
			}))
			{
				bool done = RunTask("J1002", "T1002-2");
				output.WriteLine(string.Join(",", driver.Shown));
				Assert.True(done);
				Assert.Equal(0, driver.Unanswered);
			}
			const string statuses = "SELECT COUNT(*) FROM C_ItemData i JOIN C_ItemStatusQuantity s ON s.CapturedItemID = i.ID WHERE i.InternalItemID = 'I1002-1' AND s.ItemStatus = ";
			Assert.NotEqual(0L, Count(statuses + "'COLD'"));
			Assert.Equal(0L, Count(statuses + "'DLVD'"));
		}

		[Fact]
		public void PrintTaskLeftWithBackIsNotEnded()
		{
			DriverWithJobSet(program, output);
			using (var driver = new FormDriver(30).Answer<Evvinia.CEApp.Forms.GenericPrintForm>(f => PressWhenOffered(f, "Back")))
			{
				bool done = RunTask("J1001", "T1001-6");
				output.WriteLine(string.Join(",", driver.Shown));
				Assert.False(done);
				Assert.Equal(0, driver.Unanswered);
			}
			Assert.Equal(0L, Count("SELECT COUNT(*) FROM C_TaskData WHERE InternalTaskID = 'T1001-6' AND TaskActualEnd IS NOT NULL AND TaskStatus IS NULL"));
		}

		[Fact]
		public void QuestionnaireTaskSavesTheTappedAnswerAndTheTaskAsDone()
		{
			DriverWithJobSet(program, output);
			using (var driver = new FormDriver(20).Answer<Evvinia.CEApp.Forms.Questionnaire.QuestionnaireForm>(f =>
			{
				// "Where were the goods left?": the answer key 2, "With the customer"; then the comment, keyed and entered
				Tap(FormDriver.Find<Renvaren.Controls.AdvancedList.AdvancedList>(f, "keyEntryList"), 3);
				Then(() =>
				{
					var comment = FormDriver.Find<TextBox>(f, "textControl");
					comment.Text = "By the door";
					typeof(Control).GetMethod("OnKeyUp", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
						.Invoke(comment, new object[] { new KeyEventArgs(Keys.Enter) });
					Press(f, "Done");
				});
			}))
			{
				bool done = RunTask("J1001", "T1001-4");
				output.WriteLine(string.Join(",", driver.Shown));
				Assert.True(done);
				Assert.Equal(0, driver.Unanswered);
			}
			Assert.Equal("TDONE", TaskStatus("T1001-4"));
			string id = Convert.ToString(Evvinia.Synchronization.Client.SyncSchema.ExecuteScalar(
				"SELECT QuestionnaireID FROM C_TaskData WHERE InternalTaskID = 'T1001-4' AND QuestionnaireID IS NOT NULL"));
			Assert.NotEmpty(id);
			string answers = (string)Evvinia.Synchronization.Client.SyncSchema.ExecuteScalar("SELECT CapturedAnswers FROM C_Questionnaire WHERE ID = '" + id + "'");
			output.WriteLine(answers);
			Assert.Contains("customer", answers);
		}

		/// <summary>
		/// After Done's "Please answer all the questions", a tap on an answer button answers the question. The
		/// window system's messages as a driver gives them: Done tapped until refused, the release of key 1 that closed the
		/// message, the form activated again; the task is then left with Back.
		/// </summary>
		[Fact]
		public void QuestionnaireAnswerTappedAfterTheAnswerAllRefusalIsRecorded()
		{
			DriverWithJobSet(program, output);
			string answer = null;
			using (var driver = new FormDriver(20).Answer<Evvinia.CEApp.Forms.Questionnaire.QuestionnaireForm>(f =>
			{
				Control done = f.softKeyPanel.Controls[f.softKeyPanel.Controls.Count - 1];     // the right soft key, Done
				for (int i = 0; i < 3; i++)     // to the comment, to the end of the questions, then refused
				{
					Send(done, WM_LBUTTONDOWN, MK_LBUTTON, 0);
					Send(done, WM_LBUTTONUP, 0, 0);
				}
				Evvinia.NativeMethods.Input.SendKeyUp(Keys.D1);
				Send(f, WM_ACTIVATE, WA_ACTIVE, 0);
				Then(() =>
				{
					Tap(FormDriver.Find<Renvaren.Controls.AdvancedList.AdvancedList>(f, "keyEntryList"), 3);
					Then(() =>
					{
						answer = f.GetQuestionnaire()["left-where"].RecordedDisplay;
						Press(f, "Back");
					});
				});
			}).Answer<Evvinia.Controls.MessageBoxOverlay>(m => RunActivitiesTests.Button(m, 1)))
			{
				RunTask("J1001", "T1001-4");
				output.WriteLine(string.Join(",", driver.Shown));
				Assert.Equal(0, driver.Unanswered);
			}
			Assert.Equal("With the customer", answer);
		}

		[Fact]
		public void UnloadTaskWithNothingOnTheVehicleIsDone()
		{
			DriverWithJobSet(program, output);
			int rows = -1;
			using (var driver = new FormDriver(20).Answer<ItemScanningForm>(f =>
			{
				rows = FormDriver.Find<Renvaren.Controls.AdvancedList.AdvancedList>(f, "listItems").DataRows.Count;
				Press(f, "Done");
			}))
			{
				bool done = RunTask("J1003", "T1003-2");
				output.WriteLine(string.Join(",", driver.Shown));
				Assert.True(done);
				Assert.Equal(0, driver.Unanswered);
			}
			// The unload screen (its identifier type, ItemHandling, from the reference data) lists nothing: no vehicle is loaded
			Assert.Equal(0, rows);
			Assert.Equal("TDONE", TaskStatus("T1003-2"));
		}
	}
}
