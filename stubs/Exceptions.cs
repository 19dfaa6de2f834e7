/*
 * Stand-in for the maker's platform library (DraveTec.Exceptions): only the codes, severities and
 * exception members that the health monitor uses.
 */
using System;
using System.Collections.Specialized;

namespace DraveTec.Exceptions
{
	/// <summary>Message codes used by the health monitor.</summary>
	public enum MsgCode
	{
		HMA008, HMA010, HMA013, HMA014, HMA015, HMA016, HMA059,
		InitNodePathAttrMissing, InstanceNotConfigured,
		ObjectConfigFailed, ObjectConfigured, ObjectInitFailed, ObjectInitialized, ObjectNotCreated,
		ObjectReportDispatchFailed, ObjectThreadStart, ObjectThreadStop, ObjectTypeNotFound
	}

	/// <summary>Severity of a message; the upper-case names are the same values.</summary>
	public enum SeverityCode
	{
		Info, Error, Critical,
		INFO = Info, ERROR = Error, CRIT = Critical
	}

	/// <summary>Exception carrying a message code, a severity and named parameters.</summary>
	public class DraveTecException : Exception
	{
		public DraveTecException(MsgCode eCode, SeverityCode eSeverity, string strMessage) : this(eCode, eSeverity, strMessage, null)
		{
		}

		public DraveTecException(MsgCode eCode, SeverityCode eSeverity, string strMessage, Exception eInner) : base(strMessage, eInner)
		{
			m_eCode = eCode;
			m_eSeverity = eSeverity;
		}

		public MsgCode Code { get { return m_eCode; } }

		public SeverityCode Severity { get { return m_eSeverity; } }

		public NameValueCollection Parameters { get { return m_listParameters; } }

		private MsgCode m_eCode;
		private SeverityCode m_eSeverity;
		private NameValueCollection m_listParameters = new NameValueCollection();
	}
}
