/*
 * One report raised by a plug-in: who sent it and what it says.
 */
using System;

namespace DraveTec.SystemHealthMonitor.Reports
{
	/// <summary>A report raised by a plug-in.</summary>
	[Serializable]
	public class Report
	{
		/// <summary>Constructor.</summary>
		/// <param name="strSource">Name of the object that sent the report.</param>
		/// <param name="strText">What the report says.</param>
		public Report(string strSource, string strText)
		{
			m_strSource = strSource;
			m_strText = strText;
		}

		/// <summary>Name of the object that sent the report.</summary>
		public string Source { get { return (m_strSource); } }

		/// <summary>What the report says.</summary>
		public string Text   { get { return (m_strText);   } }

		private string m_strSource;
		private string m_strText;
	}
}
