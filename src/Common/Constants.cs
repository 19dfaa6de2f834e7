namespace DraveTec.SystemHealthMonitor.Common
{
	/// <summary>Global constants for the system.</summary>
	public sealed class Constants
	{
		/// <summary>Namespace prefix for system initialization (<c>http://www.drararex.com/2004/systemhealthmonitor/initialization</c>).</summary>
		public const string InitNamespacePrefix = "i_ns";
		/// <summary>Namespace for system initialization.</summary>
		public const string InitNamespace = "http://www.drararex.com/2004/systemhealthmonitor/initialization";
		/// <summary>Namespace prefix for system configuration (<c>http://www.drararex.com/2004/systemhealthmonitor/configuration</c>).</summary>
		public const string ConfigNamespacePrefix = "c_ns";
		/// <summary>Namespace for system configuration.</summary>
		public const string ConfigNamespace = "http://www.drararex.com/2004/systemhealthmonitor/configuration";
	}
}
