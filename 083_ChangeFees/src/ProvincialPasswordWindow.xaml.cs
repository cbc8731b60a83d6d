using System.Windows;
using Rallato.Common.Forms;
using System.Windows.Controls;


namespace ChangeFees
{
    /// <summary>
    /// This is a code behind class for a xaml file used to get the ODA member number and password.
    /// </summary>
    public partial class ProvincialPasswordWindow : Window, IViewWpf<IProvincialPswdVM>, ICloseableView
    {
        /// <summary>
        /// Public Constructor
        /// </summary>
        public ProvincialPasswordWindow()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Required Bind method
        /// </summary>
        /// <param name="vm"></param>
        public void Bind(IProvincialPswdVM vm)
        {
            DataContext = vm;
        }

        /// <summary>
        /// The ShowDialog function return type is perfect compatability with the IViewWpf.Display() mehod's.
        /// </summary>
        /// <returns></returns>
        public bool? Display()
        {
            return ShowDialog();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    } // END of ProvincialPasswordWindow Class

} // END of ChangeFees Namespace
