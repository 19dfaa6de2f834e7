/*
 * Stand-in for the maker's platform library (DraveTec.Configuration): each named document is read
 * from "<name>.xml" in the folder that the host gives.
 */
using System.IO;
using System.Xml;

namespace DraveTec.Configuration
{
	/// <summary>Gives the application's configuration documents by name.</summary>
	public class ConfigurationManager
	{
		public ConfigurationManager(string strFolder)
		{
			m_strFolder = strFolder;
		}

		/// <summary>Reads the named document.</summary>
		/// <param name="strName">The document name, e.g. <b>initdata</b>.</param>
		public XmlDocument GetConfig(string strName)
		{
			XmlDocument oDoc = new XmlDocument();
			oDoc.Load(Path.Combine(m_strFolder, strName + ".xml"));
			return oDoc;
		}

		private string m_strFolder;
	}
}
