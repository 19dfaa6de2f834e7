// The rules and error paths that the jobs rest on.
using System;
using System.Text.RegularExpressions;
using System.Xml;

using DraveTec.Exceptions;
using DraveTec.SystemHealthMonitor.Common;
using DraveTec.SystemHealthMonitor.PluginDomains;
using Xunit;

namespace DraveTec.SystemHealthMonitor.Tests
{
	/// <summary>
	/// On faulty input, the failure is logged, the failing entry is skipped, and the rest of the
	/// work goes on; only a missing initdata, domain or sink, or an unreadable configdata, is
	/// thrown.
	/// </summary>
	public class CreationTests
	{
		[Fact]
		public void FaultyEntriesAreLoggedAndSkippedWhileSiblingsAreCreated()
		{
			// Four plug-in entries: P, a second P with the same name, X of an unknown type, and V
			// of TestPlugin at version 9.9; only the first P is expected to be created.
			string strPlugins = Docs.Instance("plugin", "P", "TestPlugin") + Docs.Instance("plugin", "P", "TestPlugin") + Docs.Instance("plugin", "X", "Nope") + Docs.Instance("plugin", "V", "TestPlugin", "", "9.9");
			// The first domain assembly has an empty path, the plug-in assemblies also name
			// missing.dll, and a BadSink instance is listed ahead of TestSink.
			string strInit = Docs.Init(Docs.Assembly("domain", "", "") + Docs.Assembly("domain", Docs.Instance("domain", "Main", "PluginDomain", Docs.Assembly("plugin", strPlugins) + Docs.Assembly("plugin", "", "missing.dll")), typeof(PluginDomain).Assembly.Location)
				+ Docs.Assembly("reportsink", Docs.Instance("reportsink", "B", "BadSink") + Docs.Instance("reportsink", "S", "TestSink")));
			// Created is static, so it is cleared first; otherwise the exact key check at the end
			// could see instances from other tests.
			TestPlugin.Created.Clear();
			HealthMonitor oMonitor;

			using (Log oLog = new Log())
			{
				oMonitor = Docs.Monitor(strInit);
				Assert.Contains("<- The required 'path' attribute for a 'domainassembly' initialization node was not found or is empty.", oLog.Text);
				// Logger writes each inner exception as ' <- ' and its message, then its
				// parameters as ' [key=value]'. The type name joins type and version, so 'Nope' at
				// '1.0' gives 'Nope.1.0'.
				Assert.Contains("<- An object of type 'Nope.1.0' could not be found. [Instance Name=X]", oLog.Text);
				Assert.Contains("<- An object of type 'TestPlugin.9.9' could not be found. [Instance Name=V]", oLog.Text);
				// 'Exception has been thrown' is the start of the message reflection gives when a
				// constructor invoked through it throws.
				Assert.Contains("<- An object of type 'BadSink.1.0' could not be created. [Instance Name=B] <- Exception has been thrown", oLog.Text);
				// The three plug-in entries that fail each log this headline, while the success
				// line for 'TestPlugin.P' appears just once.
				Assert.Equal(3, Regex.Matches(oLog.Text, "Could not initialize an instance of a Plugin object").Count);
				Assert.Contains("Could not create any Plugin objects from the specified assembly. [Assembly Path=missing.dll]", oLog.Text);
				Assert.Single(Regex.Matches(oLog.Text, "Successfully initialized the 'TestPlugin.P'"));
			}

			// Despite every fault above, the domain and TestSink.S exist and P is the only plug-in
			// created.
			Assert.NotNull(Docs.Domain(oMonitor));
			Assert.Equal("TestSink.S", Assert.Single(oMonitor.ReportSinks.Keys));
			Assert.Equal(new object[] { "TestPlugin.P" }, new System.Collections.ArrayList(TestPlugin.Created.Keys).ToArray());
		}

		[Fact]
		public void MissingInitdataDomainOrSinkIsFatal()
		{
			string strSinks = Docs.Assembly("reportsink", Docs.Instance("reportsink", "S", "TestSink"));

			// The three inputs cover the cases in the test name in order: no initdata, no domain
			// and no sink; each must throw HMA010 while the monitor is built.
			foreach (string strInit in new[] { null, Docs.Init(strSinks), Docs.Init(Docs.Instance("plugin", "P", "TestPlugin"), "") })
				Assert.Equal(MsgCode.HMA010, Assert.Throws<DraveTecException>(() => Docs.Monitor(strInit)).Code);
		}
	}

	public class ConfigurationTests
	{
		[Fact]
		public void MissingDomainNodeIsLoggedAndSinksAreStillConfigured()
		{
			HealthMonitor oMonitor = Docs.Monitor(Docs.Standard, Docs.Config(Docs.Node("reportsink", "TestSink.S", null)));

			using (Log oLog = new Log())
			{
				oMonitor.LoadConfig();
				// The domain's failure is logged as HMA016 rather than thrown, and configuration
				// still goes on to the sinks, which log HMA015.
				Assert.Contains("HMA016: Could not configure the 'PluginDomain.Main' Plug-in Domain.", oLog.Text);
				Assert.Contains("HMA015: Successfully configured the 'TestSink.S' Report Sink.", oLog.Text);
			}
		}

		[Fact]
		public void PluginWithoutNodeOrEnabledEndsDisabledWhileOthersAreConfigured()
		{
			string strInit = Docs.Init(Docs.Instance("plugin", "P", "TestPlugin") + Docs.Instance("plugin", "Q", "TestPlugin") + Docs.Instance("plugin", "R", "TestPlugin"), Docs.Instance("reportsink", "S", "TestSink"));
			HealthMonitor oMonitor = Docs.Monitor(strInit, Docs.Config(Docs.Node("domain", "PluginDomain.Main") + Docs.Node("plugin", "TestPlugin.P") + Docs.Node("plugin", "TestPlugin.R", null)));
			TestPlugin oQ = (TestPlugin)TestPlugin.Created["TestPlugin.Q"];
			// Q has no config node; enabling it by hand first lets the test see LoadConfig turn it
			// off.
			oQ.Enabled = true;

			using (Log oLog = new Log())
			{
				oMonitor.LoadConfig();
				// Plugin.LoadConfig clears m_bEnabled directly, bypassing the setter so
				// OnEnabledChanged does not run, then rethrows so the domain can log the failure
				// and go on to the next plug-in.
				Assert.Contains("Could not configure the 'TestPlugin.Q' Plug-in.  It has been disabled.", oLog.Text);
				Assert.Contains("<- A required 'pluginprop' element was not found. [Property Name=enabled]", oLog.Text);
				// Configdata has no node for TestSink.S, so its configuration fails and is logged,
				// yet P and the domain still end enabled.
				Assert.Contains("HMA016: Could not configure the 'TestSink.S' Report Sink.", oLog.Text);
			}

			Assert.False(oQ.Enabled);
			Assert.True(((TestPlugin)TestPlugin.Created["TestPlugin.P"]).Enabled);
			Assert.True(Docs.Domain(oMonitor).Enabled);
		}

		[Fact]
		public void UnreadableConfigdataIsHMA014()
		{
			// Initdata is valid, so building succeeds; configdata is parsed only by LoadConfig,
			// which throws HMA014 for text that is not XML. Program.Main logs such an exception
			// and returns 1.
			HealthMonitor oMonitor = Docs.Monitor(Docs.Standard, "not xml");

			Assert.Equal(MsgCode.HMA014, Assert.Throws<DraveTecException>(() => oMonitor.LoadConfig()).Code);
		}
	}

	public class RoutingTests
	{
		[Fact]
		public void DisabledPluginDropsItsReports()
		{
			HealthMonitor oMonitor = Docs.Monitor(Docs.Standard, Docs.Config(Docs.Node("domain", "PluginDomain.Main") + Docs.Node("plugin", "TestPlugin.P", "False") + Docs.Node("reportsink", "TestSink.S", null)));
			oMonitor.LoadConfig();
			TestPlugin oPlugin = (TestPlugin)TestPlugin.Created["TestPlugin.P"];

			// DispatchReport drops this report because Enabled is false; Next returns the first
			// report that arrived, so getting "passed" shows "dropped" never reached the sink.
			oPlugin.Raise("dropped");
			oPlugin.Enabled = true;
			oPlugin.Raise("passed");

			Assert.Equal("passed", ((TestSink)oMonitor.ReportSinks["TestSink.S"]).Next().Text);
		}

		[Fact]
		public void DisabledDomainDropsReports()
		{
			HealthMonitor oMonitor = Docs.Monitor(Docs.Standard, Docs.Config(Docs.Node("domain", "PluginDomain.Main", "False") + Docs.Node("plugin", "TestPlugin.P") + Docs.Node("reportsink", "TestSink.S", null)));
			oMonitor.LoadConfig();

			((TestPlugin)TestPlugin.Created["TestPlugin.P"]).Raise("dropped");

			// The plug-in is enabled but its domain is not, so the sink is expected to receive
			// nothing.
			Assert.Null(((TestSink)oMonitor.ReportSinks["TestSink.S"]).Next(500));
		}

		[Fact]
		public void ThrowingSinkIsLoggedAndLaterSinksStillGetTheReport()
		{
			HealthMonitor oMonitor = Docs.Monitor(Docs.Init(Docs.Instance("plugin", "P", "TestPlugin"), Docs.Instance("reportsink", "A", "FailingSink") + Docs.Instance("reportsink", "S", "TestSink")),
				Docs.Config(Docs.Node("domain", "PluginDomain.Main") + Docs.Node("plugin", "TestPlugin.P") + Docs.Node("reportsink", "FailingSink.A", null) + Docs.Node("reportsink", "TestSink.S", null)));
			// CreateInstances returns a SortedList, in which 'FailingSink.A' sorts ahead of
			// 'TestSink.S'.
			oMonitor.LoadConfig();

			using (Log oLog = new Log())
			{
				((TestPlugin)TestPlugin.Created["TestPlugin.P"]).Raise("disk full");

				Assert.Equal("disk full", ((TestSink)oMonitor.ReportSinks["TestSink.S"]).Next().Text);
				// The sink's exception is logged as HMA059 with its message after ' <- ', and the
				// later sink still receives the report.
				Assert.Contains("HMA059: The Health Monitor encountered an error while dispatching a report to the 'FailingSink.A' Report Sink. <- sink down", oLog.Text);
			}
		}

		[Fact]
		public void ThrowingOnEnabledChangedLeavesEnabledFalse()
		{
			string strInit = Docs.Init(Docs.Assembly("domain", Docs.Instance("domain", "F", "FailingDomain", Docs.Assembly("plugin", Docs.Instance("plugin", "P", "TestPlugin")))) + Docs.Assembly("reportsink", Docs.Instance("reportsink", "S", "TestSink")));
			HealthMonitor oMonitor = Docs.Monitor(strInit, Docs.Config(Docs.Node("domain", "FailingDomain.F") + Docs.Node("reportsink", "TestSink.S", null)));
			TestPlugin oPlugin = (TestPlugin)TestPlugin.Created["TestPlugin.P"];
			// From here on, a change to P's Enabled flag makes OnEnabledChanged throw.
			oPlugin.FailOnEnabledChanged = true;

			using (Log oLog = new Log())
			{
				oMonitor.LoadConfig();
				// FailingDomain's own failure, 'refused', is logged as HMA016 and the domain ends
				// disabled.
				Assert.Contains("HMA016: Could not configure the 'FailingDomain.F' Plug-in Domain. <- refused", oLog.Text);
			}

			Assert.False(((PluginDomain)oMonitor.Domains["FailingDomain.F"]).Enabled);
			// The setter stores true, OnEnabledChanged throws, and the catch forces the flag back
			// to false and rethrows, so the caller sees the exception and the plug-in stays
			// disabled.
			Assert.Throws<InvalidOperationException>(() => oPlugin.Enabled = true);
			Assert.False(oPlugin.Enabled);
		}
	}

	public class SavingTests
	{
		[Fact]
		public void SaveConfigReplacesTheNodesItFinds()
		{
			HealthMonitor oMonitor = Docs.Monitor(Docs.Standard);
			XmlElement nodeConfig = Docs.Xml(Docs.Config(Docs.Node("domain", "PluginDomain.Main", "False") + Docs.Node("plugin", "TestPlugin.P", "False")));
			Docs.Domain(oMonitor).Enabled = true;

			// SaveConfig writes into the nodes it finds instead of adding new ones: the element
			// keeps two children, with the domain now saved as "True" and the never-configured
			// plug-in as its default "False".
			Docs.Domain(oMonitor).SaveConfig(nodeConfig, true);

			Assert.Equal(2, nodeConfig.ChildNodes.Count);
			Assert.Equal("True", nodeConfig["domain", Constants.ConfigNamespace].InnerText);
			Assert.Equal("False", nodeConfig["plugin", Constants.ConfigNamespace].InnerText);
		}
	}

	public class PropertyTests
	{
		[Fact]
		public void ReadOnlyWriteOnlyAndUnknownProperties()
		{
			HealthMonitor oMonitor = Docs.Monitor(Docs.Standard);
			PluginDomain oDomain = Docs.Domain(oMonitor);
			TestPlugin oPlugin = (TestPlugin)TestPlugin.Created["TestPlugin.P"];

			Assert.Equal(HealthMonitorObject.AccessorType.Get, oDomain.SupportsProperty("Name"));
			Assert.False(oDomain.SupportsProperty("Name", HealthMonitorObject.AccessorType.Both));
			// Name has only a getter, so setting it throws ArgumentException.
			Assert.Throws<ArgumentException>(() => oDomain.SetProperty("Name", "x"));

			Assert.Equal(HealthMonitorObject.AccessorType.Set, oPlugin.SupportsProperty("Note"));
			Assert.False(oPlugin.SupportsProperty("Note", HealthMonitorObject.AccessorType.Get));
			// Note has only a setter, so reading it throws ArgumentException.
			Assert.Throws<ArgumentException>(() => oPlugin.GetProperty("Note"));

			// An unknown name reports AccessorType.None; GetProperty returns null and SetProperty
			// is expected not to throw.
			Assert.Equal(HealthMonitorObject.AccessorType.None, oDomain.SupportsProperty("Nope"));
			Assert.False(oDomain.SupportsProperty("Nope", HealthMonitorObject.AccessorType.Get));
			Assert.Null(oDomain.GetProperty("Nope"));
			oDomain.SetProperty("Nope", 1);
		}
	}
}
