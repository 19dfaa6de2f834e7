/*
 * Example plug-in: every `interval` seconds it checks whether the file or folder named by its
 * `path` property exists, and reports what it found.
 */
using System;
using System.IO;
using System.Threading;
using System.Xml;

using DraveTec.SystemHealthMonitor.Plugins;
using DraveTec.SystemHealthMonitor.Reports;

namespace DraveTec.SystemHealthMonitor.Example
{
	/// <summary>Reports whether a path exists.</summary>
	[Plugin("PathPlugin", "1.0", "1.0", Description = "Checks whether a file or folder exists")]
	public class PathPlugin : Plugin
	{
		/// <summary>Constructor.</summary>
		/// <param name="strInstance">The instance name.</param>
		/// <param name="nodeInit">The <b>XmlElement</b> containing the class's initialization data.</param>
		public PathPlugin(string strInstance, XmlElement nodeInit) : base(strInstance, nodeInit)
		{
			m_oTimer = new Timer(new TimerCallback(Check));
		}

		/// <summary>Reads <c>enabled</c>, <c>path</c> and <c>interval</c> (seconds), then starts checking.</summary>
		protected override void OnLoadConfig(XmlElement nodeParent, XmlNamespaceManager oNSMgr)
		{
			base.OnLoadConfig(nodeParent, oNSMgr);
			m_strPath = GetXmlProperty(nodeParent, oNSMgr, "path", true);
			m_nInterval = Convert.ToInt32(GetXmlProperty(nodeParent, oNSMgr, "interval", true));
			m_oTimer.Change(0, m_nInterval * 1000);
		}

		/// <summary>Writes <c>enabled</c>, <c>path</c> and <c>interval</c>.</summary>
		protected override void OnSaveConfig(XmlElement nodeParent, XmlNamespaceManager oNSMgr)
		{
			base.OnSaveConfig(nodeParent, oNSMgr);
			SetXmlProperty(nodeParent, "path", m_strPath);
			SetXmlProperty(nodeParent, "interval", m_nInterval.ToString());
		}

		private void Check(object oState)
		{
			string strFound = File.Exists(m_strPath) ? "is a file" : Directory.Exists(m_strPath) ? "is a folder" : "does not exist";
			DispatchReport(new Report(Name, "'" + m_strPath + "' " + strFound + "."));
		}

		private Timer  m_oTimer;
		private string m_strPath;
		private int    m_nInterval;
	}
}
