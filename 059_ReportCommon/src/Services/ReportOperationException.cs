/*
 * Exception for a failed report operation that carries the affected report's name alongside the
 * message and an optional inner exception.
 */
using System;

namespace Report.Common.Services
{
	public class ReportOperationException : Exception
	{
		public ReportOperationException(string reportName, string message) : this(reportName, message, null)
		{
		}

		public ReportOperationException(string reportName, string message, Exception innerException) : base(message, innerException)
		{
			ReportName = reportName;
		}

		public string ReportName { get; }
	}
}
