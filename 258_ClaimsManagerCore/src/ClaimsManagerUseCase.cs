/*
 * Runs the claims manager screen by creating a presenter for the injected view and calling View.
 * Any exception is logged by its message only and is not rethrown to the caller.
 */
using System;

namespace ClaimsManager.Core
{
	using Brivino.Logging;

	public class ClaimsManagerUseCase
	{
		public static ILog log { get; set; }
		private readonly IClaimsManagerView claimsManagerView;

		public ClaimsManagerUseCase(IClaimsManagerView claimsManagerView)
		{
			this.claimsManagerView = claimsManagerView;
			log = Logging.MakeLogger(typeof(ClaimsManagerUseCase));
		}

		public void Execute()
		{
			try
			{
				var presenter = new ClaimsManagerPresenter(claimsManagerView);
				presenter.View();
			}
			catch (Exception ex)
			{
				log.Error("Exception thrown in ClaimsManagerUseCase: " + ex.Message);
			}
		}
	}
}
