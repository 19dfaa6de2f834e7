namespace DraveTec.SystemHealthMonitor.Reports
{
	/// <summary>
	/// The signature of the event handler that handles <i>NewReport</i> events.
	/// </summary>
	public delegate void NewReportEventHandler(object oSource, NewReportEventArgs oArgs);
}
