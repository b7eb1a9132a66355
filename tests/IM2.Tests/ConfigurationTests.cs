/*
 * Checks that a BaseConfigurationData built with no arguments reports a base configuration, names
 * the EPOD entry point with an empty assembly name, and points both service URLs at the local
 * server.
 */
using Evvinia.CEApp;
using Xunit;

namespace IM2.Tests
{
	public class ConfigurationTests
	{
		[Fact]
		public void ShippedConfigurationNamesTheEpodEntryPointAndPointsTheServicesAtTheServer()
		{
			var config = new BaseConfigurationData();

			Assert.True(config.HasBaseConfiguration);
			Assert.Equal("Evvinia.EPOD.EntryPoint", config.ApplicationEntryPoint);
			Assert.Equal("", config.ApplicationAssembly);
			Assert.Equal("http://127.0.0.1:8091/IM2/Sync12100/Sync.svc", config.ActiveSettings.InternalSyncURL);
			Assert.Equal("http://127.0.0.1:8091/IM2/Data/Data.svc", config.ActiveSettings.ExternalDataURL);
		}
	}
}
