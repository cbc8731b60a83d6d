using System;
using System.Reflection;

namespace Rallato.BridaTo.BraroTix.DxConnectApi
{
	/// <summary>
	/// WebSync's way to the DXConnect library (214, assembly DxConnectApi): the questionnaires that WebSync
	/// uploads and downloads are read and saved by its Manager. DxConnectApi is built after this library and
	/// is found beside it at run time; without it these calls end in an error.
	/// </summary>
	internal static class DxConnectLink
	{
		internal const string AssemblyName = "DxConnectApi";

		internal static object Call(string typeName, string method, Type[] types, object[] args)
		{
			Type type = Type.GetType(typeName + ", " + AssemblyName, false);
			if (type == null)
				throw new InvalidOperationException("DXConnect (" + AssemblyName + ".dll) is not installed.");
			MethodInfo info = type.GetMethod(method, BindingFlags.Public | BindingFlags.Static, null, types, null);
			if (info == null)
				throw new MissingMethodException(typeName, method);
			try
			{
				return info.Invoke(null, args);
			}
			catch (TargetInvocationException ex)
			{
				throw ex.InnerException ?? ex;
			}
		}
	}

	/// <summary>DXConnect's questionnaire functions as WebSync calls them.</summary>
	internal static class Manager
	{
		private const string TypeName = "DxConnectApi.Manager";

		public static string GetBlankQuestionnaire(int formUniqueID)
		{
			return (string)DxConnectLink.Call(TypeName, "GetBlankQuestionnaire", new[] { typeof(int) }, new object[] { formUniqueID });
		}

		public static string GetQuestionnaire(int formUniqueId, int patientID)
		{
			return (string)DxConnectLink.Call(TypeName, "GetQuestionnaire", new[] { typeof(int), typeof(int) }, new object[] { formUniqueId, patientID });
		}

		public static bool SavePatientQuestionnaireResponses(string responseXML, DateTime appointmentDate)
		{
			return (bool)DxConnectLink.Call(TypeName, "SavePatientQuestionnaireResponses", new[] { typeof(string), typeof(DateTime) },
				new object[] { responseXML, appointmentDate });
		}

		public static bool SaveNewPatientQuestionnaireResponses(string responseXML, string lastName, string firstname, string middleinitial,
			string patientGuid, DateTime appointmentDate)
		{
			return (bool)DxConnectLink.Call(TypeName, "SaveNewPatientQuestionnaireResponses",
				new[] { typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(DateTime) },
				new object[] { responseXML, lastName, firstname, middleinitial, patientGuid, appointmentDate });
		}
	}
}

namespace Rallato.BridaTo.BraroTix.Util
{
	using Rallato.BridaTo.BraroTix.DxConnectApi;

	/// <summary>The encrypted portal login token, made by DXConnect's Encryption (214).</summary>
	internal static class Encryption
	{
		public static bool EncryptURL(string prefixText, string textToEncrypt, out string outputBuf)
		{
			object[] args = { prefixText, textToEncrypt, null };
			bool ok = (bool)DxConnectLink.Call("DxConnectApi.Encryption", "EncryptURL",
				new[] { typeof(string), typeof(string), typeof(string).MakeByRefType() }, args);
			outputBuf = (string)args[2] ?? string.Empty;
			return ok;
		}
	}
}
