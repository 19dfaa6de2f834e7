/*
 * Example Report Sink: writes each report as one line on the console.
 */
using System;
using System.Xml;

using DraveTec.SystemHealthMonitor.ReportSinks;
using DraveTec.SystemHealthMonitor.Reports;

namespace DraveTec.SystemHealthMonitor.Example
{
	/// <summary>Writes reports to the console.</summary>
	[ReportSink("ConsoleReportSink", "1.0", "1.0", Description = "Writes each report as a line on the console")]
	public class ConsoleReportSink : ReportSink
	{
		/// <summary>Constructor.</summary>
		/// <param name="strInstance">The instance name.</param>
		/// <param name="nodeInit">The <b>XmlElement</b> containing the class's initialization data.</param>
		public ConsoleReportSink(string strInstance, XmlElement nodeInit) : base(strInstance, nodeInit)
		{
		}

		/// <summary>Writes the report.</summary>
		public override void Report(Report oReport)
		{
			Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " REPORT " + oReport.Source + ": " + oReport.Text);
		}
	}
}
