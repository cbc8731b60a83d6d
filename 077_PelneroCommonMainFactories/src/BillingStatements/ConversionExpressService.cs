/*
 * Answers Express service calls locally, without any network call. The health check always reports
 * approved, and the three token operations throw NotSupportedException.
 */
namespace Pelnero.Common.Main.Factories.BillingStatements
{
	using Brivino.TriPos.Api;
	using Brivino.TriPos.Api.Express;
	using Brivino.TriPos.Api.ResponseModels;
	using Brivino.TriPos.Api.Tokenize;
	using System;

	/// <summary>
	/// A conversion service for TriPos.
	/// </summary>
	public class ConversionExpressService : IExpressService
	{
		/// <inheritdoc />
		public ExpressHealthCheckResponse HealthCheck(ExpressHealthCheckRequest healthCheckRequest)
		{
			// The request is ignored, so a caller checking health always sees an Approved response
			// code.
			return new ExpressHealthCheckResponse
			{
				Response = new Response
				{
					ExpressResponseCode = ExpressResponseCode.Approved
				}
			};
		}

		/// <inheritdoc />
		public ExpressTokenizedCardResponse TokenizeCreditCard(ExpressTokenizeRequest tokenizeCardRequest)
		{
			// Token operations aren't available here, so any caller reaching one gets
			// NotSupportedException.
			throw new NotSupportedException();
		}

		/// <inheritdoc />
		public PaymentAccountQueryResponse TokenQueryData(ExpressPaymentAccountQueryRequest paymentAccountQueryRequest)
		{
			throw new NotSupportedException();
		}

		/// <inheritdoc />
		public PaymentAccountDeleteResponse DeleteToken(ExpressDeleteTokenRequest expressDeleteTokenRequest)
		{
			throw new NotSupportedException();
		}
	}
}
