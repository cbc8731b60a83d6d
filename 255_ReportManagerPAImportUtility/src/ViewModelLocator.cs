/*
 * Lets views get their view models from the Ninject kernel: Init attaches a locator to a window,
 * and the locator resolves each requested view model type.
 */
using Rallato.Controls.WPF.MVVM;
using Ninject;
using System;
using System.Windows;

namespace ReportManager.PAImportUtility {
	public class ViewModelLocator : Rallato.Controls.WPF.MVVM.ViewModelLocator {
		private readonly IKernel _kernel;

		public ViewModelLocator(IKernel kernel) {
			_kernel = kernel;
		}

		public static void Init(Window window, IKernel kernel) {
			SetViewModelLocator(window, new ViewModelLocator(kernel));
		}


		protected override object GetViewModelInstance(Type viewModelType) {
			// Ninject constructs the type with its bound dependencies.
			return _kernel.Get(viewModelType);
		}
	}
}
