/*
 * Handles one incoming online payment. It normalizes the patient identifier, then either posts the
 * payment to the ledger or saves it to the local queue, and acknowledges through the data services
 * DAO. Posting happens only when auto-post is on and a payment definition type is selected.
 * Otherwise, including type id 0, which is also logged as a setup warning, the payment is queued.
 * A failed post saves the payment for manual handling and acknowledges false with the failure
 * message. A successful post removes it from the queue and acknowledges true. Any exception
 * escaping this flow is logged and acknowledged false.
 */
using Pelnero.Common.Entities;
using Rallato.Common.Helpers;
using Rallato.PaymentImport.Entities;
using Rallato.PaymentImport.Entities.Daos;
using Rallato.PaymentImport.PostPayment;
using Brivino.Logging;
using System;

namespace Rallato.PaymentImport.ProcessPayment
{
	public class ProcessOnlinePaymentUseCase
	{
		private readonly IOnlinePaymentDao onlinePaymentDao;
		private readonly IPostImportedPaymentsUseCase postImportedPaymentsUseCase;
		private readonly IGeneralSettingsDao onlinePaymentSettingsDao;
		private readonly IDataServicesDao dataServicesDao;
		private readonly IPatientDataDao patientDataDao;
		private readonly ILog log = Logging.MakeLogger(typeof(ProcessOnlinePaymentUseCase));

		public ProcessOnlinePaymentUseCase(IOnlinePaymentDao onlinePaymentDao,
			IPostImportedPaymentsUseCase postImportedPaymentsUseCase,
			IGeneralSettingsDao onlinePaymentSettingsDao,
			IDataServicesDao dataServicesDao,
			IPatientDataDao patientDataDao)
		{
			this.onlinePaymentDao = onlinePaymentDao;
			this.postImportedPaymentsUseCase = postImportedPaymentsUseCase;
			this.onlinePaymentSettingsDao = onlinePaymentSettingsDao;
			this.dataServicesDao = dataServicesDao;
			this.patientDataDao = patientDataDao;
		}

		public void Execute(ServiceData serviceData)
		{
			try
			{
				SavePayment(serviceData);
			}
			catch (Exception ex)
			{
				log.Error("Could not save imported payment [" + serviceData.Data.TransactionId + "]", ex);
				dataServicesDao.SendAcknowledgement(serviceData, false, "Could not save imported payment");
			}
		}

		private void SavePayment(ServiceData serviceData)
		{
			GeneralSettings settings = onlinePaymentSettingsDao.LoadSettings();
			if (settings.SelectedPaymentDefinitionTypeId == 0)
			{
				log.Warn("Online Payment Import is not correctly setup. Payment is missing payment type. Go into Online Payment settings to select a payment type. This Payment is queued.");
			}
			// Runs before either branch, so posted and queued payments both carry the normalized
			// PatientGuid.
			UpdatePatientData(serviceData.Data);
			if (settings.AutoPost && settings.SelectedPaymentDefinitionTypeId != 0)
			{
				PostOnlinePaymentToLedger(serviceData);
			}
			else
			{
				PostOnlinePaymentToQueue(serviceData);
			}
		}

		private void UpdatePatientData(OnlinePayment payment)
		{
			try
			{
				// The assignment happens only when GetPatientGuid returns; any failure is
				// swallowed and the original PatientGuid is kept.
				payment.PatientGuid = GetPatientGuid(payment.PatientGuid);
			}
			catch
			{
			}
		}

		private string GetPatientGuid(string paymentPatientId)
		{
			// A 36-character value containing a dash is treated as a guid already and returned as
			// is.
			if (paymentPatientId.Contains("-") && paymentPatientId.Length == 36)
			{
				return paymentPatientId;
			}

			// Numeric ids such as "42" are converted to a guid through the DAO; "0" or non-numeric
			// text gives an empty string.
			var patientId = GetPatientId(paymentPatientId);
			if (patientId != 0)
			{
				return patientDataDao.GetPatientGuid(patientId);
			}

			return string.Empty;
		}

		private int GetPatientId(string paymentPatientId)
		{
			if (StringHelpers.IsNumeric(paymentPatientId))
			{
				return int.Parse(paymentPatientId);
			}
			return 0;
		}

		private void PostOnlinePaymentToLedger(ServiceData serviceData)
		{
			log.Info("Posting online payment to ledger.");
			PostOnlinePaymentResult result = postImportedPaymentsUseCase.Execute(serviceData.Data);
			if (result.Result)
			{
				// Removal from the queue covers a payment that was saved there earlier and has now
				// been posted.
				RemovePaymentFromPaymentQueue(serviceData.Data);
				dataServicesDao.SendAcknowledgement(serviceData, true, "Posted");
			}
			else
			{
				AddPaymentToPaymentQueue(serviceData.Data, result);
				// When MessageDetails is null, the acknowledgement carries a null message.
				dataServicesDao.SendAcknowledgement(serviceData, false, result.MessageDetails?.Message);
			}
		}

		private void AddPaymentToPaymentQueue(OnlinePayment payment, PostOnlinePaymentResult response)
		{
			log.Error(response.MessageDetails?.Message);
			log.Error("Saving payment to be processed manually.");
			onlinePaymentDao.Save(payment);
		}

		private void RemovePaymentFromPaymentQueue(OnlinePayment payment)
		{
			onlinePaymentDao.Remove(payment);
		}

		private void PostOnlinePaymentToQueue(ServiceData serviceData)
		{
			// Queued payments are acknowledged as successfully received ("Queued"), not as posted.
			onlinePaymentDao.Save(serviceData.Data);
			log.Info("Payment saved to queue successfully [" + serviceData.Data.TransactionId + "]");
			dataServicesDao.SendAcknowledgement(serviceData, true, "Queued");
		}
	}
}
