using System;
using System.Text;
using System.Xml.Serialization;

namespace BRIVINO.eServices.DigitalHighway.Brokering
{
	/// <summary>
	/// Encapsulates the information necessary to execute a command.
	/// </summary>
	public class CommandRequest
	{
		private Interfaces.ICommand command;
		
		private string type = string.Empty;
		/// <summary>
		/// The fully qualified namespace.classname and assembly information;
		/// e.g "BRIVINO.foo.bar, BRIVINO.foo.bar, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null"
		/// </summary>
		
		private string parameters = string.Empty;
		/// <summary>
		/// The parameters required by the command.
		/// </summary>

		private string targetBrokerAddress = string.Empty;
		/// <summary>
		/// The broker address targeted to handle the command.
		/// </summary>
		
		private string licenseKey = string.Empty;
		/// <summary>
		/// A license key required by the broker to allow command execution.
		/// </summary>
		
		private string transactionId = string.Empty;
		/// <summary>
		/// This is a unique ID associated with the message as first submitted.
		/// </summary>

		[XmlIgnore]
		public Interfaces.ICommand Command
		{
			get{ return command; }
			set{ command = value; }
		}

		public string Type
		{
			get{ return type; }
			set{ type = value; }
		}

		public string Parameters
		{
			get{ return parameters; }
			set{ parameters = value; }
		}

		public string TargetBrokerAddress
		{
			get{ return targetBrokerAddress; }
			set{ targetBrokerAddress = value; }
		}

		/*
		 * This is really a placeholder, we don't need this except to store the LicenseKey passed in.
		 */
		public string LicenseKey
		{
			get{ return licenseKey; }
			set{ licenseKey = value; }
		}
		

		public string TransactionId
		{
			get{ return transactionId; }
			set{ transactionId = value; }
		}
		
		public string Execute(Interfaces.IBroker broker)
		{
			Logging.Logger.Info("CommandRequest.Execute:  TransactionID = " + this.transactionId);
			if (this.transactionId == string.Empty)
			{
				this.transactionId = Guid.NewGuid().ToString();
				Logging.Logger.Info("Generating TransactionID: " + this.transactionId);
			}
			
			string serializedCommandResponse = command.Execute(this.parameters, broker, this.transactionId);

			// Here we need to be sure to NOT leave the transaction Id as Empty so we will have consistent responses.
			CommandResponse commandResponse;
			try
			{
				commandResponse = Utilities.Serialization.XmlDeserialize<CommandResponse>(serializedCommandResponse);
				commandResponse.TransactionId = this.transactionId;
				serializedCommandResponse = Utilities.Serialization.XmlSerialize<CommandResponse>(commandResponse);
			}
			catch(Exception ex)
			{
				Logging.Logger.Error("Unable to attach the Transaction Id to the returning Command Response.", ex);
			}

			return serializedCommandResponse;
		}

		public override string ToString()
		{
			StringBuilder buffer = new StringBuilder();

			buffer.AppendLine("");
			buffer.Append("Type: ");
			buffer.AppendLine(this.type);
			buffer.Append("Parameters: ");
			buffer.AppendLine(this.parameters);
			buffer.Append("LicenseKey: ");
			buffer.AppendLine(this.licenseKey);
			buffer.Append("TargetBrokerAddress: ");
			buffer.AppendLine(this.targetBrokerAddress);
			buffer.Append("TransactionId: ");
			buffer.AppendLine(this.transactionId);

			return buffer.ToString();
		}
	}
}
