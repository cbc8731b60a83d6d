/*
 * Makes a CloseMonthController wired to a new CloseMonthWindow and MessageProvider, for use
 * through CloseMonthController.Factory.
 */
using Rallato.Common.Forms;
using Rallato.RTask.Engine.Controllers;
using Rallato.RTask.Engine.Forms;
using Brivino.Core;

namespace Rallato.RTask.Engine.Factories
{
    public class CloseMonthControllerFactory : IFactory<CloseMonthController>
	{
		public CloseMonthController Make() =>
			new CloseMonthController(new CloseMonthWindow(), new MessageProvider());
	}
}
