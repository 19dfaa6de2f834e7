// One short test for each job of the monitor.
using DraveTec.SystemHealthMonitor.PluginDomains;
using DraveTec.SystemHealthMonitor.ReportSinks;
using Xunit;

namespace DraveTec.SystemHealthMonitor.Tests
{
	public class JobTests
	{
		[Fact]
		public void StartCreatesDomainsPluginsAndSinks()
		{
			HealthMonitor oMonitor = Docs.Monitor(Docs.Standard);

			Assert.IsType<PluginDomain>(Assert.Single(oMonitor.Domains.Values));
			Assert.NotNull(Docs.Domain(oMonitor));
			Assert.IsType<TestSink>(oMonitor.ReportSinks["TestSink.S"]);
			Assert.Single(oMonitor.ReportSinks);
			Assert.True(TestPlugin.Created.ContainsKey("TestPlugin.P"));
		}
	}
}
