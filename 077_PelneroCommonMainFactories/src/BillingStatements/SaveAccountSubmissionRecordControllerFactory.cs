namespace Pelnero.Common.Main.Factories.BillingStatements
{
	using Pelnero.BillingStatements.History;
	using Brivino.Core;

	/// <summary>
	/// Save Account.
	/// </summary>
	public class SaveAccountSubmissionRecordControllerFactory : NinjectFactory<SaveAccountSubmissionRecordController>, IFactory<SaveAccountSubmissionRecordController>
	{
		/// <inheritdoc />
		protected override void Configure()
		{
		}
	}
}
