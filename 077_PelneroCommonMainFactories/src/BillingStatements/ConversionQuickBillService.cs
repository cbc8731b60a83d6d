/*
 * Answers QuickBill service calls locally. Submitting statements throws NotSupportedException.
 * Every other call ignores its arguments and returns a fresh response whose status code is the
 * string "200", so registration, linking, account creation and settings reads all report success.
 */
namespace Pelnero.Common.Main.Factories.BillingStatements
{
	using Pelnero.BillingStatements.Entities.Requests;
	using Pelnero.BillingStatements.Entities.Responses;
	using Pelnero.BillingStatements.Entities.Responses.QuickBillService;
	using Pelnero.BillingStatements.Entities.Responses.QuickBillService.ServiceResponseData;
	using Pelnero.BillingStatements.Submission;
	using Pelnero.BillingStatements.Entities;
	using System;

	/// <summary>
	/// A conversion service for QuickBill.
	/// </summary>
	public class ConversionQuickBillService : IQuickBillService
	{
		/// <inheritdoc />
		public ServiceResponse SubmitBillingStatements(SubmitBillingStatementsRequest submitBillingStatementsRequest)
		{
			// Statement submission can't succeed here, and the exception reaches whoever submits.
			throw new NotSupportedException();
		}

		/// <inheritdoc />
		public ServiceResponse RegisterWorldpayCredentials(Common.Entities.Worldpay.RegisterWorldpayCredentialsRequest registerWorldpayCredentialsRequest)
		{
			// The status is a string, so callers must compare it against the text "200" rather
			// than a number.
			return new ServiceResponse()
			{
				statusCode = "200"
			};
		}

		/// <inheritdoc />
		public ServiceResponse UnregisterWorldpayCredentials(UnregisterWorldpayCredentialsRequest unregisterWorldpayCredentialsRequest)
		{
			return new ServiceResponse()
			{
				statusCode = "200"
			};
		}

		/// <inheritdoc />
		public AccountResponse GetAccountSettings(string accountId, string password)
		{
			// Besides the 200 status, this reports electronic statements as enabled for any
			// account and password, so code gated on that setting goes ahead.
			return new AccountResponse()
			{
				statusCode = "200",
				data = new AccountData()
				{
					ElectronicStatementsEnabled = true
				}
			};
		}

		/// <inheritdoc />
		public CreateDataServicesAccountResponse CreateDataServicesAccount(QuickBillAccount quickBillAccount, string customerNumber, string stateCode)
		{
			return new CreateDataServicesAccountResponse()
			{
				statusCode = "200"
			};
		}

		/// <inheritdoc />
		public LinkResponse LinkDataServicesAccount(QuickBillAccount account, string eTransUserName)
		{
			return new LinkResponse()
			{
				statusCode = "200"
			};
		}
	}
}
