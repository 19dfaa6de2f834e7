/*
 * Base for plug-ins: each checks something and raises NewReport with what it found. A Plug-in
 * Domain creates its plug-ins from its own instance element and listens to their reports. A
 * derived plug-in calls DispatchReport, which raises NewReport only while Enabled is true.
 * LoadConfig and SaveConfig handle the plug-in's `enabled` setting; a plug-in whose configuration
 * fails ends disabled.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Xml;

using DraveTec.SystemHealthMonitor.Common;
using DraveTec.SystemHealthMonitor.Reports;

namespace DraveTec.SystemHealthMonitor.Plugins
{
	/// <summary>Specialization of <c>HealthMonitorObject</c> that defines the interface for a plug-in.  (<b>Note</b>:  Custom <b>Plug-Ins</b> should use this class as a base - <i>i.e.</i>, <c>using DraveTec.SystemHealthMonitor.Plugins;</c>)</summary>
	public abstract class Plugin : HealthMonitorObject
	{
		/// <summary>Event that is fired when a new report is available.</summary>
		public event NewReportEventHandler NewReport;

		/// <summary>Is the plug-in enabled?</summary>
		public bool Enabled
		{
			[MethodImpl(MethodImplOptions.Synchronized)] get { return (m_bEnabled);      }
			[MethodImpl(MethodImplOptions.Synchronized)] set 
			{
				// OnEnabledChanged runs only on a real change.
				if (m_bEnabled != value)
				{
					m_bEnabled = value;

					try
					{
						OnEnabledChanged();
					}
					catch (Exception)
					{
						// On a failed change the flag is forced to false, and the exception is
						// rethrown to the setter's caller.
						m_bEnabled = false;
						throw;
					}
				}
			}
		}
		private bool m_bEnabled = false;

		/// <summary>Load configuration.</summary>
		/// <param name="nodeConfig"><b>XmlElement</b> containing the configuration for the entire system.</param>
		public void LoadConfig(XmlElement nodeConfig)
		{
			try
			{
				LoadConfig(nodeConfig, c_strTagBase);
			}
			catch (Exception)
			{
				// A plug-in that cannot be configured is disabled, as its domain logs.
				m_bEnabled = false;
				throw;
			}
		}

		/// <summary>Save configuration.</summary>
		/// <param name="nodeConfig"><b>XmlElement</b> containing the configuration for the entire system.</param>
		public void SaveConfig(XmlElement nodeConfig)
		{
			SaveConfig(nodeConfig, c_strTagBase);
		}

		/// <summary>Create a list of all instances from the specified initialization element.</summary>
		/// <param name="nodeInit"><b>XmlElement</b> containing the initialization for the plug-ins' domain.</param>
		public static SortedList CreateInstances(XmlElement nodeInit)
		{
			// With tag base "plugin", plug-ins come from `pluginassembly` and `plugininstance`
			// initialization elements.
			return HealthMonitorObject.CreateInstances(nodeInit, typeof(Plugin), c_strTagBase);
		}

		/// <summary>Constructor.</summary>
		/// <param name="strInstance">The instance name, which should be unique for each instance of a given type - <i>e.g.</i>, <b>TestPlugin01</b>.</param>
		/// <param name="nodeInit">The <b>XmlElement</b> containing the class's initialization data.</param>
		protected Plugin(string strInstance, XmlElement nodeInit) : base(strInstance, typeof(Plugin), nodeInit)
		{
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
			// The enabled property is required.
			Enabled = Convert.ToBoolean(GetXmlProperty(nodeParent, oNSMgr, "enabled", true));
		}

		/// <summary>Method called to save an object's configuration.</summary>
		/// <param name="nodeParent"><b>XmlElement</b> containing the configuration for the object.</param>
		/// <param name="oNSMgr"><b>XmlNamespaceManager</b> to aid <c>XmlNode.SelectSingleNode</c> calls.</param>
		protected override void OnSaveConfig(XmlElement nodeParent, XmlNamespaceManager oNSMgr)
		{
			SetXmlProperty(nodeParent, "enabled", this.Enabled.ToString());
		}

		/// <summary>Set <c>System.String</c> configuration value derived class &amp; save this value/name to an XML element.</summary>
		/// <param name="nodeParent"><b>XmlElement</b> in which the property's configuration element should be nested.</param>
		/// <param name="strName">The name.</param>
		/// <param name="strValue">The value.</param>
		protected static void SetXmlProperty(XmlElement nodeParent, string strName, string strValue)
		{
			// Fixes the tag base as "plugin", so properties are written as `pluginprop` elements.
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

		/// <summary>Dispatch a new report to the <c>NewReport</c> listeners.</summary>
		/// <param name="oReport">The new report that is now available.</param>
		protected void DispatchReport(Report oReport)
		{
			// Reports raised while the plug-in is disabled are dropped.
			NewReportEventHandler oHandler = NewReport;

			if (Enabled && (oHandler != null))
				oHandler(this, new NewReportEventArgs(oReport));
		}

		/// <summary>
		/// Prefix for the plug-in's XML tags: `plugin`, `pluginprop`, `pluginassembly` and
		/// `plugininstance`.
		/// </summary>
		private const string c_strTagBase = "plugin";
	}

	/// <summary>Attribute class for <c>Plugin</c>-derived classes.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class PluginAttribute : HealthMonitorObjectAttribute
	{
		/// <summary>Constructor for <c>Plugin</c>-derived classes.</summary>
		/// <param name="strType">Unique name for the class.</param>
		/// <param name="strVersion">Unique version for the class.  Should be in form <i>n</i><b>.</b><i>m</i> where <i>n</i>, <i>m</i> are integers.</param>
		/// <param name="strSchema">Unique schema for the class's configuration data.</param>
		public PluginAttribute(string strType, string strVersion, string strSchema) : base(strType, strVersion, strSchema)
		{
		}
	}
}
