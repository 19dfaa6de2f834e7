/*
 * What a client of the health monitor sees: the loaded Plug-in Domains and Report Sinks, and the
 * step that configures them.
 */
using System.Collections;

namespace DraveTec.SystemHealthMonitor.Interfaces
{
	/// <summary>Interface of the centralized health monitoring facility.</summary>
	public interface IHealthMonitor
	{
		/// <summary>The Plug-in Domains, keyed by name.</summary>
		IDictionary Domains { get; }

		/// <summary>The Report Sinks, keyed by name.</summary>
		IDictionary ReportSinks { get; }

		/// <summary>Loads all of the configuration data for all of the objects.</summary>
		void LoadConfig();
	}
}
