using System.Windows;

using Rallato.Common.Forms;
using Brivino.Core;


namespace ChangeFees
{
    public class ProvincialPswdController
    {

        public IMessageProvider messageProvider { get; private set; }
        private IViewWpf<IProvincialPswdVM> view;


        /// <summary>
        /// As always a Controller references (i.e. is associated with a use-case by aggregation) a ViewModel.
        /// </summary>
        public ProvincialPswdController(IViewWpf<IProvincialPswdVM> view, IMessageProvider messageProvider)
        {
            this.view = view;
            this.messageProvider = messageProvider;
        }

        /// <summary>
        /// Controller.execute() is the key method that defines the operation of Controller objects.
        /// This Execute() implenentation returns the dialog result upon the user exiting from the IProvincialPswdVM window.
        /// </summary>
        public bool? Execute(eProvince province)
        {
            IProvincialPswdVM provincialPswdVM = MakeViewModel(view, province);

            view.Bind(provincialPswdVM);

            return view.Display();
        }


        protected virtual IProvincialPswdVM MakeViewModel(IViewWpf<IProvincialPswdVM> view, eProvince province)
        {
            return new ProvincialPswdVM(view, messageProvider, province);
        }


        /// <summary>
        /// Factory Special Case (IFactory<ProvincialPswdController>)
        /// 
        /// Rule: All factories should be static.
        /// </summary>
        public static IFactory<ProvincialPswdController> Factory { get; private set; }
        = new ProvincialPswdFactory();

    } // END of ProvincialPswdController Class

} // END of ChangeFees namespace
