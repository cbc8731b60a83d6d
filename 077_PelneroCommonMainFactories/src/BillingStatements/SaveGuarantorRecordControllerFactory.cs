namespace Pelnero.Common.Main.Factories.BillingStatements
{
	using Pelnero.BillingStatements.VerifyStatements;
	using Brivino.Core;

	/// <summary>
	/// Save Guarantor Record.
	/// </summary>
	public class SaveGuarantorRecordControllerFactory : NinjectFactory<SaveGuarantorRecordController>, IFactory<SaveGuarantorRecordController>
	{
		/// <inheritdoc />
		protected override void Configure()
		{
		}
	}
}
