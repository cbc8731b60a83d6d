/*
 * Acknowledges an event command right away and forwards it in the background. Execute packs the
 * parameters, broker and transaction id into an ArrayList, starts the BackgroundWorker with it and
 * returns a serialized success response. ExecuteEventThread later unpacks the same three items in
 * the same order and hands a new CommandResponse, whose Result is the raw parameters, to
 * broker.ExecuteEvent. A success response therefore only means the work was started, not that the
 * event was delivered.
 */
using System;
using System.Xml.Serialization;
using BRIVINO.eServices.DigitalHighway.Brokering;
using BRIVINO.eServices.DigitalHighway.Queues;
using System.Collections;
using System.ComponentModel;

namespace BRIVINO.eServices.DigitalHighway.Commands
{
	class ExecuteEvent : Interfaces.ICommand
	{
		BackgroundWorker workerThread = new BackgroundWorker();

		#region ICommand Members

		public string Execute(string parameters, Interfaces.IBroker broker, string transactionId)
		{
			workerThread.DoWork += new DoWorkEventHandler(ExecuteEventThread);
			CommandResponse response = new CommandResponse();
			response.Type = this.GetType().ToString();
			try
			{
				// Order matters: ExecuteEventThread reads index 0 as the parameters, 1 as the
				// broker and 2 as the transaction id.
				ArrayList serializeThis = new ArrayList(new object[3] { parameters, broker, transactionId });
				//Starts the BackgroundWorker, calling the ExecuteEventThread method.
				workerThread.RunWorkerAsync(serializeThis);
				response.Result = "Result successfully sent to eventing system on target broker";
				response.Status = CommandResponseStatus.Success;
			}
			catch (Exception ex)
			{
				// RunWorkerAsync throws InvalidOperationException if this instance's worker is
				// still busy. That exception lands here and becomes a GeneralError response
				// carrying the exception text.
				Logging.Logger.Error("Unable to call ExecuteEvent on this broker address [" + broker.Address + "]", ex);
				response.Status = CommandResponseStatus.GeneralError;
				response.Result = ex.Message;
			}
			return Utilities.Serialization.XmlSerialize<CommandResponse>(response);
		}

		//This is called on a new thread.
		public void ExecuteEventThread(object sender, DoWorkEventArgs e)
		{
			//In an effort to stay efficient, we use ArrayList in place of Generics.
			string parameters = (string)((ArrayList)e.Argument)[0];
			Interfaces.IBroker broker = (Interfaces.IBroker)((ArrayList)e.Argument)[1];
			string transactionId = (string)((ArrayList)e.Argument)[2];
			CommandResponse response = new CommandResponse();
			response.Type = this.GetType().ToString();
			response.TransactionId = transactionId;
			response.Result = parameters;
			// This runs on the worker thread after Execute has already returned its response, so
			// an exception here does not reach the caller of Execute.
			broker.ExecuteEvent(Utilities.Serialization.XmlSerialize<CommandResponse>(response));
		}

		#endregion
	}
}
