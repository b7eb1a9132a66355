/*
 * Checks on the started program shared through the "Program" collection that start-up chose the
 * Intermec hardware, with its keyboard, battery, feedback and scanner in place, and the EPOD entry
 * point and menu controllers, and that the start-up synchronisation completes.
 */
using System;
using Evvinia.CEApp;
using Evvinia.EPOD.Processes;
using Xunit;

namespace IM2.Tests
{
	[Collection("Program")]
	public class ProgramStartTests
	{
		private readonly ProgramFixture program;

		public ProgramStartTests(ProgramFixture program)
		{
			this.program = program;
		}

		[Fact]
		public void TheStartOnTheShippedConfigurationReachesTheEpodMenuController()
		{
			Assert.Equal("Intermec", AppGlobals.Manufacturer);
			var device = Evvinia.CEApp.HHT.Hardware.Instance.Device;
			Assert.Equal("CS40A0000000001", device.ESN);
			Assert.NotNull(device.Keyboard);
			Assert.NotNull(device.Battery);
			Assert.NotNull(device.Feedback);
			Assert.NotNull(Evvinia.WindowsCE.ScanningCF2.Scanner.getScanner());
			Assert.IsType<Evvinia.EPOD.EntryPoint>(Program.AppEntryPoint);
			Assert.IsType<EpodMenuControllerProcess>(Program.MenuController);
			Assert.IsType<EpodMenuControllerProcess>(Program.StartupController);
		}

		[Fact]
		public void TheStartUpSynchronisationBringsTheReferenceDataFromTheServer()
		{
			Assert.True(program.WaitForStartupSync(TimeSpan.FromSeconds(90)), "start-up synchronisation not complete");
			// The start-up synchronisation must both finish within 90 seconds and leave the
			// fixture's ThreadExceptions empty, so a sync that completed but threw along the way
			// still fails.
			Assert.Empty(program.ThreadExceptions);
		}
	}
}
