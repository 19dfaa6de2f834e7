/*
 * Stand-in for the maker's platform library (DraveTec.Logging): each entry is written as one line
 * on the console - severity, code, text, then the exception's message and parameters if any.
 */
using System;
using System.Collections.Specialized;
using System.Text;

using DraveTec.Exceptions;

namespace DraveTec.Logging
{
	/// <summary>One log entry.</summary>
	public class LogItem
	{
		public LogItem(MsgCode eCode, SeverityCode eSeverity, string strText)
		{
			Code = eCode;
			Severity = eSeverity;
			Text = strText;
		}

		public MsgCode Code;
		public SeverityCode Severity;
		public string Text;
	}

	/// <summary>Writes log entries to the console.</summary>
	public static class Logger
	{
		public static void Log(LogItem oItem)
		{
			Log(oItem.Code, oItem.Severity, oItem.Text, null, null);
		}

		public static void Log(MsgCode eCode, SeverityCode eSeverity, string strText, Exception e)
		{
			Log(eCode, eSeverity, strText, e, null);
		}

		public static void Log(DraveTecException e)
		{
			Log(e.Code, e.Severity, e.Message, e.InnerException, e.Parameters);
		}

		public static void Log(MsgCode eCode, SeverityCode eSeverity, string strText, Exception e, NameValueCollection listInfo)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(eSeverity).Append(' ').Append(eCode).Append(": ").Append(strText);
			Append(sb, listInfo);

			// Walk the chain of causes, each with its own parameters.
			for (; e != null; e = e.InnerException)
			{
				sb.Append(" <- ").Append(e.Message);
				if (e is DraveTecException)
					Append(sb, ((DraveTecException)e).Parameters);
			}

			lock (typeof(Logger))
				Console.WriteLine(sb.ToString());
		}

		private static void Append(StringBuilder sb, NameValueCollection listInfo)
		{
			if (listInfo != null)
				foreach (string strKey in listInfo.AllKeys)
					sb.Append(" [").Append(strKey).Append('=').Append(listInfo[strKey]).Append(']');
		}
	}
}
