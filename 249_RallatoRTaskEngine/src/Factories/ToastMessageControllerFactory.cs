/*
 * Makes a ToastMessageController around a new ToastMessageWindow, for use through
 * ToastMessageController.Factory.
 */
using Rallato.RTask.Engine.Controllers;
using Rallato.RTask.Engine.Forms;
using Brivino.Core;

namespace Rallato.RTask.Engine.Factories {
    public class ToastMessageControllerFactory : IFactory<ToastMessageController> {
        public ToastMessageController Make() => new ToastMessageController(new ToastMessageWindow());
    }
}
