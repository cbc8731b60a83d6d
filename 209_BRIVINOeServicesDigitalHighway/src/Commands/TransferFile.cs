/*
 * Sends a local file to another broker as a series of RecieveFile commands. Execute reads the
 * TransferFileParameters and creates one new Guid that ties all messages of this transfer
 * together. It sends the content in chunks marked Incomplete, then a final Complete message
 * carrying the handling instructions, and returns only that last message's response.
 */
using System;
using BRIVINO.eServices.DigitalHighway.Commands.Model;
using BRIVINO.eServices.DigitalHighway.Interfaces;
using System.IO;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Utilities;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
	public class TransferFile : ICommand
	{
		/// <summary>
		/// Maximum number of file bytes carried by one chunk message.
		/// </summary>
		private int CHUNK_SIZE = 1024;
		#region ICommand Members

		public string Execute(string parameters, IBroker broker, string transactionId)
		{
			TransferFileParameters transferFileParameters = Serialization.XmlDeserialize<TransferFileParameters>(parameters);
			Guid fileId = Guid.NewGuid();
			// Chunks go out one by one, in file order and each through a synchronous
			// ExecuteCommand call, before the end message is sent. Their responses are not
			// examined.
			SendFileContent(broker, transferFileParameters, fileId);
			return SendEndofFileMessage(broker, transferFileParameters, ref fileId);
		}

		private string SendEndofFileMessage(IBroker broker, TransferFileParameters transferFileParameters, ref Guid fileId)
		{
			RecieveFileParameters fileParameters = new RecieveFileParameters();
			fileParameters.HandlingInstructions = transferFileParameters.HandlingInstructions;
			fileParameters.Transfer = FileState.Complete;
			fileParameters.FileId = fileId;
			CommandRequest request = new CommandRequest();
			request.TargetBrokerAddress = transferFileParameters.DestinationAddress;
			request.Parameters = Serialization.XmlSerialize<RecieveFileParameters>(fileParameters);
			request.Type = "BRIVINO.eServices.DigitalHighway.Commands.RecieveFile, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
			return broker.ExecuteCommand(Serialization.XmlSerialize<CommandRequest>(request));
		}

		private void SendFileContent(IBroker broker, TransferFileParameters transferFileParameters, Guid fileId)
		{
			// FileShare.ReadWrite lets the file be read while other processes still have it open
			// for writing.
			using (FileStream fs = new FileStream(@transferFileParameters.FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			{
				int offset = 0;
				int read = 0;
				// The do-while sends one message even for an empty file: chunk and read are both
				// 0, an empty data array is sent, and the loop then ends.
				do
				{
					// Takes CHUNK_SIZE bytes, or fewer for the tail. A 2500-byte file goes out as
					// 1024, 1024 and 452 bytes, after which offset equals the length and the loop
					// stops.
					int chunk = fs.Length - offset > CHUNK_SIZE ? CHUNK_SIZE : (int)fs.Length - offset;
					byte[] b = new byte[chunk];
					read = fs.Read(b, 0, chunk);

					// Chunk messages carry only the data, state and file id; the handling
					// instructions go with the final message only.
					RecieveFileParameters fileParameters = new RecieveFileParameters();
					fileParameters.FileData = b;
					fileParameters.Transfer = FileState.Incomplete;
					fileParameters.FileId = fileId;
					CommandRequest request = new CommandRequest();
					request.TargetBrokerAddress = transferFileParameters.DestinationAddress;
					request.Parameters = Serialization.XmlSerialize<RecieveFileParameters>(fileParameters);
					request.Type = "BRIVINO.eServices.DigitalHighway.Commands.RecieveFile, BRIVINO.eServices.DigitalHighway, Version=1.0.0.0, Culture=neutral, PublicKeyToken=c99984fdbc439680";
					broker.ExecuteCommand(Serialization.XmlSerialize<CommandRequest>(request));
					offset += read;
				} while (read > 0 && offset < fs.Length);
			}
		}

		#endregion
	}
}
