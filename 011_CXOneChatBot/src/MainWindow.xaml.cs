using System.Windows;
using CXOneChatBot.Interfaces;

namespace CXOneChatBot
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window, IMainWindowView
    {
        /// <summary>
        /// Has no logic of its own; App assigns the view model through DataContext.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
