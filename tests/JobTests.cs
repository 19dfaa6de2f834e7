// One short test for each job of the monitor.
using System.IO;
using System.Xml;

using DraveTec.Configuration;
using DraveTec.SystemHealthMonitor.Common;
using DraveTec.SystemHealthMonitor.Interfaces;
using DraveTec.SystemHealthMonitor.PluginDomains;
using DraveTec.SystemHealthMonitor.Reports;
using DraveTec.SystemHealthMonitor.Schema;
using Xunit;

namespace DraveTec.SystemHealthMonitor.Tests
{
	/// <summary>
	/// Each test builds a monitor from generated initdata and configdata and checks one job from
	/// end to end; TestPlugin.Created is static, keyed by the full instance name such as
	/// 'TestPlugin.P'.
	/// </summary>
	public class JobTests
	{
		[Fact]
		public void StartCreatesDomainsPluginsAndSinks()
		{
			// No LoadConfig call here, so this checks creation alone. Full names join type and
			// instance, so type 'TestSink' with instance 'S' gives the key 'TestSink.S'.
			HealthMonitor oMonitor = Docs.Monitor(Docs.Standard);

			Assert.IsType<PluginDomain>(Assert.Single(oMonitor.Domains.Values));
			Assert.NotNull(Docs.Domain(oMonitor));
			Assert.IsType<TestSink>(Assert.Single(oMonitor.ReportSinks.Values));
			Assert.Equal("TestSink.S", Assert.Single(oMonitor.ReportSinks.Keys));
			Assert.True(TestPlugin.Created.ContainsKey("TestPlugin.P"));
		}

		[Fact]
		public void LoadConfigEnablesDomainAndPlugin()
		{
			HealthMonitor oMonitor = Docs.Monitor(Docs.Standard, Docs.StandardConfig);

			// A plug-in's Enabled flag starts false, so seeing it true shows that LoadConfig read
			// the required `enabled` property.
			oMonitor.LoadConfig();

			Assert.True(Docs.Domain(oMonitor).Enabled);
			Assert.True(((TestPlugin)TestPlugin.Created["TestPlugin.P"]).Enabled);
		}

		[Fact]
		public void ReportReachesEverySink()
		{
			// Two sinks are configured so the loop below checks that one report is handed to each
			// of them, not only to the first.
			HealthMonitor oMonitor = Docs.Monitor(Docs.Init(Docs.Instance("plugin", "P", "TestPlugin"), Docs.Instance("reportsink", "A", "TestSink") + Docs.Instance("reportsink", "B", "TestSink")),
				Docs.Config(Docs.Node("domain", "PluginDomain.Main") + Docs.Node("plugin", "TestPlugin.P") + Docs.Node("reportsink", "TestSink.A", null) + Docs.Node("reportsink", "TestSink.B", null)));
			oMonitor.LoadConfig();

			((TestPlugin)TestPlugin.Created["TestPlugin.P"]).Raise("disk full");

			foreach (TestSink oSink in oMonitor.ReportSinks.Values)
			{
				Report oReport = oSink.Next();
				Assert.Equal("TestPlugin.P", oReport.Source);
				Assert.Equal("disk full", oReport.Text);
			}
		}

		[Fact]
		public void SavedConfigurationLoadsBackTheSameState()
		{
			HealthMonitor oMonitor = Docs.Monitor(Docs.Standard, Docs.StandardConfig);
			oMonitor.LoadConfig();
			XmlElement nodeConfig = Docs.Xml(Docs.Config(""));
			TestPlugin oPlugin = (TestPlugin)TestPlugin.Created["TestPlugin.P"];
			// The label holds '<', '>' and '&', so the round trip also checks that these
			// characters survive XML escaping.
			oPlugin.Label = "Disk <C:> & <D:>";

			Docs.Domain(oMonitor).SaveConfig(nodeConfig, true);
			// State is cleared after saving, so the asserts below pass only if LoadConfig restores
			// it from the saved element.
			Docs.Domain(oMonitor).Enabled = false;
			oPlugin.Enabled = false;
			oPlugin.Label = string.Empty;
			Docs.Domain(oMonitor).LoadConfig(nodeConfig, true);

			Assert.True(Docs.Domain(oMonitor).Enabled);
			Assert.True(oPlugin.Enabled);
			Assert.Equal("Disk <C:> & <D:>", oPlugin.Label);
		}

		[Fact]
		public void PropertiesAreReachedByName()
		{
			PluginDomain oDomain = Docs.Domain(Docs.Monitor(Docs.Standard));

			Assert.Equal(HealthMonitorObject.AccessorType.Both, oDomain.SupportsProperty("Enabled"));
			Assert.True(oDomain.SupportsProperty("Enabled", HealthMonitorObject.AccessorType.Set));
			oDomain.SetProperty("Enabled", true);
			// The value goes in and comes back out as a boxed bool, reached only by the property's
			// name.
			Assert.Equal(true, oDomain.GetProperty("Enabled"));
		}

		[Fact]
		public void MonitorIsInspectedThroughItsInterface()
		{
			IHealthMonitor oMonitor = Docs.Monitor(Docs.Standard, Docs.StandardConfig);
			oMonitor.LoadConfig();

			PluginDomain oDomain = (PluginDomain)oMonitor.Domains["PluginDomain.Main"];
			Assert.Equal(new[] { "PluginDomain.Main", "1.0", "1.0", "Default Plug-in Domain" }, new[] { oDomain.Name, oDomain.Version, oDomain.Schema, oDomain.Description });
			Assert.Equal("TestSink.S", ((TestSink)oMonitor.ReportSinks["TestSink.S"]).Name);
		}

		[Fact]
		public void TypedDataSetRowsAreReadAddedAndWrittenForLoadConfig()
		{
			string strInit = Docs.Init(Docs.Instance("plugin", "P", "TestPlugin") + Docs.Instance("plugin", "Q", "TestPlugin"), Docs.Instance("reportsink", "S", "TestSink"));
			string strFolder = Docs.Folder(strInit, Docs.StandardConfig);
			configuration oData = new configuration();
			// The typed `configuration` DataSet mirrors configdata's elements as the tables
			// domain, plugin and pluginprop.
			oData.ReadXml(Path.Combine(strFolder, "configdata.xml"));

			Assert.Equal(1, oData.domain.Count);
			Assert.Equal("PluginDomain.Main", oData.domain[0].name);
			Assert.Equal("enabled", Assert.Single(oData.plugin[0].GetpluginpropRows()).name);

			// Q has an initdata instance but no config node until this plugin row and its required
			// `enabled` row are written.
			oData.pluginprop.AddpluginpropRow("enabled", "True", oData.plugin.AddpluginRow("TestPlugin.Q", "1.0"));
			oData.WriteXml(Path.Combine(strFolder, "configdata.xml"));
			// A fresh monitor reads the rewritten file, so Q ending enabled shows the DataSet
			// output loads as configdata.
			new HealthMonitor(new ConfigurationManager(strFolder)).LoadConfig();

			Assert.True(((TestPlugin)TestPlugin.Created["TestPlugin.Q"]).Enabled);
		}
	}
}
