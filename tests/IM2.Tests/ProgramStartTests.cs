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
			Assert.Equal("CS40A0000000001", Evvinia.CEApp.HHT.Hardware.Instance.Device.ESN);
			Assert.IsType<EpodMenuControllerProcess>(Program.MenuController);
			Assert.IsType<EpodMenuControllerProcess>(Program.StartupController);
		}

		[Fact]
		public void TheStartUpSynchronisationBringsTheReferenceDataFromTheServer()
		{
			Assert.True(program.WaitForStartupSync(TimeSpan.FromSeconds(90)), "start-up synchronisation not complete");
			Assert.Empty(program.ThreadExceptions);
		}
	}
}
