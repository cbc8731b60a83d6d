/*
 * Posts one imported online card payment to the ledger and reports the outcome as a
 * PostOnlinePaymentResult carrying a user-facing message. Execute first checks for a duplicate: a
 * wrapper already marked Imported, or a card payment with the same transaction id and reference
 * number in the DAO. A duplicate is reported as success. Otherwise it builds a card receipt,
 * resolves the guarantor's data and provider, and passes them to the posting controller. After a
 * successful post it records a QuickBill statement status; failures in that step still return
 * Result true.
 */
using Pelnero.Common.Entities;
using Pelnero.BillingStatements;
using Pelnero.BillingStatements.Entities;
using Rallato.AccountAPI.Payments.Standard_and_Split.Business.PostPayment;
using Rallato.Common;
using Rallato.Common.Data;
using Rallato.Common.Helpers;
using Rallato.PaymentImport.Entities;
using Rallato.PaymentImport.Entities.Daos;
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Entities;
using System;
using ProductNames = Rallato.PaymentImport.Entities.ProductNames;

namespace Rallato.PaymentImport.PostPayment
{
	public class PostImportedPaymentsUseCase : IPostImportedPaymentsUseCase
	{
		private readonly IPatientDataDao patientDataDao;
		private readonly IPostOnlinePaymentController postOnlinePaymentController;
		private readonly IStatementStatusDao statementStatusDao;
		private readonly IAccountSubmissionDao accountSubmissionsDao;
		private readonly IDorroRixmentDao dorroRixmentDao;
		private readonly IGeneralSettingsDao generalSettingsDao;
		private readonly ILog log = Logging.MakeLogger(typeof(PostImportedPaymentsUseCase));

		public PostImportedPaymentsUseCase(IPatientDataDao patientDataDao,
			IPostOnlinePaymentController postOnlinePaymentController,
			IStatementStatusDao statementStatusDao,
			IAccountSubmissionDao accountSubmissionsDao,
			IDorroRixmentDao dorroRixmentDao,
			IGeneralSettingsDao generalSettingsDao
			)
		{
			this.patientDataDao = patientDataDao;
			this.postOnlinePaymentController = postOnlinePaymentController;
			this.statementStatusDao = statementStatusDao;
			this.accountSubmissionsDao = accountSubmissionsDao;
			this.dorroRixmentDao = dorroRixmentDao;
			this.generalSettingsDao = generalSettingsDao;
		}

		public PostOnlinePaymentResult Execute(OnlinePayment payment)
		{
			// Duplicates return Result true, so callers treat them as handled rather than failed.
			if (PaymentExists(payment))
			{
				return PaymentAlreadyExistsResult(payment);
			}
			
			return PostDorroRixment(payment);
		}

		private bool PaymentExists(OnlinePayment payment)
		{
			try
			{
				var isPaymentalreadyImported = false;
				var wrapper = payment as OnlinePaymentWithPatientDataWrapper;
				if (wrapper != null)
				{
					isPaymentalreadyImported = wrapper.ImportStatus == ImportStatus.Imported;
				}
				// The wrapper's Imported status short-circuits the DAO query; plain OnlinePayment
				// instances always hit the DAO.
				return isPaymentalreadyImported || dorroRixmentDao.CreditCardPaymentExists(payment.TransactionId, payment.ReferenceNumber);
			}
			catch (Exception ex)
			{
				log.Error("Unable to check if payment already exists", ex);
			}

			// A failed duplicate check is logged and treated as "not found", so posting goes
			// ahead.
			return false;
		}

		private PostOnlinePaymentResult PostDorroRixment(OnlinePayment payment)
		{
			try
			{
				// Receipt building loads general settings and may query account submissions;
				// exceptions there reach the generic catch below.
				CreditCardReceipt cardReceipt = BuildWorldpayCreditCardReceipt(payment);
				PatientData patientData = GetPatientData(payment);

				// The provider is looked up by the guarantor id from the loaded patient data, not
				// by the payment's own patient id.
				DorroRixDataId dataId = new DorroRixDataId {PatientId = patientData.GuarantorId};
				
				string provider = patientDataDao.GetGuarantorProvider(dataId);

				log.Info($"Posting a QuickBill Email payment for amount: {payment.TransactionAmount} to Ledger for guarantor: {patientData.GuarantorId}");
				PaymentResponse result = postOnlinePaymentController.Execute(cardReceipt, patientData, provider, payment.SourceField, payment.QuickBillSubmissionId, payment.QuickBillReferenceId, payment.Note);

				if (IsErrorResponse(result))
				{
					return UnableToPostError(payment.PatientName);
				}

				// Reached only after the ledger post succeeded, so the status step below cannot
				// turn the result into a failure.
				return PostQuickBillStatus(payment);
			}
			catch (DatabaseException databaseException)
			{
				// DatabaseException is caught ahead of the general handler, so database failures
				// map to the "unable to match" message rather than "unable to save".
				return UnableToReadPatientError(payment, databaseException);
			}
			catch (Exception ex)
			{
				return UnableToSavePaymentInfoError(ex, payment.PatientName);
			}
		}

		private PostOnlinePaymentResult PaymentAlreadyExistsResult(OnlinePayment payment)
		{
			log.Info("QuickBill Email payment already exists.");
			return new PostOnlinePaymentResult
			{
				Result = true,
				MessageDetails = new MessageDetails
				{
					Message = $"Payment with transactionId [{payment.TransactionId}] was already posted.",
					ActionStep = "This transaction may be deleted.",
					Title = ProductNames.OnlinePayment,
				}
			};
		}

		/// <summary>
		/// A null response counts as failure, as does Status false.
		/// </summary>
		private static bool IsErrorResponse(PaymentResponse response)
		{
			return response == null || !response.Status;
		}

		private PostOnlinePaymentResult UnableToSavePaymentInfoError(Exception ex, string patientName)
		{
			log.Error("Unable to save payment as a DorroRix payment", ex);
			return new PostOnlinePaymentResult
			{
				MessageDetails = new MessageDetails
				{
					Message = $"Unable to save payment information for patient{AddSpaceIfNotNull(patientName)}.",
					ActionStep = "Please add the payment to Ledger manually.",
					Title = ProductNames.OnlinePayment
				},
				Result = false
			};
		}

		/// <summary>
		/// Empty or whitespace names yield "", so the message reads "patient." rather than "patient
		/// ."; a name N yields " N".
		/// </summary>
		private string AddSpaceIfNotNull(string value)
		{
			var result = string.Empty;
			if (!string.IsNullOrWhiteSpace(value))
			{
				result = " " + value;
			}

			return result;
		}

		private PostOnlinePaymentResult UnableToReadPatientError(OnlinePayment payment, DatabaseException de)
		{
			log.Error("Unable to read patient from database", de);
			return new PostOnlinePaymentResult
			{
				MessageDetails = new MessageDetails
				{
					Message = $"Unable to match the downloaded payment data for patient{AddSpaceIfNotNull(payment.PatientName)}.",
					ActionStep = "Please add the payment to Ledger manually.",
					Title = ProductNames.OnlinePayment
				},
				Result = false
			};
		}

		/// <summary>
		/// Unlike the other failure results, this one is not logged here.
		/// </summary>
		private PostOnlinePaymentResult UnableToPostError(string patientName)
		{
			return new PostOnlinePaymentResult
			{
				MessageDetails = new MessageDetails
				{
					Message = $"Unable to post payment for patient{AddSpaceIfNotNull(patientName)} to the Ledger.",
					ActionStep = "Please add the payment to Ledger manually.",
					Title = ProductNames.OnlinePayment
				},
				Result = false
			};
		}

		private PatientData GetPatientData(OnlinePayment payment)
		{
			return patientDataDao.GetGuarantorData(new DorroRixDataId
			{
				PatientId = GetPatientId(payment)
			});
		}

		/// <summary>
		/// A numeric PatientGuid such as "42" is used directly as the id; any other text is
		/// resolved through the DAO.
		/// </summary>
		private int GetPatientId(OnlinePayment payment)
		{
			if (StringHelpers.IsNumeric(payment.PatientGuid))
			{
				return int.Parse(payment.PatientGuid);
			}

			return patientDataDao.GetPatientId(payment.PatientGuid);
		}

		private PostOnlinePaymentResult PostQuickBillStatus(OnlinePayment payment)
		{
			try
			{
				// Both QuickBill ids must be non-empty. int.Parse or long.Parse throwing on
				// non-numeric text lands in the catch below.
				if (IsValidQuickBillSubmissionData(payment))
				{
					var postStatus = statementStatusDao.Add(new StatementStatus()
					{
						SubmissionId = int.Parse(payment.QuickBillSubmissionId),
						StatementRefNum = long.Parse(payment.QuickBillReferenceId),
						Message = $"{payment.SourceField} payment",
						StatusCode = AccountSubmissionStatusCode.PaymentPosted,
						StatusType = AccountSubmissionStatusType.OnlinePayment,
						StatusDate = System.DateTime.Now.ToUniversalTime()
					});

					// Result stays true because the payment itself was posted; only a failed
					// status insert adds a message.
					return new PostOnlinePaymentResult
					{
						Result = true,
						MessageDetails = postStatus ? null : new MessageDetails() {Message = "Could not set status", Title = ProductNames.OnlinePayment }
					};
				}

				log.Error($"Import online payment source is QuickBill but did not contain a QuickBill SubmissionId or ReferenceId");
				return new PostOnlinePaymentResult()
				{
					Result = true,
					MessageDetails = new MessageDetails() { Message = "Import online payment source is QuickBill but did not contain a QuickBill SubmissionId or ReferenceId.", Title = ProductNames.OnlinePayment }
				};
			}
			catch (Exception ex)
			{
				// Status-recording failures never undo the posting, so Result remains true with an
				// explanatory message.
				log.Error("Unable to save account submission status.", ex);
				return new PostOnlinePaymentResult()
				{
					Result = true,
					MessageDetails = new MessageDetails() { Message = "Unable to save account submission status.", Title = ProductNames.OnlinePayment }
				};
			}
		}

		private static bool IsValidQuickBillSubmissionData(OnlinePayment payment)
		{
			return !string.IsNullOrEmpty(payment.QuickBillSubmissionId) && !string.IsNullOrEmpty(payment.QuickBillReferenceId);
		}

		private CreditCardReceipt BuildWorldpayCreditCardReceipt(OnlinePayment payment)
		{
			CreditCardReceipt cardReceipt = new CreditCardReceipt
			{
				Amount = payment.TransactionAmount,
				CardType = CreditCardTypeUtility.GetCardType(payment.CardType),
				LastFour = payment.LastFour,
				OrderId = GetOrderId(payment.ReferenceNumber)
			};

			var shouldPostPaymentsAsPostedDate = generalSettingsDao.LoadSettings().ApplyAsPostedDate;
			// With ApplyAsPostedDate on, the receipt is dated now in UTC instead of the payment's
			// transaction date; settings are reloaded for every receipt.
			cardReceipt.TransactionDateTime = shouldPostPaymentsAsPostedDate ? System.DateTime.Now.ToUniversalTime() : payment.TransactionDate;

			cardReceipt.TransactionNumber = payment.TransactionId;
			// Only positive amounts are payments: 25.00 becomes Payment, while 0 and -10 become
			// Refund.
			cardReceipt.TransactionType = payment.TransactionAmount > 0 ? CreditCardTransactionType.Payment : CreditCardTransactionType.Refund;
			cardReceipt.PosProvider = payment.PosProvider;
			cardReceipt.DataId = GetQuickBillAccountId(payment);
			cardReceipt.Source = payment.SourceField;

			// These tags and values are fixed, marking every receipt as keyed and approved
			// whatever the payment contains.
			cardReceipt.AddTagsData("Entry", "Keyed");
			cardReceipt.AddTagsData("Response Code", "00/Approved");
			cardReceipt.AddTagsData("Approval Number", payment.ApprovalNumber);

			cardReceipt.AddValue(ReceiptTypes.EntryMethod, "Manual");
			cardReceipt.AddValue(ReceiptTypes.ResultMessage, "APPROVED - THANK YOU");
			cardReceipt.AddValue(ReceiptTypes.TransactionId, payment.TransactionId);
			cardReceipt.AddValue(ReceiptTypes.CardHolderPresentCode, "None");

			return cardReceipt;
		}

		private IDataId GetQuickBillAccountId(OnlinePayment paymentData)
		{
			// The account is looked up only when a submission id exists but the reference id is
			// empty; every other case gets an empty QuickBillDataId.
			if (!string.IsNullOrEmpty(paymentData.QuickBillSubmissionId) && string.IsNullOrEmpty(paymentData.QuickBillReferenceId))
			{
				string accountId = accountSubmissionsDao.GetQuickBillAccountId(paymentData.QuickBillSubmissionId, paymentData.TransactionId);
				return new QuickBillDataId() {AccountId = accountId};
			}

			return new QuickBillDataId();
		}

		/// <summary>
		/// Caps the order id at 19 characters: a 25-character reference keeps its first 19, and
		/// shorter ones pass through unchanged.
		/// </summary>
		private static string GetOrderId(string traceNumber)
		{
			if (traceNumber.Length > 19)
			{
				return traceNumber.Substring(0, 19);
			}

			return traceNumber;
		}
	}
}
