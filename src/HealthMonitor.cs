/*
 * Builds the monitor from configuration and routes every new report to every outlet. The
 * constructor runs LoadInit, which reads the "initdata" document, creates the Plug-in Domains and
 * then the Report Sinks, and subscribes HandleNewReportEvent to each domain's NewReport event.
 * Each report a domain raises then passes through HandleNewReportEvent into DispatchReport, which
 * hands it to every sink. LoadConfig is a separate, later step that passes the "configdata"
 * document to every domain and sink. Both sorted lists are built once during construction and are
 * shared by all of these methods.
 */
using System;
using System.Xml;
using System.Collections;

using DraveTec.Configuration;
using DraveTec.Exceptions;
using DraveTec.Logging;

using DraveTec.SystemHealthMonitor.Interfaces;
using DraveTec.SystemHealthMonitor.Reports;
using DraveTec.SystemHealthMonitor.ReportSinks;
using DraveTec.SystemHealthMonitor.PluginDomains;


namespace DraveTec.SystemHealthMonitor
{
	/// <summary>
	/// A centralized health monitoring facility for the platform.
	/// </summary>
	public class HealthMonitor : MarshalByRefObject, IHealthMonitor
	{	
		/// <summary>
		/// A key-sorted hashtable of all of the Plug-in Domains in the platform.
		/// </summary>
		private SortedList m_listDomains;
		/// <summary>
		/// A key-sorted hashtable of all of the Report Sinks in the platform.
		/// </summary>
		private SortedList m_listSinks;

		/// <summary>
		/// Reference to a configuration manager for this application.
		/// </summary>
		private ConfigurationManager m_oSettings;

		/// <summary>
		/// Creates a new Health Monitor.
		/// </summary>
		/// <param name="oSettings">Configuration manager for this application.</param>
		/// <exception cref="ArgumentNullException">If <il>oSettings</il> is a null 
		/// reference.</exception>
		/// <exception cref="DraveTecException">If this method fails.</exception>
		public HealthMonitor(ConfigurationManager oSettings)
		{
			if (oSettings == null)
				throw new ArgumentNullException("oSettings");

			m_oSettings = oSettings;

			// A DraveTecException from LoadInit is rethrown unchanged so that its own message is
			// kept. Any other exception is wrapped as a critical HMA010 failure, so callers see
			// only ArgumentNullException or DraveTecException.
			try
			{
				LoadInit();
			}
			catch(DraveTecException)
			{
				throw;
			}
			catch(Exception e)
			{
				throw new DraveTecException(MsgCode.HMA010, 
					SeverityCode.CRIT, 
					"The health monitor failed to initialize.", e);
			}
		}

		/// <summary>
		/// The list of Plug-in Domains that in the application.
		/// </summary>
		public IDictionary Domains
		{
			get
			{
				// The property returns the field itself rather than a copy, so a caller that
				// changes the dictionary also changes what LoadConfig and DispatchReport iterate.
				return m_listDomains;
			}
		}

		/// <summary>
		/// The list of Report Sinks in the application.
		/// </summary>
		public IDictionary ReportSinks
		{
			get
			{
				return m_listSinks;
			}
		}

		/// <summary>
		/// Loads all of the configuration data for all of the objects.
		/// </summary>
		public void LoadConfig()
		{
			Logger.Log(new LogItem(MsgCode.HMA013, SeverityCode.INFO, 
				"The HealthMonitor has started configuring its objects."));

			XmlElement nodeConfig = null;

			try
			{
				// If GetConfig fails or returns something that is not an XmlDocument, the error
				// surfaces here as a critical HMA014 exception, before any domain or sink is
				// configured.
				nodeConfig = ((XmlDocument)m_oSettings.GetConfig("configdata")).DocumentElement;
			}
			catch(Exception e)
			{
				throw new DraveTecException(MsgCode.HMA014, SeverityCode.CRIT,
					"Could not load configuration data from data source.",  e);
			}

			// Each domain is configured inside its own try block, so a failure is logged as an
			// error and the loop continues. Domains are always configured before sinks, and each
			// list is walked in sorted key order.
			foreach(DictionaryEntry de in m_listDomains)
			{
				try
				{
					((PluginDomain)de.Value).LoadConfig(nodeConfig, true);
					Logger.Log(new LogItem(MsgCode.HMA015, 
						SeverityCode.INFO,
						"Successfully configured the '" + de.Key.ToString() + 
						"' Plug-in Domain."));
				}
				catch(Exception e)
				{
					Logger.Log(MsgCode.HMA016, SeverityCode.ERROR, 
						"Could not configure the '" + de.Key.ToString() + 
						"' Plug-in Domain.", e);
				}
			}

			// Sinks receive the same configuration element as the domains and get the same
			// log-and-continue handling.
			foreach(DictionaryEntry de in m_listSinks)
			{
				try
				{
					((ReportSink)de.Value).LoadConfig(nodeConfig);
					Logger.Log(new LogItem(MsgCode.HMA015, 
						SeverityCode.INFO, 
						"Successfully configured the '" + de.Key.ToString() + 
						"' Report Sink."));
				}
				catch(Exception e)
				{
					Logger.Log(MsgCode.HMA016, SeverityCode.ERROR, 
						"Could not configure the '" + de.Key.ToString() + 
						"' Report Sink.", e);
				}
			}
		}

		/// <summary>
		/// Indicates that this instance will live forever (infinite lease).
		/// </summary>
		/// <returns><i>null</i>.</returns>
		public override object InitializeLifetimeService()
		{
			// A null lease means .NET Remoting never disconnects this object when a lease expires,
			// so the object lives as long as its hosting process.
			return null;
		}

		/// <summary>
		/// Dispatches a report to each of the Report Sinks that are loaded in this object.
		/// </summary>
		/// <param name="oReport">Reference to an Report to dispatch to the Report Sinks.
		/// </param>
		/// <exception cref="ArgumentNullException">If <i>oReport</i> is a null reference.
		/// </exception>
		protected void DispatchReport(Report oReport)
		{
			if (oReport == null)
				throw new ArgumentNullException("oReport");

			// Sinks receive the report one after another on the calling thread, in key order. A
			// sink that throws is logged as critical, and the remaining sinks still get the
			// report.
			foreach(DictionaryEntry de in m_listSinks)
			{

				try
				{
					((ReportSink)de.Value).Report(oReport);
				}
				catch(Exception e)
				{
					Logger.Log(MsgCode.HMA059, SeverityCode.CRIT, 
						"The Health Monitor encountered an error while dispatching a "
						+ "report to the '"
						+ ((ReportSink)de.Value).Name + "' Report Sink.", e);
				}
			}
		}


		/// <summary>
		/// Perform startup initialization operations.
		/// </summary>
		/// <exception cref="DraveTecException">If this method fails.</exception>
		private void LoadInit()
		{
			Logger.Log(new LogItem(MsgCode.HMA008, SeverityCode.INFO, 
				"The HealthMonitor has started initializing its objects."));

			XmlElement nodeInit = null;

			try
			{
				// Unlike LoadConfig, a missing or unreadable "initdata" document is fatal, because
				// the constructor cannot build a monitor without it.
				nodeInit = ((XmlDocument)m_oSettings.GetConfig("initdata")).DocumentElement;
			}
			catch(Exception e)
			{
				throw new DraveTecException(MsgCode.HMA010, SeverityCode.CRIT,
					"Could not load initialization data from data source.",  e);
			}

			try
			{
				// Domains are loaded before sinks. Any failure in either step, including an empty
				// list, is wrapped again as HMA010 with the original exception attached.
				LoadPluginDomains(nodeInit);
				LoadReportSinks(nodeInit);
			}
			catch(Exception e)
			{
				throw new DraveTecException(MsgCode.HMA010, SeverityCode.CRIT,
					"Could not initialize the health monitor with the data loaded from "
					+ "the data source.",  e);
			}
		}

		/// <summary>
		/// Loads the initialization data for each of the Plug-in Domains and
		/// initializes each of them.
		/// </summary>
		/// <param name="nodeInit">The XML node containing the initialization
		/// data for all of the Plug-in Domains.</param>
		/// <exception cref="ArgumentNullException">If <i>nodeInit</i> is a null reference.
		/// </exception>
		/// <exception cref="DraveTecException">If no Plug-in Domains were loaded.
		/// </exception>
		private void LoadPluginDomains(XmlElement nodeInit)
		{
			if (nodeInit == null)
				throw new ArgumentNullException("nodeInit");

			// Load all Plug-in Domains
			m_listDomains = DraveTec.SystemHealthMonitor.PluginDomains.PluginDomain.CreateInstances(nodeInit);

			// Having no domains is fatal, because no reports could ever be produced. The check
			// runs before any event is hooked.
			if (m_listDomains.Count == 0)
			{
				DraveTecException e = new DraveTecException(
					MsgCode.HMA010, 
					SeverityCode.CRIT,
					"The health monitor did not load any Plug-in Domains.");
				throw e;
			}

			// Walk the Plug-in Domains hashtable and hook all the NewReportEvents.
			foreach(DictionaryEntry de in m_listDomains)
			{
				((PluginDomain)de.Value).NewReport += 
					new NewReportEventHandler(HandleNewReportEvent);
			}
		}

		/// <summary>
		/// Loads the initialization data for each of the Report Sinks and
		/// initializes each of them.
		/// </summary>
		/// <param name="nodeInit">The XML node containing the initialization
		/// data for all of the Report Sinks.</param>
		/// <exception cref="ArgumentNullException">If <i>nodeInit</i> is a null reference.
		/// </exception>
		/// <exception cref="DraveTecException">If no Report Sinks were loaded.
		/// </exception>
		private void LoadReportSinks(XmlElement nodeInit)
		{
			if (nodeInit == null)
				throw new ArgumentNullException("nodeInit");

			// Load all Report Sinks
			m_listSinks = ReportSink.CreateInstances(nodeInit);

			// Having no sinks is equally fatal, because reports would have nowhere to go.
			if (m_listSinks.Count == 0)
			{
				DraveTecException e = new DraveTecException(
					MsgCode.HMA010, 
					SeverityCode.CRIT, 
					"The health monitor did not load any Report Sinks.");
				throw e;
			}
		}

		/// <summary>
		/// Handler for <i>NewReport</i> events fired from Plug-in Domains.
		/// </summary>
		/// <param name="oSource">Reference to the <i>the PluginDomain object</i> that fired the
		/// event.</param>
		/// <param name="oArgs">References to the arguments contained in the <i>NewReport</i>
		/// event.</param>
		/// <exception cref="ArgumentNullException">If <i>oSource</i> 
		/// or <i>oArgs</i> is a null reference.</exception>
		private void HandleNewReportEvent(object oSource, NewReportEventArgs oArgs)
		{
			// Nothing in this handler catches these exceptions, so a null argument propagates back
			// into the domain that raised the event.
			if (oSource == null)
				throw new ArgumentNullException("oSource");
			if (oArgs == null)
				throw new ArgumentNullException("oArgs");

			// Dispatch runs synchronously inside the event call, so the raising domain waits until
			// every sink has handled the report.
			DispatchReport(oArgs.Report);
		}
	}
}
