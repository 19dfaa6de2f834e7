/*
 * Base for Report Sinks: the outlets that the Health Monitor hands every report to. Sinks are
 * created from the `reportsinkassembly` and `reportsinkinstance` initialization elements, and each
 * reads its own `reportsink` configuration node.
 */
using System;
using System.Collections;
using System.Xml;

using DraveTec.SystemHealthMonitor.Common;
using DraveTec.SystemHealthMonitor.Reports;

namespace DraveTec.SystemHealthMonitor.ReportSinks
{
	/// <summary>Specialization of <c>HealthMonitorObject</c> that defines the interface for a report sink.  (<b>Note</b>:  Custom <b>Report Sinks</b> should use this class as a base - <i>i.e.</i>, <c>using DraveTec.SystemHealthMonitor.ReportSinks;</c>)</summary>
	public abstract class ReportSink : HealthMonitorObject
	{
		/// <summary>Load configuration.</summary>
		/// <param name="nodeConfig"><b>XmlElement</b> containing the configuration for the entire system.</param>
		public void LoadConfig(XmlElement nodeConfig)
		{
			LoadConfig(nodeConfig, c_strTagBase);
		}

		/// <summary>Create a list of all instances from the specified initialization element.</summary>
		/// <param name="nodeInit"><b>XmlElement</b> containing the initialization for the entire system.</param>
		public static SortedList CreateInstances(XmlElement nodeInit)
		{
			return HealthMonitorObject.CreateInstances(nodeInit, typeof(ReportSink), c_strTagBase);
		}

		/// <summary>Constructor.</summary>
		/// <param name="strInstance">The instance name, which should be unique for each instance of a given type - <i>e.g.</i>, <b>Console01</b>.</param>
		/// <param name="nodeInit">The <b>XmlElement</b> containing the class's initialization data.</param>
		protected ReportSink(string strInstance, XmlElement nodeInit) : base(strInstance, typeof(ReportSink), nodeInit)
		{
		}

		/// <summary>Handle one report.</summary>
		/// <param name="oReport">The report to handle.</param>
		public abstract void Report(Report oReport);

		/// <summary>Method to load an object's configuration.</summary>
		/// <param name="nodeParent"><b>XmlElement</b> containing the property's configuration element.</param>
		/// <param name="oNSMgr"><b>XmlNamespaceManager</b> to aid <c>XmlNode.SelectSingleNode</c> calls.</param>
		protected override void OnLoadConfig(XmlElement nodeParent, XmlNamespaceManager oNSMgr)
		{
		}

		/// <summary>Method called to save an object's configuration.</summary>
		/// <param name="nodeParent"><b>XmlElement</b> containing the configuration for the object.</param>
		/// <param name="oNSMgr"><b>XmlNamespaceManager</b> to aid <c>XmlNode.SelectSingleNode</c> calls.</param>
		protected override void OnSaveConfig(XmlElement nodeParent, XmlNamespaceManager oNSMgr)
		{
		}

		/// <summary>
		/// Prefix for the sink's XML tags: `reportsink`, `reportsinkassembly` and
		/// `reportsinkinstance`.
		/// </summary>
		private const string c_strTagBase = "reportsink";
	}

	/// <summary>Attribute class for <c>ReportSink</c>-derived classes.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class ReportSinkAttribute : HealthMonitorObjectAttribute
	{
		/// <summary>Constructor for <c>ReportSink</c>-derived classes.</summary>
		/// <param name="strType">Unique name for the class.</param>
		/// <param name="strVersion">Unique version for the class.  Should be in form <i>n</i><b>.</b><i>m</i> where <i>n</i>, <i>m</i> are integers.</param>
		/// <param name="strSchema">Unique schema for the class's configuration data.</param>
		public ReportSinkAttribute(string strType, string strVersion, string strSchema) : base(strType, strVersion, strSchema)
		{
		}
	}
}
