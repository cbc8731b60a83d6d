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
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // The view model is disposed every time the control unloads, so reloading the same
            // instance uses a disposed model.
            _model.Dispose();
        }
    }
}
