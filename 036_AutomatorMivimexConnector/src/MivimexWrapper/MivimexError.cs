/*
 * Turns Mivimex wrapper return codes into exceptions. CheckMivimexWrapperReturn logs every code
 * and returns quietly for success and for an unknown patient. For any other code it throws a plain
 * Exception naming the function and the code. It logs through Connector's static Logger, so its
 * output follows that logging setup.
 */
using BitFactory.Logging;
using System;

namespace Automator.MivimexConnector.MivimexWrapper
{
	public static class MivimexError
	{
		/// <summary>
		/// Only SUCCESS and UNKNOWNPATIENT are tested below. Every other code appears only as a
		/// number in the exception message.
		/// </summary>
		public const int MIVIMEX_Result_SUCCESS = 0;
		public const int MIVIMEX_Result_UNCONFIGURED = 1;
		public const int MIVIMEX_Result_NODATA = 2;
		public const int MIVIMEX_Result_BADDATA = 3;
		public const int MIVIMEX_Result_UNKNOWNDATAVERSION = 4;
		public const int MIVIMEX_Result_UNKNOWNDATAENCODING = 5;
		public const int MIVIMEX_Result_NOGUID = 6;
		public const int MIVIMEX_Result_NOFIRSTNAME = 7;
		public const int MIVIMEX_Result_NOLASTNAME = 8;
		public const int MIVIMEX_Result_UNKNOWNPATIENT = 9;
		public const int MIVIMEX_Result_UNKNOWNFILTER = 10;
		public const int MIVIMEX_Result_UNKNOWNITEM = 11;
		public const int MIVIMEX_Result_WRITEERROR = 12;
		public const int MIVIMEX_Result_UNKNOWNOPERATION = 13;
		public const int MIVIMEX_Result_LIBRARYNOTLOADED = 14;
		public const int MIVIMEX_Result_NOCREATEWRAPPER = 15;
		public const int MIVIMEX_Result_CREATEWRAPPERFAIL = 16;
		public const int MIVIMEX_Result_BADWRAPPERLIBRARY = 17;
		public const int MIVIMEX_Result_BUFFERISTOOSHORT = 18;
		public const int MIVIMEX_Result_SOFTWARENOTFOUND = 19;
		public const int MIVIMEX_Result_SOFTWARENOTLAUNCHED = 20;
		public const int MIVIMEX_Result_NOTYETIMPLEMENTED = 21;
		public const int MIVIMEX_Result_RESPONSETIMEOUT = 22;
		public const int MIVIMEX_Result_UNKNOWNACQUISITION = 23;

		/// <summary>
		/// Example: code 9 is logged twice and the method returns, while code 12 throws
		/// "MivimexWrapper &lt;name&gt; returned 12".
		/// </summary>
		public static void CheckMivimexWrapperReturn(string functionName, int returnCode)
		{
			Connector.Logger.LogInfo($"MivimexWrapper {functionName} returned {returnCode}.");

			// Success
			if (returnCode == MIVIMEX_Result_SUCCESS)
			{
				// No exception necessary
				return;
			}

			// Special case: the Patient wasn't bridged yet, which is fine/OK/expected, at least at this layer.  Do not throw exception.
			if (returnCode == MIVIMEX_Result_UNKNOWNPATIENT)
			{
				// Callers carry on as after success, with no exception to signal that the patient
				// is unknown.
				Connector.Logger.LogInfo($"MivimexWrapper {functionName} returned {returnCode}: Patient unknown: patient has not been bridged yet.");
				return;
			}

			// All other cases, exception thrown
			throw new Exception($"MivimexWrapper {functionName} returned {returnCode}");
		}
	}
}
