/*
 * Gives monitoring objects a shared base: they are created by reflection from assemblies listed in
 * an initialization document, they find their own configuration elements, and their properties can
 * be read or written by name. CreateInstances reads the `<tagBase>assembly` elements and loads
 * each assembly. It indexes the eligible types by attribute type and version, then builds one
 * object for each `<tagBase>instance` element. Each object copies its identity from its class
 * attribute, and that identity forms the Name and schema used to find its configuration node.
 * LoadConfig and SaveConfig find or rebuild that node and pass its contents to the subclass hooks.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Reflection;
using System.Xml;

using DraveTec.Exceptions;
using DraveTec.Logging;

namespace DraveTec.SystemHealthMonitor.Common
{
	/// <summary>Base for all <c>HealthMonitorObject</c> implementations.</summary>
	public abstract class HealthMonitorObject : MarshalByRefObject
	{
		/// <summary>Method to load an object's configuration.</summary>
		/// <param name="nodeParent"><b>XmlElement</b> containing the object's configuration.</param>
		/// <param name="oNSMgr"><b>XmlNamespaceManager</b> to aid <c>XmlNode.SelectSingleNode</c> calls.</param>
		protected abstract void OnLoadConfig(XmlElement nodeParent, XmlNamespaceManager oNSMgr);

		/// <summary>Method called to save an object's configuration.</summary>
		/// <param name="nodeParent"><b>XmlElement</b> containing the object's configuration.</param>
		/// <param name="oNSMgr"><b>XmlNamespaceManager</b> to aid <c>XmlNode.SelectSingleNode</c> calls.</param>
		protected abstract void OnSaveConfig(XmlElement nodeParent, XmlNamespaceManager oNSMgr);

		/// <summary>Constructor.</summary>
		/// <param name="strInstance">The instance name, which should be unique for each instance of a given type - <i>e.g.</i>, <b>TestPlugin01</b>.</param>
		/// <param name="oBaseType">The class viewed as a <b>System.Type</b> <i>e.g.</i>, <b>typeof(MyObject)</b>.</param>
		/// <param name="nodeInit">The <b>XmlElement</b> containing the class's initialization data.</param>
		protected HealthMonitorObject(string strInstance, Type oBaseType, XmlElement nodeInit)
		{
			// The instance name becomes part of Name and of every configuration XPath, so null and
			// empty names are rejected here.
			if (strInstance == null)
				throw new ArgumentNullException("strInstance");

			if (strInstance == String.Empty)
				throw new ArgumentException("String cannot have zero length.", "strInstance");

			if (oBaseType == null)
				throw new ArgumentNullException("oBaseType");

			if (nodeInit == null)
				throw new ArgumentNullException("nodeInit");

			m_strInstance = strInstance;

			// Finds the attribute class by naming convention: the base type's full name plus
			// "Attribute". For example, PluginDomain leads to PluginDomainAttribute. Type.GetType
			// with an unqualified name searches only the calling assembly and mscorlib.
			HealthMonitorObjectAttribute oAttribute = (HealthMonitorObjectAttribute)Attribute.GetCustomAttribute(this.GetType(), Type.GetType(oBaseType.FullName + "Attribute"));
			// These four values are fixed for the object's lifetime; the class exposes no setters
			// for them.
			m_strType = oAttribute.Type;
			m_strVersion = oAttribute.Version;
			m_strSchema = oAttribute.Schema;
			m_strDescription = oAttribute.Description;
		}

		/// <summary>Instance/type name.</summary>
		public string          Name                                   { get { return ((m_strInstance.Length == 0 ? m_strType : m_strType + '.' + m_strInstance)); } }

		/// <summary>Type version.</summary>
		public string          Version                                { get { return (m_strVersion);                                               } }

		/// <summary>Configuration schema.</summary>
		public string          Schema                                 { get { return (m_strSchema);                                                } }

		/// <summary>Description.</summary>
		public string          Description                            { get { return (m_strDescription);                                           } }

		/// <summary>Does the object support accessing the specified property?</summary>
		/// <param name="strName">The property name.</param>
		/// <param name="eType">The accessor type(s) to test for.</param>
		public bool SupportsProperty(string strName, AccessorType eType)
		{
			// This overload answers one yes/no question. The overload below returns the full set
			// of accessors.
			if (strName == null)
				throw new ArgumentNullException("strName");

			if (strName == string.Empty)
				throw new ArgumentException("String cannot have zero length.", "strName");

			bool bResult = false;
			// GetProperty(string) finds only public properties, so non-public ones count as
			// unsupported.
			PropertyInfo oInfo = this.GetType().GetProperty(strName);

			if (oInfo != null)
			{
				switch (eType)
				{
					case AccessorType.Set:
						bResult = oInfo.CanWrite;
						break;

					case AccessorType.Get:
						bResult = oInfo.CanRead;
						break;

					// Both is true only when the property can be read and written. A read-only
					// property gives false here, even though the Get case would give true.
					case AccessorType.Both:
						bResult = oInfo.CanWrite && oInfo.CanRead;
						break;
				}
			}

			return bResult;
		}

		/// <summary>What accessors  does the object support for the specified property?</summary>
		/// <param name="strName">The property name.</param>
		public AccessorType SupportsProperty(string strName)
		{
			if (strName == null)
				throw new ArgumentNullException("strName");

			if (strName == string.Empty)
				throw new ArgumentException("String cannot have zero length.", "strName");

			// A new AccessorType is None (0). A property that does not exist therefore returns
			// None rather than throwing.
			AccessorType eResult = new AccessorType();
			PropertyInfo oInfo = this.GetType().GetProperty(strName);

			if (oInfo != null)
			{
				// Flags are OR-ed together. A read/write property yields Get | Set, which equals
				// Both (3).
				if (oInfo.CanWrite)
					eResult |= AccessorType.Set;

				if (oInfo.CanRead)
					eResult |= AccessorType.Get;
			}

			return eResult;
		}

		/// <summary>Set a property's value.</summary>
		/// <param name="strName">The property name.</param>
		/// <param name="oValue">The new value for the property.</param>
		public void SetProperty(string strName, object oValue)
		{
			if (strName == null)
				throw new ArgumentNullException("strName");

			if (strName == string.Empty)
				throw new ArgumentException("String cannot have zero length.", "strName");

			PropertyInfo oInfo = this.GetType().GetProperty(strName);
			
			// An unknown property name is ignored silently. A known one is set by reflection, and
			// any conversion or setter exception reaches the caller.
			if (oInfo != null)
				oInfo.SetValue(this, oValue, null);
		}

		/// <summary>Retrieve a property's value.</summary>
		/// <param name="strName">The property name.</param>
		public object GetProperty(string strName)
		{
			if (strName == null)
				throw new ArgumentNullException("strName");

			if (strName == string.Empty)
				throw new ArgumentException("String cannot have zero length.", "strName");

			object oResult = null;
			PropertyInfo oInfo = this.GetType().GetProperty(strName);
			
			// Returns null when the property does not exist, so a null result can also mean a
			// property whose value is null.
			if (oInfo != null)
				oResult = oInfo.GetValue(this, null);

			return oResult;
		}

		/// <summary>Load an instance's configuration.</summary>
		/// <param name="nodeConfig"><b>XmlElement</b> containing the configuration for the entire system.</param>
		/// <param name="strTagBase">The tag name base for finding the object's configuration node.</param>
		protected void LoadConfig(XmlElement nodeConfig, string strTagBase)
		{
			if (nodeConfig == null)
				throw new ArgumentNullException("nodeConfig");

			if (strTagBase == null)
				throw new ArgumentNullException("strTagBase");

			if (strTagBase == string.Empty)
				throw new ArgumentException("String cannot have zero length.", "strTagBase");

			XmlDocument oDoc = nodeConfig.OwnerDocument;
			// The prefix is registered on a manager built from the owning document's name table,
			// so the "c_ns" prefix in the XPath resolves to the configuration namespace.
			XmlNamespaceManager oNSMgr = new XmlNamespaceManager(oDoc.NameTable);
			oNSMgr.AddNamespace(Constants.ConfigNamespacePrefix, Constants.ConfigNamespace);

			// Matches a direct child by both name and schema. For example, a domain named
			// PluginDomain.Main with schema 1.0 gives `c_ns:domain[@name='PluginDomain.Main' and
			// @schema='1.0']`.
			string strXPath = Constants.ConfigNamespacePrefix + ':' + strTagBase + "[@name='" + this.Name + "' and @schema='" + this.Schema + "']";
			XmlElement nodeT = (XmlElement)nodeConfig.SelectSingleNode(strXPath, oNSMgr);

			// A missing node is a critical error rather than a default configuration. Callers such
			// as PluginDomain.LoadConfig get this exception.
			if (nodeT == null)
			{
				DraveTecException e = new DraveTecException(MsgCode.InstanceNotConfigured, SeverityCode.Critical, "A '" + strTagBase + "' configuration node could not be found for the '" + this.Name + "' object.");
				e.Parameters.Add("Object Schema", this.Schema);
				throw e;
			}

			// Only the matched element is passed on, so the subclass's property lookups are
			// relative to its own node.
			OnLoadConfig(nodeT, oNSMgr);
		}

		/// <summary>Save an instance's configuration.</summary>
		/// <param name="nodeConfig"><b>XmlElement</b> containing the configuration for the entire system.</param>
		/// <param name="strTagBase">The tag name base for creating the object's configuration node.</param>
		protected void SaveConfig(XmlElement nodeConfig, string strTagBase)
		{
			if (nodeConfig == null)
				throw new ArgumentNullException("nodeConfig");

			if (strTagBase == null)
				throw new ArgumentNullException("strTagBase");

			if (strTagBase == string.Empty)
				throw new ArgumentException("String cannot have zero length.", "strTagBase");

			XmlDocument oDoc = nodeConfig.OwnerDocument;
			XmlNamespaceManager oNSMgr = new XmlNamespaceManager(oDoc.NameTable);
			oNSMgr.AddNamespace(Constants.ConfigNamespacePrefix, Constants.ConfigNamespace);

			// Uses the same XPath as LoadConfig, so a saved node is found again by a later load.
			string strXPath = Constants.ConfigNamespacePrefix + ':' + strTagBase + "[@name='" + this.Name + "' and @schema='" + this.Schema + "']";
			XmlElement nodeT = (XmlElement)nodeConfig.SelectSingleNode(strXPath, oNSMgr);

			// Replace any existing configuration node.
			if (nodeT != null)
				nodeConfig.RemoveChild(nodeT);

			// The element is created in the configuration namespace with no prefix, and the name
			// and schema attributes match the XPath used for lookup.
			nodeT = oDoc.CreateElement(strTagBase, Constants.ConfigNamespace);
			nodeT.SetAttribute("name", this.Name);
			nodeT.SetAttribute("schema", this.Schema);

			// The subclass fills the element before it is appended. The new node always goes last
			// among nodeConfig's children, so a rewritten node moves to the end.
			OnSaveConfig(nodeT, oNSMgr);
			nodeConfig.AppendChild(nodeT);
		}

		/// <summary>Create instances of a specific <c>HealthMonitorObject</c>-derived class.</summary>
		/// <param name="nodeInit"><b>XmlElement</b> containing the configuration for the entire system.</param>
		/// <param name="oBaseType">The type of <c>HealthMonitorObject</c>-derived class that should be created.</param>
		/// <param name="strTagBase">The tag name base for finding the object's initialization nodes.</param>
		protected static SortedList CreateInstances(XmlElement nodeInit, Type oBaseType, string strTagBase)
		{
			if (nodeInit == null)
				throw new ArgumentNullException("nodeInit");

			if (oBaseType == null)
				throw new ArgumentNullException("oBaseType");

			if (strTagBase == null)
				throw new ArgumentNullException("strTagBase");

			if (strTagBase == string.Empty)
				throw new ArgumentException("String cannot have zero length.", "strTagBase");

			// The result is keyed by each instance's Name and sorted by that key.
			SortedList listInstance = new SortedList();
			XmlNamespaceManager oNSMgr = new XmlNamespaceManager(nodeInit.OwnerDocument.NameTable);
			oNSMgr.AddNamespace(Constants.InitNamespacePrefix, Constants.InitNamespace);

			// Get the assemblies.
			string strXPath = Constants.InitNamespacePrefix + ':' + strTagBase + "assembly";
			// Finds direct children such as `i_ns:domainassembly` when strTagBase is "domain".
			XmlNodeList listAssemblies = nodeInit.SelectNodes(strXPath, oNSMgr);

			foreach (XmlElement nodeAssembly in listAssemblies)
			{
				// GetAttribute returns an empty string when the attribute is absent, which the
				// check below treats the same as an empty value.
				string strAssemblyPath = nodeAssembly.GetAttribute("path");

				// This outer try covers a whole assembly. A missing path, a failed load or a
				// failed type scan is logged, that assembly's instances are skipped, and the loop
				// moves on.
				try
				{
					if ((strAssemblyPath == null) || (strAssemblyPath == string.Empty))
					{
						DraveTecException eMissingAttribute = new DraveTecException(MsgCode.InitNodePathAttrMissing, SeverityCode.Critical, "The required 'path' attribute for a '" + strTagBase + "assembly' initialization node was not found or is empty.");
						throw eMissingAttribute;
					}

					// Get the types in the assembly.
					SortedList listTypes = GetTypes(strAssemblyPath, oBaseType);

					// Get the instances.
					strXPath = Constants.InitNamespacePrefix + ':' + strTagBase + "instance";
					// The instance elements are searched under their own assembly element only, so
					// each instance uses the types from that assembly.
					XmlNodeList listInstances = nodeAssembly.SelectNodes(strXPath, oNSMgr);

					// Create instances.
					foreach (XmlElement nodeInstance in listInstances)
					{
						// This inner try covers one instance. If one instance fails, its siblings
						// are still created.
						try
						{
							HealthMonitorObject oInstance = CreateInstance(nodeInstance, listTypes);
							// SortedList.Add throws on a duplicate key. A second instance with the
							// same Name is caught below, logged and left out.
							listInstance.Add(oInstance.Name, oInstance);

							LogItem i = new LogItem(MsgCode.ObjectInitialized, SeverityCode.Info, "Successfully initialized the '" + oInstance.Name + "' " + oBaseType.Name + " object.");
							Logger.Log(i);
						}
						catch (Exception e)
						{
							NameValueCollection oAdditionalInfo = new NameValueCollection();
							oAdditionalInfo.Add("Assembly Path",           strAssemblyPath);

							Logger.Log(MsgCode.ObjectInitFailed, SeverityCode.Error, "Could not initialize an instance of a " + oBaseType.Name + " object from the specified assembly.", e, oAdditionalInfo);
						}
					}
				}
				catch (Exception e)
				{
					NameValueCollection oAdditionalInfo = new NameValueCollection();
					oAdditionalInfo.Add("Assembly Path", strAssemblyPath);

					Logger.Log(MsgCode.ObjectInitFailed, SeverityCode.Error, "Could not create any " + oBaseType.Name + " objects from the specified assembly.", e, oAdditionalInfo);
				}
			}

			// Returns an empty list when there are no assembly elements or every creation failed;
			// this method does not throw for those cases.
			return listInstance;
		}

		/// <summary>Set <c>System.String</c> configuration value for an <c>HealthMonitorObject</c>-derived class &amp; save this value/name to an XML element.</summary>
		/// <param name="nodeParent"><b>XmlElement</b> in which the property's configuration element should be nested.</param>
		/// <param name="strName">The name.</param>
		/// <param name="strValue">The value.</param>
		/// <param name="strTagBase">The tag name base for creating the object's configuration nodes.</param>
		protected static void SetXmlProperty(XmlElement nodeParent, string strName, string strValue, string strTagBase)
		{
			if (nodeParent == null)
				throw new ArgumentNullException("nodeParent");

			if (strName == null)
				throw new ArgumentNullException("strName");

			if (strName == string.Empty)
				throw new ArgumentException("String cannot have zero length.", "strName");

			if (strTagBase == null)
				throw new ArgumentNullException("strTagBase");

			if (strTagBase == string.Empty)
				throw new ArgumentException("String cannot have zero length.", "strTagBase");

			// Writes an element such as `domainprop` in the configuration namespace, with the
			// property name as an attribute.
			XmlElement nodeProp = nodeParent.OwnerDocument.CreateElement(strTagBase + "prop", Constants.ConfigNamespace);
			nodeProp.SetAttribute("name", strName);
			// The value is stored as InnerText, escaped as plain text. GetXmlProperty reads
			// InnerText back, so values round-trip through the same representation.
			nodeProp.InnerText = strValue;
			// Each call appends a new element. Duplicates are avoided only because SaveConfig
			// starts from a newly created parent element.
			nodeParent.AppendChild(nodeProp);
		}

		/// <summary>Get an object &amp; property's configuration value from an XML element.</summary>
		/// <param name="nodeParent"><b>XmlElement</b> containing the property's configuration node.</param>
		/// <param name="oNSMgr"><b>XmlNamespaceManager</b> to aid <c>XmlNode.SelectSingleNode</c> calls.</param>
		/// <param name="strName">The name.</param>
		/// <param name="bThrowOnNull"><b>true</b> to throw an exception if the element was not found, <b>false</b> to return an empty string.</param>
		/// <param name="strTagBase">The tag name base for finding the object's configuration node.</param>
		protected static string GetXmlProperty(XmlElement nodeParent, XmlNamespaceManager oNSMgr, string strName, bool bThrowOnNull, string strTagBase)
		{
			if (nodeParent == null)
				throw new ArgumentNullException("nodeParent");

			if (oNSMgr == null)
				throw new ArgumentNullException("oNSMgr");

			if (strName == null)
				throw new ArgumentNullException("strName");

			if (strName == string.Empty)
				throw new ArgumentException("String cannot have zero length.", "strName");

			if (strTagBase == null)
				throw new ArgumentNullException("strTagBase");

			if (strTagBase == string.Empty)
				throw new ArgumentException("String cannot have zero length.", "strTagBase");

			// For example, the name "enabled" with tag base "domain" gives
			// `c_ns:domainprop[@name='enabled']`, matched among nodeParent's direct children.
			string strXPath = Constants.ConfigNamespacePrefix + ':' + strTagBase + "prop[@name='" + strName + "']";
			XmlElement nodeProp = (XmlElement)nodeParent.SelectSingleNode(strXPath, oNSMgr);

			string strResult = string.Empty;

			// A property element that exists but is empty also yields an empty string, just as a
			// missing element does when bThrowOnNull is false.
			if (nodeProp != null)
				strResult = nodeProp.InnerText;
			
			else if (bThrowOnNull)
			{
				DraveTecException e = new DraveTecException(MsgCode.InstanceNotConfigured, SeverityCode.Critical, "A required '" + strTagBase + "prop' element was not found.");
				e.Parameters.Add("Property Name", strName);
				throw e;
			}
				
			return strResult;
		}

		/// <summary>Build a list of <c>HealthMonitorObject</c>-derived classes that are contained in an assembly.</summary>
		/// <param name="strPath">The assembly's path: <i>e.g.</i>, <c>C:\DotNet\Assemblies\MyObject.dll</c>.</param>
		/// <param name="oType">The type of <c>HealthMonitorObject</c>-derived class that should be retrieved.</param>
		private static SortedList GetTypes(string strPath, Type oType)
		{
			// Assembly.LoadFrom loads the file at this path; load failures surface to
			// CreateInstances' per-assembly catch.
			Assembly oAssembly = Assembly.LoadFrom(strPath);
			return (GetTypes(oAssembly, oType));
		}

		/// <summary>Build a list of <c>HealthMonitorObject</c>-derived classes that are contained in an assembly.</summary>
		/// <param name="oAssembly">The assembly.</param>
		/// <param name="oType">The type of <c>HealthMonitorObject</c>-derived class that should be retrieved.</param>
		private static SortedList GetTypes(Assembly oAssembly, Type oType)
		{
			SortedList listTypes = new SortedList();

			// Assembly.GetTypes can throw if some types cannot be loaded. That aborts the whole
			// assembly in the caller.
			foreach (Type oT in oAssembly.GetTypes())
			{
				// Uses the same attribute naming convention as the constructor.
				HealthMonitorObjectAttribute oAttribute = (HealthMonitorObjectAttribute)Attribute.GetCustomAttribute(oT, Type.GetType(oType.FullName + "Attribute"));

				// A type needs both the matching attribute and a usable type relationship. The key
				// joins type and version; for example, PluginDomain with version 1.0 gives
				// "PluginDomain.1.0". Two types with the same key make Add throw, and that aborts
				// the assembly.
				if ((oAttribute != null) && oType.IsAssignableFrom(oT))
					listTypes.Add(oAttribute.Type + '.' + oAttribute.Version, oT);
			}

			return listTypes;
		}

		/// <summary>Create an instance of a <c>HealthMonitorObject</c>-derived class.</summary>
		/// <param name="nodeInstance"><b>XmlElement</b> containing the instance's configuration.</param>
		/// <param name="listTypes">List of valid instance <b>System.Type</b>s.</param>
		private static HealthMonitorObject CreateInstance(XmlElement nodeInstance, SortedList listTypes)
		{
			HealthMonitorObject oResult = null;
			string strInstanceName = nodeInstance.GetAttribute("name");
			string strTypeName     = nodeInstance.GetAttribute("type");
			string strTypeVersion  = nodeInstance.GetAttribute("version");
			// The key is built the same way as in GetTypes. An instance element without these
			// attributes produces a key that matches no type.
			Type oType = (Type)listTypes[strTypeName + '.' + strTypeVersion];

			if (oType == null)
			{
				DraveTecException eTypeNotFound = new DraveTecException(MsgCode.ObjectTypeNotFound, SeverityCode.Critical, "An object of type '" + strTypeName + '.' + strTypeVersion + "' could not be found.");
				eTypeNotFound.Parameters.Add("Instance Name", strInstanceName);
				throw eTypeNotFound;
			}

			try
			{
				// The class must have a constructor that takes (string, XmlElement). The instance
				// element itself is passed as nodeInit, so the new object can read nested
				// initialization data from it.
				oResult = (HealthMonitorObject)Activator.CreateInstance(oType, new object[] {strInstanceName, nodeInstance});
			}
			catch (Exception e)
			{
				// Any construction failure, such as a missing constructor or an exception from the
				// constructor, is wrapped with the type key and instance name.
				DraveTecException eObjectNotCreated = new DraveTecException(MsgCode.ObjectNotCreated, SeverityCode.Critical, "An object of type '" + strTypeName + '.' + strTypeVersion + "' could not be created.", e);
				eObjectNotCreated.Parameters.Add("Instance Name", strInstanceName);
				throw eObjectNotCreated;
			}

			return oResult;
		}

		/// <summary>Access type(s) for an object's property.</summary>
		[Flags]
		public enum AccessorType : byte
		{
			/// <summary>No accessors.</summary>
			None  = 0,
			/// <summary><c>Get</c> accessor.</summary>
			Get   = 1 << 0,
			/// <summary><c>Set</c> accessor.</summary>
			Set   = 1 << 1,
			/// <summary><c>Set</c> &amp; <c>Get</c> accessors.</summary>
			Both  = Get | Set
		}

		/// <summary>
		/// The four fields below are copied from the class attribute in the constructor and are not
		/// changed afterwards.
		/// </summary>
		private string m_strType;
		private string m_strVersion;
		private string m_strSchema;
		private string m_strDescription;
		/// <summary>
		/// Never empty after construction, so Name always takes the form type.instance.
		/// </summary>
		private string m_strInstance;
	}

	/// <summary>Type/use attribute for <c>HealthMonitorObject</c>-derived classes.</summary>
	public abstract class HealthMonitorObjectAttribute : Attribute
	{
		/// <summary>Constructor for <c>HealthMonitorObject</c>-derived classes.</summary>
		/// <param name="strType">Unique name for the class.</param>
		/// <param name="strVersion">Unique version for the class.  Should be in form <i>n</i><b>.</b><i>m</i> where <i>n</i>, <i>m</i> are integers.</param>
		/// <param name="strSchema">Unique schema for the class's configuration data.</param>
		public HealthMonitorObjectAttribute(string strType, string strVersion, string strSchema)
		{
			// Description is not a constructor argument. It stays null unless the attribute usage
			// sets the Description named property.
			m_strType    = strType;
			m_strVersion = strVersion;
			m_strSchema  = strSchema;
		}

		/// <summary>Class' unique type.</summary>
		public string Type         { get { return (m_strType);        } }

		/// <summary>Class' unique version.</summary>
		public string Version      { get { return (m_strVersion);     } }

		/// <summary>Class' unique schema.</summary>
		public string Schema       { get { return (m_strSchema);      } }

		/// <summary>Class' description.</summary>
		public string Description  { get { return (m_strDescription); } set { m_strDescription = value; } }

		private string m_strType;
		private string m_strVersion;
		private string m_strSchema;
		private string m_strDescription;
	}
}
