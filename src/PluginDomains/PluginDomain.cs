/*
 * Groups plug-ins under one named, configurable domain and passes their reports on to this
 * domain's NewReport listeners through a dedicated background thread. Construction starts the
 * thread, creates the plug-ins from the domain's own instance element, and subscribes to each
 * plug-in's reports. A report event queues the arguments and signals an auto-reset event. The
 * thread wakes, drains the queue, and raises NewReport only while Enabled is true. LoadConfig and
 * SaveConfig handle the domain's `enabled` setting and can also recurse into each plug-in's
 * configuration.
 */
using System;
using System.Collections;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Xml;

using DraveTec.Exceptions;
using DraveTec.Logging;
using DraveTec.SystemHealthMonitor.Common;
using DraveTec.SystemHealthMonitor.Plugins;
using DraveTec.SystemHealthMonitor.Reports;

namespace DraveTec.SystemHealthMonitor.PluginDomains
{
	/// <summary>Specialization of <c>HealthMonitorObject</c> that defines the interface for a plug-in domain.  (<b>Note</b>:  Custom <b>Plug-In Domains</b> should use this class as a base - <i>i.e.</i>, <c>using DraveTec.SystemHealthMonitor.PluginDomains;</c>)</summary>
	[PluginDomain("PluginDomain", "1.0", "1.0", Description = "Default Plug-in Domain")]
	public class PluginDomain : HealthMonitorObject
	{
		/// <summary>Event that is fired when a new report is available.</summary>
		public event NewReportEventHandler NewReport;

		/// <summary>Is the plug-in domain enabled?</summary>
		public bool Enabled
		{
			// Synchronized accessors lock on the instance, so the dispatch thread's reads and
			// configuration writes are serialized.
			[MethodImpl(MethodImplOptions.Synchronized)] get { return (m_bEnabled);      }
			[MethodImpl(MethodImplOptions.Synchronized)] set 
			{
				// OnEnabledChanged runs only on a real change, so setting the current value again
				// has no side effects.
				if (m_bEnabled != value)
				{
					m_bEnabled = value;

					try
					{
						OnEnabledChanged();
					}
					catch (Exception)
					{
						// On a failed change the flag is forced to false rather than restored, and
						// the exception is rethrown to the setter's caller.
						m_bEnabled = false;
						throw;
					}
				}
			}
		}
		private bool m_bEnabled = false;

		/// <summary>Load configuration &amp; optionally initialize/configure constituent plug-ins.</summary>
		/// <param name="nodeConfig"><b>XmlElement</b> containing the configuration for the entire system.</param>
		/// <param name="bRecursePlugins"><b>true</b> to recurse plug-ins, <b>false</b> to treat plug-in configuration separately.</param>
		public void LoadConfig(XmlElement nodeConfig, bool bRecursePlugins)
		{
			// The domain's own node must exist. If it is missing, the exception propagates and no
			// plug-in is configured.
			LoadConfig(nodeConfig, c_strTagBase);

			if (bRecursePlugins)
			{
				// Each plug-in is handled in its own try, so one failure does not stop the rest
				// from being configured.
				foreach (DictionaryEntry item in m_listPlugins)
				{
					try
					{
						((Plugin)item.Value).LoadConfig(nodeConfig);
						Logger.Log(new LogItem(MsgCode.ObjectConfigured, SeverityCode.Info, "Successfully configured the '" + item.Key.ToString() + "' Plug-in."));
					}
					catch (Exception e)
					{
						Logger.Log(MsgCode.ObjectConfigFailed, SeverityCode.Error, "Could not configure the '" + item.Key.ToString() + "' Plug-in.  It has been disabled.", e);
					}
				}
			}
		}

		/// <summary>Save configuration &amp; optionally save configuration for constituent plug-ins.</summary>
		/// <param name="nodeConfig"><b>XmlElement</b> containing the configuration for the entire system.</param>
		/// <param name="bRecursePlugins"><b>true</b> to recurse plug-ins, <b>false</b> to treat plug-in configuration separately.</param>
		public void SaveConfig(XmlElement nodeConfig, bool bRecursePlugins)
		{
			// Rewrites the domain's node first. Plug-in nodes are saved into the same nodeConfig
			// alongside it.
			SaveConfig(nodeConfig, c_strTagBase);

			if (bRecursePlugins)
			{
				foreach (DictionaryEntry item in m_listPlugins)
				{
					try
					{
						((Plugin)item.Value).SaveConfig(nodeConfig);
					}
					catch (Exception e)
					{
						Logger.Log(MsgCode.ObjectConfigFailed, SeverityCode.Error, "Could not save the '" + item.Key.ToString() + "' Plug-in's configuration.", e);
					}
				}
			}
		}

		/// <summary>Create a list of all instances from the specified initialization element.</summary>
		/// <param name="nodeInit"><b>XmlElement</b> containing the initialization for the entire system.</param>
		public static SortedList CreateInstances(XmlElement nodeInit)
		{
			// With tag base "domain", domains come from `domainassembly` and `domaininstance`
			// initialization elements.
			return HealthMonitorObject.CreateInstances(nodeInit, typeof(PluginDomain), c_strTagBase);
		}

		/// <summary>Constructor.</summary>
		/// <param name="strInstance">The instance name, which should be unique for each instance of a given type - <i>e.g.</i>, <b>TestPlugin01</b>.</param>
		/// <param name="nodeInit">The <b>XmlElement</b> containing the class's initialization data.</param>
		public PluginDomain(string strInstance, XmlElement nodeInit) : base(strInstance, typeof(PluginDomain), nodeInit)
		{
			// Create the dispatch thread & start it.
			m_threadMain = new Thread(new ThreadStart(Run));
			// As a background thread it does not keep the process alive. The base constructor has
			// already run, so Name is available for the thread name.
			m_threadMain.IsBackground = true;
			m_threadMain.Name = Name;
			// The thread starts before the plug-ins exist. It only waits on the event, and the
			// field initializers have already created that event and the queue.
			m_threadMain.Start();

			// The domain's own instance element is passed on, so the plug-in entries are read from
			// inside this domain's initialization element.
			m_listPlugins = Plugin.CreateInstances(nodeInit);

			// Listen to all the plug-ins' new report events.
			foreach (DictionaryEntry item in m_listPlugins)
				((Plugin)item.Value).NewReport += new NewReportEventHandler(HandleNewReportEvent);
		}

		/// <summary>Method called when <c>Enabled</c> changes to allow custom overrides in derived class.</summary>
		protected virtual void OnEnabledChanged()
		{
		}

		/// <summary>Method to load an object's configuration.</summary>
		/// <param name="nodeParent"><b>XmlElement</b> containing the property's configuration element.</param>
		/// <param name="oNSMgr"><b>XmlNamespaceManager</b> to aid <c>XmlNode.SelectSingleNode</c> calls.</param>
		protected override void OnLoadConfig(XmlElement nodeParent, XmlNamespaceManager oNSMgr)
		{
			// The enabled property is required. Convert.ToBoolean accepts "True" or "False" in any
			// letter case; other text throws. The assignment goes through the setter, so
			// OnEnabledChanged runs on a change.
			Enabled = Convert.ToBoolean(GetXmlProperty(nodeParent, oNSMgr, "enabled", true));
		}

		/// <summary>Method called to save an object's configuration.</summary>
		/// <param name="nodeParent"><b>XmlElement</b> containing the configuration for the object.</param>
		/// <param name="oNSMgr"><b>XmlNamespaceManager</b> to aid <c>XmlNode.SelectSingleNode</c> calls.</param>
		protected override void OnSaveConfig(XmlElement nodeParent, XmlNamespaceManager oNSMgr)
		{
			// Boolean.ToString writes "True" or "False", which OnLoadConfig reads back.
			SetXmlProperty(nodeParent, "enabled", this.Enabled.ToString());
		}

		/// <summary>Set <c>System.String</c> configuration value derived class &amp; save this value/name to an XML element.</summary>
		/// <param name="nodeParent"><b>XmlElement</b> in which the property's configuration element should be nested.</param>
		/// <param name="strName">The name.</param>
		/// <param name="strValue">The value.</param>
		protected static void SetXmlProperty(XmlElement nodeParent, string strName, string strValue)
		{
			// Fixes the tag base as "domain", so properties are written as `domainprop` elements.
			HealthMonitorObject.SetXmlProperty(nodeParent, strName, strValue, c_strTagBase);
		}

		/// <summary>Get an object &amp; property's configuration value from an XML element.</summary>
		/// <param name="nodeParent"><b>XmlElement</b> containing the property's configuration node.</param>
		/// <param name="oNSMgr"><b>XmlNamespaceManager</b> to aid <c>XmlNode.SelectSingleNode</c> calls.</param>
		/// <param name="strName">The name.</param>
		/// <param name="bThrowOnNull"><b>true</b> to throw an exception if the element was not found, <b>false</b> to return an empty string.</param>
		protected static string GetXmlProperty(XmlElement nodeParent, XmlNamespaceManager oNSMgr, string strName, bool bThrowOnNull)
		{
			return HealthMonitorObject.GetXmlProperty(nodeParent, oNSMgr, strName, bThrowOnNull, c_strTagBase);
		}

		/// <summary>Dispatch the report.</summary>
		/// <param name="oReport">The new report that is now available.</param>
		private void DispatchReport(Report oReport)
		{
			// Reports that arrive while the domain is disabled have already been dequeued and are
			// dropped.
			if (Enabled)
			{
				try
				{
					// Listeners run one after another on the dispatch thread. Any exception from a
					// listener is wrapped so that ServiceReportEvents can log it and continue. With no
					// listener the report has nowhere to go and is dropped.
					if (NewReport != null)
						NewReport(this, new NewReportEventArgs(oReport));
				}
				catch (Exception e)
				{
					throw new DraveTecException(MsgCode.ObjectReportDispatchFailed, SeverityCode.Critical, "The '" + this.Name + "' Plug-in Domain encountered an error while dispatching a report.", e);
				}
			}
		}

		/// <summary>Event handler for the plug-ins' <c>NewReport</c> events.</summary>
		/// <param name="oSource">The object (<c>HealthMonitorObject</c>) that raised the event.</param>
		/// <param name="oArgs">The arguments (<c>NewReportEventArgs</c>) for the event.</param>
		private void HandleNewReportEvent(object oSource, NewReportEventArgs oArgs)
		{
			// Runs on whichever thread raised the plug-in's event. It only queues and signals, so
			// the plug-in is not blocked by listeners.
			m_queueReportEvents.Enqueue(oArgs);
			// An AutoResetEvent merges several Set calls into one wake-up, which is why the
			// servicing loop drains the whole queue each time.
			m_eventReport.Set();
		}

		/// <summary>Service report events in the queue.</summary>
		private void ServiceReportEvents()
		{
			NewReportEventArgs oArgs = null;

			// Drains until the queue is empty; a null entry also ends the pass. Items queued after
			// the count check wait for the next signal.
			while ((m_queueReportEvents.Count > 0) && ((oArgs = (NewReportEventArgs)m_queueReportEvents.Dequeue()) != null))
			{
				try
				{
					this.DispatchReport(oArgs.Report);
				}
				catch (DraveTecException e)
				{
					// Only DraveTecException is caught per report. Any other exception ends this
					// pass and is logged by Run, and the remaining items wait for the next signal.
					Logger.Log(e);
				}
			}
		}

		/// <summary>Main thread.</summary>
		private void Run()
		{
			try
			{
				Logger.Log(new LogItem(MsgCode.ObjectThreadStart, SeverityCode.Info, "The thread for Plug-in Domain '" + this.Name + "' started."));

				// WaitOne with no timeout returns true when signaled, so the loop lasts for the
				// thread's lifetime.
				while (m_eventReport.WaitOne())
				{
					try
					{
						this.ServiceReportEvents();
					}
					catch (Exception e)
					{
						// Logging here keeps the thread alive after an unexpected failure while
						// servicing reports.
						Logger.Log(MsgCode.ObjectReportDispatchFailed, SeverityCode.Critical, "The '" + this.Name + "' Plug-in Domain encountered an error while dispatching a report.", e);
					}
				}
			}
			finally
			{
				// Logged whenever the loop exits, including when it exits through an exception.
				Logger.Log(new LogItem(MsgCode.ObjectThreadStop, SeverityCode.Info, "The thread for Plug-in Domain '" + this.Name + "' stopped."));
			}
		}

		/// <summary>
		/// Prefix for the domain's XML tags: `domain`, `domainprop`, `domainassembly` and
		/// `domaininstance`.
		/// </summary>
		private const string c_strTagBase = "domain";

		private Thread        m_threadMain;
		/// <summary>
		/// Plug-ins keyed by their Name. The field is protected so that derived domains can reach
		/// the plug-ins.
		/// </summary>
		protected SortedList  m_listPlugins;
		/// <summary>
		/// Starts unsignaled, so the thread sleeps until the first report arrives.
		/// </summary>
		private AutoResetEvent m_eventReport = new AutoResetEvent(false);

		/// <summary>
		/// A synchronized wrapper, because plug-in threads enqueue while the dispatch thread
		/// dequeues.
		/// </summary>
		private Queue         m_queueReportEvents = Queue.Synchronized(new Queue());
	}

	/// <summary>Attribute class for <c>PluginDomain</c>-derived classes.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class PluginDomainAttribute : HealthMonitorObjectAttribute
	{
		/// <summary>Constructor for <c>PluginDomain</c>-derived classes.</summary>
		/// <param name="strType">Unique name for the class.</param>
		/// <param name="strVersion">Unique version for the class.  Should be in form <i>n</i><b>.</b><i>m</i> where <i>n</i>, <i>m</i> are integers.</param>
		/// <param name="strSchema">Unique schema for the class's configuration data.</param>
		public PluginDomainAttribute(string strType, string strVersion, string strSchema) : base(strType, strVersion, strSchema)
		{
		}
	}
}
