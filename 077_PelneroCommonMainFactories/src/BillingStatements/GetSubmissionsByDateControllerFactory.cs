/*
 * Builds a GetSubmissionsByDateController through Ninject with an empty Configure, relying on
 * implicit construction of concrete types.
 */
using Pelnero.BillingStatements.History;
using Brivino.Core;

namespace Pelnero.Common.Main.Factories.BillingStatements
{
	public class GetSubmissionsByDateControllerFactory : NinjectFactory<GetSubmissionsByDateController>, IFactory<GetSubmissionsByDateController>
	{
		protected override void Configure()
		{
		}
	}
}
