/*
 * Shows the month-end close window. Execute builds a view model on a new database connection,
 * binds it to the view and returns whatever the view's Display returns. MakeViewModel is virtual,
 * so a subclass can supply another view model. The static Factory pairs a CloseMonthWindow with a
 * MessageProvider.
 */
using Rallato.Common.Forms;
using Rallato.Persist.Core;
using Rallato.RTask.Engine.Factories;
using Rallato.RTask.Engine.ViewModels;
using Brivino.Core;

namespace Rallato.RTask.Engine.Controllers
{
	public class CloseMonthController
    {
        private IViewWpf<IMonthEndVM> view;
        private readonly IMessageProvider messageProvider;

        public CloseMonthController(IViewWpf<IMonthEndVM> view, IMessageProvider messageProvider)
        {
			this.view = view;
			this.messageProvider = messageProvider;
        }

		public static IFactory<CloseMonthController> Factory { get; private set; } =
			new CloseMonthControllerFactory();

        public bool? Execute()
        {
			IMonthEndVM vm = MakeViewModel(view);
			view.Bind(vm);
			return view.Display();
        }
        protected virtual IMonthEndVM MakeViewModel(IViewWpf<IMonthEndVM> view)
		{
			return new MonthEndViewModel(Manager.GetNewConnection(), view, messageProvider);
		}
    }
}
