/*
 * Holds a procedure code and its spoken command phrase, and controls their binary serialization
 * under the names "Code" and "Command". GetObjectData writes both values, and the serialization
 * constructor reads them back by name.
 */
using System;
using Rallato.Chart;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Rallato.Shared.Nondb;
using Rallato.Controls;
using Rallato.POAssist;
using Rallato.POAssist.Progress.Items;
using Rallato.POAssist.Progress;
using Rallato.Common.Broker;

namespace Rallato.Chart
{
	/// <summary>
	/// Stores information concerning procedures which are dynamically bound to voice commands.
	/// </summary>
	[SerializableAttribute]
	public class ProcedureVoiceCmd : ISerializable
	{
		private string m_code = string.Empty;
		public string m_command = string.Empty;
		public ProcedureVoiceCmd()
		{
		}
		public ProcedureVoiceCmd(string code, string cmd)
		{
			m_code = code;
			m_command = cmd;
		}

		/// <summary>
		/// Entries with any other name are ignored, and a missing entry leaves its field at the
		/// empty-string default.
		/// </summary>
		public ProcedureVoiceCmd (SerializationInfo info, StreamingContext context)
		{
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while (enumerator.MoveNext())
			{
				SerializationEntry item = enumerator.Current;
				switch (item.Name)
				{
					case "Code":
						// The requested type comes from the field's current value, which is the
						// empty string set by the initializer, so it resolves to string.
						m_code = (string) info.GetValue(item.Name, m_code.GetType());
						break;
					case "Command":
						m_command = (string) info.GetValue(item.Name, m_command.GetType());
						break;
				}
			}
		}
			//-------------------------------------------------
			// Get / Set Properties
			//-------------------------------------------------
		public string ADACode
		{
			get {return m_code;}
			set {m_code = value;}
		}
		public string Command
		{
			get{return m_command;}
			set{m_command = value;}
		}
		public void GetObjectData (SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Code", m_code, m_code.GetType());
			info.AddValue("Command", m_command, m_command.GetType());
		}
	}
}
