/*
 * The host: creates the configuration manager for the folder given on the command line, builds
 * the Health Monitor from it, configures it, and runs until Enter or end of input.
 */
using System;

using DraveTec.Configuration;
using DraveTec.Exceptions;
using DraveTec.Logging;

namespace DraveTec.SystemHealthMonitor
{
	/// <summary>Entry point of the health monitor.</summary>
	public static class Program
	{
		/// <summary>Runs the health monitor.</summary>
		/// <param name="args">The folder that holds <b>initdata.xml</b> and <b>configdata.xml</b>.</param>
		public static int Main(string[] args)
		{
			if (args.Length != 1)
			{
				Console.Error.WriteLine("usage: SystemHealthMonitor <folder with initdata.xml and configdata.xml>");
				return 2;
			}

			try
			{
				new HealthMonitor(new ConfigurationManager(args[0])).LoadConfig();
			}
			catch (DraveTecException e)
			{
				Logger.Log(e);
				return 1;
			}

			Console.ReadLine();
			return 0;
		}
	}
}
