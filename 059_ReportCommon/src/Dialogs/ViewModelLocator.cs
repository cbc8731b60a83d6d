using System;
using Ninject;

namespace Report.Common.Dialogs
{
    /// <summary>
    /// Finds a filter view's view model in the report's kernel, so the view models get the kernel's
    /// theme service and unit of work.
    /// </summary>
    public class ViewModelLocator : Rallato.Controls.WPF.MVVM.ViewModelLocator
    {
        private readonly IKernel _kernel;

        public ViewModelLocator(IKernel kernel)
        {
            _kernel = kernel;
        }

        protected override object GetViewModelInstance(Type viewModelType)
        {
            return _kernel.Get(viewModelType);
        }
    }
}
