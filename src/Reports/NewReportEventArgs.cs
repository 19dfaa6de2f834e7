/*
 * Carries a report through the NewReport events of plug-ins and Plug-in Domains.
 */
using System;

namespace DraveTec.SystemHealthMonitor.Reports
{
	/// <summary>Arguments of a <i>NewReport</i> event.</summary>
	public class NewReportEventArgs : EventArgs
	{
		/// <summary>Constructor.</summary>
		/// <param name="oReport">The new report.</param>
		public NewReportEventArgs(Report oReport)
		{
			m_oReport = oReport;
		}

		/// <summary>The new report.</summary>
		public Report Report { get { return (m_oReport); } }

		private Report m_oReport;
	}
}
