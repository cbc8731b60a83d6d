using System.Windows;
using System.Windows.Controls;
using UpdateManager.Shell.ViewModel;

namespace UpdateManager.Shell.View
{
    /// <summary>
    /// Interaction logic for UpdatesDetailView.xaml
    /// </summary>
    public partial class UpdatesDetailView : UserControl
    {
        private readonly UpdatesDetailViewModel _model;

        public UpdatesDetailView()
        {
            InitializeComponent();
            // InitializeComponent must run first so a DataContext set in XAML is seen; otherwise a
            // fresh view model is created and owned by this view.
            _model = DataContext as UpdatesDetailViewModel;
            // If there's no viewmodel we need to set the constructor one.            
            if (_model == null)
            {
                DataContext = _model = new UpdatesDetailViewModel();
            }
            Dispatcher.ShutdownStarted += (s, e) => _model.Dispose();
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // The view model is kept while the control is unloaded so that reloading the same
            // instance can use it again; it is disposed when the dispatcher shuts down.
        }
    }
}
