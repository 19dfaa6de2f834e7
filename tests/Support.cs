// Test plug-ins, sinks and document builders shared by the tests.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.IO;
using System.Xml;

using DraveTec.Configuration;
using DraveTec.SystemHealthMonitor.Common;
using DraveTec.SystemHealthMonitor.PluginDomains;
using DraveTec.SystemHealthMonitor.Plugins;
using DraveTec.SystemHealthMonitor.Reports;
using DraveTec.SystemHealthMonitor.ReportSinks;
using Xunit;

// The tests capture the console, which is shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DraveTec.SystemHealthMonitor.Tests
{
	/// <summary>
	/// Each constructed instance stores itself in Created under its Name, so a later instance with
	/// the same Name replaces the earlier entry.
	/// </summary>
	[Plugin("TestPlugin", "1.0", "1.0")]
	public class TestPlugin : Plugin
	{
		// The plug-ins live inside their domain; tests find them here by Name.
		public static readonly Hashtable Created = Hashtable.Synchronized(new Hashtable());
		/// <summary>
		/// When set to true, OnEnabledChanged throws, so a test can see how a refused enable or
		/// disable change is handled.
		/// </summary>
		public bool FailOnEnabledChanged;

		public TestPlugin(string strInstance, XmlElement nodeInit) : base(strInstance, nodeInit) { Created[Name] = this; }

		/// <summary>
		/// Accepts any assigned value and keeps nothing.
		/// </summary>
		public string Note { set { } }
		public string Label = string.Empty;

		/// <summary>
		/// Builds a Report with this plug-in's Name as its first argument and passes it to the base
		/// DispatchReport.
		/// </summary>
		public void Raise(string strText) { DispatchReport(new Report(Name, strText)); }

		protected override void OnLoadConfig(XmlElement nodeParent, XmlNamespaceManager oNSMgr)
		{
			// The base settings load first, then Label is read from the "label" property.
			base.OnLoadConfig(nodeParent, oNSMgr);
			Label = GetXmlProperty(nodeParent, oNSMgr, "label", false);
		}

		protected override void OnSaveConfig(XmlElement nodeParent, XmlNamespaceManager oNSMgr)
		{
			base.OnSaveConfig(nodeParent, oNSMgr);
			// Writes Label under the same "label" name that OnLoadConfig reads, so the value
			// survives a save and a reload.
			SetXmlProperty(nodeParent, "label", Label);
		}

		protected override void OnEnabledChanged()
		{
			if (FailOnEnabledChanged)
				throw new InvalidOperationException("refused");
		}
	}

	/// <summary>
	/// A domain whose OnEnabledChanged throws on every call.
	/// </summary>
	[PluginDomain("FailingDomain", "1.0", "1.0")]
	public class FailingDomain : PluginDomain
	{
		public FailingDomain(string strInstance, XmlElement nodeInit) : base(strInstance, nodeInit) { }

		protected override void OnEnabledChanged() { throw new InvalidOperationException("refused"); }
	}

	[ReportSink("TestSink", "1.0", "1.0")]
	public class TestSink : ReportSink
	{
		/// <summary>
		/// A thread-safe queue, so Report can add while a test is blocked in Next.
		/// </summary>
		private readonly BlockingCollection<Report> m_listReports = new BlockingCollection<Report>();

		public TestSink(string strInstance, XmlElement nodeInit) : base(strInstance, nodeInit) { }

		public override void Report(Report oReport) { m_listReports.Add(oReport); }

		// Waits for the next report; null when none comes within the timeout.
		public Report Next(int nMilliseconds = 5000)
		{
			Report oReport;
			// TryTake removes reports in the order they were added and returns false once
			// nMilliseconds pass with nothing queued.
			return m_listReports.TryTake(out oReport, nMilliseconds) ? oReport : null;
		}
	}

	[ReportSink("FailingSink", "1.0", "1.0")]
	public class FailingSink : ReportSink
	{
		public FailingSink(string strInstance, XmlElement nodeInit) : base(strInstance, nodeInit) { }

		/// <summary>
		/// Every report throws.
		/// </summary>
		public override void Report(Report oReport) { throw new InvalidOperationException("sink down"); }
	}

	[ReportSink("BadSink", "1.0", "1.0")]
	public class BadSink : ReportSink
	{
		/// <summary>
		/// The constructor always throws, so an instance of this sink is never created.
		/// </summary>
		public BadSink(string strInstance, XmlElement nodeInit) : base(strInstance, nodeInit) { throw new InvalidOperationException("no"); }

		public override void Report(Report oReport) { }
	}

	// Builds initdata and configdata documents in a new folder.
	public static class Docs
	{
		/// <summary>
		/// The location of this test assembly, used by Assembly when no path is given. Static
		/// initializers run in textual order, so this is set before Standard uses it.
		/// </summary>
		public static readonly string Path = typeof(Docs).Assembly.Location;

		public static string Assembly(string strTag, string strInstances, string strPath = null)
		{
			return "<" + strTag + "assembly path='" + (strPath ?? Path) + "'>" + strInstances + "</" + strTag + "assembly>";
		}

		public static string Instance(string strTag, string strName, string strType, string strInner = "", string strVersion = "1.0")
		{
			// For example, Instance("plugin", "P", "TestPlugin") gives <plugininstance name='P'
			// type='TestPlugin' version='1.0'></plugininstance>.
			return "<" + strTag + "instance name='" + strName + "' type='" + strType + "' version='" + strVersion + "'>" + strInner + "</" + strTag + "instance>";
		}

		public static string Init(string strBody)
		{
			return "<initialization xmlns='" + Constants.InitNamespace + "'>" + strBody + "</initialization>";
		}

		// One default domain "Main" holding plug-ins, and the given sinks.
		public static string Init(string strPlugins, string strSinks)
		{
			// The domain assembly points at PluginDomain's own assembly and holds instance "Main"
			// of type PluginDomain. Inside it, a plug-in assembly from this test assembly holds
			// the plug-ins, and the sinks follow as a sibling reportsink assembly.
			return Init(Assembly("domain", Instance("domain", "Main", "PluginDomain", Assembly("plugin", strPlugins)), typeof(PluginDomain).Assembly.Location) + Assembly("reportsink", strSinks));
		}

		public static string Standard = Init(Instance("plugin", "P", "TestPlugin"), Instance("reportsink", "S", "TestSink"));

		public static string Config(string strBody)
		{
			return "<configuration xmlns='" + Constants.ConfigNamespace + "'>" + strBody + "</configuration>";
		}

		public static string Node(string strTag, string strName, string strEnabled = "True")
		{
			// A null strEnabled leaves out the enabled prop entirely. For example, Node("plugin",
			// "X") gives <plugin name='X' schema='1.0'><pluginprop
			// name='enabled'>True</pluginprop></plugin>.
			string strProp = strEnabled == null ? "" : "<" + strTag + "prop name='enabled'>" + strEnabled + "</" + strTag + "prop>";
			return "<" + strTag + " name='" + strName + "' schema='1.0'>" + strProp + "</" + strTag + ">";
		}

		/// <summary>
		/// The node names pair each type with the instance names in Standard, and the sink gets no
		/// enabled prop.
		/// </summary>
		public static string StandardConfig = Config(Node("domain", "PluginDomain.Main") + Node("plugin", "TestPlugin.P") + Node("reportsink", "TestSink.S", null));

		public static string Folder(string strInit, string strConfig = null)
		{
			// Each call makes a new, uniquely named directory with the prefix "shm", so tests
			// never share files.
			string strFolder = Directory.CreateTempSubdirectory("shm").FullName;
			// A null argument skips that file, so a test can start without initdata or configdata.
			if (strInit != null)
				File.WriteAllText(System.IO.Path.Combine(strFolder, "initdata.xml"), strInit);
			if (strConfig != null)
				File.WriteAllText(System.IO.Path.Combine(strFolder, "configdata.xml"), strConfig);
			return strFolder;
		}

		public static HealthMonitor Monitor(string strInit, string strConfig = null)
		{
			return new HealthMonitor(new ConfigurationManager(Folder(strInit, strConfig)));
		}

		/// <summary>
		/// The key matches the domain node name in StandardConfig, and the hard cast throws if that
		/// entry is some other type.
		/// </summary>
		public static PluginDomain Domain(HealthMonitor oMonitor) { return (PluginDomain)oMonitor.Domains["PluginDomain.Main"]; }

		public static XmlElement Xml(string strXml)
		{
			XmlDocument oDoc = new XmlDocument();
			oDoc.LoadXml(strXml);
			return oDoc.DocumentElement;
		}
	}

	// Captures what is logged to the console while it is open.
	public sealed class Log : IDisposable
	{
		/// <summary>
		/// Field initializers run before the constructor body, so this holds the writer in place
		/// before the redirect.
		/// </summary>
		private readonly TextWriter m_oOld = Console.Out;
		private readonly StringWriter m_oText = new StringWriter();

		/// <summary>
		/// Synchronized serialises writes from several threads into the one StringWriter.
		/// </summary>
		public Log() { Console.SetOut(TextWriter.Synchronized(m_oText)); }

		public string Text { get { return m_oText.ToString(); } }

		/// <summary>
		/// Restores the writer saved at construction, so nested Logs must be disposed innermost
		/// first.
		/// </summary>
		public void Dispose() { Console.SetOut(m_oOld); }
	}
}
