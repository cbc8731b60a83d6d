/*
 * Non-modal toast window. Display shows it and returns true without waiting. On load it moves to
 * the bottom-right corner of the work area, and its button closes it.
 */
using Rallato.Common.Forms;
using Rallato.RTask.Engine.ViewModels;
using System.Windows;

namespace Rallato.RTask.Engine.Forms {
	/// <summary>
	/// Interaction logic for ToastMessageWindow.xaml
	/// </summary>
	public partial class ToastMessageWindow : Window, IViewWpf<IToastVM>, ICloseableView {
		private IToastVM ViewModel;
		/// <summary>
		/// Read once when the window object is created, so later changes to the work area do not
		/// move the toast.
		/// </summary>
		Rect desktop = SystemParameters.WorkArea;

		public ToastMessageWindow() {
			InitializeComponent();
		}

		public void Bind(IToastVM vm) {
			ViewModel = vm;
		}

		public bool? Display() {
			this.Show();
			return true;
		}

		private void Window_Loaded(object sender, RoutedEventArgs e) {
			this.Top = desktop.Bottom - this.Height;
			this.Left = desktop.Right - this.Width;
		}

		private void Button_Click(object sender, RoutedEventArgs e) {
			this.Close();
		}
	}
}
